/*
 * Handles a panel for an NPC's menu request. Refresh shows the wanted item, count and price;
 * Serving fulfils the request and GoRefuse turns the NPC away. Both act on the ShopNpcMove of the
 * object held in the player's PlayerMoveAi.go. Both can advance the current guide step, then call
 * DoThing on that NPC and hide the panel. Serving relies on Refresh having set index, and it
 * stores DineTime before calling Refuse, which hands it to the NPC.
 */
using Newtonsoft.Json.Linq;
using System;
using UnityEngine;
using UnityEngine.UI;
public class NpcRequirePanelCtrl : MonoBehaviour {
    public NpcRequirePanelManager NpcRequirePanelmanager;//引用
    /// <summary>
    /// Id of the innmenu row set by Refresh and looked up again by Serving.
    /// </summary>
    private int index;
    /// <summary>
    /// Time of the last served menu row; Refuse passes it to the NPC, so it is 0 before any
    /// serving.
    /// </summary>
    private int DineTime;
    public void Init() {
        NpcRequirePanelmanager = gameObject.GetComponent<NpcRequirePanelManager>();
    }
    public void Back() {
        gameObject.SetActive(false);
    }
    /// <summary>
    /// Mw drops by 1 per refusal but never below 0. With no NPC targeted the panel just closes,
    /// after Mw has already been reduced.
    /// </summary>
    public void GoRefuse() {
        if (UiManager._Instance.playerdata.AcctonArchive[0].Mw >= 1) {
            UiManager._Instance.playerdata.AcctonArchive[0].Mw = UiManager._Instance.playerdata.AcctonArchive[0].Mw - 1;
        }
        if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go == null) {
            Back();
            return;
        }

