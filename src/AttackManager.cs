/*
 * Drives the boss's attacks. In Start, each bossWeapons entry becomes an int attack ID, and the
 * launcher for that weapon is made ready: W01 gets a projectile pool for each eye, and W02 to W08
 * cache a UbhShotCtrl from a named child of an eye, the forehead or the mouth. AttackState reads
 * AttackIDs and SearchDurationAttackByID to draw an attack and its end time. It then calls the
 * matching AtkCode method every frame until that method clears enemyAI.isTimeToAttack. W01 to W08
 * move the boss to a spot, raise the animator's IsStop flag two seconds before the end time and
 * fire one second before it; W09 passes each frame to Weapon09.
 */
using System.Collections.Generic;
using DG.Tweening;
using UnityBulletHell;
using UnityEngine;

public class AttackManager : MonoBehaviour {
    /// <summary>
    /// Set in Awake, so other objects can use it from their Start onward. A second AttackManager
    /// would replace the first.
    /// </summary>
    public static AttackManager Instance;

    /// <summary>
    /// Filled once in Start in bossWeapons order, and duplicates are kept. A weapon listed twice
    /// therefore has two chances in AttackState's draw.
    /// </summary>
    private List<int> _attackIDs = new List<int>();

    /// <summary>
    /// Each entry is both an attack AttackState can draw and a launcher that InitiateWeapons sets
    /// up. W09 needs no setup here but still joins the draw.
    /// </summary>
    [Header("List Attacks")]
    public Weapon[] bossWeapons = new Weapon[3];

    /**
     * DAPATKAN ID SAAT MENYERANG 
     */

    [Header("Attack Duration")]
    public float durationW01;
    public float durationW02;
    public float durationW03;
    public float durationW04;
    public float durationW05;
    public float durationW06;
    public float durationW07;
    public float durationW08;
    public float durationW09;

    [Header("Physical Weapon")]
    public PhysicalSetup physical;

    /// <summary>
    /// Both eye pools use this one size.
    /// </summary>
    [Header("Projectile Pool Size")]
    public int poolSizeW01;

    [Header("Projectile Weapon")]
    public ProjectileSetup projLeftEye;
    public ProjectileSetup projRightEye;

    /// <summary>
    /// InitiateWeapons looks up children named W02 to W08 under these points, so such a child must
    /// exist for every weapon listed in bossWeapons.
    /// </summary>
    [Header("Bullet Spawn Points")]
    public Transform leftEye;
    public Transform rightEye;
    public Transform forehead;
    public Transform mouth;

    PoolManager _leftEyePool;
    PoolManager _rightEyePool;
    Transform _tempParent1;

    [Header("UBH Weapons")]
    private UbhShotCtrl ubhLeftW02;
    private UbhShotCtrl ubhRight02;
    private UbhShotCtrl ubhLeftW03;
    private UbhShotCtrl ubhRight03;
    private UbhShotCtrl ubhTopW04;
    private UbhShotCtrl ubhTopW05;
    private UbhShotCtrl ubhTopW06;
    private UbhShotCtrl ubhBottom07;
    private UbhShotCtrl ubhBottom08;

    /// <summary>
    /// Limits the "laser" sound in AtkCodeW01 to one play per volley. It is cleared while the boss
    /// travels and when it goes idle, and set on the frame it fires.
    /// </summary>
    private bool _playSoundOnce;

    public Transform TempParent1 {
        set { _tempParent1 = value; }
        get { return _tempParent1; }
    }

    /// <summary>
    /// List.ToArray returns a new array on each call, so callers cannot change the list. It is
    /// empty until Start has run.
    /// </summary>
    public int[] AttackIDs {
        get {
            return _attackIDs.ToArray();
        }
    }

    private void Awake() {
        Instance = this;
    }

