/*
 * Plain data holder of seven integer fields, with no methods or logic.
 */
using UnityEngine;

public class Structure {
    public int Id;
    public int Type;
    public int SubjectId;
    public int LWeaponId;
    public int RWeaponId;
    public int OrnamentId;
    public int MaterialId;
}
