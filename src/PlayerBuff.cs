/*
 * Plain data holder with a single integer Id field and nothing else.
 */
using UnityEngine;

public class PlayerBuff {
    public int Id;
}
