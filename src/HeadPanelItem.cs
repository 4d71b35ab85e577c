using UnityEngine;
using UnityEngine.UI;

public class HeadPanelItem : MonoBehaviour
{
    private Button OBJ;
    public int str;
    void Start()
    {
        OBJ = gameObject.GetComponent<Button>();
        OBJ.onClick.AddListener(OnChink);
    }
    private void OnChink()
    {
        UiManager._Instance.playerdata.Face = str;
        UiManager._Instance.AccoutDesPanelManager.AccoutDesPanelctrl.Refresh();
    }
}
