/*
 * Shows the affection dialogue for one NPC. Refresh takes an NPC id and looks up its friend config
 * and the player's Frienddata record with the same friend Id. It then fills in the name, portrait,
 * level, experience bar, the current question and one FavoranilityItem per reply. Lookups chain
 * from the level row in friendship by Lv to the question in friendask by AskId, and to the replies
 * in friendreply by that same AskId. At maximum level, the panel instead shows a speech line over
 * the player's target and closes. Init must run before any of this.
 */
using UnityEngine;
using UnityEngine.UI;

public class FavorabilityPanelCtrl : MonoBehaviour
{
    public FavorabilityPanelManager FavorabilityPanelmanager;
    /// <summary>
    /// 初始化面板
    /// </summary>
    public void Init()
    {
        FavorabilityPanelmanager = base.gameObject.GetComponent<FavorabilityPanelManager>();
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    public void Back()
    {
        base.gameObject.SetActive(false);
    }
    /// <summary>
    /// 刷新面板
    /// </summary>
    /// <param name="str">好感ID</param>
    public void Refresh(int str)
    {
        // Clears the previous name, texts and option items so one NPC does not inherit another's
        // options.
        omit();
        // First pass checks only the level cap: when Lv is at or above the config's MaxLv, a
        // speech bubble with string id 700 appears over the player's current target, the panel
        // closes, and nothing else is filled.
        if (UiManager._Instance.playerdata.Frienddata.Count>0)
        {
            for (int k = 0; k < DataManager._Instance.friend.Count; k++)
            {
                if (DataManager._Instance.friend[k].NpcId == str)
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.Frienddata.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.Frienddata[j].Id == DataManager._Instance.friend[k].Id)
                        {
                            if (UiManager._Instance.playerdata.Frienddata[j].Lv>= DataManager._Instance.friend[k].MaxLv)
                            {
                                Tools.HinSpeakPanel(UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go, 700);
                                Back();
                                return;
                            }
                            break;
                        }
                    }
                    break;
                }
            }
        }
        
        // If no Frienddata record matches this NPC's friend Id, only the title, name and icon are
        // set; level, experience and options stay empty from omit.
        FavorabilityPanelmanager.FavorabilityPanelview.Title.text = Tools.StrHin(44);
        for (int i = 0; i < DataManager._Instance.friend.Count; i++)
        {
            if (DataManager._Instance.friend[i].NpcId == str)
            {
                FavorabilityPanelmanager.FavorabilityPanelview.Name.text = "";
                FavorabilityPanelmanager.FavorabilityPanelview.Name.text= Tools.StrHin(Tools.PlayerName(str));
                FavorabilityPanelmanager.FavorabilityPanelview.HeadIcon.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.friend[i].NpcIcon);
                if (UiManager._Instance.playerdata.Frienddata.Count>0)
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.Frienddata.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.Frienddata[j].Id == DataManager._Instance.friend[i].Id)
                        {
                            for (int k = 0; k < DataManager._Instance.friendship.Count; k++)
                            {
                                if (UiManager._Instance.playerdata.Frienddata[j].Lv == DataManager._Instance.friendship[k].Lv)
                                {
                                    // Keeps AskId inside the level's question range: below OAsk it
                                    // is raised to OAsk, and above PAsk it wraps back to OAsk.
                                    // With OAsk 10 and PAsk 14, both 7 and 15 become 10, while 12
                                    // stays. The player's record is changed in place.
                                    if (UiManager._Instance.playerdata.Frienddata[j].AskId < DataManager._Instance.friendship[k].OAsk)
                                    {
                                        UiManager._Instance.playerdata.Frienddata[j].AskId = DataManager._Instance.friendship[k].OAsk;
                                    }
                                    else if (UiManager._Instance.playerdata.Frienddata[j].AskId > DataManager._Instance.friendship[k].PAsk)
                                    {
                                        UiManager._Instance.playerdata.Frienddata[j].AskId = DataManager._Instance.friendship[k].OAsk;
                                    }
                                    for (int o = 0; o < DataManager._Instance.friendask.Count; o++)
                                    {
                                        if (DataManager._Instance.friendask[o].Id == UiManager._Instance.playerdata.Frienddata[j].AskId)
                                        {
                                            FavorabilityPanelmanager.FavorabilityPanelview.PlotText.text = Tools.StrHin(DataManager._Instance.friendask[o].AskTX);

                                            break;
                                        }
                                    }
                                    FavorabilityPanelmanager.FavorabilityPanelview.LVText.text = "Lv" + UiManager._Instance.playerdata.Frienddata[j].Lv;
                                    FavorabilityPanelmanager.FavorabilityPanelview.PresentEXP.text = UiManager._Instance.playerdata.Frienddata[j].Exp + " / " + DataManager._Instance.friendship[k].MaxExp;
                                    // Casts to float so the ratio is not truncated by integer
                                    // division; Exp 30 of MaxExp 120 gives 0.25.
                                    FavorabilityPanelmanager.FavorabilityPanelview.Slider.value = (float)UiManager._Instance.playerdata.Frienddata[j].Exp / (float)DataManager._Instance.friendship[k].MaxExp;
                                    // Every reply with the current AskId becomes an option item
                                    // carrying that reply's rewards and answer text, plus the
                                    // friend's MaxLv and the level's MaxExp and Lv.
                                    for (int o = 0; o < DataManager._Instance.friendreply.Count; o++)
                                    {
                                        if (DataManager._Instance.friendreply[o].AskId== UiManager._Instance.playerdata.Frienddata[j].AskId)
                                        {
                                            GameObject O = Instantiate(FavorabilityPanelmanager.FavorabilityPanelview.FavoranilityItem, FavorabilityPanelmanager.FavorabilityPanelview.OptionObject.transform);
                                            O.GetComponent<FavoranilityItem>().Id= DataManager._Instance.friend[i].Id;
                                            O.GetComponent<FavoranilityItem>().Exp= DataManager._Instance.friendreply[o].Exp;
                                            O.GetComponent<FavoranilityItem>().Ep = DataManager._Instance.friendreply[o].Ep;
                                            O.GetComponent<FavoranilityItem>().Prop = DataManager._Instance.friendreply[o].Prop;
                                            O.GetComponent<FavoranilityItem>().MaxLv = DataManager._Instance.friend[i].MaxLv;
                                            // The single prop reward display is set per option, so
                                            // the last matching reply decides its state; a Type
                                            // above 1 with Prop 0 or less leaves it as it was.
                                            if (DataManager._Instance.friendreply[o].Type > 1)
                                            {
                                                if (DataManager._Instance.friendreply[o].Prop>0)
                                                {
                                                    FavorabilityPanelmanager.FavorabilityPanelview.PropIcon.gameObject.SetActive(true);
                                                    FavorabilityPanelmanager.FavorabilityPanelview.Icon.sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.friendreply[o].Prop));
                                                    FavorabilityPanelmanager.FavorabilityPanelview.PropName.text = Tools.StrHin(Tools.PropName(DataManager._Instance.friendreply[o].Prop)) + " × " + DataManager._Instance.friendreply[o].PropN;
                                                }
                                            }
                                            else
                                            {
                                                FavorabilityPanelmanager.FavorabilityPanelview.PropIcon.gameObject.SetActive(false);
                                            }
                                            O.GetComponent<FavoranilityItem>().Num = DataManager._Instance.friendreply[o].PropN;
                                            O.GetComponent<FavoranilityItem>().Text = DataManager._Instance.friendreply[o].AnswerTX;
                                            O.GetComponent<FavoranilityItem>().NpcId = DataManager._Instance.friend[i].NpcId;
                                            O.GetComponent<FavoranilityItem>().MaxExp = DataManager._Instance.friendship[k].MaxExp;
                                            O.GetComponent<FavoranilityItem>().Lv = DataManager._Instance.friendship[k].Lv;
                                            O.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.friendreply[o].ReplyTX);

                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                }
                break;
            }
        }
    }
    /// <summary>
    /// 清除选项
    /// </summary>
    public void omit()
    {
        // Destroy is deferred to the end of the frame, so childCount stays fixed during the loop
        // and all option items are removed.
        FavorabilityPanelmanager.FavorabilityPanelview.Name.text = "";
        FavorabilityPanelmanager.FavorabilityPanelview.PresentEXP.text = "";
        FavorabilityPanelmanager.FavorabilityPanelview.LVText.text = "";
        FavorabilityPanelmanager.FavorabilityPanelview.PlotText.text = "";
        for (int i = 0; i < FavorabilityPanelmanager.FavorabilityPanelview.OptionObject.transform.childCount; i++)
        {
            Destroy(FavorabilityPanelmanager.FavorabilityPanelview.OptionObject.transform.GetChild(i).gameObject);
        }
    }

}
