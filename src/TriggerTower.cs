/*
 * Opens the build menu for empty build spots: on each unpaused frame it raycasts from the mouse
 * and, on a left-button release over an object tagged TriggerTower while no build menu is open,
 * closes other menus, spawns the menu from the UI pool at the spot's screen position and records
 * the spot in TriggerCall. ExitTowerTrigger closes a menu and clears both this class's and
 * TowerManager's open-menu reference.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using PathologicalGames;

public class TriggerTower : MonoBehaviour
{
    public GameObject ConvasTower;
    /// <summary>
    /// Spawned build menu; while it is set, no further build spot can be opened.
    /// </summary>
    public Transform inst;
    private Ray mousePos;
    RaycastHit hit;
    TowerManager tm;
    public List<int> Price;
    public GameObject TriggerCall;
    Camera MainCamera;
    public GameObject ParticleBuild;
    SpawnPool shapesPool;

    void Awake()
    {
        Instance = this;
        MainCamera = FindObjectOfType<Camera>();
    }
    public static TriggerTower Instance { get; private set; }
    void Start()
    {
        shapesPool = PoolManager.Pools["UI"];
        tm = TowerManager.Instance;
    }
    void Update()
    {
        // Skipped while paused, so spots cannot be opened at time scale 0.
        if (Time.timeScale != 0)
        {
            mousePos = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(mousePos, out hit))
            {
                if (hit.transform.tag == "TriggerTower" && Input.GetKeyUp(KeyCode.Mouse0) && inst == null)
                {
                    tm.DestAllUI();
                    inst = shapesPool.Spawn(ConvasTower);
                    inst.position = MainCamera.WorldToScreenPoint(hit.transform.position);
                    inst.GetComponent<Animator>().Play("BES_IN");
                    TriggerCall = hit.transform.gameObject;
                    if (Sound.soundChange)
                        AkSoundEngine.PostEvent("Click_btn", this.gameObject);
                    // Clicking a spot hides the tutorial arrow while the tutorial runs.
                    if (Tutorial.TutorialActive())
                    	{Tutorial.DisactivArrow();}
                }
            }
        }
    }
    public void ExitTowerTrigger(GameObject c)
    {
        // Objects without an Animator are left open and leave both references unchanged.
        if (c.GetComponent<Animator>())
        {
            c.GetComponent<Animator>().Play("OUT");
            inst = null;
            // Reaches TowerManager through GetComponent, so both must be on this GameObject.
            GetComponent<TowerManager>().c = null;
        }
    }
}
