/*
 * Plain data holder whose fields match Weapon's first nine, plus State, with no methods.
 */
using UnityEngine;

public class Tool {
    public int Id;
    public int Type;
    public int NameTX;
    public int IconId;
    public string ZModel;
    public string FModel;
    public int TipsTX;
    public int ShowTX;
    public int MaxDp;
    public int State;
}
