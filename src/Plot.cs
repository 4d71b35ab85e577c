/*
 * Plain data holder of integer fields plus the strings Area and PlotName, with no methods.
 */
using UnityEngine;

public class Plot {
    public int Id;
    public int Step;
    public int MinLv;
    public int MaxLv;
    public int PassId;
    public int PassStep;
    public int OpenType;
    public string Area;
    public int NpcId;
    public int NpcNum;
    public string PlotName;
}
