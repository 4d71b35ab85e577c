/*
 * Plain data holder of three integers, ID, Lv and Exp, with no methods.
 */
using UnityEngine;

public class TalentData
{
    public int ID;
    public int Lv;
    public int Exp;
}
