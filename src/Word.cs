using UnityEngine;

/// <summary>
/// A falling word with object pooling implemented. The prefab is named exactly like its word text.
/// </summary>
public class Word : PoolObject
{
    /// <summary>
    /// Default parent for word container
    /// </summary>
    private Transform _tParent;
    public float fallSpeed = 1.5f;
    public float yBoundary = -5;

    /// <summary>
    /// Word container transform
    /// </summary>
    public Transform TParent
    {
        get { return _tParent; }
        set { _tParent = value; }
    }

    void Update()
    {
        transform.Translate(Vector2.down * Time.deltaTime * fallSpeed);
        // Missed words go back to the pool once they fall below the boundary.
        if (transform.position.y <= yBoundary)
        {
            OnObjectReuse();
        }
    }

    /// <summary>
    /// For pooling process
    /// </summary>
    public override void OnObjectReuse()
    {
        transform.SetParent(_tParent);
        transform.localPosition = Vector3.zero;

        DisableObject();
    }
}
