/*
 * Runs the boss's attack phase as an IEnemyState. On its first update after entry, it draws a
 * waypoint and an attack ID, and the attack's duration gives an absolute end time. Every update
 * then calls the matching AttackManager AtkCode method. Once that method has cleared
 * isTimeToAttack and the end time has passed, it picks idle or move at random. It also clears its
 * draw flags, so the next entry draws again.
 */
using UnityEngine;
using Random = UnityEngine.Random;

/**
 * Code Algo buat dapetin attack ID (pake random index from AttackManager.AttackIDs)
 * Kebanyakan Ada di Update
 * - Buat Ngecek apakah enemyAI si WP, sind Random dan ada di Update
 */
public class AttackState : IEnemyState {

    private readonly StatePatternEnemyAI _enemy;

    private int _currentAttackID;
    private int _currentIndexAttackID;
    private float _attackEndTime;

    private bool _isGetRandomAttack;
    private bool _isGetRandomWP;

    private int _randomPoint;

    Vector2 playerPosition;

    public AttackState(StatePatternEnemyAI statePattern) {
        _enemy = statePattern;
    }

    /// <summary>
    /// The draws must come before LaunchAttack, so that W02 and W03 have _randomPoint and
    /// _attackEndTime on the first frame.
    /// </summary>
    public void UpdateState() {
        SetupRandomWayPoint();
        SetupRandomAttack();
        LaunchAttack(_currentAttackID);
    }

    /// <summary>
    /// Clearing both draw flags makes the next entry draw a new attack and waypoint. The enemy
    /// flags and toState pass control to idleState.
    /// </summary>
    public void ToIdleState() {
        // Reset variable so that can found new random
        _isGetRandomAttack = false;
        _isGetRandomWP = false;
        _enemy.isTimeToIdle = true;
        _enemy.isTimeToMove = false;
        _enemy.isTimeToAttack = false;

        _enemy.toState = _enemy.idleState;
    }

    public void ToMoveState() {
        // Reset variable so that can found new random
        _isGetRandomAttack = false;
        _isGetRandomWP = false;
        _enemy.isTimeToIdle = false;
        _enemy.isTimeToMove = true;
        _enemy.isTimeToAttack = false;

        _enemy.toState = _enemy.moveState;
    }

    public void ToAttackState() {
        Debug.Log("BUGGED");
    }

    public void ToMoveWithAttackState() {
    }

    /// <summary>
    /// The int overload of Random.Range excludes the upper bound, so this gives 0 or 1 at even
    /// odds, and the default branch is never reached.
    /// </summary>
    private void ToNextState() {
        // Random IDLE or MOVE wkwk
        switch (Random.Range(0, 2)) {
            case 0:
                ToIdleState();
                break;

            case 1:
                ToMoveState();
                break;

            default:
                break;
        }
    }

