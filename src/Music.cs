/*
 * Plain data holder of an integer Id and Type and a string Name.
 */
using UnityEngine;

public class Music {
    public int Id;
    public int Type;
    public string Name;
}
