/*
 * Plain data holder of integer fields and one string Model, with no methods.
 */
using UnityEngine;

public class Back {
    public int Id;
    public int Type;
    public int NameTX;
    public int IconId;
    public string Model;
    public int TipsTX;
    public int ShowTX;
    public int State;
}