    /// <summary>
    /// Leaving needs both conditions: the attack has fired (isTimeToAttack is false) and its time
    /// is over. An ID with no case only logs, on every frame, and the state is never left.
    /// </summary>
    private void LaunchAttack(int attackID) {
        switch (attackID) {
            case (int)Weapon.W01_Reserved:
                AttackManager.Instance.AtkCodeW01(_enemy, _attackEndTime);

                if (!_enemy.isTimeToAttack && (Time.time > _attackEndTime)) {
                    ToNextState();
                }
                break;

            case (int)Weapon.W02:
                AttackManager.Instance.AtkCodeW02(_enemy, _randomPoint, _attackEndTime);

                if (!_enemy.isTimeToAttack && (Time.time > _attackEndTime)) {
                    ToNextState();
                }
                break;

            case (int)Weapon.W03:
                AttackManager.Instance.AtkCodeW03(_enemy, _randomPoint, _attackEndTime);

                if (!_enemy.isTimeToAttack && (Time.time > _attackEndTime)) {
                    ToNextState();
                }
                break;

            case (int)Weapon.W04:
                AttackManager.Instance.AtkCodeW04(_enemy, _attackEndTime);

                if (!_enemy.isTimeToAttack && (Time.time > _attackEndTime)) {
                    ToNextState();
                }
                break;

            case (int)Weapon.W05:
                AttackManager.Instance.AtkCodeW05(_enemy, _attackEndTime);

                if (!_enemy.isTimeToAttack && (Time.time > _attackEndTime)) {
                    ToNextState();
                }
                break;

            case (int)Weapon.W06:
                AttackManager.Instance.AtkCodeW06(_enemy, _attackEndTime);

                // W06 to W08 leave IsStop set after firing, so it is cleared here before the state
                // changes.
                if (!_enemy.isTimeToAttack && (Time.time > _attackEndTime)) {
                    _enemy.topengAnimator.SetBool("IsStop", false);

                    ToNextState();
                }
                break;

            case (int)Weapon.W07:
                AttackManager.Instance.AtkCodeW07(_enemy, _attackEndTime);

                if (!_enemy.isTimeToAttack && (Time.time > _attackEndTime)) {
                    _enemy.topengAnimator.SetBool("IsStop", false);
                    ToNextState();
                }
                break;

            case (int)Weapon.W08:
                AttackManager.Instance.AtkCodeW08(_enemy, _attackEndTime);

                if (!_enemy.isTimeToAttack && (Time.time > _attackEndTime)) {
                    _enemy.topengAnimator.SetBool("IsStop", false);
                    ToNextState();
                }
                break;

            case (int)Weapon.W09:
                AttackManager.Instance.AtkCodeW09(_enemy, _attackEndTime);

                if (!_enemy.isTimeToAttack && (Time.time > _attackEndTime)) {
                    ToNextState();
                }
                break;

            default:
                Debug.Log("Can't found AttackID !");
                break;
        }
    }

    /// <summary>
    /// Setup random all condition
    /// </summary>
    private void SetupRandomAttack() {
        // Runs once per entry. The loop rerolls until the index differs from the last one; with
        // three entries and a last index of 1, only 0 or 2 can come out. A duplicated ID in
        // another slot can still repeat. A single entry skips the loop, since a reroll could never
        // succeed. An empty list throws at the array read. _currentIndexAttackID starts at 0, so
        // with two or more entries the first draw never picks index 0.
        if (!_isGetRandomAttack) { 
            int[] getAttackIDs = AttackManager.Instance.AttackIDs; 
            int maxAttackIDsRange = getAttackIDs.Length; 
 
            // Bypass if it match for the _currentIndexAttackID, so it always random different value 
            int randomIndexList = Random.Range(0, maxAttackIDsRange); 
 
            while (maxAttackIDsRange > 1 && randomIndexList == _currentIndexAttackID) { 
                randomIndexList = Random.Range(0, maxAttackIDsRange); 
            }
            
            // Try to range on the list from 0 - list.Weapon
            _currentIndexAttackID = randomIndexList;

            // Get the shuffle of attack ID from AttackManager                 
            _currentAttackID = getAttackIDs[_currentIndexAttackID];

            _attackEndTime = AttackManager.Instance.SearchDurationAttackByID(_currentAttackID) + Time.time;

            _isGetRandomAttack = true;
        }
    }

    /// <summary>
    /// Setup random Way Point
    /// </summary>
    private void SetupRandomWayPoint() {
        // Uses the same reroll, keyed on the enemy's currentPointIndex, which it then updates.
        // wayPoints must not be empty, because AtkCodeW02 and W03 index it with _randomPoint.
        if (!_isGetRandomWP) {
            _randomPoint = Random.Range(0, _enemy.wayPoints.Length);

            while (_enemy.wayPoints.Length > 1 && _randomPoint == _enemy.currentPointIndex) {
                _randomPoint = Random.Range(0, _enemy.wayPoints.Length);
            }

            _enemy.currentPointIndex = _randomPoint;

            _isGetRandomWP = true;
        }
    }

}
