/*
 * Singleton that handles clicks on built towers: on each frame with no tower menu open it raycasts
 * from the mouse and, on a left-button release over a tagged tower, closes other menus, spawns
 * that tower's upgrade menu from the UI pool and shows its range with a projector. The last
 * raycast hit is kept in a field that CallUpgradeBar and onClickTower read, so both depend on
 * Update having set it. It also clears tower targets for a removed enemy and passes sound toggles
 * to all listed towers. DestAllUI reaches TriggerTower through GetComponent, so both components
 * must be on one GameObject.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using PathologicalGames;

public class TowerManager : MonoBehaviour
{
    /// <summary>
    /// Highest upgrade level per tower kind, read by TowerUpgrade.Start.
    /// </summary>
    [System.Serializable]
    public class UpgradeMaxTower
    {

        public int crystal;
        public int laser;
        public int hammer;
        public int acid;
        public int fire;
        public int gatling;
        public int rocket;
        public int crossbow;
        public int tesla;
        public int cannon;
    }
    public List<Tower> Towers;
    public Button btn_exit;
    public GameObject objUpgrade;
    public Sprite[] UpgradeNumberSprite;
    public GameObject Projector;
    public GameObject projectorOnWorld;
    public GameObject ParticleUpgrade;
    public UpgradeMaxTower upgradeMaxTower;

    Camera MainCamera;
    public GameObject TriggerTower;
    SpawnPool shapesPool;
    RaycastHit hit;//track mouseclick;
    /// <summary>
    /// Holds the spawned upgrade menu; while it is set Update skips raycasting, and
    /// ExitTowerTrigger clears it.
    /// </summary>
    public Transform c;
    public GameObject ParticleBuff;
    void Awake()
    {
        Instance = this;
        MainCamera = FindObjectOfType<Camera>();
    }
    public static TowerManager Instance { get; private set; }

    void Start()
    {
        btn_exit = GameObject.Find("Button_exit").GetComponent<Button>();
        shapesPool = PoolManager.Pools["UI"];


    }
    /// <summary>
    /// GetComponentsInChildren also returns the parent itself, hence the name checks; every other
    /// UI child that has an Animator plays its close animation.
    /// </summary>
    public void DestAllUI()
    {
        var ParentUI = btn_exit.transform.parent.GetComponent<RectTransform>();
        var childs = ParentUI.GetComponentsInChildren<RectTransform>();
        foreach (var child in childs)
        {
            if (child.name != btn_exit.name && child.name != ParentUI.name)
            {
                GetComponent<TriggerTower>().ExitTowerTrigger(child.gameObject);
            }

        }
        objUpgrade = null;
        if (projectorOnWorld != null)
            projectorOnWorld.SetActive(false);

    }
    /// <summary>
    /// Only towers aiming at exactly this slot are reset; others keep their index.
    /// </summary>
    public void DeadEnemy(int IndexEnemy)
    {
        foreach (Tower tower in Towers)
        {
            if (tower.indexEnemy == IndexEnemy)
                tower.indexEnemy = -1;
        }
    }
    public void Update()
    {
        Ray ray = new Ray();
        if (c == null)
        {
            ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            Debug.DrawRay(ray.origin, ray.direction * 100, Color.cyan);

            if (Physics.Raycast(ray, out hit))
            {
                // GetKeyUp is true on the release frame, so the menu opens as the click ends.
                if (hit.transform.tag == "Tower" && hit.transform.GetComponent<TowerUpgrade>() && Input.GetKeyUp(KeyCode.Mouse0) && c == null)
                {
                    onClickTower();

                }

            }

        }
    }
    public void CallUpgradeBar()
    {
        objUpgrade = hit.transform.gameObject;
    }
    public void onClickTower()
    {
        DestAllUI();

        if (Sound.soundChange)
            AkSoundEngine.PostEvent("Click_btn", this.gameObject);

        CallUpgradeBar();
        c = shapesPool.Spawn(hit.transform.GetComponent<TowerUpgrade>().UpgradeUI);
        c.position = MainCamera.WorldToScreenPoint(hit.transform.position);
        c.GetComponent<Animator>().Play("BES_IN");
        // UpgradeNumberSprite needs at least upgradeNumber + 2 entries: level 2 shows sprite 3.
        c.GetComponent<TowerMenu>().upgrade_btn.GetComponent<UpgradeBtn>().CanUpgrade.transform.GetComponentInChildren<Image>().sprite = UpgradeNumberSprite[hit.transform.GetComponent<TowerUpgrade>().upgradeNumber + 1];
        if (projectorOnWorld == null)
        {
            // One projector is created on first use and moved after that; setting orthographicSize
            // to maxDist shows the tower's range.
            projectorOnWorld = Instantiate(Projector, hit.transform.position + new Vector3(0, 5, 0), Projector.transform.rotation);

        }
        else
        {
            projectorOnWorld.SetActive(true);
            projectorOnWorld.transform.position = hit.transform.position + new Vector3(0, 5, 0);
        }
        projectorOnWorld.GetComponent<Projector>().orthographicSize = hit.transform.GetComponent<Tower>().maxDist;

    }
    public void setSound(bool n)
    {
        foreach (Tower tower in Towers)
        {
            tower.SoundTower(n);
        }
    }

}
