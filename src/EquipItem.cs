/*
 * Equipment button that, when clicked, writes its id into one equipment slot of the current
 * account's first archive, then recomputes player stats and refreshes the panels. A type of 1
 * ignores clicks, any sta other than 2 shows a hint, and str picks the slot: 1 weapon, 2 clothing,
 * 3 back. Choosing an item already worn returns early, so nothing is refreshed.
 */
using UnityEngine;
using UnityEngine.UI;
public class EquipItem : MonoBehaviour
{
    public Button end;
    public int id;
    // 1 武器 2 衣服 3 后排 
    public int str;
    //1 衣服 2 武器 3 后排
    public int type;
    public int sta;
    // Start is called before the first frame update
    void Start()
    {
        end = gameObject.GetComponent<Button>();
        end.onClick.AddListener(OnChick);
    }
    private void OnChick()
    {
        // Type 1 makes the button do nothing at all.
        if(type == 1)
        {
            return;
        }
        // Only sta 2 may be equipped; any other value shows hint 601 and stops.
        if(sta != 2)
        {
            Tools.HinPanel(Tools.StrHin(601));
            return;
        }
        // Any str other than 1, 2 or 3 skips all three branches but still reaches the refresh
        // below.
        if(str == 1)
        {
            // Finds the account record whose Id equals AcctonDataId; only its AcctonArchive[0] is
            // changed.
            for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
            {
                if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[i].Id)
                {
                    if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Weapon == id)
                    {
                        return;
                    }
                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Weapon = id;
                    for (int j = 0; j < DataManager._Instance.weapon.Count; j++)
                    {
                        if (DataManager._Instance.weapon[j].Id == id)
                        {
                            // The weapon's Type is copied from the weapon table into UiManager's
                            // playerdata. If no weapon Id matches, WeaponType keeps its old value.
                            UiManager._Instance.playerdata.AcctonArchive[0].WeaponType = DataManager._Instance.weapon[j].Type;
                            break;
                        }
                    }
                    break;
                }
            }
        }
        else if(str == 2)
                
        {
            for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
            {
                if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[i].Id)
                {
                    if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Clothing == id)
                    {
                        return;
                    }
                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Clothing = id;
                    break;
                }
            }
        }
        else if(str == 3)
        {
            for (int i = 0; i < DataManager._Instance.Curret.AcctonData.Count; i++)
            {
                if (DataManager._Instance.Curret.AcctonDataId == DataManager._Instance.Curret.AcctonData[i].Id)
                {
                    if (DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Back == id)
                    {
                        return;
                    }
                    DataManager._Instance.Curret.AcctonData[i].AcctonArchive[0].Back = id;
                    break;
                }
            }
        }

        // While the player's PlayerMoveAi is in Crouch, the main panel's Skill is called before
        // stats are recomputed.
        if (UiManager._Instance.player.gameObject.transform.GetComponent<PlayerMoveAi>().switcher == Switch.Crouch)
        {
            UiManager._Instance.MainPanelManager.MainPanelctrl.Skill();
        }

        Tools.PlayerHurt();
        UiManager._Instance.EquipPanelManager.EquipPanelctrl.Refresh();
        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
        // The account detail panel is refreshed only when that panel reference is set.
        if (UiManager._Instance.AccoutDesPanel)
        {
            UiManager._Instance.AccoutDesPanelManager.AccoutDesPanelctrl.Refresh();
        }
        Tools.PlayerHZ();
    }

}