    private void Start() {
        /**
         * 1. Pool the Attack types (refer on enum Weapon) to List
         * 2. Initiate Attack According on the List types 
         */
        PoolAttackTypes(bossWeapons);

        // Runs after PoolAttackTypes, and both read bossWeapons, so the draw list and the readied
        // launchers match entry for entry. A duplicate W01 creates its pools again and replaces
        // the first ones.
        for (int i = 0; i < bossWeapons.Length; i++) {
            InitiateWeapons(bossWeapons[i]);
        }
    }



    // 1 projectile weapon
    private void CreatePoolProjectile() {
        // Each eye gets its own pool of poolSizeW01 copies of its prefab, passing the eye and a
        // zero offset. Every Weapon01 then found under that eye, inactive ones included (the true
        // argument), is set to travel left for the left eye or right for the right eye.
        _leftEyePool = new PoolManager();

        _leftEyePool.CreatePool(projLeftEye.prefab, poolSizeW01, leftEye, Vector2.zero);

        // left
        Weapon01[] weapon01Left = leftEye.GetComponentsInChildren<Weapon01>(true);

        for (int i = 0; i < weapon01Left.Length; i++) {
            weapon01Left[i].isReverse = true;
            // TParent is where Weapon01.OnObjectReuse reparents the bullet before zeroing its
            // local position, so the bullet restarts at this eye.
            weapon01Left[i].TParent = leftEye;
        }

        // right
        _rightEyePool = new PoolManager();

        _rightEyePool.CreatePool(projRightEye.prefab, poolSizeW01, rightEye, Vector2.zero);

        Weapon01[] weapon01Right = rightEye.GetComponentsInChildren<Weapon01>(true);

        for (int i = 0; i < weapon01Right.Length; i++) {
            weapon01Right[i].isReverse = false;
            weapon01Right[i].TParent = rightEye;
        }
    }

    /// <summary>
    /// AttackState adds this duration to Time.time to get an absolute end time. An ID with no case
    /// gives 0, which makes the end time the current frame. The AtkCode methods idle at end−2 and
    /// fire at end−1. A 1.5 s duration drawn at t=10 gives end 11.5: the idle check is already true
    /// on arrival, and the fire check holds from t=10.5. So a duration under 1 s can fire on the
    /// arrival frame.
    /// </summary>
    public float SearchDurationAttackByID(int attackID) {
        float duration = 0f;

        switch (attackID) {
            case (int)Weapon.W01_Reserved:
                duration = durationW01;
                break;

            case (int)Weapon.W02:
                duration = durationW02;
                break;

            case (int)Weapon.W03:
                duration = durationW03;
                break;

            case (int)Weapon.W04:
                duration = durationW04;
                break;

            case (int)Weapon.W05:
                duration = durationW05;
                break;

            case (int)Weapon.W06:
                duration = durationW06;
                break;

            case (int)Weapon.W07:
                duration = durationW07;
                break;

            case (int)Weapon.W08:
                duration = durationW08;
                break;

            case (int)Weapon.W09:
                duration = durationW09;
                break;
            default:
                break;
        }

        return duration;
    }

    /// <summary>
    /// Casts each Weapon enum value to its int ID and appends it, keeping both order and
    /// duplicates.
    /// </summary>
    private void PoolAttackTypes(Weapon[] weapon) {
        // Get the list of AttackID but mutable
        for (int i = 0; i < weapon.Length; i++) {
            _attackIDs.Add((int)weapon[i]);
        }
    }

