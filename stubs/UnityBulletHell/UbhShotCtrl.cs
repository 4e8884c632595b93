// Stand-in for the Uni Bullet Hell library: a shot controller that fires one volley of bullets.
using UnityEngine;

namespace UnityBulletHell
{
    /// <summary>
    /// Each call fires bulletNum clones of the bullet prefab from this position, fanned downward
    /// over spreadAngle degrees.
    /// </summary>
    public class UbhShotCtrl : MonoBehaviour
    {
        public GameObject bulletPrefab;
        public int bulletNum = 5;
        public float bulletSpeed = 2f;
        public float spreadAngle = 60f;
        public float bulletLifetime = 4f;

        public void StartShotRoutine()
        {
            for (int i = 0; i < bulletNum; i++)
            {
                float step = bulletNum > 1 ? spreadAngle / (bulletNum - 1) : 0f;
                float angle = (270f - spreadAngle / 2f + step * i) * (float)System.Math.PI / 180f;
                GameObject bullet = Instantiate(bulletPrefab);
                bullet.transform.position = transform.position;
                UbhBullet mover = bullet.AddComponent<UbhBullet>();
                mover.velocity = new Vector2((float)System.Math.Cos(angle), (float)System.Math.Sin(angle)) * bulletSpeed;
                mover.lifetime = bulletLifetime;
            }
        }
    }

    /// <summary>
    /// Moves a fired bullet every frame and destroys it when its time is up.
    /// </summary>
    public class UbhBullet : MonoBehaviour
    {
        public Vector2 velocity;
        public float lifetime;

        private void Update()
        {
            transform.Translate(velocity * Time.deltaTime);
            lifetime -= Time.deltaTime;
            if (lifetime <= 0)
                Destroy(gameObject);
        }
    }
}
