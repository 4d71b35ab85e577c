/*
 * Hides the guide panel when Over is called; Init fetches its manager from this GameObject.
 */
using UnityEngine;

public class GuidePanelCtrl : MonoBehaviour
{
    public GuidePanelManager GuidePanelmanager;
    public void Init()
    {
        GuidePanelmanager = gameObject.GetComponent<GuidePanelManager>();
    }
    public void Over()
    {
        gameObject.SetActive(false);
    }
}
