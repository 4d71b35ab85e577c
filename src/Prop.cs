/*
 * Plain data holder of sixteen public integer fields, with no methods, constructors or validation
 * of their values.
 */
using UnityEngine;

public class Prop {
    public int Id;
    public int Type;
    public int NameTX;
    public int IconId;
    public int TipsTX;
    public int ShowTX;
    public int MaxQTY;
    public int Hp;
    public int Ep;
    public int Exp;
    public int BuffId;
    public int Gold;
    public int Money;
    public int DropId;
    public int Vacancy;
    public int CallNpcId;
}
