using UnityEngine;

/// <summary>
/// Slides every MoveUI panel under it in or out together.
/// </summary>
public class MoveUIManager : MonoBehaviour
{
    /// <summary>
    /// Activates this object and every panel under it, each sliding in.
    /// </summary>
    public void IN()
    {
        gameObject.SetActive(true);
        foreach (MoveUI item in GetComponentsInChildren(typeof(MoveUI), true))
        {
            if (!item.gameObject.activeSelf)
            {
                item.gameObject.SetActive(true);
            }
            else
            {
                item.INMove();
            }
        }
    }

    public void OUT()
    {
        OUTExcept(null);
    }

    /// <summary>
    /// Slides out every active panel under it but the one given.
    /// </summary>
    public void OUTExcept(MoveUI except)
    {
        foreach (MoveUI item in GetComponentsInChildren(typeof(MoveUI), true))
        {
            if (item != except && item.gameObject.activeInHierarchy)
            {
                item.OUTMove();
            }
        }
    }
}
