/*
 * Runs a short tutorial staged by the saved Tutorial preference: the first launch moves it from 0
 * to 1 and shows the crossbow hint, the next moves it from 1 to 2 and shows the cannon hint, and
 * later launches show neither. Button handlers then step through the crossbow, tower type, start
 * and arrow hints, followed by a timed spells panel. The static flag and arrow reference let other
 * classes check whether the tutorial is running and hide the arrow without an instance.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EasyMobile;
using UnityEngine.UI;
public class Tutorial : MonoBehaviour
{
    private static bool tutorialOn = false;
    public RectTransform Crossbow;
    public RectTransform TypeTowers;
    public RectTransform StartGame;

    public RectTransform Arrow, SpellsInfo;
    public RectTransform Cannon;
    static GameObject ArrowStatic;

    void Start()
    {
        if (Arrow != null)
            ArrowStatic = Arrow.gameObject;
        // The stage-1 check runs before the stage-0 check, so a first launch that writes 1 below
        // does not also start the cannon hint.
        if (PlayerPrefs.GetInt("Tutorial") == 1)
        {
            PlayerPrefs.SetInt("Tutorial", 2);
            if (Cannon != null)
            {
                // Set here too, as a new launch starts with it false, so ClickCannon hides the
                // hint.
                tutorialOn = true;
                StartCoroutine(StartTutorial(Cannon.gameObject));
            }
        }
        if (PlayerPrefs.GetInt("Tutorial") == 0)
        {
            tutorialOn = true;
            PlayerPrefs.SetInt("Tutorial", 1);
            StartCoroutine(StartTutorial(Crossbow.gameObject));
        }
    }
    IEnumerator StartTutorial(GameObject obj)
    {
        // Waits in real time, so the hint appears even at time scale 0.
        yield return StartCoroutine(CoroutineUtilities.WaitForRealTime(1.5f));
        obj.gameObject.SetActive(true);
    }
    public void ClickCannon()
    {
        if (tutorialOn)
        {
            Cannon.gameObject.SetActive(false);
            tutorialOn = false;
        }
    }
    public void ClickCrossbow()
    {
        if (tutorialOn)
        {
            Crossbow.gameObject.SetActive(false);
            TypeTowers.gameObject.SetActive(true);
        }
    }
    /// <summary>
    /// Unlike the other handlers, it does not check tutorialOn.
    /// </summary>
    public void ClickTypeTowers()
    {
        TypeTowers.gameObject.SetActive(false);
        StartGame.gameObject.SetActive(true);
    }
    public void ClickStart()
    {
        if (tutorialOn)
        {
            StartGame.gameObject.SetActive(false);
            Arrow.gameObject.SetActive(true);
            StartCoroutine(spellInfoStart());
        }
    }
    public static bool TutorialActive()
    {
        return tutorialOn;
    }
    public static void DisactivArrow()
    {
        if (ArrowStatic != null)
            ArrowStatic.SetActive(false);
    }

    IEnumerator spellInfoStart()
    {

        // Scaled time, so at five-times speed this lasts one real second.
        yield return new WaitForSeconds(5);
        SpellsInfo.gameObject.SetActive(true);
        StartCoroutine(spellInfo());
    }
    IEnumerator spellInfo()
    {
        yield return new WaitForSeconds(7);
        SpellsInfo.GetComponent<MoveUI>().OUTMove();
    }


}
