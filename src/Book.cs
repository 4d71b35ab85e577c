/*
 * Plain data holder of integer fields only, with no methods.
 */
using UnityEngine;

public class Book {
    public int Id;
    public int Type;
    public int IconId;
    public int NameTX;
    public int BuiNum;
    public int BuiMJ;
    public int State;
    public int Cn;
    /// <summary>
    /// Six id and quantity pairs follow, PropAId with PropAQTY through PropFId with PropFQTY, with
    /// each id directly before its quantity.
    /// </summary>
    public int PropAId;
    public int PropAQTY;
    public int PropBId;
    public int PropBQTY;
    public int PropCId;
    public int PropCQTY;
    public int PropDId;
    public int PropDQTY;
    public int PropEId;
    public int PropEQTY;
    public int PropFId;
    public int PropFQTY;
    public int BuildIcon;
    public int PropTime;
    public int PropEp;
    public int TalentA;
    public int TalentB;
    public int FriendC;
    public int FriendD;
}
