/*
 * Holds the shared data for an enemy driven by state objects. Each state reads and writes these
 * public flags, the delay timestamp and toState, which names the state updated each frame.
 */
using UnityEngine;

public class StatePatternEnemyAI : MonoBehaviour
{
    // FIELDS
    public float moveSpeed = 3f;

    // IDLE ATTRIBUTE
    [Header("Idle Attribute")]
    public bool isTimeToIdle;

    // MOVEMENT ATTRIBUTE
    [Header("Movement Attribute")]
    public bool isTimeToMove;

    // ATTACK ATTRIBUTE
    [Header("Attack Attribute")]
    public bool isTimeToAttack;

    // GLOBAL ATTRIBUTE
    [Space(5)] public const float globalDelay = 3f;
    /// <summary>
    /// Time.time after which the current state may transition; starting it at globalDelay makes the
    /// first idle decision come three seconds in.
    /// </summary>
    public float tempGlobalDelay;

    // ETC
    [Header("Etc")]
    [HideInInspector] public Vector3 originPosition;
    public Animator topengAnimator;
    public Transform[] wayPoints;
    [HideInInspector] public int currentPointIndex;

    [HideInInspector] public IEnemyState toState;
    [HideInInspector] public IdleState idleState;
    [HideInInspector] public MoveState moveState;
    [HideInInspector] public AttackState attackState;

    // METHODS
    private void Awake()
    {
        idleState = new IdleState(this);
        moveState = new MoveState(this);
        attackState = new AttackState(this);
        originPosition = transform.position;

        isTimeToIdle = true;
        tempGlobalDelay = globalDelay;
        // Starting at 1 keeps the first move from choosing waypoint 1.
        currentPointIndex = 1;
    }

    private void Start()
    {
        toState = idleState;
    }

    private void Update()
    {
        // No state runs during the first three seconds after the scene loads.
        if (Time.timeSinceLevelLoad > globalDelay)
        {
            toState.UpdateState();
        }
    }
}