    /// <summary>
    /// Has no W09 case, because that weapon's launcher is the Weapon09 singleton. Transform.Find
    /// returns null for a missing child, and the GetComponent call on that null then throws.
    /// </summary>
    private void InitiateWeapons(Weapon weapon) {
        switch (weapon) {
            case Weapon.W01_Reserved:
                CreatePoolProjectile();
                break;

            case Weapon.W02:
                ubhLeftW02 = leftEye.Find("W02").GetComponent<UbhShotCtrl>();
                ubhRight02 = rightEye.Find("W02").GetComponent<UbhShotCtrl>();
                break;

            case Weapon.W03:
                ubhLeftW03 = leftEye.Find("W03").GetComponent<UbhShotCtrl>();
                ubhRight03 = rightEye.Find("W03").GetComponent<UbhShotCtrl>();
                break;

            case Weapon.W04:
                ubhTopW04 = forehead.Find("W04").GetComponent<UbhShotCtrl>();
                break;

            case Weapon.W05:
                ubhTopW05 = forehead.Find("W05").GetComponent<UbhShotCtrl>();
                break;

            case Weapon.W06:
                ubhTopW06 = forehead.Find("W06").GetComponent<UbhShotCtrl>();
                break;

            case Weapon.W07:
                ubhBottom07 = mouth.Find("W07").GetComponent<UbhShotCtrl>();
                break;

            case Weapon.W08:
                ubhBottom08 = mouth.Find("W08").GetComponent<UbhShotCtrl>();
                break;

            default:
                break;
        }
    }

    public void ShotTest() {
        ubhLeftW02.StartShotRoutine();
        ubhRight02.StartShotRoutine();
    }

    /// <summary>
    /// Both checks compare exact positions with no tolerance. The approach ends on the frame
    /// MoveTowards returns the target itself, which it does once the remaining distance is at most
    /// moveSpeed * deltaTime. With moveSpeed 3 at 50 frames a second, that distance is 0.06 units.
    /// </summary>
    bool IsAtOrigin(StatePatternEnemyAI enemyAI) {
        return Equals(enemyAI.transform.position, enemyAI.originPosition);
    }

    bool IsArrived(StatePatternEnemyAI enemyAI, Vector3 targetPosition) {
        return Equals(enemyAI.transform.position, targetPosition);
    }

    /// <summary>
    /// atkEndTime is an absolute time, the attack's start plus its duration. For example, with a
    /// start at t=10 and duration 5: move to origin, go idle at t&gt;13, fire at t&gt;14.
    /// </summary>
    public void AtkCodeW01(StatePatternEnemyAI enemyAI, float atkEndTime) {
        // No timing check runs until the boss reaches originPosition. If it arrives late, the idle
        // and fire steps both fall on the arrival frame.
        if (!IsAtOrigin(enemyAI)) {
            enemyAI.transform.position = Vector2.MoveTowards(enemyAI.transform.position, enemyAI.originPosition, enemyAI.moveSpeed * Time.deltaTime);
            _playSoundOnce = false;
        } else {
            if (Time.time > atkEndTime - 2f) {
                if (enemyAI.isTimeToAttack) {
                    // start animation to idle
                    enemyAI.topengAnimator.SetBool("IsStop", true);
                    // Re-armed here too, for a volley that starts at the origin.
                    _playSoundOnce = false;
                }
            }

            if (Time.time > atkEndTime - 1f) {
                // Fires only once. Clearing IsStop and isTimeToAttack below means neither guard
                // holds on later frames, and AttackState then waits for Time.time to pass
                // atkEndTime.
                if (enemyAI.topengAnimator.GetBool("IsStop")) {
                    if (!_playSoundOnce) {
                        SoundManager.Instance.PlayingSound("laser", SoundManager.Instance.CurrentSoundVol);
                        _playSoundOnce = true;
                    }

                    // shooting projectile ovee eyes 
                    projLeftEye.Shoot(_leftEyePool, projLeftEye.prefab, leftEye.position);
                    projRightEye.Shoot(_rightEyePool, projRightEye.prefab, rightEye.position);

                    enemyAI.topengAnimator.SetBool("IsStop", false);

                    enemyAI.isTimeToAttack = false;
                }
            }
        }
    }

