/// <summary>
/// A state of the boss AI. StatePatternEnemyAI runs the current state's UpdateState every frame;
/// the To... methods switch to another state.
/// </summary>
public interface IEnemyState
{
    void UpdateState();
    void ToIdleState();
    void ToMoveState();
    void ToAttackState();
    void ToMoveWithAttackState();
}
