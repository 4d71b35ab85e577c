/*
 * Answer button for the favourability dialog. A click spends Ep stamina and uses Prop items if
 * any, adds Exp to the friend record whose Id matches, and advances that record to its next
 * question. It then closes the panel, refreshes the main panel and shows Text as the player's
 * speech.
 */
using UnityEngine;
using UnityEngine.UI;

public class FavoranilityItem : MonoBehaviour
{
    private Button OBJ;
    public int Id;
    public int Exp;
    public int Ep;
    public int Prop;
    public int Num;
    public int Text;
    public int NpcId;
    public int Lv;
    public int MaxExp;
    public int MaxLv;
    void Start()
    {
        OBJ = gameObject.GetComponent<Button>();
        OBJ.onClick.AddListener(OnChink);
    }
    // 回答
    private void OnChink()
    {
        if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < Ep)
        {
            Tools.HinPanel(Tools.StrHin(513));
            return;
        }
        // Both stamina and items are checked before anything is deducted, so a failed answer
        // changes nothing.
        if (Prop > 0 && !Tools.PutPackPropNum(Prop, Num))
        {
            Tools.HinPanel(Tools.StrHin(719));
            return;
        }
        UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower -= Ep;
        if (Prop > 0)
        {
            Tools.PlayerGatherTWO(Prop, Num);
        }
        for (int i = 0; i < UiManager._Instance.playerdata.Frienddata.Count; i++)
        {
            if (UiManager._Instance.playerdata.Frienddata[i].Id == Id)
            {
                UiManager._Instance.playerdata.Frienddata[i].Exp += Exp;
                // Levels up at most once per answer and keeps the excess: Exp 80 + 40 with MaxExp
                // 100 gives Exp 20. The new Lv is this item's Lv plus one, not the record's.
                if (UiManager._Instance.playerdata.Frienddata[i].Exp >= MaxExp && Lv < MaxLv)
                {
                    UiManager._Instance.playerdata.Frienddata[i].Exp -= MaxExp;
                    UiManager._Instance.playerdata.Frienddata[i].Lv = Lv + 1;
                }
                // AskId advances whether or not the level changed, and break stops at the first
                // matching friend.
                UiManager._Instance.playerdata.Frienddata[i].AskId += 1;
                break;
            }
        }
        UiManager._Instance.FavorabilityPanelManager.FavorabilityPanelctrl.Back();
        UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
        Tools.HinSpeakPanel(UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go, Text);
    }
}
