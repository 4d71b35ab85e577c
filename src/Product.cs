/*
 * Plain data holder of five integers: Id, Type, PropId, Amount and Ratio.
 */
using UnityEngine;

public class Product {
    public int Id;
    public int Type;
    public int PropId;
    public int Amount;
    public int Ratio;
}
