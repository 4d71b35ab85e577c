/*
 * Plain data holder of twenty public integer fields. Nothing here checks that MinLv does not
 * exceed MaxLv or that counts are positive.
 */
using UnityEngine;

public class Task {
    public int Id;
    public int MinLv;
    public int MaxLv;
    public int PassId;
    public int OpenNpc;
    public int EndNpc;
    public int Type;
    public int Title;
    public int OnTX;
    public int OffTX;
    public int TipsTX;
    public int NpcId;
    public int NpcNum;
    public int Exp;
    public int Gold;
    public int PropId;
    public int PropNum;
    public int NpcIcon;
    public int NpcName;
    public int Loop;
}
