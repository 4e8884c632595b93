using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Control the player
/// </summary>
public class PlayerController : MonoBehaviour
{
    public Transform bulletSpawnPoint;
    public GameObject bulletPrefab;
    private Transform _leftBoundary;
    private Transform _rightBoundary;
    private bool leftBtnPressed;
    private bool rightBtnPressed;

    public float moveSpeed = 0.5f;
    public int bulletCount = 20;

    /// <summary>
    /// Start is called on the frame when a script is enabled just before
    /// any of the Update methods is called the first time.
    /// </summary>
    void Start()
    {
        // Editor isn't responsive, setup the boundary by code instead
        _leftBoundary = GameObject.Find("Boundary").transform.Find("Left");
        // Needs an active object named "Boundary" with children "Left" and "Right".
        _rightBoundary = GameObject.Find("Boundary").transform.Find("Right");

        // Use object pooling
        PoolManager.Instance.CreatePool(bulletPrefab, bulletCount, bulletSpawnPoint);

        // Implement object pooling using grabbing Bullet.cs class
        Bullet[] bullets = bulletSpawnPoint.GetComponentsInChildren<Bullet>(true);
        // Includes inactive bullets, since pooled ones start disabled.
        for (int i = 0; i < bullets.Length; i++)
        {
            // Bullet.OnObjectReuse uses TParent to reparent the bullet back under the spawn point.
            bullets[i].TParent = bulletSpawnPoint;
        }
    }

    /// <summary>
    /// Update is called every frame, if the MonoBehaviour is enabled.
    /// </summary>
    void Update()
    {
        // Stop the execution when not moving
        if (!leftBtnPressed && !rightBtnPressed)
            return;

        // Depending on the case
        if (leftBtnPressed)
        {
            // Negative X scale mirrors the sprite to face left.
            transform.localScale = new Vector3(-1, 1, 1);
            transform.Translate(Vector2.left * moveSpeed * Time.deltaTime);
            Vector2 _pos = transform.position;
            // Clamped after moving, so x never leaves the span between the boundary markers.
            _pos.x = Mathf.Clamp(transform.position.x, _leftBoundary.position.x, _rightBoundary.position.x);
            transform.position = _pos;
        }
        else if (rightBtnPressed)
        {
            // Right is checked only when left is not held, so holding both moves left.
            transform.localScale = new Vector3(1, 1, 1);
            transform.Translate(Vector2.right * moveSpeed * Time.deltaTime);
            Vector2 _pos = transform.position;
            _pos.x = Mathf.Clamp(transform.position.x, _leftBoundary.position.x, _rightBoundary.position.x);
            transform.position = _pos;
        }
    }

    /// <summary>
    /// On Left/Right button click for moving the player in mobile aspect
    /// </summary>
    /// <param name="direction">Direction type in the form of string</param>
    public void Move(string direction)
    {
        // ToUpper makes the match case-insensitive; other strings are ignored.
        switch (direction.ToUpper())
        {
            case "LEFT":
                leftBtnPressed = true;
                break;
            case "RIGHT":
                rightBtnPressed = true;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Reset the condition while executing Update() method
    /// </summary>
    /// <param name="direction"></param>
    public void Stop(string direction)
    {
        // Must be paired with Move for the same direction, or the player keeps moving.
        switch (direction.ToUpper())
        {
            case "LEFT":
                leftBtnPressed = false;
                break;
            case "RIGHT":
                rightBtnPressed = false;
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Attack/Shoot method when Attack button Clicked
    /// </summary>
    public void Attack()
    {
        // One bullet per call; the pool set up in Start provides it.
        PoolManager.Instance.ReuseObject(bulletPrefab, bulletSpawnPoint.position, Quaternion.identity);
    }
}
