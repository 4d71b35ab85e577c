/*
 * Plain data holder pairing an integer Id with a string StrShow, with no methods.
 */
using UnityEngine;

public class Language {
    public int Id;
    public string StrShow;
}
