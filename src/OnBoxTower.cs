using UnityEngine;

/// <summary>
/// The first click marks this box as choosable, shows Unlock and marks Unlock's own OnBoxTower as
/// choosable too; later clicks do nothing. Unlock must carry an OnBoxTower.
/// </summary>
public class OnBoxTower : MonoBehaviour {
    SaveOnLoad sl;
    public GameObject Have;
    public bool mayChoise;
    public GameObject Unlock;
    void Awake()
    {
        sl = FindObjectOfType<SaveOnLoad>();
    }

    public void OnClick()
    {
        if (!mayChoise)
        {
            mayChoise = true;
            Unlock.SetActive(true);
            Unlock.GetComponent<OnBoxTower>().mayChoise = true;
        }
        
    }
}
