/*
 * Plain data holder with exactly the same fields, in the same order, as Back.
 */
using UnityEngine;

public class Suit {
    public int Id;
    public int Type;
    public int NameTX;
    public int IconId;
    public string Model;
    public int TipsTX;
    public int ShowTX;
    public int State;
}
