using UnityEngine;

/// <summary>
/// Simply just a bullet script with object pooling implemented
/// </summary>
public class Bullet : PoolObject
{
    /// <summary>
    /// Default parent for bullet container
    /// </summary>
    private Transform _tParent;
    public float bulletSpeed = 8;
    public float yBoundary = 5;

    /// <summary>
    /// Bullet container transform
    /// </summary>
    public Transform TParent
    {
        get { return _tParent; }
        set { _tParent = value; }
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        transform.Translate(Vector2.up * Time.deltaTime * bulletSpeed);
        // localPosition is relative to the current parent, so yBoundary is measured in that
        // parent's space.
        if (transform.localPosition.y >= yBoundary)
        {
            OnObjectReuse();
        }
    }

    /// <summary>
    /// For pooling process
    /// </summary>
    public override void OnObjectReuse()
    {
        // Reset parent and other variables
        transform.SetParent(_tParent);
        // The parent is restored first, so the bullet is back in its container before it is
        // hidden.
        transform.position = Vector3.zero;

        DisableObject();
    }

    /// <summary>
    /// Used in this object (bullet)
    /// </summary>
    /// <param name="other"></param>
    private void OnTriggerEnter2D(Collider2D other)
    {
        if (other.CompareTag("Enemy"))
        {
            // Any Enemy contact returns the bullet to the pool.
            OnObjectReuse();
        }
    }
}
