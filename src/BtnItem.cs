/*
 * Category button: a click stores its str as the build panel's NowType and calls RefreshTwo with
 * that value.
 */
using UnityEngine;
using UnityEngine.UI;
public class BtnItem : MonoBehaviour
{
    public int str;
    private Button go;
    void Start()
    {
        go = gameObject.GetComponent<Button>();
        go.onClick.AddListener(send);
    }
    private void send()
    {
        UiManager._Instance.BuildPanelManager.BuildPanelctrl.NowType = str;
        UiManager._Instance.BuildPanelManager.BuildPanelctrl.RefreshTwo(str);
    }
}
