/*
 * Drives a farm plot's production panel. Refresh lists every farm recipe as a clickable item.
 * RefreshTwo shows the farm entry whose Id equals str, with its time, power cost and material
 * check. ProductionMake spends the materials and power, spawns the growing object on Farm, records
 * the job in the player's building data through Storage, and closes the panel. The int te is a
 * state gate shared by these methods: 0 blocks production, 1 allows it, 2 blocks recipe changes
 * and production, and 3 blocks recipe changes. Init must run first, because every other method
 * reaches the view through FarmPanelmanager.
 */
using UnityEngine;
using UnityEngine.UI;

public class FarmPanelCtrl : MonoBehaviour
{
    /// <summary>
    /// Assigned by Init from the FarmPanelManager on the same GameObject; every view access below
    /// goes through it.
    /// </summary>
    public FarmPanelManager FarmPanelmanager;
    /// <summary>
    /// 最大制造次数
    /// </summary>
    public int MaxNum = 1;
    /// <summary>
    /// 生长时间
    /// </summary>
    public int GTime = 20;
    /// <summary>
    /// 基础生长时间
    /// </summary>
    public int FarmTime = 20;
    /// <summary>
    /// 产出类别
    /// </summary>
    public int te;
    /// <summary>
    /// 产出物品ID
    /// </summary>
    public int str;
    /// <summary>
    /// 产出个数
    /// </summary>
    public int Number;
    /// <summary>
    /// 输出的生物ID
    /// </summary>
    public int Output;
    /// <summary>
    /// 消耗的活力值
    /// </summary>
    public int CostEp = 5;
    /// <summary>
    /// 原料判断
    /// </summary>
    public bool AT;
    /// <summary>
    /// 所需材料A
    /// </summary>
    public int CId;
    /// <summary>
    /// 农田对象
    /// </summary>
    public GameObject Farm;
    /// <summary>
    /// 初始化面板
    /// </summary>
    public void Init()
    {
        FarmPanelmanager = base.gameObject.GetComponent<FarmPanelManager>();
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    public void Back()
    {
        // PFtips is hidden together with the panel so the tip does not stay on screen after
        // closing.
        FarmPanelmanager.FarmPanelview.PFtips.gameObject.SetActive(false);
        base.gameObject.SetActive(false);
    }
    /// <summary>
    /// 配方展示
    /// </summary>
    public void Refresh()
    {
        // Rebuilding the recipe list is refused while producing (te 2) or while a finished product
        // still waits (te 3), as the log messages state.
        if (te == 2)
        {
            Debug.Log("生产中不能改变配方");
            return;
        }
        if (te==3)
        {
            Debug.Log("拿出产物后才能进行新的生产");
            return;
        }
        FarmPanelmanager.FarmPanelview.PFtips.gameObject.SetActive(false);
        FarmPanelmanager.FarmPanelview.DesObj.gameObject.SetActive(true);
        // Old entries are cleared first so repeated calls do not stack duplicate recipe buttons.
        Expurgate();
        // One grid cell per farm recipe. The prop whose Id equals the recipe's OutP supplies the
        // label and icon; if no prop matches, the cell keeps the MakeItem prefab's defaults.
        for (int i = 0; i < DataManager._Instance.farm.Count; i++)
        {
            GameObject O = Instantiate(FarmPanelmanager.FarmPanelview.Grid, FarmPanelmanager.FarmPanelview.Content.transform);
            GameObject O1 = Instantiate(FarmPanelmanager.FarmPanelview.MakeItem, O.transform);
            for (int j = 0; j < DataManager._Instance.prop.Count; j++)
            {
                if (DataManager._Instance.prop[j].Id == DataManager._Instance.farm[i].OutP)
                {
                    O1.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.prop[j].NameTX);
                    O1.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                    O1.GetComponent<MakeItem>().id = DataManager._Instance.farm[i].Id;
                    O1.GetComponent<MakeItem>().MaxNum = DataManager._Instance.farm[i].MaxNum;
                    // type 1 marks these MakeItem entries as farm recipes; id and output carry the
                    // recipe Id and its NpcId.
                    O1.GetComponent<MakeItem>().type = 1;
                    O1.GetComponent<MakeItem>().output = DataManager._Instance.farm[i].NpcId;
                    break;
                }
            }
        }
        
    }
    /// <summary>
    /// 清除配方
    /// </summary>
    public void Expurgate()
    {
        // Unity's Destroy is deferred to the end of the frame, so childCount stays the same during
        // the loop and every child is reached.
        for (int i = 0; i < FarmPanelmanager.FarmPanelview.Content.transform.childCount; i++)
        {
            Destroy(FarmPanelmanager.FarmPanelview.Content.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 回退面板
    /// </summary>
    public void BackTwo()
    {
        // Reverses the view switch made by Refresh: the tips are shown again and the recipe
        // description is hidden.
        FarmPanelmanager.FarmPanelview.PFtips.gameObject.SetActive(true);
        FarmPanelmanager.FarmPanelview.DesObj.gameObject.SetActive(false);
    }
    /// <summary>
    /// 刷新UI
    /// </summary>
    public void RefreshTwo()
    {
        // The selection view is frozen while producing or while a product waits to be collected.
        if (te==2|| te == 3)
        {
            return;
        }
        // Replacement removes the previous output and material icons before new ones are created
        // below, so each container holds a single item.
        Replacement();
        MakeAmount();
        for (int i = 0; i < DataManager._Instance.farm.Count; i++)
        {
            if (DataManager._Instance.farm[i].Id == str)
            {
                CId = DataManager._Instance.farm[i].InAP;
                // Time, power cost and material amount all scale by Number; e.g. Number 2 with
                // Time 15 and CostEp 4 gives GTime 30 and CostEp 8.
                GTime = Number * DataManager._Instance.farm[i].Time;
                CostEp = Number * DataManager._Instance.farm[i].CostEp;
                FarmPanelmanager.FarmPanelview.LTime.text = Tools.StrHin(666) + GTime.ToString() + Tools.StrHin(526);
                FarmPanelmanager.FarmPanelview.CostEp.text = Tools.StrHin(555) + CostEp.ToString();
                for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                {
                    if (DataManager._Instance.prop[j].Id == DataManager._Instance.farm[i].OutP)
                    {
                        FarmPanelmanager.FarmPanelview.NameText.text = Tools.StrHin(DataManager._Instance.prop[j].NameTX);
                        // The output preview is tinted gray, and the same icon is also placed on
                        // SelectBtn's first child.
                        GameObject O = Instantiate(FarmPanelmanager.FarmPanelview.ShowItem, FarmPanelmanager.FarmPanelview.Artifact.transform);
                        O.transform.Find("Text").GetComponent<Text>().text = "";
                        O.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                        O.GetComponent<Image>().color = Color.gray;
                        FarmPanelmanager.FarmPanelview.SelectBtn.transform.GetChild(0).GetComponent<Image>().sprite=Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                        O.transform.localPosition = new Vector3(0, 0, 0);
                        break;
                    }
                }
                for (int j = 0; j < DataManager._Instance.prop.Count; j++)
                {
                    if (DataManager._Instance.prop[j].Id == DataManager._Instance.farm[i].InAP)
                    {
                        // The material line shows the name and Number * InAPN; e.g. 2 × 3 means 6
                        // are required.
                        GameObject O = Instantiate(FarmPanelmanager.FarmPanelview.ShowItem, FarmPanelmanager.FarmPanelview.MaterialsTwo.transform);
                        O.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.farm[i].InAP)) + " × " + (Number * DataManager._Instance.farm[i].InAPN).ToString();
                        O.transform.localPosition = new Vector3(0, 0, 0);
                        O.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[j].IconId);
                        // PlayerPackMackNumber decides whether the pack holds the required count.
                        // Red text with AT false blocks production; black text with AT true allows
                        // it. Only the first prop matching InAP is checked.
                        if (!Tools.PlayerPackMackNumber(DataManager._Instance.prop[j].Id, Number * DataManager._Instance.farm[i].InAPN))
                        {
                            O.transform.Find("Text").GetComponent<Text>().color = Color.red;
                            AT = false;
                            break;
                        }
                        else
                        {
                            O.transform.Find("Text").GetComponent<Text>().color = Color.black;
                            AT = true;
                            break;
                        }

                    }

                }
            }

        }
        // Marks that a recipe is displayed, so ProductionMake proceeds past its te check.
        te = 1;

    }
    /// <summary>
    /// 替换配方
    /// </summary>
    public void Replacement()
    {
        // Clears the texts and destroys only child 0 of each container, matching the single item
        // RefreshTwo creates in each.
        FarmPanelmanager.FarmPanelview.NameText.text = "";
        FarmPanelmanager.FarmPanelview.NumberText.text = "";
        FarmPanelmanager.FarmPanelview.LTime.text = "";
        if (FarmPanelmanager.FarmPanelview.MaterialsTwo.transform.childCount >= 1)
        {
            Destroy(FarmPanelmanager.FarmPanelview.MaterialsTwo.transform.GetChild(0).gameObject);
        }
        if (FarmPanelmanager.FarmPanelview.Artifact.transform.childCount >= 1)
        {
            Destroy(FarmPanelmanager.FarmPanelview.Artifact.transform.GetChild(0).gameObject);
        }

    }
    /// <summary>
    /// 改变制造数量
    /// </summary>
    public void MakeAmount()
    {
        // Display only; Number itself is not changed here.
        FarmPanelmanager.FarmPanelview.NumberText.text = Number.ToString();
    }
    /// <summary>
    /// GUIDE调用
    /// </summary>
    public void GuideR()
    {
        // Called by name through Invoke in ProductionMake, so renaming it would break that delayed
        // call.
        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
    }
    /// <summary>
    /// 存储农场信息
    /// </summary>
    /// <param name="order">类型</param>
    public void Storage(int order)
    {
        // Finds the building record whose ID matches the player's target object (PlayerMoveAi.go)
        // and whose x, y and z exactly equal that object's parent position. When order is not 1,
        // nothing is written. This must run while go is still set.
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
        {
            if (UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.GetComponent<ObjectControlManager>().Id == UiManager._Instance.playerdata.PlayerArchitecture[i].ID && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y && UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z&&order==1)
            {
                
                for (int j = 0; j < DataManager._Instance.farm.Count; j++)
                {
                    if (DataManager._Instance.farm[j].Id == str)
                    {
                        FarmTime = DataManager._Instance.farm[j].Time;
                        // UpTime stores the current UTC time as total seconds since 0001-01-01,
                        // because DateTime ticks are 100 ns units counted from that origin.
                        System.DateTime t1 = System.DateTime.UtcNow;
                        System.TimeSpan ts1 = new System.TimeSpan(t1.Ticks);
                        double tt = ts1.TotalSeconds;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 1;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].UpTime = tt;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime = Number * FarmTime;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = Output;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = Number;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].Farm= DataManager._Instance.farm[j].NpcId;
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// 生产物品
    /// </summary>
    public void ProductionMake()
    {
        // Without a target plot, nothing happens and no message is shown.
        if (Farm == null)
        {
            return;
        }
        if (te == 0)
        {
            Debug.Log("请先选择配方");
            return;
        }
        if (te == 2)
        {
            Debug.Log("请稍等");
            return;
        }
        // Only state 1 does any work; te 3 or any other unhandled value falls through silently.
        if (te == 1)
        {
            // Both checks run before anything is spent: power first, then the material flag set by
            // RefreshTwo.
            if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < CostEp)
            {
                Tools.HinPanel(Tools.StrHin(513));
                return;
            }
            if (!AT)
            {
                Tools.HinPanel(Tools.StrHin(511));
                return;
            }
            for (int k = 0; k < DataManager._Instance.farm.Count; k++)
            {
                if (DataManager._Instance.farm[k].Id == str)
                {
                    // Consumes Number * InAPN of CId, taking InAPN from the recipe that matches
                    // str.
                    Tools.PlayerCosProp(CId, Number * DataManager._Instance.farm[k].InAPN);
                    break;
                }
            }
            UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - CostEp;
            // Spawns the worldnpc entry equal to Output at the plot's position and parents it to
            // Farm, so it follows the plot's transform.
            for (int i = 0; i < DataManager._Instance.worldnpc.Count; i++)
            {
                if (DataManager._Instance.worldnpc[i].Id == Output)
                {
                    Vector3 v = Farm.transform.position;
                    GameObject O = Tools.GenerateTWO(1, DataManager._Instance.worldnpc[i].Id, v, 0, 0, 0, null, null, null, 0);
                    O.transform.SetParent(Farm.transform);
                    O.AddComponent<FarmGrow>();
                    // FarmGrow receives GTime as its countdown, with isCountDown false and
                    // CountFrequency 1. The Animator parameter and BotanyInteraction receive the
                    // same frequency so they start in step.
                    O.GetComponent<FarmGrow>().CountDownNumber = GTime;
                    O.GetComponent<FarmGrow>().isCountDown = false;
                    O.GetComponent<FarmGrow>().CountFrequency = 1;
                    O.GetComponent<FarmGrow>().AcquisitionID = Output;
                    O.GetComponent<Animator>().SetInteger("CountFrequency", O.GetComponent<FarmGrow>().CountFrequency);
                    O.GetComponent<BotanyInteraction>().CountFrequency = 1;
                    // Disables the colliders on the plot's children named BuildingSize and Build,
                    // then on the plot itself, and destroys its ND child; children are matched by
                    // exact name.
                    for (int j = 0; j < Farm.transform.childCount; j++)
                    {
                        if (Farm.transform.GetChild(j).name == "BuildingSize")
                        {
                            Farm.transform.GetChild(j).GetComponent<BoxCollider>().enabled = false;
                        }
                        if (Farm.transform.GetChild(j).name == "Build")
                        {
                            Farm.transform.GetChild(j).GetComponent<BoxCollider>().enabled = false;
                        }
                        if (Farm.transform.GetChild(j).name == "ND")
                        {
                            Destroy(Farm.transform.GetChild(j).gameObject);
                        }
                    }
                    Farm.GetComponent<BoxCollider>().enabled = false;
                    break;
                }
            }
            // Storage reads PlayerMoveAi.go to find the building record, so it must run before go
            // is cleared on the next line.
            Storage(1);
            UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go = null;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 0;
            // Guide progress: if the current guide step (GuideId) has Type 3 and an ObjId equal to
            // this recipe, GuidePar counts up. On reaching Par, a hint is shown, GuidePar resets
            // to 0, GuideId advances, and GuideR runs one second later. With Par 2, two such
            // productions are needed.
            for (int i = 0; i < DataManager._Instance.guide.Count; i++)
            {
                if (DataManager._Instance.guide[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
                {
                    if (DataManager._Instance.guide[i].Type == 3 && str == DataManager._Instance.guide[i].ObjId)
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = UiManager._Instance.playerdata.AcctonArchive[0].GuidePar + 1;
                        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                        if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[i].Par)
                        {
                            Tools.HinPanel(Tools.StrHin(619));
                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                            UiManager._Instance.playerdata.AcctonArchive[0].GuideId = UiManager._Instance.playerdata.AcctonArchive[0].GuideId + 1;
                            Invoke("GuideR", 1);

                        }
                    }
                    break;
                }
            }
            // The main panel is refreshed and this panel is closed only after all data changes are
            // done.
            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
            Back();
        }
    }
}
