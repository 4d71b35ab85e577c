/*
 * Plain data holder of three integers, Id, state and orderNum, with no methods.
 */
using UnityEngine;

public class MailData {
    public int Id;
    public int state;
    public int orderNum;
}
