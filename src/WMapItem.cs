/*
 * On click, stores this button's object name as WMapPanelCtrl.MapName, then calls Show, so the
 * button's object name decides which map is shown.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 世界地图上的地图按钮 物体名为地图的场景名
/// </summary>
public class WMapItem : MonoBehaviour
{
    private Button OBJ;
    void Start()
    {
        OBJ = gameObject.GetComponent<Button>();
        OBJ.onClick.AddListener(OnChink);
    }
    private void OnChink()
    {
        UiManager._Instance.WMapPanelManager.WMapPanelctrl.MapName = gameObject.name;
        UiManager._Instance.WMapPanelManager.WMapPanelctrl.Show();
    }
}
