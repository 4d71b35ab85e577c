/*
 * Server list entry. A click copies its child Text label into the select-server panel's name text
 * and closes the select panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class ResgisterItem : MonoBehaviour
{
    private Button OBJ;
    public int str;
    void Start()
    {
        OBJ = gameObject.GetComponent<Button>();
        OBJ.onClick.AddListener(OnChink);
    }
    // 选择服务器
    private void OnChink()
    {
        UiManager._Instance.SelectServerPanelManager.SelectServerPanelview.NameText.text = transform.Find("Text").GetComponent<Text>().text;
        UiManager._Instance.SelectPanelManager.SelectPanelctrl.Back();
    }
}
