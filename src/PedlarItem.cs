/*
 * Shop item button; Init must run to hook the click. A click computes the price as Gold times
 * Rebate cast to int, which drops any fraction. It checks Gold for types 1 and 3 and Crystal
 * otherwise, checks pack room, charges, adds the props, then refreshes the main panel.
 */
using UnityEngine;
using UnityEngine.UI;

public class PedlarItem : MonoBehaviour
{
    private Button OBJ;
    public int str;
    // 1/3 金币 2/4 水晶
    public int Type;
    public int PropId;
    public int Number;
    public int Gold;
    public void Init()
    {
        OBJ = gameObject.GetComponent<Button>();
        OBJ.onClick.AddListener(OnChink);
    }
    // 购买
    private void OnChink()
    {
        int price = (int)(Gold * UiManager._Instance.Rebate);
        if (Type == 1 || Type == 3)
        {
            if (UiManager._Instance.playerdata.AcctonArchive[0].Gold < price)
            {
                Tools.HinPanel(Tools.StrHin(536));
                return;
            }
        }
        else
        {
            if (UiManager._Instance.playerdata.AcctonArchive[0].Crystal < price)
            {
                Tools.HinPanel(Tools.StrHin(696));
                return;
            }
        }
        // Room is checked before charging, so a full pack costs nothing.
        if (!Tools.PutPackPropNum(PropId, Number))
        {
            Tools.HinPanel(Tools.StrHin(719));
            return;
        }
        if (Type == 1 || Type == 3)
        {
            UiManager._Instance.playerdata.AcctonArchive[0].Gold -= price;
        }
        else
        {
            UiManager._Instance.playerdata.AcctonArchive[0].Crystal -= price;
        }
        // The props are added only after the currency is taken.
        Tools.PlayerGatherTWO(PropId, Number);
        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
    }
}
