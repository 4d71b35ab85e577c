/*
 * Plain data holder of five integer fields, with no methods or logic.
 */
using UnityEngine;

public class Friend {
    public int Id;
    public int NpcId;
    public int NpcIcon;
    public int NpcName;
    public int MaxLv;
}
