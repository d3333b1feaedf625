/*
 * The level-select menu. Awake collects the SelectLevel objects and sizes lvl to their count.
 * Start plays menu music, files each level object by its index, and unlocks level i when level i-1
 * has stars or Godmode.AmIGod() holds. SelectLevel.Select sets levelIndex, Update shows Choosen
 * while one is picked, and ClickLevel loads that scene.
 */
using UnityEngine;
using System.Collections.Generic;
using CyneVik.Utils;
using UnityEngine.SceneManagement;

public class MenuGame : MonoBehaviour {
    public GameObject loading;
    public level[] lvl;
    public GameObject Choosen;
    public int levelIndex = -1;
    public List<SelectLevel> levels = new List<SelectLevel>();
    void Awake()
    {
        foreach (var item in FindObjectsOfType<SelectLevel>())
	    {
		    levels.Add(item);
	    }
        // The array length equals the SelectLevel count, so each level's index-1 must fall inside
        // it.
        lvl = new level[levels.Count];
    }

    void Start()
    {
        Sound.Music("menuMusic"); 
        // A level object whose Start has not run yet is filled in here, from its Awake's
        // SelectLevel.
        foreach (level item in FindObjectsOfType<level>())
        {
            lvl[item.levelUnlock.index - 1] = item;
        }
        // The loop starts at 1, so the first level's lock state is not set here; if lvl[0] has -1
        // stars, lvl[1] is locked.
        for (int i = 1; i < lvl.Length; i++)
        {
            if (lvl[i - 1].levelUnlock.amountStars != -1 || Godmode.AmIGod())
            {
                lvl[i].Unlock(true);
            }
            else
            {
                lvl[i].Unlock(false);
            }
        }
    }
    void Update()
    {
        if (levelIndex != -1)
        {
            Choosen.SetActive(true);
        }
        else
        {
            Choosen.SetActive(false);
        }
    }

    public void ClickLevel()
    {
        if (levelIndex != -1)
        {
            loading.SetActive(true);
            loading.GetComponent<MoveUIManager>().IN();
            // levelIndex is used directly as the scene build index.
            SceneManager.LoadSceneAsync(levelIndex);
        }
    }
}
