/*
 * Returns its own object to the "UI" pool; Start must have run first, since the pool is fetched
 * there.
 */
using UnityEngine;
using PathologicalGames;

public class DestUpgrade : MonoBehaviour {

    SpawnPool shapesPool;
    // Use this for initialization
    void Start()
    {
        shapesPool = PoolManager.Pools["UI"];
    }

    public void DestroyObj()
    {
        shapesPool.Despawn(this.gameObject.transform);
    }
}