    /// <summary>
    /// Follows the same timeline as AtkCodeW01, with no sound. The boss goes to the waypoint
    /// AttackState drew, and both eyes' W02 controllers fire. AtkCodeW03 does the same with the W03
    /// controllers.
    /// </summary>
    public void AtkCodeW02(StatePatternEnemyAI enemyAI, int randomWPIndex, float atkEndTime) {
        if (!IsArrived(enemyAI, enemyAI.wayPoints[randomWPIndex].position)) {
            enemyAI.transform.position = Vector2.MoveTowards(enemyAI.transform.position, enemyAI.wayPoints[randomWPIndex].position, enemyAI.moveSpeed * Time.deltaTime);
        } else { // a little infront of A.k.A on the eye pos

            if (Time.time > atkEndTime - 2f) {
                if (enemyAI.isTimeToAttack) {
                    // start animation to idle
                    enemyAI.topengAnimator.SetBool("IsStop", true);
                }
            }

            if (Time.time > atkEndTime - 1f) {
                if (enemyAI.topengAnimator.GetBool("IsStop")) {
                    ubhLeftW02.StartShotRoutine();
                    ubhRight02.StartShotRoutine();

                    enemyAI.topengAnimator.SetBool("IsStop", false);

                    enemyAI.isTimeToAttack = false;
                }

            }

        }
    }

    public void AtkCodeW03(StatePatternEnemyAI enemyAI, int randomWPIndex, float atkEndTime) {
        if (!IsArrived(enemyAI, enemyAI.wayPoints[randomWPIndex].position)) {
            enemyAI.transform.position = Vector2.MoveTowards(enemyAI.transform.position, enemyAI.wayPoints[randomWPIndex].position, enemyAI.moveSpeed * Time.deltaTime);
        } else { // a little infront of A.k.A on the eye pos

            if (Time.time > atkEndTime - 2f) {
                if (enemyAI.isTimeToAttack) {
                    // start animation to idle
                     enemyAI.topengAnimator.SetBool("IsStop", true);
                }
            }

            if (Time.time > atkEndTime - 1f) {
                if (enemyAI.topengAnimator.GetBool("IsStop")) {
                    ubhLeftW03.StartShotRoutine();
                    ubhRight03.StartShotRoutine();
                    enemyAI.topengAnimator.SetBool("IsStop", false);
                    enemyAI.isTimeToAttack = false;
                }

            }
        }
    }

    /// <summary>
    /// W04 to W08 always go to wayPoints[1], so the enemy needs at least two waypoints. W04 and W05
    /// each fire one forehead controller and clear IsStop themselves.
    /// </summary>
    public void AtkCodeW04(StatePatternEnemyAI enemyAI, float atkEndTime) {
        if (!IsArrived(enemyAI, enemyAI.wayPoints[1].position)) { // forehead waypoint[1]
            enemyAI.transform.position = Vector2.MoveTowards(enemyAI.transform.position, enemyAI.wayPoints[1].position, enemyAI.moveSpeed * Time.deltaTime);
        } else {

            if (Time.time > atkEndTime - 2f) {
                if (enemyAI.isTimeToAttack) {
                    // start animation to idle
                    enemyAI.topengAnimator.SetBool("IsStop", true);
                }
            }

            if (Time.time > atkEndTime - 1f) {
                if (enemyAI.topengAnimator.GetBool("IsStop")) {
                    ubhTopW04.StartShotRoutine();
                    enemyAI.topengAnimator.SetBool("IsStop", false);
                    enemyAI.isTimeToAttack = false;
                }
            }
        }
    }

    public void AtkCodeW05(StatePatternEnemyAI enemyAI, float atkEndTime) {
        if (!IsArrived(enemyAI, enemyAI.wayPoints[1].position)) { // forehead waypoint[1]
            enemyAI.transform.position = Vector2.MoveTowards(enemyAI.transform.position, enemyAI.wayPoints[1].position, enemyAI.moveSpeed * Time.deltaTime);
        } else {

            if (Time.time > atkEndTime - 2f) {
                if (enemyAI.isTimeToAttack) {
                    // start animation to idle
                    enemyAI.topengAnimator.SetBool("IsStop", true);
                }
            }

            if (Time.time > atkEndTime - 1f) {
                if (enemyAI.topengAnimator.GetBool("IsStop")) {
                    ubhTopW05.StartShotRoutine();
                    enemyAI.topengAnimator.SetBool("IsStop", false);
                    enemyAI.isTimeToAttack = false;
                }
            }
        }
    }

