/*
 * Plain data holder with Car's fields minus Ani and Hang, plus an integer PetExtent.
 */
using UnityEngine;

public class Pet {
    public int Id;
    public int Type;
    public int NameTX;
    public int IconId;
    public string Model;
    public float Speen;
    public int TipsTX;
    public int ShowTX;
    public int State;
    public int PetExtent;
}
