/*
 * Plain data holder of two integers, Id and Num, with no behaviour.
 */
using UnityEngine;

public class MapPn {
    public int Id;
    public int Num;
}
