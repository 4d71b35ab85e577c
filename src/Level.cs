/*
 * Plain data holder of five integer fields: Lv, Exp, Att, Hp and Ep.
 */
using UnityEngine;

public class Level {
    public int Lv;
    public int Exp;
    public int Att;
    public int Hp;
    public int Ep;
}
