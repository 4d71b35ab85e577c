/*
 * Plain data holder of three integers, Id, Ratio and ProductId, with no methods.
 */
using UnityEngine;

public class Drop {
    public int Id;
    public int Ratio;
    public int ProductId;
}
