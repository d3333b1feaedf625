/*
 * Button handler that asks the TowerManager singleton to close all of its UI.
 */
using UnityEngine;

public class Button_Exit : MonoBehaviour {
    public void ClickBtn()
    {
        TowerManager tm = TowerManager.Instance;
        tm.DestAllUI();
    }
}
