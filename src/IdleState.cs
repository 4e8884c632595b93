/*
 * Idle behaviour for the enemy state machine: it waits until the shared delay passes, then
 * randomly hands control to the move or attack state. Each transition sets the enemy's flags,
 * restarts the delay and points toState at the next state.
 */
using UnityEngine;

public class IdleState : IEnemyState
{
    private readonly StatePatternEnemyAI _enemy;

    public IdleState(StatePatternEnemyAI statePattern)
    {
        _enemy = statePattern;
    }

    public void UpdateState()
    {
        HoldPosition();
    }

    public void ToIdleState()
    {
        Debug.Log("BUGGED");
    }

    public void ToMoveState()
    {
        _enemy.isTimeToIdle = false;
        _enemy.isTimeToMove = true;
        _enemy.isTimeToAttack = false;

        ActivateGlobalDelay();

        _enemy.toState = _enemy.moveState;
    }

    public void ToAttackState()
    {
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
        // Integer Random.Range excludes the upper bound, so this yields 0 or 1, an even split
        // between move and attack.
        switch (Random.Range(0, 2))
        {
            case 0:
                Debug.Log("Move");
                ToMoveState();
                break;

            case 1:
                Debug.Log("Attack");
                ToAttackState();
                break;
        }
    }

    private void HoldPosition()
    {
        if (_enemy.isTimeToIdle)
        {
            Vector2 position = _enemy.transform.position;
            _enemy.transform.position = position;

            if (Time.time > _enemy.tempGlobalDelay)
            {
                ToNextState();
            }
        }
    }

    private void ActivateGlobalDelay()
    {
        // Example: a transition at Time.time 10 sets the next allowed transition to 13, since
        // globalDelay is 3.
        _enemy.tempGlobalDelay = StatePatternEnemyAI.globalDelay + Time.time;
    }
}
