/*
 * A spell that slows every enemy for a while, followed by a cooldown. TimeSpeedLow works only
 * while the spell is ready and enemies exist. It sets each enemy in EnemyManager to
 * timeSpeed.Speed with the slow animation and debuff, then starts two coroutines. timeLow restores
 * default speeds after timeSpeed.time, and timeRestertLow makes the spell ready again after
 * timeRestart. During the cooldown, Update fills the image and shows a countdown in the last five
 * seconds.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using System.Collections.Generic;
using System;
using SWS;

public class EnemyLow : MonoBehaviour {
    /// <summary>
    /// Speed is the slowed speed, time is the slow's duration, timeRestart the cooldown, image the
    /// cooldown fill, and SpeedLow marks the spell as ready.
    /// </summary>
    [Serializable]
    public class TimeSpeed
    {
        public float Speed;
        public float time;
        public float timeRestart;
        public Image image;
        public bool SpeedLow = true;
    }
    public TimeSpeed timeSpeed;
    EnemyManager em;
    public Text timer;
    float timeRest;
    void Start()
    {
        em = EnemyManager.enemyManager;
    }
    void Update()
    {
        if (timeSpeed.SpeedLow == false)
        {
            // The fill grows by deltaTime/timeRestart each frame, so it reaches 1 after
            // timeRestart seconds: a 20 s cooldown adds 0.05 per second.
            timeSpeed.image.fillAmount += 1f / timeSpeed.timeRestart * Time.deltaTime;
            timeRest += Time.deltaTime;
            if (timeSpeed.timeRestart - timeRest <= 5)
            {
                timer.gameObject.SetActive(true);
                // The cast truncates: with timeRestart 20 and timeRest 16.3, the timer shows 3.
                int value = (int)(timeSpeed.timeRestart - timeRest);
                timer.text = value.ToString();
            }
        }
    }
    public void TimeSpeedLow()
    {
        // DamageArea is switched off on every call, even when the spell does not fire.
        DamageArea.DamageAreaOff();
        if (em.Enemy.Count != 0 && timeSpeed.SpeedLow == true)
        {
            for (int i = 0; i < em.Enemy.Count; i++)
            {
                em.Enemy[i].GetComponent<splineMove>().ChangeSpeed(timeSpeed.Speed);
                timeSpeed.SpeedLow = false;
                em.Enemy[i].GetComponent<Enemy>().anim.Play(2);
                em.Enemy[i].GetComponent<Enemy>().debuff.SpeedDebuff.SetActive(true);
            }
            timeSpeed.image.fillAmount = 0;
            StartCoroutine("timeLow");
            StartCoroutine("timeRestertLow");
            Achievements.SetCountSpells();
            if (Sound.soundChange)
            {
                AkSoundEngine.PostEvent("EnemyLowOn", this.gameObject);
            }
        }
    }
    IEnumerator timeLow()
    {
        yield return new WaitForSeconds(timeSpeed.time);
        if (Sound.soundChange)
        {
            AkSoundEngine.PostEvent("EnemyLowOff", this.gameObject);
        }
        // The list is read when the slow ends, so an enemy that joined during the slow is also set
        // back to its default speed.
        for (int i = 0; i < em.Enemy.Count; i++)
        {
            Enemy enemy = em.Enemy[i].GetComponent<Enemy>();
            enemy.GetComponent<splineMove>().ChangeSpeed(enemy.getSpeedDefolt());
            enemy.anim.Play(0);
            enemy.debuff.SpeedDebuff.SetActive(false);
        }
    }
    IEnumerator timeRestertLow()
    {
        yield return new WaitForSeconds(timeSpeed.timeRestart);
        timeSpeed.SpeedLow = true;
        timer.gameObject.SetActive(false);
        // Clearing timeRest lets the next cooldown count from zero.
        timeRest = 0;
    }
}
