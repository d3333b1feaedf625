/*
 * Writes the current level money into its Text every frame; the lvl object is found once in Awake.
 */
using UnityEngine;
using UnityEngine.UI;

public class Money : MonoBehaviour {
    lvl lvl;

    void Awake()
    {
        lvl = FindObjectOfType<lvl>();
    }

    void Update()
    {
        GetComponent<Text>().text = System.Convert.ToString(lvl.money);
    }
}
