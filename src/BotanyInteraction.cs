/*
 * Drives harvesting of one gatherable object. Init must run first: it loads the Toil record for
 * ToilId into ACC and copies its cost and drop settings into fields. BotanyOne spends energy and
 * items. Unlimited harvests and the final harvest grant buffs, gold, experience, spawned
 * creatures, items and tutorial progress; intermediate harvests only cost. Every finite harvest
 * decrements TimesNumber and calls DieCancel, which acts only at zero: it advances quests and
 * destroys the object, or plays a death animation and leaves it in place, depending on ACC.Del.
 * Player progress lives in UiManager's playerdata and config tables in DataManager.
 */
using UnityEngine;

public class BotanyInteraction : MonoBehaviour
{
    public int Id;//自身ID
    public int Type;//采集物类型
    public int Category;//采集物分类
    /// <summary>
    /// Negative means unlimited harvests, zero means nothing left, and a positive value counts the
    /// harvests remaining.
    /// </summary>
    public int TimesNumber;// (倒计时)采集次数
    public int PropId;//采集扣除道具ID
    public int CostEp;//采集消耗的能量
    public int TalentLv;//采集需要技能熟练度
    public int ToilId;//对应的收集ID
    public int ToolId;//所需工具
    public int PropQTY;//消耗道具数量
    public int DropNpc;//掉落NPCID
    public int DropId;//掉落道具ID
    public int Name;//npc名称
    public bool PlantKind;//可采集物是否是种植
    public int Number;//收集时需要消耗的 倒计时
    public int ResNum;//掉落资源个数
    public int getintid = 0;
    /// <summary>
    /// Set to ToilFalse by the final harvest; BotanyOne refuses to run while it holds that value.
    /// </summary>
    public Toilstate toilstate;
    public float CountDownNumber;
    public int CountFrequency = 0;//计数
    public int AcquisitionID = 0;//收获道具ID
    /// <summary>
    /// The Toil config record loaded by Init. BotanyOne and DieCancel read it directly, so both
    /// need Init to have run.
    /// </summary>
    Toil ACC;
    public bool isCountDown = true;

    /// <summary>
    /// Only the cost and drop fields are overwritten. Id, Type, Category, PlantKind and ResNum keep
    /// their inspector values.
    /// </summary>
    public void Init()
    {
        ACC = Tools.PlayerToil(ToilId);
        TimesNumber = ACC.Num;
        PropId = ACC.PropId;
        ToolId = ACC.ToolId;
        CostEp = ACC.CostEp;
        TalentLv = ACC.Study;
        PropQTY = ACC.PropQTY;
        DropNpc = ACC.DropNpc;
        DropId = ACC.DropId;
    }

