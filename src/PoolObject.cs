using UnityEngine;

/// <summary>
/// Allows any attached script to be parent
/// </summary>
public class PoolObject : MonoBehaviour
{
    private bool _isDetachParent = true;

    public bool IsDetachParent
    {
        get { return _isDetachParent; }
        set { _isDetachParent = value; }
    }

    /// <summary>
    /// Runs when get reuse from PoolManager
    /// </summary>
    public virtual void OnObjectReuse() { }

    /// <summary>
    /// Set active the object to false
    /// </summary>
    protected void DisableObject()
    {
        // The object is disabled rather than destroyed so the pool can reuse it.
        gameObject.SetActive(false);
    }
}
