/*
 * Plain data holder of eight integer fields, with no methods or validation.
 */
using UnityEngine;

public class Guide {
    public int Id;
    public int Type;
    public int TiTX;
    public int TaTX;
    public int TipsTX;
    public int ObjId;
    public int Par;
    public int PropID;
}
