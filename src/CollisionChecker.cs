/*
 * Base for components that must handle both 2D trigger entry and stay.
 */
using UnityEngine;

public abstract class CollisionChecker : MonoBehaviour
{
    public abstract void OnTriggerEnter2D(Collider2D other);
    public abstract void OnTriggerStay2D(Collider2D other);
}
