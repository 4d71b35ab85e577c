/*
 * Plain data holder with an integer Id and four float fields, SpotA to SpotD.
 */
using UnityEngine;

public class Action {
    public int Id;
    public float SpotA;
    public float SpotB;
    public float SpotC;
    public float SpotD;
}
