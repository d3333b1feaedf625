/*
 * Plays the death sound that matches an enemy's kind when sound is on. Enemy.DestInWave calls
 * Death when the enemy leaves its wave.
 */
using UnityEngine;

public class DeathEnemy : MonoBehaviour
{
    /// <summary>
    /// This type only picks the sound event; Enemy.EnemyType picks the movement.
    /// </summary>
    public enum TypeEnemy { orc, catapult, dragon }
    public TypeEnemy type;

    public void Death()
    {
        if(Sound.soundChange)
        {
            switch (type)
            {
                case TypeEnemy.orc:
                    AkSoundEngine.PostEvent("orcDeath", gameObject);
                    break;

                case TypeEnemy.dragon:
                    AkSoundEngine.PostEvent("dragonDeath", gameObject);
                    break;

                case TypeEnemy.catapult:
                    AkSoundEngine.PostEvent("catapultDeath", gameObject);
                    break;
            }
        }
    }
}
