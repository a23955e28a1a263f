using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pools, one prefab per PoolType. Spawn hands out an active object of the type, reusing
/// one that was put back when there is one; DeSpawn puts an object back, inactive.
/// </summary>
public class PoolSpawn : MonoBehaviour
{
    [System.Serializable]
    public class PoolPrefab
    {
        public PoolType type;
        public GameObject prefab;
    }

    public static PoolSpawn Instance;
    public List<PoolPrefab> Prefabs = new List<PoolPrefab>();
    private Dictionary<PoolType, List<GameObject>> pools = new Dictionary<PoolType, List<GameObject>>();

    void Awake()
    {
        Instance = this;
    }

    List<GameObject> Pool(PoolType type)
    {
        if (!pools.ContainsKey(type))
        {
            pools[type] = new List<GameObject>();
        }
        // Pooled objects that were destroyed, such as a bomb the ninja took, leave the pool.
        pools[type].RemoveAll(obj => obj == null);
        return pools[type];
    }

    public GameObject Spawn(PoolType type)
    {
        List<GameObject> pool = Pool(type);
        GameObject obj = pool.Find(o => !o.activeSelf);
        if (obj == null)
        {
            obj = Instantiate(Prefabs.Find(p => p.type == type).prefab);
            pool.Add(obj);
        }
        obj.SetActive(true);
        return obj;
    }

    public GameObject Spawn(PoolType type, Vector3 position)
    {
        GameObject obj = Spawn(type);
        obj.transform.position = position;
        return obj;
    }

    public void DeSpawn(PoolType type, GameObject obj)
    {
        List<GameObject> pool = Pool(type);
        if (!pool.Contains(obj))
        {
            pool.Add(obj);
        }
        obj.SetActive(false);
    }
}
