/*
 * Speeds and a fall height that AttackManager passes to Weapon09's slam.
 */
using System;

[Serializable]
public class PhysicalSetup {
    public float yFallPoint;
    public float chaseSpeed = 4f;
    public float fallSpeed = 4.5f;
    public float raiseSpeed = 3f;
}