    /// <summary>
    /// Here, and in W07 and W08, the fire step checks isTimeToAttack instead of IsStop and leaves
    /// IsStop set. AttackState clears it when the attack ends.
    /// </summary>
    public void AtkCodeW06(StatePatternEnemyAI enemyAI, float atkEndTime) {
        if (!IsArrived(enemyAI, enemyAI.wayPoints[1].position)) { // forehead waypoint[1]
            enemyAI.transform.position = Vector2.MoveTowards(enemyAI.transform.position, enemyAI.wayPoints[1].position, enemyAI.moveSpeed * Time.deltaTime);
        } else {

            if (Time.time > atkEndTime - 2f) {
                if (enemyAI.isTimeToAttack) {
                    // start animation to idle
                    enemyAI.topengAnimator.SetBool("IsStop", true);
                }
            }

            if (Time.time > atkEndTime - 1f) {
                if (enemyAI.isTimeToAttack) {
                    ubhTopW06.StartShotRoutine();
                    enemyAI.isTimeToAttack = false;
                }
            }
        }
    }

    public void AtkCodeW07(StatePatternEnemyAI enemyAI, float atkEndTime) {
        if (!IsArrived(enemyAI, enemyAI.wayPoints[1].position)) { // mouth waypoint[1]
            enemyAI.transform.position = Vector2.MoveTowards(enemyAI.transform.position, enemyAI.wayPoints[1].position, enemyAI.moveSpeed * Time.deltaTime);
        } else {

            if (Time.time > atkEndTime - 2f) {
                if (enemyAI.isTimeToAttack) {
                    // start animation to idle
                    enemyAI.topengAnimator.SetBool("IsStop", true);
                }
            }

            if (Time.time > atkEndTime - 1f) {
                if (enemyAI.isTimeToAttack) {
                    ubhBottom07.StartShotRoutine();
                    enemyAI.isTimeToAttack = false;
                }
            }
        }
    }

    public void AtkCodeW08(StatePatternEnemyAI enemyAI, float atkEndTime) {
        if (!IsArrived(enemyAI, enemyAI.wayPoints[1].position)) { // mouth waypoint[1]
            enemyAI.transform.position = Vector2.MoveTowards(enemyAI.transform.position, enemyAI.wayPoints[1].position, enemyAI.moveSpeed * Time.deltaTime);
        } else {

            if (Time.time > atkEndTime - 2f) {
                if (enemyAI.isTimeToAttack) {
                    // start animation to idle
                    enemyAI.topengAnimator.SetBool("IsStop", true);
                }
            }

            if (Time.time > atkEndTime - 1f) {
                if (enemyAI.isTimeToAttack) {

                    ubhBottom08.StartShotRoutine();
                    enemyAI.isTimeToAttack = false;
                }
            }
        }
    }

    // fall -> go up auto (force)
    public void AtkCodeW09(StatePatternEnemyAI enemyAI, float atkEndTime) {
        // Passes every frame to Weapon09, which clears isTimeToAttack itself once the boss has
        // slammed and risen back. Reaching atkEndTime first also clears the flag, so the W09
        // duration limits how long the slam is driven.
        if (enemyAI.isTimeToAttack) {
            Weapon09.Instance.LaunchAttack(enemyAI, physical.chaseSpeed,
                physical.fallSpeed, physical.raiseSpeed, physical.yFallPoint);

            if (Time.time > atkEndTime) {
                enemyAI.isTimeToAttack = false;
            }

        }
    }

}
