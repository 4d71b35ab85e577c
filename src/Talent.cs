/*
 * Plain data holder of five integer fields: Id, Type, Icon, NameTX and Lv.
 */
using UnityEngine;

public class Talent {
    public int Id;
    public int Type;
    public int Icon;
    public int NameTX;
    public int Lv;
}
