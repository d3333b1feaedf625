using UnityEngine;
using UnityEngine.UI;
using CyneVik.Utils;

/// <summary>
/// Diamond counter label, read from PlayerPrefs every frame.
/// </summary>
public class Diamond : MonoBehaviour {
    // Use this for initialization
    void Start () {
        if (Godmode.AmIGod())
        {
            // In god mode the diamond total is overwritten with 9999 at start.
            PlayerPrefs.SetInt("Diamond", 9999);
        }
    }
	
	// Update is called once per frame
	void Update () {
        GetComponent<Text>().text = System.Convert.ToString(PlayerPrefs.GetInt("Diamond",0));
	}
}
