// Stand-in for the PathologicalGames PoolManager plug-in: named pools that reuse despawned copies
// of a prefab instead of making new ones.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace PathologicalGames
{
    public static class PoolManager
    {
        public static readonly Dictionary<string, SpawnPool> Pools = new Dictionary<string, SpawnPool>();
    }

    /// <summary>Registers itself under poolName when it wakes; copies live under its transform.</summary>
    public class SpawnPool : MonoBehaviour
    {
        public string poolName;
        readonly Dictionary<GameObject, List<Transform>> spawned = new Dictionary<GameObject, List<Transform>>();

        void Awake() { PoolManager.Pools[poolName] = this; }

        void OnDestroy()
        {
            if (PoolManager.Pools.TryGetValue(poolName, out SpawnPool p) && p == this) PoolManager.Pools.Remove(poolName);
        }

        public Transform Spawn(GameObject prefab) { return Spawn(prefab, prefab.transform.localPosition, prefab.transform.localRotation); }

        public Transform Spawn(Transform prefab, Vector3 pos, Quaternion rot) { return Spawn(prefab.gameObject, pos, rot); }

        /// <summary>Reuses a despawned copy of the prefab or makes one, places it, then activates it.</summary>
        public Transform Spawn(GameObject prefab, Vector3 pos, Quaternion rot)
        {
            if (!spawned.TryGetValue(prefab, out List<Transform> copies)) spawned[prefab] = copies = new List<Transform>();
            copies.RemoveAll(c => c == null);
            Transform inst = copies.FirstOrDefault(c => !c.gameObject.activeSelf);
            if (inst == null)
            {
                inst = Engine.Instantiate(prefab, null, null, false).transform;
                inst.SetParent(transform);
                copies.Add(inst);
            }
            inst.position = pos;
            inst.rotation = rot;
            inst.gameObject.SetActive(true);
            return inst;
        }

        public void Despawn(Transform instance) { instance.gameObject.SetActive(false); }
    }
}
