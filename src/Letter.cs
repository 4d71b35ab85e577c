/*
 * Plain data holder of five integers: Id plus MinLv/MaxLv and MinLe/MaxLe pairs.
 */
using UnityEngine;

public class Letter {
    public int Id;
    public int MinLv;
    public int MaxLv;
    public int MinLe;
    public int MaxLe;
}
