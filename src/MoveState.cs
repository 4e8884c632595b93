/*
 * Move behaviour for the enemy: on entry it picks a waypoint other than the current one and walks
 * there at moveSpeed. Once it has arrived and the shared delay has passed, it randomly switches to
 * idle or attack. The chosen point is kept until the state is left.
 */
using UnityEngine;

public class MoveState : IEnemyState
{
    // FIELDS
    private readonly StatePatternEnemyAI _enemy;

    /// <summary>
    /// Set after a waypoint is chosen so the choice stays fixed for this visit; both exit
    /// transitions reset it.
    /// </summary>
    private bool _isGotNumberOnce;
    private int _randomPoint;

    // CONSTRUCTOR
    public MoveState(StatePatternEnemyAI statePattern)
    {
        _enemy = statePattern;
    }

    // METHODS
    public void UpdateState()
    {
        GetRandomPoint();
        MoveToPoint();
    }

    // STATES
    public void ToIdleState()
    {
        _isGotNumberOnce = false;

        _enemy.isTimeToIdle = true;
        _enemy.isTimeToMove = false;
        _enemy.isTimeToAttack = false;

        ActivateGlobalDelay();

        _enemy.toState = _enemy.idleState;
    }

    public void ToMoveState()
    {
        Debug.Log("BUGGED");
    }

    public void ToAttackState()
    {
        _isGotNumberOnce = false;

        _enemy.isTimeToIdle = false;
        _enemy.isTimeToMove = false;
        _enemy.isTimeToAttack = true;

        ActivateGlobalDelay();
        _enemy.toState = _enemy.attackState;
    }

    public void ToMoveWithAttackState()
    {
    }

    private void ToNextState()
    {
        switch (Random.Range(0, 2))
        {
            case 0:
                Debug.Log("Idle");
                ToIdleState();
                break;

            case 1:
                Debug.Log("Attack");
                ToAttackState();
                break;
        }
    }

    private void MoveToPoint()
    {
        if (_enemy.isTimeToMove)
        {
            // MoveTowards never overshoots the target; at moveSpeed 3 and 60 frames per second it
            // steps 0.05 units a frame.
            _enemy.transform.position = Vector2.MoveTowards(_enemy.transform.position,
                _enemy.wayPoints[_randomPoint].position, _enemy.moveSpeed * Time.deltaTime);

            if (IsArrived(_randomPoint) && Time.time > _enemy.tempGlobalDelay)
            {
                ToNextState();
            }
        }
    }

    private void GetRandomPoint()
    {
        if (!_isGotNumberOnce)
        {
            _randomPoint = Random.Range(0, _enemy.wayPoints.Length);
            // Redraws until the index differs from the last target, so consecutive moves never
            // target the same waypoint.
            while (_randomPoint == _enemy.currentPointIndex)
            {
                _randomPoint = Random.Range(0, _enemy.wayPoints.Length);
            }

            _enemy.currentPointIndex = _randomPoint;
            _isGotNumberOnce = true;
        }
    }

    private bool IsArrived(int indexPoint)
    {
        // Compares positions for exact equality, not within a tolerance.
        return _enemy.transform.position.Equals(_enemy.wayPoints[indexPoint].position);
    }

    private void ActivateGlobalDelay()
    {
        _enemy.tempGlobalDelay = StatePatternEnemyAI.globalDelay + Time.time;
    }
}