        // Only a guide step of Type 11 with ObjId -1 counts refusals. Reaching its Par shows
        // message 619, resets GuidePar, moves GuideId to the next step and calls GuideR half a
        // second later. The loop stops at the current step whether or not it matched.
        for (int i = 0; i < DataManager._Instance.guide.Count; i++) {
            if (DataManager._Instance.guide[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId) {
                if (DataManager._Instance.guide[i].Type == 11 && DataManager._Instance.guide[i].ObjId == -1) {
                    UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = UiManager._Instance.playerdata.AcctonArchive[0].GuidePar + 1;
                    UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                    if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[i].Par) {
                        Tools.HinPanel(Tools.StrHin(619));
                        UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                        UiManager._Instance.playerdata.AcctonArchive[0].GuideId = UiManager._Instance.playerdata.AcctonArchive[0].GuideId + 1;
                        Invoke("GuideR", 0.5f);
                    }
                }
                break;
            }
        }
        // Refusal hands DoThing 0 and 0, whereas Serving goes through Refuse with DineTime and 1.
        UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<ShopNpcMove>().DoThing(0, 0);
        Back();
    }
    /// <summary>
    /// Expects PlayerMoveAi.go to hold the NPC; passes DineTime, as last set by Serving, and 1 to
    /// DoThing, then closes.
    /// </summary>
    public void Refuse() {

        UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<ShopNpcMove>().DoThing(DineTime, 1);
        Back();
    }
    /// <summary>
    /// Does nothing when no innmenu row has Id index; otherwise it acts on the first match and
    /// returns. Without the required items it shows message 511. With them but PlayerPower below 1
    /// it shows 513. In both cases nothing is consumed.
    /// </summary>
    public void Serving() {
        for (int i = 0; i < DataManager._Instance.innmenu.Count; i++) {
            if (DataManager._Instance.innmenu[i].Id == index) {
                if (Tools.PlayerPackMackNumber(DataManager._Instance.innmenu[i].PropId, DataManager._Instance.innmenu[i].PropNum)) {
                    if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < 1) {
                        Tools.HinPanel(Tools.StrHin(513));
                        return;
                    }
                    // Past both checks, costs 1 PlayerPower and, while LV is below MaxLV, grants 2
                    // Exp before the items are taken and the row's Gold is paid.
                    UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - 1;
                    if (UiManager._Instance.playerdata.AcctonArchive[0].LV < UiManager._Instance.playerdata.AcctonArchive[0].MaxLV) {
                        UiManager._Instance.playerdata.AcctonArchive[0].Exp += 2;
                        Tools.HinExpPanel(Tools.StrHin(107) + "+" + 2);
                        Tools.PlayerIncreaseExp();
                    }
                    UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<ShopNpcMove>().isGoods = false;
                    Tools.PlayerCosProp(DataManager._Instance.innmenu[i].PropId, DataManager._Instance.innmenu[i].PropNum);
                    UiManager._Instance.playerdata.AcctonArchive[0].Gold = UiManager._Instance.playerdata.AcctonArchive[0].Gold + DataManager._Instance.innmenu[i].Gold;
                    // Finds the current guide step. Type 11 adds 1 per serving and Type 12 adds
                    // the Gold earned. ObjId 0 counts any menu row, -1 counts nothing here, and
                    // any other ObjId counts only the row with that Id. Example: from GuidePar 0,
                    // a Type 12 step with Par 100 and a row paying 40 Gold completes on the third
                    // serving (40, 80, 120).
                    for (int j = 0; j < DataManager._Instance.guide.Count; j++) {
                        if (DataManager._Instance.guide[j].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId) {
                            if (DataManager._Instance.guide[j].Type == 11) {
                                if (DataManager._Instance.guide[j].ObjId == 0) {
                                    UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = UiManager._Instance.playerdata.AcctonArchive[0].GuidePar + 1;
                                    UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                                    // Completing a step resets GuidePar, advances GuideId and
                                    // schedules GuideR through Invoke, which finds the method by
                                    // its name string.
                                    if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[j].Par) {
                                        Tools.HinPanel(Tools.StrHin(619));
                                        UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                                        UiManager._Instance.playerdata.AcctonArchive[0].GuideId = UiManager._Instance.playerdata.AcctonArchive[0].GuideId + 1;
                                        Invoke("GuideR", 0.5f);
                                    }
                                } else {
                                    if (DataManager._Instance.guide[j].ObjId != -1) {
                                        if (DataManager._Instance.guide[j].ObjId == DataManager._Instance.innmenu[i].Id) {
                                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = UiManager._Instance.playerdata.AcctonArchive[0].GuidePar + 1;
                                            UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                                            if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[j].Par) {
                                                Tools.HinPanel(Tools.StrHin(619));
                                                UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                                                UiManager._Instance.playerdata.AcctonArchive[0].GuideId = UiManager._Instance.playerdata.AcctonArchive[0].GuideId + 1;
                                                Invoke("GuideR", 0.5f);
                                            }
                                        }
                                    }

                                }

                            }
                            if (DataManager._Instance.guide[j].Type == 12) {
                                if (DataManager._Instance.guide[j].ObjId == 0) {
                                    UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = UiManager._Instance.playerdata.AcctonArchive[0].GuidePar + DataManager._Instance.innmenu[i].Gold;
                                    UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                                    if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[j].Par) {
                                        Tools.HinPanel(Tools.StrHin(619));
                                        UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                                        UiManager._Instance.playerdata.AcctonArchive[0].GuideId = UiManager._Instance.playerdata.AcctonArchive[0].GuideId + 1;
                                        Invoke("GuideR", 0.5f);
                                    }
                                } else {
                                    if (DataManager._Instance.guide[j].ObjId != -1) {
                                        if (DataManager._Instance.guide[j].ObjId == DataManager._Instance.innmenu[i].Id) {
                                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = UiManager._Instance.playerdata.AcctonArchive[0].GuidePar + DataManager._Instance.innmenu[i].Gold;
                                            UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                                            if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[j].Par) {
                                                Tools.HinPanel(Tools.StrHin(619));
                                                UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                                                UiManager._Instance.playerdata.AcctonArchive[0].GuideId = UiManager._Instance.playerdata.AcctonArchive[0].GuideId + 1;
                                                Invoke("GuideR", 0.5f);
                                            }
                                        }
                                    }

                                }
                            }

                            break;
                        }
                    }
                    // DineTime is stored before Refuse reads it, and the NPC's Animator gets
                    // Repast set to true before the panel closes.
                    UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
                    DineTime = DataManager._Instance.innmenu[i].Time;
                    UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<Animator>().SetBool("Repast", true);
                    Debug.Log(DineTime);
                    Refuse();
                } else {
                    Tools.HinPanel(Tools.StrHin(511));
                }
                return;
            }
        }
    }
    /// <summary>
    /// Target of the delayed Invoke calls; calls DiaryR again once the guide step has advanced.
    /// </summary>
    public void GuideR() {
        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
    }
    /// <summary>
    /// Stores index for Serving and clears the texts. It then fills item name × count, the price
    /// with string 106 and the icon from the first innmenu row with that Id; with no match the
    /// texts stay empty.
    /// </summary>
    public void Refresh(int index) {
        this.index = index;
        Eliminate();
        for (int i = 0; i < DataManager._Instance.innmenu.Count; i++) {
            if (DataManager._Instance.innmenu[i].Id == index) {

                NpcRequirePanelmanager.NpcRequirePanelview.Number.text = Tools.StrHin(Tools.PropName(DataManager._Instance.innmenu[i].PropId)) + " × " + DataManager._Instance.innmenu[i].PropNum.ToString();
                NpcRequirePanelmanager.NpcRequirePanelview.PriceText.text = DataManager._Instance.innmenu[i].Gold.ToString() + " " + Tools.StrHin(106);
                NpcRequirePanelmanager.NpcRequirePanelview.Icon.sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.innmenu[i].PropId));
                break;
            }
        }
    }
    /// <summary>
    /// Clears only the two texts; Icon keeps its previous sprite.
    /// </summary>
    public void Eliminate() {
        NpcRequirePanelmanager.NpcRequirePanelview.Number.text = "";
        NpcRequirePanelmanager.NpcRequirePanelview.PriceText.text = "";
    }
}
