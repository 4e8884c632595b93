using UnityEngine;

/// <summary>
/// Player will take damage when the trigger says so
/// </summary>
public class PlayerCollision : CollisionChecker
{
    public override void OnTriggerStay2D(Collider2D other)
    {
        // && binds tighter than ||, so only GroundSlammer needs isTrigger; projectiles hit in any
        // case.
        if (other.CompareTag("BossProjectile") ||
            other.CompareTag("GroundSlammer") && other.isTrigger) // Boss' second attack
        {
            // Called every frame of contact; GameManager's cooldown limits this to one heart per
            // blink.
            GameManager.Instance.TakeDamage(GetComponent<Collider2D>());
        }
    }

    public override void OnTriggerEnter2D(Collider2D other)
    {
        // Player collects a word
        if (other.CompareTag("Word"))
        {
            GameManager.Instance.CollectAndMatch(other);
        }
    }
}
