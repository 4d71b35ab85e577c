/*
 * Plain data holder of two integers, Id and IconId, with no behaviour.
 */
using UnityEngine;

public class Face {
    public int Id;
    public int IconId;
}
