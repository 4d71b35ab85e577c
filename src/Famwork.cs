/*
 * Plain data holder of four integers, including a MinN and MaxN pair.
 */
using UnityEngine;

public class Famwork {
    public int Id;
    public int PropId;
    public int MinN;
    public int MaxN;
}
