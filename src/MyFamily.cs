/*
 * Plain data holder of five integer fields, including Prop and PropN, with no methods.
 */
using UnityEngine;

public class MyFamily {
    public int Id;
    public int state;
    public int buff;
    public int Prop;
    public int PropN;
}
