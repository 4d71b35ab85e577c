/*
 * Plain data holder of nine integer fields, including integer PosX, PosY and PosZ.
 */
using UnityEngine;

public class Matrix {
    public int Id;
    public int Type;
    public int NpcId;
    public int ReBID;
    public int MapId;
    public int PosX;
    public int PosY;
    public int PosZ;
    public int Ep;
}