    /// <summary>
    /// Acts only when TimesNumber is 0. Del 0 advances quests and destroys the object; Del 1 keeps
    /// it but plays the death animation and clears the selection. Any other state leaves everything
    /// unchanged.
    /// </summary>
    public void DieCancel()//销毁方法
    {
        if (ACC.Del == 0 && TimesNumber == 0)//销毁后不会重生
        {
            // For each active quest (State 1) whose config NpcId equals the Id of the player's
            // current selection, progress is incremented. The quest becomes State 2 once progress
            // reaches NpcNum. The loop reads the selection, so it must run before the selection is
            // cleared below.
            for (int i = 0; i < UiManager._Instance.playerdata.PlayrTask.Count; i++)
            {
                if (UiManager._Instance.playerdata.PlayrTask[i].State == 1)
                {
                    for (int j = 0; j < DataManager._Instance.task.Count; j++)
                    {
                        if (DataManager._Instance.task[j].Id == UiManager._Instance.playerdata.PlayrTask[i].Id && DataManager._Instance.task[j].NpcId == UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<BotanyInteraction>().Id)
                        {
                            UiManager._Instance.playerdata.PlayrTask[i].Number++;
                            if (UiManager._Instance.playerdata.PlayrTask[i].Number >= DataManager._Instance.task[j].NpcNum)
                                UiManager._Instance.playerdata.PlayrTask[i].State = 2;
                        }
                    }
                }
            }
            // The selection is cleared before FindEBt runs, so FindEBt starts without this object
            // selected.
            UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go = null;
            this.gameObject.layer = 22;
            // Resets the main panel's Opt to 0 and redraws it.
            UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 0;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
            UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().FindEBt();
            // A built box is matched to its PlayerArchitecture record by the parent's
            // ObjectControlManager Id and the exact local x, y and z of the grandparent. On the
            // first match all manufacturing fields are zeroed.
            if (Type == 9 && Category == 3)//如果是建造的箱子销毁
            {
                this.transform.parent.transform.GetComponent<BoxCollider>().enabled = true;
                for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
                {
                    if (this.transform.parent.gameObject.GetComponent<ObjectControlManager>().Id == UiManager._Instance.playerdata.PlayerArchitecture[i].ID
                        && this.transform.parent.gameObject.transform.parent.localPosition.x == UiManager._Instance.playerdata.PlayerArchitecture[i].x
                        && this.transform.parent.gameObject.transform.parent.localPosition.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y
                        && this.transform.parent.gameObject.transform.parent.localPosition.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
                    {
                        UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture = 0;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].MakingObj = 0;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].MakingTime = 0;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].MakingNumberObj = 0;
                        UiManager._Instance.playerdata.PlayerArchitecture[i].UpTime = 0;
                        break;
                    }
                }
            }
            if (Type == 4 && Category == 10)//道具采集物动画
            {
                this.transform.parent.transform.GetComponent<BoxCollider>().enabled = true;
            }
            // Unity destroys the object at the end of the frame, so code later in this frame still
            // sees it.
            Destroy(this.gameObject);
        }
        else if (TimesNumber == 0 && ACC.Del == 1)
        {
            UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go = null;//取消选中

            if (Type == 9 && Category == 2)
            {
                this.transform.GetComponent<BoxCollider>().enabled = false;//请除碰撞
            }
            if (Type == 9 && Category == 1)
            {
                this.gameObject.tag = "Untagged";
                
            }
            // Category 4 under type 9 animates on this object. Every other type and category uses
            // the Animator on the first child.
            if (Type == 9 && Category == 4)
            {
                this.transform.GetComponent<Animator>().SetBool("Die", true);//播放死亡动画
            }
            else
            {
                this.transform.GetChild(0).transform.GetComponent<Animator>().SetBool("Die", true);//播放死亡动画
            }

            this.gameObject.layer = 22;//清除图层
            UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().FindEBt();//再找一次
        }
    }
    /// <summary>
    /// Hides the child named "crop".
    /// </summary>
    public void OvreCrop()
    {
        this.gameObject.transform.Find("crop").gameObject.SetActive(false);
    }
    /// <summary>
    /// Runs by name through Invoke after a tutorial step completes, so that DiaryR refreshes after
    /// the delay.
    /// </summary>
    public void GuideR()
    {
        UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
    }
    void OutAtt()
    {
    }

    ///<summary>
    ///可采集物品交互  
    /// </summary>
    public void BotanyOne()
    {
        // When PlantKind is false, harvesting does nothing at all.
        if (PlantKind)
        {
            if (TimesNumber == 0 || toilstate == Toilstate.ToilFalse)
            {
                Debug.Log("它需要一段时间生长出来");
                return;
            }

            // The unlimited branch returns before the decrement and DieCancel, so the object never
            // runs out.
            if (TimesNumber < 0)//无限次数采集
            {
                AudioSource Audio = this.gameObject.transform.GetComponent<AudioSource>();
                // Uses the volume saved in the player's settings.
                Audio.volume = UiManager._Instance.playerdata.AcctonArchive[0].Sound;
                Audio.Play();
                Debug.Log("无限");
                Tools.PlayerDeductEp(CostEp);
                // Unlike the final-harvest branch, this call is made without checking PropId and
                // PropQTY.
                Tools.PlayerCosProp(PropId, PropQTY);
                // Adds a new buff entry with only its Id set on every harvest, so repeated
                // harvests add repeated entries.
                if (ACC.BuffId > 0)
                {
                    PlayerBuff pb = new PlayerBuff();
                    pb.Id = ACC.BuffId;
                    UiManager._Instance.playerdata.PlayerBuff.Add(pb);
                }
                //掉落金币
                if (ACC.Gold > 0)
                {
                    UiManager._Instance.playerdata.AcctonArchive[0].Gold += ACC.Gold;
                    Tools.HinGoldPanel(Tools.StrHin(106) + "+" + ACC.Gold);
                }
                //掉落经验
                if (ACC.Exp > 0 && UiManager._Instance.playerdata.AcctonArchive[0].LV < UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
                {
                    UiManager._Instance.playerdata.AcctonArchive[0].Exp += ACC.Exp;
                    Tools.HinExpPanel(Tools.StrHin(107) + "+" + ACC.Exp);
                    Tools.PlayerIncreaseExp();
                }
                //掉落npc
                if (ACC.DropNpc != 0)
                {
                    for (int j = 0; j < DataManager._Instance.dropnpc.Count; j++)
                    {
                        if (DataManager._Instance.dropnpc[j].Id == ACC.DropNpc)
                        {
                            // Random.Range(0,10000) yields 0–9999, and the test is Ratio > roll.
                            // Ratio 2500 therefore passes on 2500 of 10000 rolls. A Ratio of 0
                            // never passes, and any Ratio of 10000 or more always
                            // passes.
                            int random = UnityEngine.Random.Range(0, 10000);
                            if (DataManager._Instance.dropnpc[j].Ratio > random)
                            {
                                // The spawned creature starts with its collider off and is linked
                                // to this object through DropEnemy.
                                if (DataManager._Instance.dropnpc[j].Type == 1)//发现
                                {
                                    GameObject go = Tools.GenerateTWO(0, DataManager._Instance.dropnpc[j].NpcId, this.gameObject.transform.position, 0, 0, 0);
                                    go.transform.position = this.gameObject.transform.position;
                                    go.transform.GetComponent<BoxCollider>().enabled = false;
                                    go.AddComponent<DropEnemy>();
                                    go.GetComponent<DropEnemy>().go = this.gameObject;
                                }
                                // Only types 1 and 2 spawn here; the final-harvest branch also
                                // handles type 3.
                                if (DataManager._Instance.dropnpc[j].Type == 2)//召唤
                                {
                                    GameObject go = Tools.GenerateTWO(0, DataManager._Instance.dropnpc[j].NpcId, this.gameObject.transform.position, 0, 0, 0);
                                    go.transform.position = this.gameObject.transform.position;
                                    Vector3 target = new Vector3(0, 3, 0);
                                    go.transform.GetComponent<BoxCollider>().enabled = false;
                                    go.AddComponent<DropNpcH>();
                                    go.GetComponent<DropNpcH>().go = this.gameObject;
                                    go.GetComponent<DropNpcH>().p = target;
                                }
                            }
                        }
                    }
                }
                //掉落道具
                if (ACC.DropId != 0)
                {
                    // Every drop row whose Id matches rolls separately, passing its row index to
                    // DropOutTWO. A null result grants nothing.
                    for (int j = 0; j < DataManager._Instance.drop.Count; j++)
                    {
                        if (DataManager._Instance.drop[j].Id == ACC.DropId)
                        {
                            Product pro = Tools.DropOutTWO(j);
                            if (pro == null) { Debug.Log("掉落物品不存在！"); }
                            else
                            {
                                Tools.PlayerGatherTWO(pro.PropId, pro.Amount);
                            }
                        }
                    }
                }

                #region 引导判断 
                // Finds the tutorial row for the current GuideId. Only a type 1 row whose ObjId
                // equals this Id counts the harvest. The loop stops at the first row with that Id,
                // whether it counted or not.
                for (int i = 0; i < DataManager._Instance.guide.Count; i++)
                {
                    if (DataManager._Instance.guide[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
                    {
                        if (DataManager._Instance.guide[i].Type == 1 && this.Id == DataManager._Instance.guide[i].ObjId)
                        {
                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar++;
                            UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                            // When the count reaches Par, it resets to 0, GuideId moves to the
                            // next step and GuideR runs 1 second later.
                            if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[i].Par)
                            {
                                Tools.HinPanel(Tools.StrHin(619));
                                UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                                UiManager._Instance.playerdata.AcctonArchive[0].GuideId++;
                                Invoke("GuideR", 1f);
                            }
                        }
                        break;
                    }
                }
                #endregion
                return;
            }

            else if (TimesNumber - 1 > 0)//倒计时消逝
            {
                AudioSource Audio = this.gameObject.transform.GetComponent<AudioSource>();
                Audio.volume = UiManager._Instance.playerdata.AcctonArchive[0].Sound;
                Audio.Play();
                Tools.PlayerDeductEp(CostEp);
                Tools.PlayerCosProp(PropId, PropQTY);
            }
            else //采集完毕
            {
                // Marks the object as spent before rewards are granted, so any further BotanyOne
                // call stops at the first check.
                toilstate = Toilstate.ToilFalse;
                Tools.PlayerDeductEp(CostEp);
                // Items are deducted only when both the item id and the quantity are positive.
                if (PropId > 0 && PropQTY > 0)
                {
                    Tools.PlayerCosProp(PropId, PropQTY);
                }
                if (ACC.BuffId > 0)
                {
                    PlayerBuff pb = new PlayerBuff();
                    pb.Id = ACC.BuffId;
                    UiManager._Instance.playerdata.PlayerBuff.Add(pb);
                }
                //掉落金币
                if (ACC.Gold > 0)
                {
                    UiManager._Instance.playerdata.AcctonArchive[0].Gold += ACC.Gold;
                    Tools.HinGoldPanel(Tools.StrHin(106) + "+" + ACC.Gold);
                }
                //掉落经验
                if (ACC.Exp > 0 && UiManager._Instance.playerdata.AcctonArchive[0].LV < UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
                {
                    UiManager._Instance.playerdata.AcctonArchive[0].Exp += ACC.Exp;
                    Tools.HinExpPanel(Tools.StrHin(107) + "+" + ACC.Exp);
                    Tools.PlayerIncreaseExp();
                }
                //掉落npc
                if (ACC.DropNpc != 0)
                {
                    for (int j = 0; j < DataManager._Instance.dropnpc.Count; j++)
                    {
                        if (DataManager._Instance.dropnpc[j].Id == ACC.DropNpc)
                        {
                            int random = UnityEngine.Random.Range(0, 10000);
                            if (DataManager._Instance.dropnpc[j].Ratio > random)
                            {
                                if (DataManager._Instance.dropnpc[j].Type == 1)//发现
                                {
                                    GameObject go = Tools.GenerateTWO(0, DataManager._Instance.dropnpc[j].NpcId, this.gameObject.transform.position, 0, 0, 0);
                                    go.transform.position = this.gameObject.transform.position;
                                    go.transform.GetComponent<BoxCollider>().enabled = false;
                                    go.AddComponent<DropEnemy>();
                                    go.GetComponent<DropEnemy>().go = this.gameObject;
                                }
                                // Type 2 spawns the creature with a target offset of (0, 3, 0).
                                if (DataManager._Instance.dropnpc[j].Type == 2)//从天而降
                                {
                                    GameObject go = Tools.GenerateTWO(0, DataManager._Instance.dropnpc[j].NpcId, this.gameObject.transform.position, 0, 0, 0);
                                    go.transform.position = this.gameObject.transform.position;
                                    Vector3 target = new Vector3(0, 3, 0);
                                    go.transform.GetComponent<BoxCollider>().enabled = false;
                                    go.AddComponent<DropNpcH>();
                                    go.GetComponent<DropNpcH>().go = this.gameObject;
                                    go.GetComponent<DropNpcH>().p = target;
                                }
                                // Type 3 uses a smaller offset, (0, 2, 0).
                                if (DataManager._Instance.dropnpc[j].Type == 3)//掘地而出
                                {
                                    GameObject go = Tools.GenerateTWO(0, DataManager._Instance.dropnpc[j].NpcId, this.gameObject.transform.position, 0, 0, 0);
                                    go.transform.position = this.gameObject.transform.position;
                                    Vector3 target = new Vector3(0, 2, 0);
                                    go.transform.GetComponent<BoxCollider>().enabled = false;
                                    go.AddComponent<DropNpcH>();
                                    go.GetComponent<DropNpcH>().go = this.gameObject;
                                    go.GetComponent<DropNpcH>().p = target;
                                }
                            }
                        }
                    }
                }
                //掉落道具
                if (ACC.DropId != 0)
                {
                    for (int j = 0; j < DataManager._Instance.drop.Count; j++)
                    {
                        if (DataManager._Instance.drop[j].Id == ACC.DropId)
                        {
                            Product pro = Tools.DropOutTWO(j);
                            if (pro == null) { Debug.Log("掉落物品不存在！"); }
                            else
                            {
                                Tools.PlayerGatherTWO(pro.PropId, pro.Amount);
                            }
                        }
                    }
                }

                #region 引导判断
                for (int i = 0; i < DataManager._Instance.guide.Count; i++)
                {
                    if (DataManager._Instance.guide[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
                    {
                        if (DataManager._Instance.guide[i].Type == 1 && this.Id == DataManager._Instance.guide[i].ObjId)
                        {
                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar++;
                            UiManager._Instance.MainPanelManager.MainPanelctrl.DiaryR();
                            if (UiManager._Instance.playerdata.AcctonArchive[0].GuidePar >= DataManager._Instance.guide[i].Par)
                            {
                                Tools.HinPanel(Tools.StrHin(619));
                                UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
                                UiManager._Instance.playerdata.AcctonArchive[0].GuideId++;
                                // The same tutorial advance as in the unlimited branch, but GuideR
                                // runs after 0.5 seconds instead of 1.
                                Invoke("GuideR", 0.5f);
                            }
                        }
                        break;
                    }
                }
                #endregion
            }
            // Only finite harvests reach this line; the unlimited branch returned earlier.
            TimesNumber -= 1;
            // The resource grant can run on any finite harvest, including an intermediate one.
            // Zeroing ResNum limits it to once per object.
            if (ResNum > 0)
            {
                this.gameObject.GetComponent<MapResN>().ResN();//给予资源
                ResNum = 0;//资源给完后让资源数据为0
            }
            // Called after every finite harvest, but it changes nothing until TimesNumber has
            // reached 0.
            DieCancel();
        }
    }
}
