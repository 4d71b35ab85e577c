/*
 * Runs a crafting panel for one building: it lists the recipes of the group chosen on the main
 * panel, shows one recipe's product and up to four materials scaled by a batch count, spends
 * materials and player power to start a timed job, counts it down, and hands the product over on
 * collection. The integer te drives the flow: 0 nothing chosen, 1 recipe shown, 2 producing, 3
 * finished, and collecting returns it to 1. Storage saves each job in the matching
 * PlayerArchitecture record with a UTC start time, and CurrentTime and ReMakePanel rebuild the
 * panel from it. Init must run first.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// All state lives in public fields. RefreshTwo reads str and Number, so both must be set before it
/// runs. The flags, ids and amounts it fills are then read by ProductionMake, ADD and Subtract,
/// which never look the recipe up again.
/// </summary>
public class MakePanelCtrl : MonoBehaviour
{
    /// <summary>
    /// 管理器
    /// </summary>
    public MakePanelManager MakePanelmanager;
    /// <summary>
    /// 记录选择合成ID
    /// </summary>
    public int str;
    /// <summary>
    /// 最大合成次数
    /// </summary>
    public int MaxNum = 1;
    /// <summary>
    /// Job length in seconds. RefreshTwo and ReMakePanel overwrite this default with the recipe's
    /// Time, Storage(1) saves it as MakingTime, and ProductionMake copies it into Ztime and MaxT.
    /// </summary>
    public int MakeTime = 100;
    /// <summary>
    /// 选择合成次数
    /// </summary>
    public int Number;
    /// <summary>
    /// 合成状态
    /// </summary>
    public int te;
    /// <summary>
    /// 参与合成材料A物品数量
    /// </summary>
    public int ANum;
    /// <summary>
    /// 参与合成材料B物品数量
    /// </summary>
    public int BNum;
    /// <summary>
    /// 参与合成材料C物品数量
    /// </summary>
    public int CNum;
    /// <summary>
    /// 参与合成材料D物品数量
    /// </summary>
    public int DNum;
    /// <summary>
    /// 参与合成材料A物品ID
    /// </summary>
    public int AId;
    /// <summary>
    /// 参与合成材料B物品ID
    /// </summary>
    public int BId;
    /// <summary>
    /// 参与合成材料C物品ID
    /// </summary>
    public int CId;
    /// <summary>
    /// 参与合成材料D物品ID
    /// </summary>
    public int DId;
    /// <summary>
    /// 参与合成输出物品ID
    /// </summary>
    public int OId;
    /// <summary>
    /// 单次合成消耗体力
    /// </summary>
    public int Ep;
    /// <summary>
    /// 参与合成物品A是否满足
    /// </summary>
    public bool AT;
    /// <summary>
    /// 参与合成物品B是否满足
    /// </summary>
    public bool BT;
    /// <summary>
    /// 参与合成物品C是否满足
    /// </summary>
    public bool CT;
    /// <summary>
    /// 参与合成物品D是否满足
    /// </summary>
    public bool DT;
    /// <summary>
    /// 用来接收界面传值
    /// </summary>
    public int Type;

    public bool isXin;
    /// <summary>
    /// Material slot count of the shown recipe, copied by Poslocation. ProductionMake picks its
    /// flag check by it, and ADD and Subtract relabel only slots 1..InNum.
    /// </summary>
    public int InNum;

    /// <summary>
    /// Seconds left on the running job. FixedUpdate decrements it. It is set to MakeTime when a job
    /// starts, or to the remaining time computed by CurrentTime.
    /// </summary>
    private float Ztime;
    /// <summary>
    /// Full job length, used as the divisor for the progress fill. It must be non-zero while the
    /// timer runs.
    /// </summary>
    public float MaxT;
    /// <summary>
    /// 进度条计时器开关
    /// </summary>
    public bool iskeepTiem = true;
    /// <summary>
    /// Caches the manager from the same GameObject. Every other method dereferences
    /// MakePanelmanager, so this must run before any of them.
    /// </summary>
    public void Init()
    {
        MakePanelmanager = gameObject.GetComponent<MakePanelManager>();
    }

    /// <summary>
    /// 返回按钮回调
    /// </summary>
    public void Back()
    {
        // The first child of the select button is cleared only in states 0 and 1. While a job is
        // producing or waiting, that child keeps its image colour.
        if (te < 2)
        {
            MakePanelmanager.MakePanelview.SelectBtn.transform.GetChild(0).GetComponent<Image>().color = Color.clear;
        }
        // te and Number drop to 0 even during production. The job itself stays in the
        // PlayerArchitecture record, which Back does not touch and which CurrentTime and
        // ReMakePanel read when the panel reopens.
        te = 0;
        Number = 0;
        // Hides the tips view so the next opening starts from a fresh layout; the recipe list view
        // (DesObj) is left as it is.
        MakePanelmanager.MakePanelview.PFtips.gameObject.SetActive(false);
        // Deactivating the object also stops FixedUpdate, so the countdown does not advance while
        // the panel is closed. Setting iskeepTiem afterwards keeps it paused after reactivation
        // until CurrentTime recomputes the remaining time.
        gameObject.SetActive(false);
        iskeepTiem = true;
        isXin = false;
        // Empties the progress bar and the name, time and cost texts, so a reopened panel shows no
        // leftovers from the previous recipe.
        MakePanelmanager.MakePanelview.JD.fillAmount = 0;
        UiManager._Instance.MakePanelManager.MakePanelview.LTime.text = "";
        UiManager._Instance.MakePanelManager.MakePanelview.NameText.text = "";
        UiManager._Instance.MakePanelManager.MakePanelview.CosEp.text = "";
        UiManager._Instance.MakePanelManager.MakePanelview.SelectBtn.transform.Find("Prop").gameObject.GetComponent<Image>().color = Color.clear;
        // Returns the production button label to its start text. ProductionMake and the countdown
        // switch it to the running and collect labels.
        MakePanelmanager.MakePanelview.ProductionBtn.transform.Find("Text").gameObject.GetComponent<Text>().text = Tools.StrHin(BTState.生产);
    }
    /// <summary>
    /// 返回按钮2回调
    /// </summary>
    public void BackTwo()
    {
        // Goes from the recipe list (DesObj) back to the tips view. No state, count or slot is
        // changed.
        MakePanelmanager.MakePanelview.PFtips.gameObject.SetActive(true);
        MakePanelmanager.MakePanelview.DesObj.gameObject.SetActive(false);
    }

    /// <summary>
    /// 选择物品按钮
    /// </summary>
    public void SelectBtn()
    {
        // Blocks the recipe list while a job is producing (2) or waiting for collection (3).
        // Refresh repeats that check with a hint, but this guard returns first for those states.
        if (te>1)
        {
            return;
        }
        // Shows the list view and hides the tips, then rebuilds the list for the current group.
        MakePanelmanager.MakePanelview.DesObj.gameObject.SetActive(true);
        MakePanelmanager.MakePanelview.PFtips.gameObject.SetActive(false);
        Refresh();
    }
    /// <summary>
    /// 刷新所获取的产物
    /// </summary>
    public void Refresh()
    {
        // In states 2 and 3 only a hint is shown, so the list cannot be rebuilt while a job
        // occupies the building.
        if (te == 2)
        {
            Tools.HinPanel(Tools.StrHin(HinTX.正在生产));
            return;
        }
        else if (te == 3)
        {
            Tools.HinPanel(Tools.StrHin(HinTX.等待收集));
            return;
        }
        // Old list items are removed first. Without this, each call would add a second full set
        // under Content.
        Expurgate();
        UiManager._Instance.MakePanelManager.MakePanelview.NameText.text = Tools.StrHin(HinTX.归集此处);
        // The group is read anew on every call, so the list follows whatever group the main panel
        // holds at that moment.
        Type = UiManager._Instance.MainPanelManager.MainPanelctrl.Type;
        // For each recipe in the group, the inner loop looks for its product prop. A recipe whose
        // OutP has no prop entry gets no list item. For example, with Type 2, recipes of Group 2
        // with OutP 10 and 11, and props 10 and 11 present, two items appear.
        for (int i = 0; i < DataManager._Instance.makegroup.Count; i++)
        {
            if (Type == DataManager._Instance.makegroup[i].Group)
            {
                for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                {
                    if (DataManager._Instance.prop[j].Id == DataManager._Instance.makegroup[i].OutP)
                    {
                        // Each entry is a Grid cell under Content with the MakeItem inside it.
                        // Expurgate removes the Grid cells, and with them the items they contain.
                        GameObject Grid = Instantiate(MakePanelmanager.MakePanelview.Grid, MakePanelmanager.MakePanelview.Content.transform);
                        GameObject go = Instantiate(MakePanelmanager.MakePanelview.MakeItem, Grid.transform);
                        go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[j].NameTX);
                        go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                        // The item stores the recipe Id and that recipe's MaxNum, not the prop Id.
                        go.GetComponent<MakeItem>().id = DataManager._Instance.makegroup[i].Id;
                        go.GetComponent<MakeItem>().MaxNum = DataManager._Instance.makegroup[i].MaxNum;
                        // The lock state comes from the player's AcctonBook entry whose Id equals
                        // the recipe's BookId. State 2 sets the item to 2 and shows it white; any
                        // other state sets it to 1 and shows it gray. With no matching entry, the
                        // item keeps its prefab state and colour.
                        for (int k = 0; k < UiManager._Instance.playerdata.AcctonBook.Count; k++)
                        {
                            if (DataManager._Instance.makegroup[i].BookId == UiManager._Instance.playerdata.AcctonBook[k].Id)
                            {
                                if (UiManager._Instance.playerdata.AcctonBook[k].state == 2)
                                {
                                    go.GetComponent<MakeItem>().state = 2;
                                    go.GetComponent<Image>().color = Color.white;
                                }
                                else
                                {
                                    go.GetComponent<MakeItem>().state = 1;
                                    go.GetComponent<Image>().color = Color.gray;
                                }
                                break;
                            }
                        }
                        // Stops after the first prop with a matching Id, so each recipe gives at
                        // most one item.
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 清理Item
    /// </summary>
    public void Expurgate()
    {
        // Unity's Destroy takes effect only after the current frame's update. childCount therefore
        // stays the same during this loop, and every child gets destroyed.
        for (int j = 0; j < MakePanelmanager.MakePanelview.Content.transform.childCount; j++)
        {
            Destroy(MakePanelmanager.MakePanelview.Content.transform.GetChild(j).gameObject);
        }
    }
    /// <summary>
    /// 刷新详细合成界面
    /// </summary>
    public void RefreshTwo()
    {
        // Does nothing while producing or waiting, so the job shown on the panel is not replaced.
        if (te == 2 || te == 3)
        {
            return;
        }
        // Replacement first removes the previous slot and product items. Because Destroy is
        // deferred, the old item stays a child until the frame ends; later calls to ADD or
        // Subtract find only the new item at index 0.
        Replacement();
        MakeAmount();
        for (int i = 0; i < DataManager._Instance.makegroup.Count; i++)
        {
            // Only the recipe whose Id equals str is drawn. If none matches, the slots stay empty
            // but te still becomes 1 at the end.
            if (DataManager._Instance.makegroup[i].Id == str)//刷新信息
            {
                AId = DataManager._Instance.makegroup[i].InAP;
                BId = DataManager._Instance.makegroup[i].InBP;
                CId = DataManager._Instance.makegroup[i].InCP;
                DId = DataManager._Instance.makegroup[i].InDP;
                OId = DataManager._Instance.makegroup[i].OutP;
                // MakeTime and Ep are cached here, because ProductionMake, ADD and Subtract use
                // them without looking the recipe up again.
                MakeTime = DataManager._Instance.makegroup[i].Time;
                Ep = DataManager._Instance.makegroup[i].CostEp;
                MakePanelmanager.MakePanelview.LTime.text = Tools.StrHin(BTState.时间) + MakeTime + Tools.StrHin(BTState.秒);
                // Shows the run cost Number * Ep + Number - 1. For example, Ep 4 and Number 2 show
                // 8 + 1 = 9.
                MakePanelmanager.MakePanelview.CosEp.text = Tools.StrHin(BTState.消耗体力) + (Number * Ep + Number - 1);
                for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                {
                    if (DataManager._Instance.prop[j].Id == DataManager._Instance.makegroup[i].OutP)
                    {
                        MakePanelmanager.MakePanelview.NameText.text = Tools.StrHin(DataManager._Instance.prop[j].NameTX);
                        // One product item is placed under Artifact. Replacement removes it on the
                        // next rebuild, and FixedUpdate later recolours it through GetChild(0).
                        GameObject go = Instantiate(MakePanelmanager.MakePanelview.ShowItem, MakePanelmanager.MakePanelview.Artifact.transform);
                        go.transform.Find("Text").GetComponent<Text>().text = "";
                        go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                        // The product icon starts gray; FixedUpdate turns it white when the
                        // countdown reaches zero.
                        go.GetComponent<Image>().color = Color.gray;
                        // The select button's Prop image shows the chosen product's icon at full
                        // colour. Back clears it again.
                        MakePanelmanager.MakePanelview.SelectBtn.transform.Find("Prop").gameObject.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                        MakePanelmanager.MakePanelview.SelectBtn.transform.Find("Prop").gameObject.GetComponent<Image>().color = Color.white;
                        go.transform.localPosition = Vector3.zero;
                        break;
                    }
                }
                // The four slot blocks follow the same pattern. Each finds the material prop,
                // places one item in its slot labelled with the name and Number times the amount,
                // and sets its flag from PlayerPackMackNumber. A short material shows red text on
                // a gray icon.
                if (AId > 0)
                {
                    for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                    {
                        if (DataManager._Instance.prop[j].Id == DataManager._Instance.makegroup[i].InAP)
                        {
                            GameObject go = Instantiate(MakePanelmanager.MakePanelview.ShowItem, MakePanelmanager.MakePanelview.MaterialsOne.transform);
                            ANum = DataManager._Instance.makegroup[i].InAPN;
                            // For example, InAPN 3 and Number 2 label the item with the material
                            // name followed by × 6, and the pack check asks for 6.
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.makegroup[i].InAP)) + " × " + (Number * ANum).ToString();
                            go.transform.localPosition = Vector3.zero;
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.prop[j].Id, Number * DataManager._Instance.makegroup[i].InAPN))
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                go.GetComponent<Image>().color = Color.gray;
                                AT = false;
                            }
                            else
                            {
                                // A material held in full gets white text, and its flag is set
                                // true; the power check further down can still clear it.
                                go.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                AT = true;
                            }
                            break;
                        }
                    }
                }
                // Slot B uses InBP and InBPN and places its item in MaterialsTwo.
                if (BId > 0)
                {
                    for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                    {
                        if (DataManager._Instance.prop[j].Id == DataManager._Instance.makegroup[i].InBP)
                        {
                            GameObject go = Instantiate(MakePanelmanager.MakePanelview.ShowItem, MakePanelmanager.MakePanelview.MaterialsTwo.transform);
                            BNum = DataManager._Instance.makegroup[i].InBPN;
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.makegroup[i].InBP)) + " × " + (Number * BNum).ToString();
                            go.transform.localPosition = Vector3.zero;
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.prop[j].Id, Number * DataManager._Instance.makegroup[i].InBPN))
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                go.GetComponent<Image>().color = Color.gray;
                                BT = false;
                            }
                            else
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                BT = true;
                            }
                            break;
                        }
                    }
                }
                // Slot C uses InCP and InCPN and places its item in MaterialsThree.
                if (CId > 0)
                {
                    for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                    {
                        if (DataManager._Instance.prop[j].Id == DataManager._Instance.makegroup[i].InCP)
                        {
                            GameObject go = Instantiate(MakePanelmanager.MakePanelview.ShowItem, MakePanelmanager.MakePanelview.MaterialsThree.transform);
                            CNum = DataManager._Instance.makegroup[i].InCPN;
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.makegroup[i].InCP)) + " × " + (Number * CNum).ToString();
                            go.transform.localPosition = Vector3.zero;
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.prop[j].Id, Number * DataManager._Instance.makegroup[i].InCPN))
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                go.GetComponent<Image>().color = Color.gray;
                                CT = false;
                            }
                            else
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                CT = true;
                            }
                            break;
                        }
                    }
                }
                // Slot D uses InDP and InDPN and places its item in MaterialsFour.
                if (DId > 0)
                {
                    for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                    {
                        if (DataManager._Instance.prop[j].Id == DataManager._Instance.makegroup[i].InDP)
                        {
                            GameObject go = Instantiate(MakePanelmanager.MakePanelview.ShowItem, MakePanelmanager.MakePanelview.MaterialsFour.transform);
                            DNum = DataManager._Instance.makegroup[i].InDPN;
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.makegroup[i].InDP)) + " × " + (Number * DNum).ToString();
                            go.transform.localPosition = Vector3.zero;
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.prop[j].Id, Number * DataManager._Instance.makegroup[i].InDPN))
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                go.GetComponent<Image>().color = Color.gray;
                                DT = false;
                            }
                            else
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.white;
                                DT = true;
                            }
                            break;
                        }
                    }
                }
                // The power check runs last and overrides every flag, so too little power blocks
                // production even with all materials present, and the cost text turns red. For
                // example, power 10, Ep 5 and Number 2 need 10 + 1 = 11, so all four flags become
                // false.
                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < Ep * Number + (Number - 1))
                {
                    AT = false;
                    BT = false;
                    CT = false;
                    DT = false;
                    MakePanelmanager.MakePanelview.CosEp.color = Color.red;
                }
                else
                {
                    MakePanelmanager.MakePanelview.CosEp.color = Color.black;
                }
                // Poslocation also stores InNum, which ProductionMake, ADD and Subtract depend on.
                Poslocation(DataManager._Instance.makegroup[i]);
            }
        }
        // Set whether or not a recipe matched. This enables ADD, Subtract and the start branch of
        // ProductionMake.
        te = 1;
    }
    /// <summary>
    /// 按照参与合成物品数量，调整显示位置
    /// </summary>
    /// <param name="make"></param>
    public void Poslocation(MakeGroup make)
    {
        // An InNum outside 1..4 leaves every slot's visibility and position as it was.
        InNum = make.InNum;
        // Positions are local to each slot's parent. One slot sits alone at x -375. Two sit side
        // by side at -450 and -300. Three have one on top at -375 and two below. Four form a
        // two-by-two grid. Slots beyond InNum are hidden.
        switch (make.InNum)
        {
            case 1:
                MakePanelmanager.MakePanelview.MaterialsOne.gameObject.gameObject.SetActive(true);
                MakePanelmanager.MakePanelview.MaterialsOne.gameObject.transform.localPosition = new Vector3(-375f, -50f, 0);
                MakePanelmanager.MakePanelview.MaterialsTwo.gameObject.SetActive(false);
                MakePanelmanager.MakePanelview.MaterialsThree.gameObject.SetActive(false);
                MakePanelmanager.MakePanelview.MaterialsFour.gameObject.SetActive(false);
                break;
            case 2:
                MakePanelmanager.MakePanelview.MaterialsOne.gameObject.gameObject.SetActive(true);
                MakePanelmanager.MakePanelview.MaterialsTwo.gameObject.gameObject.SetActive(true);
                MakePanelmanager.MakePanelview.MaterialsOne.gameObject.transform.localPosition = new Vector3(-450f, -50f, 0);
                MakePanelmanager.MakePanelview.MaterialsTwo.gameObject.transform.localPosition = new Vector3(-300f, -50f, 0);
                MakePanelmanager.MakePanelview.MaterialsThree.gameObject.SetActive(false);
                MakePanelmanager.MakePanelview.MaterialsFour.gameObject.SetActive(false);
                break;
            case 3:
                MakePanelmanager.MakePanelview.MaterialsOne.gameObject.gameObject.SetActive(true);
                MakePanelmanager.MakePanelview.MaterialsTwo.gameObject.gameObject.SetActive(true);
                MakePanelmanager.MakePanelview.MaterialsThree.gameObject.gameObject.SetActive(true);
                MakePanelmanager.MakePanelview.MaterialsOne.gameObject.transform.localPosition = new Vector3(-375f, 20f, 0);
                MakePanelmanager.MakePanelview.MaterialsTwo.gameObject.transform.localPosition = new Vector3(-450f, -120f, 0);
                MakePanelmanager.MakePanelview.MaterialsThree.gameObject.transform.localPosition = new Vector3(-300f, -120f, 0);
                MakePanelmanager.MakePanelview.MaterialsFour.gameObject.SetActive(false);
                break;
            case 4:
                MakePanelmanager.MakePanelview.MaterialsOne.gameObject.gameObject.SetActive(true);
                MakePanelmanager.MakePanelview.MaterialsTwo.gameObject.gameObject.SetActive(true);
                MakePanelmanager.MakePanelview.MaterialsThree.gameObject.gameObject.SetActive(true);
                MakePanelmanager.MakePanelview.MaterialsFour.gameObject.gameObject.SetActive(true);
                MakePanelmanager.MakePanelview.MaterialsOne.gameObject.transform.localPosition = new Vector3(-450f, 20f, 0);
                MakePanelmanager.MakePanelview.MaterialsTwo.gameObject.transform.localPosition = new Vector3(-300f, 20f, 0);
                MakePanelmanager.MakePanelview.MaterialsThree.gameObject.transform.localPosition = new Vector3(-450f, -120f, 0);
                MakePanelmanager.MakePanelview.MaterialsFour.gameObject.transform.localPosition = new Vector3(-300f, -120f, 0);
                break;
        }
    }
    /// <summary>
    /// 显示合成次数
    /// </summary>
    public void MakeAmount()
    {
        // Writes only the count text. Cost and material labels are updated by RefreshTwo, ADD and
        // Subtract.
        MakePanelmanager.MakePanelview.NumberText.text = Number.ToString();
    }
    /// <summary>
    /// 刷新替换信息
    /// </summary>
    public void Replacement()
    {
        // Clears the name, count, time and cost texts, so a recipe without a product prop leaves
        // them blank instead of showing the previous recipe's values.
        MakePanelmanager.MakePanelview.NameText.text = "";
        MakePanelmanager.MakePanelview.NumberText.text = "";
        MakePanelmanager.MakePanelview.LTime.text = "";
        MakePanelmanager.MakePanelview.CosEp.text = "";
        // Only the first child of each slot and of Artifact is removed. Each holder is expected to
        // carry at most one item, and RefreshTwo and ReMakePanel add exactly one per slot in use.
        if (MakePanelmanager.MakePanelview.MaterialsOne.transform.childCount >= 1)
        {
            Destroy(MakePanelmanager.MakePanelview.MaterialsOne.transform.GetChild(0).gameObject);
        }
        if (MakePanelmanager.MakePanelview.MaterialsTwo.transform.childCount >= 1)
        {
            Destroy(MakePanelmanager.MakePanelview.MaterialsTwo.transform.GetChild(0).gameObject);
        }
        if (MakePanelmanager.MakePanelview.MaterialsThree.transform.childCount >= 1)
        {
            Destroy(MakePanelmanager.MakePanelview.MaterialsThree.transform.GetChild(0).gameObject);
        }
        if (MakePanelmanager.MakePanelview.MaterialsFour.transform.childCount >= 1)
        {
            Destroy(MakePanelmanager.MakePanelview.MaterialsFour.transform.GetChild(0).gameObject);
        }
        if (MakePanelmanager.MakePanelview.Artifact.transform.childCount >= 1)
        {
            Destroy(MakePanelmanager.MakePanelview.Artifact.transform.GetChild(0).gameObject);
        }
    }
    /// <summary>
    /// 生产按钮回调
    /// </summary>
    public void ProductionMake()
    {
        // The production button has three roles, chosen by te: a hint when nothing is chosen or a
        // job is running, collection when the job is finished, and a start when a recipe is ready.
        if (te == 0)
        {
            Tools.HinPanel(Tools.StrHin(HinTX.选择));
            return;
        }
        if (te == 2)
        {
            Tools.HinPanel(Tools.StrHin(HinTX.正在加工));
            return;
        }
        else if (te == 3)
        {
            // Collection first asks PutPackPropNum whether Number units of the product can be put
            // away. Only when it returns true are they added. Otherwise te stays 3 and a hint is
            // shown, so the job can be collected later.
            if (Tools.PutPackPropNum(OId, Number))
            {
                Tools.PlayerGatherTWO(OId, Number);
                // Order matters here. te must leave 3 before RefreshTwo, which returns early for
                // states 2 and 3. Storage(3) also clears the building record and sets te to 1.
                te = 1;
                Storage(3);
                // Rebuilds the detail view with the same recipe and count, so another run can
                // start at once.
                RefreshTwo();
                MakePanelmanager.MakePanelview.ProductionBtn.transform.Find("Text").gameObject.GetComponent<Text>().text = Tools.StrHin(BTState.生产);
                // The main panel refreshes after the pack has changed.
                UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
            }
            else
            {
                Tools.HinPanel(Tools.StrHin(HinTX.可用物品列表不足));
            }
            return;
        }
        if (te == 1)
        {
            // Each branch requires the flags of exactly the first InNum slots. An InNum of 1, or
            // any value not matched above, falls to the last branch, which checks only A.
            if (InNum == 4)
            {
                if (AT && BT && CT && DT)
                {
                    // Materials are removed first; each slot spends Number times its per-batch
                    // amount. The flags were computed for this same Number by RefreshTwo, ADD or
                    // Subtract.
                    Tools.PlayerCosProp(AId, ANum * Number);
                    Tools.PlayerCosProp(BId, BNum * Number);
                    Tools.PlayerCosProp(CId, CNum * Number);
                    Tools.PlayerCosProp(DId, DNum * Number);
                    // Ztime and MaxT both start at MakeTime, so the progress fill starts at 0.
                    Ztime = MakeTime;
                    MaxT = MakeTime;
                    // Deducts exactly the amount the flags were checked against, Ep * Number +
                    // Number - 1. For example, power 30 with Ep 5 and Number 3 leaves 30 - 17 =
                    // 13.
                    UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - Ep * Number - Number + 1;
                    te = 2;
                    MakePanelmanager.MakePanelview.ProductionBtn.transform.Find("Text").gameObject.GetComponent<Text>().text = Tools.StrHin(BTState.开始);
                    // Storage(1) writes the start time, length, recipe and count into the
                    // building's record and unpauses the timer. CurrentTime and ReMakePanel later
                    // read that record.
                    Storage(1);
                    UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
                }
                else
                {
                    // On failure the hint names power first if power is short, and materials
                    // otherwise. The power test is the same formula RefreshTwo, ADD and Subtract
                    // use.
                    if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < Ep * Number + (Number - 1))
                    {
                        Tools.HinPanel(Tools.StrHin(HinTX.行动力不足));
                    }
                    else
                    {
                        Tools.HinPanel(Tools.StrHin(HinTX.材料不足));
                    }
                    return;
                }
            }
            else if (InNum == 3)
            {
                // Three-material recipes need A, B and C. Slot D's flag is not read even if it
                // holds a value from an earlier recipe.
                if (AT && BT && CT)
                {
                    Tools.PlayerCosProp(AId, ANum * Number);
                    Tools.PlayerCosProp(BId, BNum * Number);
                    Tools.PlayerCosProp(CId, CNum * Number);
                    Ztime = MakeTime;
                    MaxT = MakeTime;
                    UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - Ep * Number - Number + 1;
                    te = 2;
                    MakePanelmanager.MakePanelview.ProductionBtn.transform.Find("Text").gameObject.GetComponent<Text>().text = Tools.StrHin(BTState.开始);
                    Storage(1);
                    UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
                }
                else
                {
                    if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < Ep * Number + (Number - 1))
                    {
                        Tools.HinPanel(Tools.StrHin(HinTX.行动力不足));
                    }
                    else
                    {
                        Tools.HinPanel(Tools.StrHin(HinTX.材料不足));
                    }
                    return;
                }
            }
            else if (InNum == 2)
            {
                // Two-material recipes need only A and B.
                if (AT && BT)
                {
                    Tools.PlayerCosProp(AId, ANum * Number);
                    Tools.PlayerCosProp(BId, BNum * Number);
                    Ztime = MakeTime;
                    MaxT = MakeTime;
                    UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - Ep * Number - Number + 1;
                    te = 2;
                    MakePanelmanager.MakePanelview.ProductionBtn.transform.Find("Text").gameObject.GetComponent<Text>().text = Tools.StrHin(BTState.开始);
                    Storage(1);
                    UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
                }
                else
                {
                    if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < Ep * Number + (Number - 1))
                    {
                        Tools.HinPanel(Tools.StrHin(HinTX.行动力不足));
                    }
                    else
                    {
                        Tools.HinPanel(Tools.StrHin(HinTX.材料不足));
                    }
                    return;
                }
            }
            else
            {
                if (AT)
                {
                    Tools.PlayerCosProp(AId, ANum * Number);
                    Ztime = MakeTime;
                    MaxT = MakeTime;
                    UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - Ep * Number - Number + 1;
                    te = 2;
                    MakePanelmanager.MakePanelview.ProductionBtn.transform.Find("Text").gameObject.GetComponent<Text>().text = Tools.StrHin(BTState.开始);
                    Storage(1);
                    UiManager._Instance.MainPanelManager.MainPanelctrl.NumRefresh();
                }
                else
                {
                    if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < Ep * Number + (Number - 1))
                    {
                        Tools.HinPanel(Tools.StrHin(HinTX.行动力不足));
                    }
                    else
                    {
                        Tools.HinPanel(Tools.StrHin(HinTX.材料不足));
                    }
                    return;
                }
            }
            // Reached only after a successful start, because every failing branch returns. It
            // finds the current guide step; a step of Type 2 whose ObjId equals the recipe Id
            // gains Number progress.
            for (int i = 0; i < DataManager._Instance.guide.Count; i++)
            {
                if (DataManager._Instance.guide[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
                {
                    if (DataManager._Instance.guide[i].Type == 2 && str == DataManager._Instance.guide[i].ObjId)
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = UiManager._Instance.playerdata.AcctonArchive[0].GuidePar + Number;
                        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                        // When progress reaches Par, it resets to 0 and the guide moves to the
                        // next Id. For example, Par 5 with progress 3 and Number 2 gives 5 and
                        // completes the step.
                        if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[i].Par)
                        {
                            Tools.HinPanel(Tools.StrHin(HinTX.引导完成));
                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                            UiManager._Instance.playerdata.AcctonArchive[0].GuideId = UiManager._Instance.playerdata.AcctonArchive[0].GuideId + 1;
                            GuideR();
                        }
                    }
                    // Stops at the first guide with the current Id, whether or not that step
                    // matched the recipe.
                    break;
                }
            }

            // The main panel refreshes after both the pack and the power have changed.
            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
        }
    }
    /// <summary>
    /// 刷新图标旁边计数状态
    /// </summary>
    public void GuideR()
    {
        // Only forwards to the main panel's DiaryR.
        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
    }
    /// <summary>
    /// 加法
    /// </summary>
    public void ADD()
    {
        // The count can change only in state 1, once a recipe is shown and no job is running.
        if (te != 1)
        {
            return;
        }
        // Wraps around. With MaxNum 5, Number 5 goes to 1 and 2 goes to 3.
        if (Number< MaxNum)
        {
            Number++;
        }
        else
        {
            Number = 1;
        }
        MakePanelmanager.MakePanelview.NumberText.text = Number.ToString();
        // Cost text uses the same formula as RefreshTwo. With Ep 5, going from 2 to 3 changes it
        // from 11 to 17.
        MakePanelmanager.MakePanelview.CosEp.text = Tools.StrHin(BTState.消耗体力) +(Number*Ep +Number-1);
        // Slot updates assume RefreshTwo or ReMakePanel already placed one item in each used slot;
        // GetChild(0) on an empty slot throws in Unity.
        if (InNum >= 1)
        {
            MakePanelmanager.MakePanelview.MaterialsOne.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(AId)) + " × " + (Number * ANum).ToString();
            if (!Tools.PlayerPackMackNumber(AId, Number * ANum))
            {
                MakePanelmanager.MakePanelview.MaterialsOne.transform.GetChild(0).transform.GetComponent<Image>().color = Color.gray;
                MakePanelmanager.MakePanelview.MaterialsOne.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.red;
                AT = false;
            }
            else
            {
                MakePanelmanager.MakePanelview.MaterialsOne.transform.GetChild(0).transform.GetComponent<Image>().color = Color.white;
                MakePanelmanager.MakePanelview.MaterialsOne.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.white;
                // Here each flag combines the material check with the power check, so it is true
                // only when both pass. The outcome matches RefreshTwo, where the power check
                // clears all flags afterwards.
                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= Number * Ep + Number - 1)
                {
                    AT = true;
                }
                else
                {
                    AT = false;
                }
            }
        }

        // Slot B follows the same pattern with BId and BNum.
        if (InNum >= 2)
        {
            MakePanelmanager.MakePanelview.MaterialsTwo.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(BId)) + " × " + (Number * BNum).ToString();
            if (!Tools.PlayerPackMackNumber(BId, Number * BNum))
            {
                MakePanelmanager.MakePanelview.MaterialsTwo.transform.GetChild(0).transform.GetComponent<Image>().color = Color.gray;
                MakePanelmanager.MakePanelview.MaterialsTwo.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.red;
                BT = false;
            }
            else
            {
                MakePanelmanager.MakePanelview.MaterialsTwo.transform.GetChild(0).transform.GetComponent<Image>().color = Color.white;
                MakePanelmanager.MakePanelview.MaterialsTwo.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.white;
                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= Number * Ep + Number - 1)
                {
                    BT = true;
                }
                else
                {
                    BT = false;
                }
            }
        }

        // Slot C follows the same pattern with CId and CNum.
        if (InNum >= 3)
        {
            MakePanelmanager.MakePanelview.MaterialsThree.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(CId)) + " × " + (Number * CNum).ToString();
            if (!Tools.PlayerPackMackNumber(CId, Number * CNum))
            {
                MakePanelmanager.MakePanelview.MaterialsThree.transform.GetChild(0).transform.GetComponent<Image>().color = Color.gray;
                MakePanelmanager.MakePanelview.MaterialsThree.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.red;
                CT = false;
            }
            else
            {
                MakePanelmanager.MakePanelview.MaterialsThree.transform.GetChild(0).transform.GetComponent<Image>().color = Color.white;
                MakePanelmanager.MakePanelview.MaterialsThree.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.white;
                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= Number * Ep + Number - 1)
                {
                    CT = true;
                }
                else
                {
                    CT = false;
                }
            }
        }

        // Slot D follows the same pattern with DId and DNum.
        if (InNum >= 4)
        {
            MakePanelmanager.MakePanelview.MaterialsFour.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DId)) + " × " + (Number *DNum).ToString();
            if (!Tools.PlayerPackMackNumber(DId, Number *DNum))
            {
                MakePanelmanager.MakePanelview.MaterialsFour.transform.GetChild(0).transform.GetComponent<Image>().color = Color.gray;
                MakePanelmanager.MakePanelview.MaterialsFour.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.red;
                DT = false;
            }
            else
            {
                MakePanelmanager.MakePanelview.MaterialsFour.transform.GetChild(0).transform.GetComponent<Image>().color = Color.white;
                MakePanelmanager.MakePanelview.MaterialsFour.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.white;
                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= Number * Ep + Number - 1)
                {
                    DT = true;
                }
                else
                {
                    DT = false;
                }
            }
        }   
    }

    /// <summary>
    /// 减法
    /// </summary>
    public void Subtract()
    {
        // Like ADD, only state 1 lets the count change.
        if (te !=1)
        {
            return;
        }
        // Wraps the other way. With MaxNum 5, Number 1 goes to 5 and 3 goes to 2.
        if (Number == 1)
        {
            Number = MaxNum;
        }
        else
        {
            Number--;
        }
        MakePanelmanager.MakePanelview.NumberText.text = Number.ToString();
        MakePanelmanager.MakePanelview.CosEp.text = Tools.StrHin(BTState.消耗体力) + (Number * Ep + Number - 1);
        // Relabels and rechecks each used slot for the new count, exactly as ADD does.
        if (InNum>=1)
        {
            MakePanelmanager.MakePanelview.MaterialsOne.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(AId)) + " × " + (Number * ANum).ToString();
            if (!Tools.PlayerPackMackNumber(AId, Number * ANum))
            {
                MakePanelmanager.MakePanelview.MaterialsOne.transform.GetChild(0).transform.GetComponent<Image>().color = Color.gray;
                MakePanelmanager.MakePanelview.MaterialsOne.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.red;
                AT = false;
            }
            else
            {
                MakePanelmanager.MakePanelview.MaterialsOne.transform.GetChild(0).transform.GetComponent<Image>().color = Color.white;
                MakePanelmanager.MakePanelview.MaterialsOne.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.white;
                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= Number * Ep + Number - 1)
                {
                    AT = true;
                }
                else
                {
                    AT = false;
                }
            }
        }

        if (InNum >= 2)
        {
            MakePanelmanager.MakePanelview.MaterialsTwo.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(BId)) + " × " + (Number * BNum).ToString();
            if (!Tools.PlayerPackMackNumber(BId, Number * BNum))
            {
                MakePanelmanager.MakePanelview.MaterialsTwo.transform.GetChild(0).transform.GetComponent<Image>().color = Color.gray;
                MakePanelmanager.MakePanelview.MaterialsTwo.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.red;
                BT = false;
            }
            else
            {
                MakePanelmanager.MakePanelview.MaterialsTwo.transform.GetChild(0).transform.GetComponent<Image>().color = Color.white;
                MakePanelmanager.MakePanelview.MaterialsTwo.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.white;
                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= Number * Ep + Number - 1)
                {
                    BT = true;
                }
                else
                {
                    BT = false;
                }
            }
        }
        if (InNum >= 3)
        {
            MakePanelmanager.MakePanelview.MaterialsThree.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(CId)) + " × " + (Number * CNum).ToString();
            if (!Tools.PlayerPackMackNumber(CId, Number * CNum))
            {
                MakePanelmanager.MakePanelview.MaterialsThree.transform.GetChild(0).transform.GetComponent<Image>().color = Color.gray;
                MakePanelmanager.MakePanelview.MaterialsThree.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.red;
                CT = false;
            }
            else
            {
                MakePanelmanager.MakePanelview.MaterialsThree.transform.GetChild(0).transform.GetComponent<Image>().color = Color.white;
                MakePanelmanager.MakePanelview.MaterialsThree.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.white;
                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= Number * Ep + Number - 1)
                {
                    CT = true;
                }
                else
                {
                    CT = false;
                }
            }
        }
        if (InNum >= 4)
        {
            MakePanelmanager.MakePanelview.MaterialsFour.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DId)) + " × " + (Number * DNum).ToString();
            if (!Tools.PlayerPackMackNumber(DId, Number * DNum))
            {
                MakePanelmanager.MakePanelview.MaterialsFour.transform.GetChild(0).transform.GetComponent<Image>().color = Color.gray;
                MakePanelmanager.MakePanelview.MaterialsFour.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.red;
                DT = false;
            }
            else
            {
                MakePanelmanager.MakePanelview.MaterialsFour.transform.GetChild(0).transform.GetComponent<Image>().color = Color.white;
                MakePanelmanager.MakePanelview.MaterialsFour.transform.GetChild(0).transform.Find("Text").GetComponent<Text>().color = Color.white;
                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= Number * Ep + Number - 1)
                {
                    DT = true;
                }
                else
                {
                    DT = false;
                }
            }
        }
    }
    /// <summary>
    /// 查询计时
    /// </summary>
    /// <param name="T"></param>
    public void CurrentTime(double T)
    {
        // Elapsed time is T minus the stored UpTime, so T must use Storage's scale: UTC DateTime
        // ticks expressed as seconds.
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
        {
            // The building record is matched by the Id of the object the player's PlayerMoveAi.go
            // refers to and by the local position of that object's parent. Every matching record
            // is processed.
            if (UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.GetComponent<ObjectControlManager>().Id == UiManager._Instance.playerdata.PlayerArchitecture[i].ID &&
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.localPosition.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x &&
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.localPosition.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y &&
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.localPosition.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
            {
                double p = T - UiManager._Instance.playerdata.PlayerArchitecture[i].UpTime;

                // A finished job switches the panel to collect state. The record is not changed
                // here; FixedUpdate's Storage(0) is not run on this path.
                if (p >= UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime)
                {
                    te = 3;
                    MakePanelmanager.MakePanelview.ProductionBtn.transform.Find("Text").gameObject.GetComponent<Text>().text = Tools.StrHin(BTState.领取);
                    MakePanelmanager.MakePanelview.LTime.text = Tools.StrHin(HinTX.等待收集);
                    MakePanelmanager.MakePanelview.CosEp.text = Tools.StrHin(HinTX.等待收集);
                    MakePanelmanager.MakePanelview.JD.fillAmount = 0;
                    iskeepTiem = true;
                }
                else
                {
                    // Elapsed seconds are truncated. MakingTime 100 with 30.7 seconds elapsed
                    // gives 100 - 30 = 70, so the countdown resumes with the fill at 0.3.
                    int b = UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime - (int)p;
                    Ztime = b;
                    MaxT = UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime;
                    iskeepTiem = false;
                }
            }
        }
    }
    /// <summary>
    /// 领取合成物品
    /// </summary>
    public void Gather()
    {
        // Puts the panel into collect state without touching the building record or the product
        // icon's colour.
        te = 3;
        MakePanelmanager.MakePanelview.ProductionBtn.transform.Find("Text").gameObject.GetComponent<Text>().text = Tools.StrHin(BTState.领取);
        MakePanelmanager.MakePanelview.LTime.text = Tools.StrHin(HinTX.等待收集);
        MakePanelmanager.MakePanelview.CosEp.text = Tools.StrHin(HinTX.等待收集);
        MakePanelmanager.MakePanelview.JD.fillAmount = 0;
        iskeepTiem = true;
    }
    /// <summary>
    /// 计时器
    /// </summary>
    private void FixedUpdate()
    {
        Debug.Log("MP");
        // Counts down at the fixed timestep, but only while iskeepTiem is false and the object is
        // active.
        if (!iskeepTiem)
        {
            Ztime = Ztime - Time.fixedDeltaTime;
            // The fill grows from 0 to 1. MaxT 100 with Ztime 25 gives 1 - 0.25 = 0.75.
            MakePanelmanager.MakePanelview.JD.fillAmount = 1-Ztime / MaxT;
            UiManager._Instance.MakePanelManager.MakePanelview.LTime.text = Tools.StrHin(BTState.时间) + Ztime.ToString("f0") + Tools.StrHin(BTState.秒);
            // At zero the panel switches to collect state, the timer pauses, and Storage(0) marks
            // the record finished with its recipe and count, so a reopened panel can still collect
            // it.
            if (Ztime <= 0)
            {
                te = 3;
                MakePanelmanager.MakePanelview.ProductionBtn.transform.Find("Text").gameObject.GetComponent<Text>().text = Tools.StrHin(BTState.领取);
                MakePanelmanager.MakePanelview.LTime.text = Tools.StrHin(HinTX.等待收集);
                MakePanelmanager.MakePanelview.CosEp.text = Tools.StrHin(HinTX.等待收集);
                MakePanelmanager.MakePanelview.JD.fillAmount = 0;
                // Needs the product item that RefreshTwo or ReMakePanel placed under Artifact; it
                // turns white to show the product is ready.
                MakePanelmanager.MakePanelview.Artifact.transform.GetChild(0).GetComponent<Image>().color = Color.white;
                iskeepTiem = true;

                Storage(0);
            }
            else
            {
                // Whole seconds are shown because "f0" rounds Ztime to no decimals.
                MakePanelmanager.MakePanelview.LTime.text = Tools.StrHin(BTState.时间) + Ztime.ToString("f0") + Tools.StrHin(BTState.秒);
            }
        }
    }
    /// <summary>
    /// 替换建筑物合成面板
    /// </summary>
    /// <param name="numberId"></param>
    public void ReMakePanel(Architecture numberId)
    {
        // Rebuilds the detail view from a saved building record rather than from the current
        // selection: the recipe Id and count come from MakingObj and MakingNumberObj. te, Ep and
        // the timer are not changed here.
        Replacement();
        MakeAmount();
        str = numberId.MakingObj;
        // The record's count replaces Number, so later collection and Storage use the saved batch
        // size.
        Number = numberId.MakingNumberObj;
        for (int i = 0; i < DataManager._Instance.makegroup.Count; i++)
        {
            if (DataManager._Instance.makegroup[i].Id == numberId.MakingObj)//刷新信息
            {
                AId = DataManager._Instance.makegroup[i].InAP;
                BId = DataManager._Instance.makegroup[i].InBP;
                CId = DataManager._Instance.makegroup[i].InCP;
                DId = DataManager._Instance.makegroup[i].InDP;
                OId = DataManager._Instance.makegroup[i].OutP;
                MakeTime = DataManager._Instance.makegroup[i].Time;
                MakePanelmanager.MakePanelview.LTime.text = Tools.StrHin(BTState.时间) + MakeTime + Tools.StrHin(BTState.秒);
                // The cost text uses the record's count in the same formula as RefreshTwo.
                MakePanelmanager.MakePanelview.CosEp.text = Tools.StrHin(BTState.消耗体力) + (DataManager._Instance.makegroup[i].CostEp * numberId.MakingNumberObj + numberId.MakingNumberObj - 1);
                for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                {
                    if (DataManager._Instance.prop[j].Id == DataManager._Instance.makegroup[i].OutP)
                    {
                        // Unlike RefreshTwo, the name shows the product total OutPN * Number; for
                        // example, OutPN 2 and count 3 give × 6.
                        MakePanelmanager.MakePanelview.NameText.text = Tools.StrHin(DataManager._Instance.prop[j].NameTX) + " × " + (DataManager._Instance.makegroup[i].OutPN*Number).ToString();
                        GameObject go = Instantiate(MakePanelmanager.MakePanelview.ShowItem, MakePanelmanager.MakePanelview.Artifact.transform);
                        go.transform.Find("Text").GetComponent<Text>().text = "";
                        go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                        go.GetComponent<Image>().color = Color.gray;
                        MakePanelmanager.MakePanelview.SelectBtn.transform.Find("Prop").gameObject.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                        MakePanelmanager.MakePanelview.SelectBtn.transform.Find("Prop").gameObject.GetComponent<Image>().color = Color.white;
                        go.transform.localPosition = Vector3.zero;
                        break;
                    }
                }
                if (AId > 0)
                {
                    for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                    {
                        if (DataManager._Instance.prop[j].Id == DataManager._Instance.makegroup[i].InAP)
                        {
                            GameObject go = Instantiate(MakePanelmanager.MakePanelview.ShowItem, MakePanelmanager.MakePanelview.MaterialsOne.transform);
                            ANum = DataManager._Instance.makegroup[i].InAPN;
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[j].NameTX) + " × " + (numberId.MakingNumberObj * ANum).ToString();
                            go.transform.localPosition = Vector3.zero;
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.prop[j].Id, numberId.MakingNumberObj * DataManager._Instance.makegroup[i].InAPN))
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                go.GetComponent<Image>().color = Color.gray;
                                AT = false;
                            }
                            else
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.black;
                                // Here a material flag also needs power of at least CostEp *
                                // Number. The full check below, which adds Number - 1, still
                                // clears all flags when power falls short.
                                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= DataManager._Instance.makegroup[i].CostEp * Number)
                                {
                                    AT = true;
                                }
                                else
                                {
                                    AT = false;
                                }
                            }
                            break;
                        }
                    }
                }
                // Slot B is rebuilt from the record the same way, using InBP and InBPN.
                if (BId > 0)
                {
                    for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                    {
                        if (DataManager._Instance.prop[j].Id == DataManager._Instance.makegroup[i].InBP)
                        {
                            GameObject go = Instantiate(MakePanelmanager.MakePanelview.ShowItem, MakePanelmanager.MakePanelview.MaterialsTwo.transform);
                            BNum = DataManager._Instance.makegroup[i].InBPN;
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[j].NameTX) + " × " + (numberId.MakingNumberObj * BNum).ToString();
                            go.transform.localPosition = Vector3.zero;
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.prop[j].Id, numberId.MakingNumberObj * DataManager._Instance.makegroup[i].InBPN))
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                go.GetComponent<Image>().color = Color.gray;
                                BT = false;
                            }
                            else
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.black;
                                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= DataManager._Instance.makegroup[i].CostEp * Number)
                                {
                                    BT = true;
                                }
                                else
                                {
                                    BT = false;
                                }
                            }
                            break;
                        }
                    }
                }
                // Slot C is rebuilt from the record the same way, using InCP and InCPN.
                if (CId > 0)
                {
                    for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                    {
                        if (DataManager._Instance.prop[j].Id == DataManager._Instance.makegroup[i].InCP)
                        {
                            GameObject go = Instantiate(MakePanelmanager.MakePanelview.ShowItem, MakePanelmanager.MakePanelview.MaterialsThree.transform);
                            CNum = DataManager._Instance.makegroup[i].InCPN;
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[j].NameTX) + " × " + (numberId.MakingNumberObj * CNum).ToString();
                            go.transform.localPosition = Vector3.zero;
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.prop[j].Id, numberId.MakingNumberObj * DataManager._Instance.makegroup[i].InCPN))
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                go.GetComponent<Image>().color = Color.gray;
                                CT = false;
                            }
                            else
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.black;
                                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= DataManager._Instance.makegroup[i].CostEp * Number)
                                {
                                    CT = true;
                                }
                                else
                                {
                                    CT = false;
                                }
                            }
                            break;
                        }
                    }
                }
                // Slot D is rebuilt from the record the same way, using InDP and InDPN.
                if (DId > 0)
                {
                    for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                    {
                        if (DataManager._Instance.prop[j].Id == DataManager._Instance.makegroup[i].InDP)
                        {
                            GameObject go = Instantiate(MakePanelmanager.MakePanelview.ShowItem, MakePanelmanager.MakePanelview.MaterialsFour.transform);
                            DNum = DataManager._Instance.makegroup[i].InDPN;
                            go.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[j].NameTX) + " × " + (numberId.MakingNumberObj * DNum).ToString();
                            go.transform.localPosition = Vector3.zero;
                            go.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                            if (!Tools.PlayerPackMackNumber(DataManager._Instance.prop[j].Id, numberId.MakingNumberObj * DataManager._Instance.makegroup[i].InDPN))
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.red;
                                go.GetComponent<Image>().color = Color.gray;
                                DT = false;
                            }
                            else
                            {
                                go.transform.Find("Text").GetComponent<Text>().color = Color.black;
                                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >= DataManager._Instance.makegroup[i].CostEp * Number)
                                {
                                    DT = true;
                                }
                                else
                                {
                                    DT = false;
                                }
                            }
                            break;
                        }
                    }
                }
                // Same final power check as RefreshTwo, using the record's count; failing it
                // clears all four flags and turns the cost red.
                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < DataManager._Instance.makegroup[i].CostEp * numberId.MakingNumberObj + numberId.MakingNumberObj - 1)
                {
                    AT = false;
                    BT = false;
                    CT = false;
                    DT = false;
                    MakePanelmanager.MakePanelview.CosEp.color = Color.red;
                }
                else
                {
                    MakePanelmanager.MakePanelview.CosEp.color = Color.black;
                }
                // Poslocation lays out the slots and sets InNum for the restored recipe.
                Poslocation(DataManager._Instance.makegroup[i]);
            }
        }
    }
    /// <summary>
    /// 存储精准建筑ID
    /// </summary>
    public void Storage(int order)
    {
        // Updates every PlayerArchitecture record whose Id and coordinates match the building the
        // player's PlayerMoveAi.go refers to. Here the parent's world position is compared,
        // whereas CurrentTime compares its local position.
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
        {
            if (UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.GetComponent<ObjectControlManager>().Id == UiManager._Instance.playerdata.PlayerArchitecture[i].ID &&
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x &&
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y &&
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
            {
                // order 1 starts a job, order 0 marks it finished, and any other value (collection
                // passes 3) clears it. The branches also set te to 2, 3 or 1, and isManufacture to
                // 1, 2 or 0.
                if (order == 1)
                {
                    // The start time is UTC ticks converted to seconds. CurrentTime subtracts it
                    // from its argument to get the elapsed time.
                    System.DateTime now = System.DateTime.UtcNow;
                    System.TimeSpan t = new System.TimeSpan(now.Ticks);
                    double t0 = t.TotalSeconds;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 1;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].UpTime = t0;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime = MakeTime;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = str;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = Number;
                    // Clearing iskeepTiem lets FixedUpdate start counting down Ztime, which
                    // ProductionMake has just set.
                    iskeepTiem = false;
                    te = 2;
                }
                else if (order == 0)
                {
                    // The finished record keeps the recipe and count, so ReMakePanel can show the
                    // product and collection can pay it out after reopening.
                    UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 2;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = str;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = Number;
                    te = 3;
                }
                else
                {
                    Debug.Log("A");
                    UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 0;
                    // Recipe and count are zeroed, so the record no longer refers to any job.
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = 0;
                    UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = 0;
                    te =1;
                }
            }
        }
    }
}
