/*
 * Avatar button: a click finds the face row whose Id equals str and stores that row's IconId, not
 * str itself, in the slot's Face. If no row matches, Face stays unchanged, but the account panel
 * still refreshes.
 */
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
        //头像存图标编号
        for (int i = 0; i < DataManager._Instance.face.Count; i++)
        {
            if (DataManager._Instance.face[i].Id == str)
            {
                UiManager._Instance.playerdata.Face = DataManager._Instance.face[i].IconId;
                break;
            }
        }
        UiManager._Instance.AccoutDesPanelManager.AccoutDesPanelctrl.Refresh();
    }
}
