/*
 * Plain data holder of nine integer fields, with no methods or validation.
 */
using UnityEngine;

public class Feed {
    public int Id;
    public int NpcId;
    public int OutP;
    public int OutPN;
    public int InP;
    public int InPN;
    public int Time;
    public int Name;
    public int Ep;
}
