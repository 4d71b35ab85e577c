/*
 * A click passes this button's Prop and PropN values to the entry panel's ConProp; the listener is
 * attached in Start.
 */
using UnityEngine;
using UnityEngine.UI;
public class EntItem : MonoBehaviour
{
    public int Prop; // 2 1上左  2 是右下
    private Button go;
    public int PropN;
    void Start()
    {
        go = gameObject.GetComponent<Button>();
        go.onClick.AddListener(send);
    }
    private void send()
    {
        UiManager._Instance.EntPanelManager.EntPanelctrl.ConProp(Prop,PropN);
    }
}
