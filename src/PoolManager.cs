using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Object pool keyed by prefab. Clones are made inactive up front and handed out round-robin.
/// </summary>
public class PoolManager
{
    private static PoolManager _instance;

    /// <summary>
    /// Pools by prefab
    /// </summary>
    private Dictionary<GameObject, Queue<PoolObject>> _pools = new Dictionary<GameObject, Queue<PoolObject>>();

    /// <summary>
    /// Shared pool, created on first use
    /// </summary>
    public static PoolManager Instance
    {
        get
        {
            if (_instance == null)
                _instance = new PoolManager();
            return _instance;
        }
    }

    public void CreatePool(GameObject prefab, int poolSize, Transform parent)
    {
        CreatePool(prefab, poolSize, parent, Vector2.zero);
    }

    /// <summary>
    /// Makes poolSize inactive clones of the prefab under parent, at localPosition
    /// </summary>
    public void CreatePool(GameObject prefab, int poolSize, Transform parent, Vector2 localPosition)
    {
        Queue<PoolObject> pool = new Queue<PoolObject>();
        for (int i = 0; i < poolSize; i++)
        {
            GameObject clone = Object.Instantiate(prefab, parent);
            clone.transform.localPosition = localPosition;
            clone.SetActive(false);
            pool.Enqueue(clone.GetComponent<PoolObject>());
        }
        _pools[prefab] = pool;
    }

    /// <summary>
    /// Places and activates the prefab's next clone. OnObjectReuse is not called here: in this game
    /// it sends an object back to its pool.
    /// </summary>
    public void ReuseObject(GameObject prefab, Vector3 position, Quaternion rotation)
    {
        Queue<PoolObject> pool;
        if (!_pools.TryGetValue(prefab, out pool))
            return;

        PoolObject objectToReuse = pool.Dequeue();
        pool.Enqueue(objectToReuse);

        if (objectToReuse.IsDetachParent)
            objectToReuse.transform.SetParent(null);
        objectToReuse.transform.position = position;
        objectToReuse.transform.rotation = rotation;
        objectToReuse.gameObject.SetActive(true);
    }
}
