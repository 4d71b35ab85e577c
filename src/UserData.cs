/*
 * Plain data holder pairing a number, a name and a color.
 */
using UnityEngine;

public class UserData
{
    public int num;
    public string name;
    public Color color;
}
