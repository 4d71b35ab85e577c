/*
 * Plain data holder of integers: Id, NpcId, five fields PropA to PropE, MinN and MaxN.
 */
using UnityEngine;

public class Fish {
    public int Id;
    public int NpcId;
    public int PropA;
    public int PropB;
    public int PropC;
    public int PropD;
    public int PropE;
    public int MinN;
    public int MaxN;
}
