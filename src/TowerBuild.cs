/*
 * On mouse down, logs the object's name and tints its material red.
 */
using UnityEngine;

public class TowerBuild : MonoBehaviour
{

    public void OnMouseDown()
    {
        Debug.Log("Click to cube " + gameObject.name);
        gameObject.GetComponent<MeshRenderer>().material.color = Color.red;
    }
}
