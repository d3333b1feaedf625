/*
 * Runs a timed fire-rate spell. TimeRateBoost saves each tower's rateFire, sets it to RateBoost
 * and attaches a buff effect. timeBoost then restores the saved rates after time seconds, and
 * timeRestertBoost re-arms the spell after timeRestart seconds. Meanwhile Update fills the
 * cooldown image and shows the last seconds on the timer text. RateFireBoost is the shared flag:
 * it is false during cooldown.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TowerBoost : MonoBehaviour
{
    TowerManager tm;

    [System.Serializable]
    public class TimeRate
    {
        public float RateBoost;
        public float time;
        public float timeRestart;
        public Image image;

        public bool RateFireBoost = true;
    }

    public Text timer;

    public TimeRate timeRate;

    float timeRest;

    void Start()
    {
        tm = TowerManager.Instance;
    }

    public void Update()
    {
        if (!timeRate.RateFireBoost)
        {
            // Adds 1/timeRestart per second, so the image reaches full as the cooldown ends. With
            // timeRestart 20, it adds 0.05 per second.
            timeRate.image.fillAmount += 1 / timeRate.timeRestart * Time.deltaTime;
            timeRest += Time.deltaTime;
            // The countdown appears once five seconds or fewer remain. The int cast drops the
            // fraction, so 4.7 seconds shows as 4.
            if(timeRate.timeRestart - timeRest <= 5)
            {
                timer.gameObject.SetActive(true);
                int a = (int)(timeRate.timeRestart - timeRest);
                timer.text = a.ToString();
            }
        }
    }

    public void TimeRateBoost()
    {
        DamageArea.DamageAreaOff();

        // Does nothing during cooldown or when no towers exist. In that case no cooldown starts
        // and the flag stays true.
        if (tm.Towers.Count != 0 && timeRate.RateFireBoost)
        {
            for (int i = 0; i < tm.Towers.Count; i++)
            {
                // The current rate has to be stored before it is overwritten, because timeBoost
                // reads it back through ReadFireRate.
                tm.Towers[i].WriteFireRate(tm.Towers[i].rateFire);

                tm.Towers[i].rateFire = timeRate.RateBoost;
                
                if (tm.Towers[i].BoostBuff != null)
                {
                    GameObject obj = Instantiate(tm.Towers[i].BoostBuff, tm.Towers[i].transform.position, Quaternion.identity);
                    obj.transform.SetParent(tm.Towers[i].transform);
                    obj.transform.localScale = new Vector3(1f, 1f, 1f);
                    tm.Towers[i].ParticleBuff = obj;
                }

                timeRate.RateFireBoost = false;
            }

            timeRate.image.fillAmount = 0;

            // Both coroutines are started by name, so StopCoroutine with the same string would
            // stop them.
            StartCoroutine("timeBoost");
            StartCoroutine("timeRestertBoost");

            Achievements.SetCountSpells();

            if (Sound.soundChange) { AkSoundEngine.PostEvent("TowerBoostOn", gameObject); }
        }
    }

    IEnumerator timeBoost()
    {
        yield return new WaitForSeconds(timeRate.time);

        if (Sound.soundChange) { AkSoundEngine.PostEvent("TowerBoostOff", gameObject); }

        // Rates come back through ReadFireRate for each tower that is in the list when the time
        // runs out.
        for (int i = 0; i < tm.Towers.Count; i++)
        {
            tm.Towers[i].rateFire = tm.Towers[i].ReadFireRate();
            Destroy(tm.Towers[i].ParticleBuff);
        }
    }

    /// <summary>
    /// Hides the timer and resets timeRest, so the next cooldown counts from zero.
    /// </summary>
    IEnumerator timeRestertBoost()
    {
        yield return new WaitForSeconds(timeRate.timeRestart);
        timeRate.RateFireBoost = true;
        timer.gameObject.SetActive(false);
        timeRest = 0;
    }
}
