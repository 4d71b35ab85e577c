/*
 * Plain data holder with integer fields, two model strings ZModel and FModel, and a float MinRange
 * and MaxRange pair.
 */
using UnityEngine;

public class Weapon {
    public int Id;
    public int Type;
    public int NameTX;
    public int IconId;
    public string ZModel;
    public string FModel;
    public int TipsTX;
    public int ShowTX;
    public int MaxDp;
    public int PropId;
    public int PropNum;
    public int Hurt;
    public float MinRange;
    public float MaxRange;
    public int State;
}
