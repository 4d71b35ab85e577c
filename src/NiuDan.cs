/*
 * Plain data holder of five integers: Id plus four fields AId to DId.
 */
using UnityEngine;

public class NiuDan {
    public int Id;
    public int AId;
    public int BId;
    public int CId;
    public int DId;
}
