/*
 * Writes the static lvl.health into its Text every frame.
 */
using UnityEngine;
using UnityEngine.UI;

public class Health : MonoBehaviour {
    void Update()
    {
        GetComponent<Text>().text = System.Convert.ToString(lvl.health);

    }
}
