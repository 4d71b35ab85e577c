/*
 * Plain data holder of five integer fields: Id, Lv, Exp, AskId and Xin.
 */
using UnityEngine;
public class FriendData {
    public int Id;
    public int Lv;
    public int Exp;
    public int AskId;
    public int Xin;
}
