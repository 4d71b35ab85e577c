/*
 * Only holds a reference to the panel's WhiteToPanelView.
 */
using UnityEngine;

public class WhiteToPanelManager : MonoBehaviour
{
    public WhiteToPanelView WhiteToPanelview;
}
