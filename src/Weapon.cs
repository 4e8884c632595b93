/// <summary>
/// Boss weapon IDs. AttackManager and AttackState use the int value of each entry as its attack ID.
/// </summary>
public enum Weapon {
    W01_Reserved,
    W02,
    W03,
    W04,
    W05,
    W06,
    W07,
    W08,
    W09
}
