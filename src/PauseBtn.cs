/*
 * Pause menu button handlers. Pausing sets the time scale to 0, shows the object tagged "Darcker"
 * and passes false to SoundTower on each tower in TowerManager.Towers, and resuming reverses all
 * three. The two sound handlers only forward a flag to Sound.SoundChange.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class PauseBtn : MonoBehaviour {

    GameObject Darcker;
    TowerManager tm;

	/// <summary>
	/// Both lookups run once in Awake. FindGameObjectWithTag returns only active objects, so the
	/// tagged object must be active when the scene loads; the handlers later switch it off and on.
	/// </summary>
	void Awake ()
    {
        Darcker = GameObject.FindGameObjectWithTag("Darcker");
        tm = FindObjectOfType<TowerManager>();
	}

    /// <summary>
    /// Запуск времени
    /// </summary>
    public void onClickPlay()
    {
        Time.timeScale = 1;
        Darcker.SetActive(false);
        foreach(Tower t in tm.Towers)
        {
            t.SoundTower(true);
        }
    }
    /// <summary>
    /// Остановка времени
    /// </summary>
    public void onClickPause()
    {
        Time.timeScale = 0;
        Darcker.SetActive(true);
        foreach (Tower t in tm.Towers)
        {
            t.SoundTower(false);
        }
    }

    /// <summary>
    /// Включить звук игры
    /// </summary>
    public void soundOn()
    {
        Sound.SoundChange(true); 
    }
    /// <summary>
    /// Выключить звук игры
    /// </summary>
    public void soundOff()
    {
        Sound.SoundChange(false);
    }
}
