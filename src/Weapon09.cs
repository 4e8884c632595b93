/*
 * Performs the boss's ground slam, driven by AttackManager.AtkCodeW09 calling LaunchAttack every
 * frame. Each call runs four steps in order: capture the player's x and the boss's height once,
 * slide toward that x, fall to yPoint after a standby, and rise again. Rising needs a later delay
 * to have passed and the slam to be complete. The slam completes only when the collider meets an
 * object tagged Ground and the camera shake that follows has finished. Once the boss is back up,
 * ResetStates re-arms the timers and flags, and isTimeToAttack is cleared.
 */
using DG.Tweening;
using UnityEngine;

public class Weapon09 : MonoBehaviour {
    public static Weapon09 Instance;

    public Transform cameraToShake;
    private PolygonCollider2D _col;

    /// <summary>
    /// Both delays are armed on the first call of an attack. Starting at t=10, IsStop is set after
    /// t=10.35, the fall begins after t=10.7, and the rise cannot start before t=14.7.
    /// </summary>
    private readonly float _standbyDuration = .7f;
    private float _toSlamDelay;
    private float _toRaiseDelay;
    private bool _isCompleteSlam;

    private bool _isStartSlamDelay = true;
    private bool _isStartRaiseDelay = true;

    private bool _isPosCaptured;
    private float _xAxisPlayer;
    private float _yAxisEnemyAI;

    private void Awake() => Instance = this;

    private void Start() {
        _col = GetComponent<PolygonCollider2D>();
    }

    public void LaunchAttack(StatePatternEnemyAI enemyAI, float chaseSpeed, float fallSpeed, float raiseSpeed, float yPoint) {
        CaptureAxis(enemyAI);
        ChaseAtX(enemyAI, chaseSpeed);
        SlamGround(enemyAI, fallSpeed, yPoint);
        RaiseUp(enemyAI, raiseSpeed);
    }

    /// <summary>
    /// The player's x is taken once per attack, so the boss aims where the player was at the start,
    /// not where the player is now. The boss's height is taken with it, to rise back to.
    /// </summary>
    private void CaptureAxis(StatePatternEnemyAI enemyAI) {
        if (!_isPosCaptured) {
            Vector2 pos = GameObject.FindGameObjectWithTag("Player").transform.position;

            _xAxisPlayer = pos.x;
            _yAxisEnemyAI = enemyAI.transform.position.y;
            _isPosCaptured = true;
        }
    }

    // ======================================
    private void ChaseAtX(StatePatternEnemyAI enemyAI, float chaseSpeed) {
        // Moves only in x, and runs on every frame of the attack, so it overlaps the standby and
        // the fall.
        if (!IsAtPosition(enemyAI.transform.position.x, _xAxisPlayer)) {
            enemyAI.transform.position = Vector2.MoveTowards(enemyAI.transform.position, new Vector2(_xAxisPlayer, enemyAI.transform.position.y), chaseSpeed * Time.deltaTime);
        }
    }

    private void SlamGround(StatePatternEnemyAI enemyAI, float fallSpeed, float yPoint) {
        StartSlamDelay();

        // Halfway through the standby the animator is told to stop, before the fall starts.
        if (Time.time > _toSlamDelay - (_standbyDuration / 2f))
            enemyAI.topengAnimator.SetBool("IsStop", true);

        if (Time.time > _toSlamDelay) {
            // Without a Ground contact, _isCompleteSlam never becomes true, so the boss never
            // rises.
            if (!IsAtPosition(enemyAI.transform.position.y, yPoint) && !_isCompleteSlam) {
                enemyAI.transform.position = Vector2.MoveTowards(enemyAI.transform.position, new Vector2(enemyAI.transform.position.x, yPoint), fallSpeed * Time.deltaTime);

                if (IsAtPosition(enemyAI.transform.position.y, yPoint)) {
                    Debug.Log("Is Trigger" + _col.isTrigger);
                }

            }
        }
    }

    private void RaiseUp(StatePatternEnemyAI enemyAI, float raiseSpeed) {
        StartRaiseDelay();

        if (Time.time > _toRaiseDelay) {
            if (_isCompleteSlam) {
                // On reaching the captured height, it restores the animator and re-arms the
                // timers. It also moves the camera back to x=0, y=0, keeping z, and clears
                // isTimeToAttack so the calls stop.
                if (!IsAtPosition(enemyAI.transform.position.y, _yAxisEnemyAI)) {
                    enemyAI.transform.position = Vector2.MoveTowards(enemyAI.transform.position, new Vector2(enemyAI.transform.position.x, _yAxisEnemyAI), raiseSpeed * Time.deltaTime);
                } else {
                    enemyAI.topengAnimator.SetBool("IsStop", false);

                    ResetStates();
                    cameraToShake.transform.position = new Vector3(0, 0, cameraToShake.transform.position.z);
                    enemyAI.isTimeToAttack = false;
                }
            }
        }
    }

    private void ResetStates() {
        _isPosCaptured = false;
        _isStartSlamDelay = true;
        _isCompleteSlam = false;
        _isStartRaiseDelay = true;
    }
    // ======================================


    private bool IsAtPosition(float position, float target) {
        // Mathf.Approximately allows only a tiny tolerance, so these checks rely on MoveTowards
        // landing exactly on the target.
        return Mathf.Approximately(position, target);
    }

    private void StartSlamDelay() {
        if (_isStartSlamDelay) {
            _toSlamDelay = _standbyDuration + Time.time;
            _isStartSlamDelay = false;
        }
    }

    private void StartRaiseDelay() {
        if (_isStartRaiseDelay) {
            _toRaiseDelay = _standbyDuration + 4f + Time.time;
            _isStartRaiseDelay = false;
        }
    }

    /// <summary>
    /// Trigger mode stays on during a one-second camera shake of 0.1 units in x with 20 vibrations.
    /// OnFinishedAttack then turns trigger mode off and marks the slam complete, which RaiseUp
    /// waits for.
    /// </summary>
    private void OnTriggerEnter2D(Collider2D other) {
        if (other.tag == "Ground") {
            Debug.Log("Is Trigger" + _col.isTrigger);
            _col.isTrigger = true;

            SoundManager.Instance.PlayingSound("gempa", SoundManager.Instance.CurrentSoundVol);

            cameraToShake.DOShakePosition(1f, new Vector3(0.1f, 0, 0), 20)
                .OnComplete(() => OnFinishedAttack());
        }
    }

    private void OnFinishedAttack() {
        _col.isTrigger = false;
        _isCompleteSlam = true;
    }
}
