/*
 * Each player projectile that enters the boss's trigger plays the hit sound and calls TakeDamage
 * once. Contact that stays is ignored.
 */
using UnityEngine;

public class EnemyCollision : CollisionChecker {

    public override void OnTriggerStay2D(Collider2D other) { }

    public override void OnTriggerEnter2D(Collider2D other) {
        if (other.CompareTag("PlayerProjectile")) {
            SoundManager.Instance.PlayingSound("bosshit", SoundManager.Instance.CurrentSoundVol);
            GameManager.Instance.TakeDamage();
        }
    }
}
