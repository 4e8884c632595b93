/*
 * Holds a projectile prefab. Shoot asks the given pool to reuse an instance of the bullet at the
 * launcher position, with no rotation.
 */
using System;
using UnityEngine;

[Serializable]
public class ProjectileSetup {
    public GameObject prefab;
    public bool isReverse;

    public GameObject GetPrefab => prefab;

    // generic for object pool
    public void Shoot(PoolManager abstractPool, GameObject bullet, Vector2 launcherPos) {
        abstractPool.ReuseObject(bullet, launcherPos, Quaternion.identity);
    }
}
