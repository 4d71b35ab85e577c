/*
 * Collection button that equips item ID in slot str on the player's archive. An entry with stade 1
 * shows a hint and changes nothing. Choosing a weapon also copies that weapon's Type from the
 * weapon table and calls Tools.PlayerHurt. Each successful choice refreshes the gather, main and
 * account panels, then calls Tools.PlayerHZ.
 */
using UnityEngine;
using UnityEngine.UI;

public class GatherPanelItem : MonoBehaviour
{
    private Button OBJ;
    // 1 衣服 2 坐骑 3 宠物 4 后背 5 武器 6 工具
    public int str;
    public int ID;
    // 2 已拥有 1 未解锁
    public int stade;
    void Start()
    {
        OBJ = gameObject.GetComponent<Button>();
        OBJ.onClick.AddListener(OnChink);
    }
    private void OnChink()
    {
        // Only the value 1 blocks; any other stade is treated as owned.
        if (stade == 1)
        {
            Tools.HinPanel(Tools.StrHin(601));
            return;
        }
        if (str == 1)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].Clothing = ID;
        }
        else if (str == 2)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].Car = ID;
        }
        else if (str == 3)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].Pet = ID;
        }
        else if (str == 4)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].Back = ID;
        }
        else if (str == 5)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].Weapon = ID;
            // If no weapon row has this Id, WeaponType keeps its previous value.
            for (int j = 0; j < DataManager._Instance.weapon.Count; j++)
            {
                if (DataManager._Instance.weapon[j].Id == ID)
                {
                    UiManager._Instance.playerdata.AcctonArchive[0].WeaponType = DataManager._Instance.weapon[j].Type;
                    break;
                }
            }
            Tools.PlayerHurt();
        }
        else
        {
            // Any str outside 1 to 5, not just 6, ends up setting Tool.
            UiManager._Instance.playerdata.AcctonArchive[0].Tool = ID;
        }
        UiManager._Instance.GatherPanelManager.GatherPanelctrl.Refresh(str);
        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
        UiManager._Instance.AccoutDesPanelManager.AccoutDesPanelctrl.Refresh();
        Tools.PlayerHZ();
    }
}
