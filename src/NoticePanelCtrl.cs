/*
 * Only caches the NoticePanelManager on the same GameObject when Init runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class NoticePanelCtrl : MonoBehaviour {
    public NoticePanelManager NoticePanelmanager;//引用

    public void Init() {
        NoticePanelmanager = gameObject.GetComponent<NoticePanelManager>();
    }
}
