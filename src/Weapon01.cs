/*
 * Moves a pooled bullet along its local x at moveSpeed, leftward if isReverse. Once it passes
 * ±xBoundary of its parent, OnObjectReuse sends it back to TParent, calls DisableObject and zeroes
 * its local position.
 */
using UnityEngine;

public class Weapon01 : PoolObject {
    public float moveSpeed = 2f;
    public float xBoundary = 2f;
    public bool isReverse;

    private Transform _tParent;

    /**
     * access the key of transform parent
     */
    public Transform TParent {
        set { _tParent = value; }
        get { return _tParent; }
    }

    private void Update() {
        transform.Translate(Direction() * moveSpeed * Time.deltaTime);

        if (transform.localPosition.x >= xBoundary || transform.localPosition.x <= -xBoundary) {
            OnObjectReuse();
        }
    }

    private Vector2 Direction() {
        Vector2 moveToDir = Vector2.right;

        if (isReverse) {
            moveToDir = Vector2.left;
        }

        return moveToDir;
    }
    
    public override void OnObjectReuse() {
        // Reparenting comes first, so the zeroed local position is measured from TParent.
        transform.parent = _tParent;
        DisableObject();

        // revert to default position
        transform.localPosition = Vector2.zero;
    }
    
}
