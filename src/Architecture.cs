/*
 * Plain data holder of three position and three rotation floats, integer fields, a double UpTime
 * and an AcctonProp list.
 */
using System.Collections.Generic;
using UnityEngine;

public class Architecture {
    public int ID;
    public float x;
    public float y;
    public float z;
    public float Rotx;
    public float Roty;
    public float Rotz;
    public int Grid;
    public int Farm;
    public int isManufacture;
    /// <summary>
    /// Starts as an empty list, not null, on each new instance.
    /// </summary>
    public List<AcctonProp> prop = new List<AcctonProp>();
    public double  UpTime;
    public int MakingTime;
    public int MakingObj;
    public int MakingNumberObj;
}
