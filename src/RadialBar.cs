/*
 * Each frame counts the walking and flying enemies listed in the OrderEnemy lists of the
 * WaveManager's active waves. It eases a radial Image's fill toward the walking share and turns an
 * arrow to match.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class RadialBar : MonoBehaviour
{
    WaveManager waves;

    public Image Ground;
    public RectTransform Arrow;

    EnemyManager em;

    int ground;
    int fly;
    int range = 160;

    void Start ()
    {
        waves = WaveManager.Instance;
        em = EnemyManager.enemyManager;
    }

    /// <summary>
    /// The counts are rebuilt from zero every frame. Enemies whose type is neither Walk nor Fly
    /// count toward neither total.
    /// </summary>
    void Update ()
    {
        int gr = 0;
        int fl = 0;
        if (waves.ActivWaves.Count != 0)
        {
            for (int i = 0; i < waves.ActivWaves.Count; i++)
            {
                Wave w = waves.ActivWaves[i];
                foreach (GameObject obj in w.waves.OrderEnemy)
                {
                    if (obj.GetComponent<Enemy>().type == Enemy.EnemyType.Walk)
                    {
                        gr++;
                    }
                    if (obj.GetComponent<Enemy>().type == Enemy.EnemyType.Fly)
                    {
                        fl++;
                    }
                }
            }

            
        }
        // Once EndGame is set, the fill and the arrow stay at their last values.
        if(!waves.EndGame)
        {
            ground = gr;
            fly = fl;
            float k = 0;
            if (ground + fly != 0)
            {
                // The multiply by 100 and the divide by 100f cancel out, so k is the walking
                // fraction. For example, 3 walking and 1 flying give 300 / 4 / 100 = 0.75. With no
                // enemies, k stays 0 and the division by zero is avoided.
                k = (float)ground * 100 / (ground + fly) / 100f;
            }
            // Each frame covers a quarter of the remaining gap. Starting from 0 toward 0.75, the
            // fill reads 0.1875 after one frame.
            Ground.fillAmount = Mathf.Lerp(Ground.fillAmount, k, 0.25f);
            // Maps a fill of 0 to 1 onto -80 to +80 degrees, because range is 160. A fill of 0.75
            // gives 40 degrees.
            float angle = -80 + Ground.fillAmount * range;
            Arrow.eulerAngles = new Vector3(0, 0, angle);
        }
    }
}
