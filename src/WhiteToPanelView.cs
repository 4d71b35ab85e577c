/*
 * Only holds references to two InputFields, for an id and a number.
 */
using UnityEngine;
using UnityEngine.UI;

public class WhiteToPanelView : MonoBehaviour
{
    public InputField InputFieldId;
    public InputField InputFieldNumber;
}
