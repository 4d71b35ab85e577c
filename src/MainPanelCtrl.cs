/*
 * Runs the main on-screen panel. It copies the first record of
 * UiManager._Instance.playerdata.AcctonArchive into the resource texts, HP and EP sliders,
 * experience bar, the two shortcut slots and the Diary guide or task text, and it opens the other
 * panels through UiManager._Instance's Init…Panel methods. The Opt field links two methods:
 * RefTool picks the action-button icon for the current Opt, and PlayerGo runs the matching action
 * on the object held in PlayerMoveAi.go or on PlayerMoveAi.GoId. Init must run first, because
 * every write to the screen goes through MainPanelmanager.MainPanelview.
 */
using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Vector3 = UnityEngine.Vector3;
using Object = UnityEngine.Object;

/// <summary>
/// Init looks up MainPanelManager with GetComponent on this same GameObject, so both components
/// must sit on one object. Opt is the switch that RefTool and PlayerGo share. Each value listed in
/// its summary has a branch in each of the two methods. The value 21 and any value above 24 match
/// no branch, so the icon keeps its last sprite and the action button does nothing.
/// </summary>
public class MainPanelCtrl : MonoBehaviour
{
    // 是否是陆地
    public bool isLand = true;
    // 是否松手
    public bool isPointerDown = true;
    // Main Panel管理
    public MainPanelManager  MainPanelmanager;
    public GameObject Temp;
    // 是否地图
    public bool isMap = true;
    /// <summary>
    /// 0盾   1剑   2物   3任   4仓   5寝   6入   7建   8农   9网   10摊  11钓  12修 13矩阵 14科技  15附魔台 16祝福  17好感度  18旅馆 19繁育 20扭蛋
    /// 22车站  23抵达  24撤离
    /// </summary>
    public int Opt = 0;
    private RaycastHit hit;
    /// <summary>
    /// Holds the button that ShowBtn created last. Each new button overwrites it, so after a call
    /// it refers only to the final button placed.
    /// </summary>
    private GameObject temp;
    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        // 加载主界面单元
        MainPanelmanager = this.gameObject.GetComponent<MainPanelManager>();
    }
    // 建造按钮
    public void BuildControl()
    {
        // The build button is shown only while the player's MapId equals 100, and every other map
        // hides it. The check runs once per call, so the button reflects MapId as it was at the
        // last call.
        if (UiManager._Instance.playerdata.MapId == 100)
        {
            MainPanelmanager.MainPanelview.BuildBtn.gameObject.SetActive(true);
        }
        else
        {
            MainPanelmanager.MainPanelview.BuildBtn.gameObject.SetActive(false);
        }
    }
    //睡眠面板处理
    public void IsSleep(int i)
    {
        // An argument of 1 hides the whole panel. Any other value, including 0, shows the panel
        // again and calls NumRefresh, so the header numbers are rewritten on the way back.
        if (i == 1)
        {
            gameObject.SetActive(false);
        }
        else
        {
            gameObject.SetActive(true);
            NumRefresh();
        }
    }
    // 左下角地图名
    public void MapName()
    {
        // Searches the map table in order for the entry whose Id equals the player's MapId, and
        // the first match wins. If nothing matches, the label keeps its old text and BackMap is
        // not scheduled.
        for (int i = 0; i < DataManager._Instance.map.Count; i++)
        {
            if (DataManager._Instance.map[i].Id == UiManager._Instance.playerdata.MapId)
            {
                // The MapName widget needs a child named Text with a Text component. It receives
                // the string that Tools.StrHin returns for the entry's NameTX.
                MainPanelmanager.MainPanelview.MapName.gameObject.transform.Find("Text").GetComponent<Text>().text =Tools.StrHin(DataManager._Instance.map[i].NameTX) ;
                // Invoke finds the method by its string name, so BackMap runs on this component
                // 1.5 seconds later. Renaming BackMap breaks this call without any compile error.
                Invoke("BackMap",1.5f);
                break;
            }
        }
    }
    /// <summary>
    /// Hides the map-name label only on its first run. isMap starts true and is cleared here, so
    /// later MapName calls still update the text and schedule this method, but this method no
    /// longer hides anything.
    /// </summary>
    public void BackMap()
    {
        if (isMap)
        {
            isMap = false;
            MainPanelmanager.MainPanelview.MapName.gameObject.SetActive(false);
        }
    }
    //面板返回
    public void Back()
    {
        // Deactivating this GameObject hides the whole main panel. Within this class, IsSleep with
        // a value other than 1 is the path that turns it back on.
        gameObject.SetActive(false);
    }
    // 建造界面
    public void BuildPanel()
    {
        // To enter build mode, camera movement through MainCameraNove is switched off first. A
        // mounted player (isplayerMount 1) is then dismounted through Ride, which toggles the
        // mount state.
        Camera.main.GetComponent<MainCameraNove>().isCameraMove = false;
        if (UiManager._Instance.isplayerMount==1)
        {
            Ride();
        }
        Camera.main.GetComponent<ScaleAndMove>().istrue= true;
        // BtnTrue hides the row of object buttons built by ShowBtn before Back hides the panel
        // itself.
        BtnTrue();
        Back();
        // isBuild is raised, then the build panel is created and its controller refreshed through
        // UiManager._Instance.BuildPanelManager. This is the same Init-then-manager order that
        // every panel opener in this class uses.
        UiManager._Instance.isBuild = true;
        UiManager._Instance.InitBuildPanel();
        UiManager._Instance.BuildPanelManager.BuildPanelctrl.Refresh();
        // The player's own SphereCollider is disabled while building, and so are those on its
        // children named Find and Body. The player must have both children, each carrying a
        // SphereCollider.
        UiManager._Instance.player.GetComponent<SphereCollider>().enabled = false;
        UiManager._Instance.player.gameObject.transform.Find("Find").gameObject.transform.GetComponent<SphereCollider>().enabled = false;
        UiManager._Instance.player.gameObject.transform.Find("Body").gameObject.transform.GetComponent<SphereCollider>().enabled = false;
        // When PlayerMoveAi.go holds a target, every direct child of it named ND is destroyed.
        // Unity's Destroy takes effect only at the end of the frame, so childCount and the child
        // indexes stay stable while this loop runs.
        if (UiManager._Instance.player.GetComponent<PlayerMoveAi>().go != null)
        {
            for (int i = 0; i < UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.childCount; i++)
            {
                if (UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.GetChild(i).name == "ND")
                {
                    Destroy(UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.transform.GetChild(i).gameObject);
                }
            }
        }

    }
    public void label() 
    {

    }
    // 消除按钮
    public void BtnEliminate() 
    {
        // Destroy is deferred until the end of the frame, so counting up by index still visits
        // every child. The old buttons stay children until then, which does not matter to ShowBtn
        // because it places new buttons by its own counter and not by childCount.
        for (int i = 0; i < MainPanelmanager.MainPanelview.ObjBtnBox.transform.childCount; i++)
        {
            Destroy(MainPanelmanager.MainPanelview.ObjBtnBox.transform.GetChild(i).gameObject);
        }
    }
    // 生成按钮
    public void ShowBtn(int str, bool isTrue)
    {
        // Clears the previous buttons, then lays out buttons for the btn table rows whose Id
        // equals str. i counts the buttons placed, width ends as the rect width of the last button
        // created, and width2 is the fixed 30-unit gap between buttons.
        BtnEliminate();
        int i = 0;
        float width =0f;
        int width2 = 30;
        MainPanelmanager.MainPanelview.ObjBtnBox.SetActive(true);
        for (int j = 0; j < DataManager._Instance.btn.Count; j++)
        {
            if (str == DataManager._Instance.btn[j].Id) 
            {
                
                // When isTrue is false, rows whose Type is 4 are skipped. When isTrue is true,
                // every matching row gets a button. Both branches build and place the button in
                // exactly the same way.
                if (!isTrue && DataManager._Instance.btn[j].Type != 4) 
                {
                    i++;
                    temp = Instantiate(MainPanelmanager.MainPanelview.BodyBtnItem, MainPanelmanager.MainPanelview.ObjBtnBox.transform);
                    temp.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.btn[j].Name);
                    temp.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.btn[j].IconId);
                    // BodyBtnItem is added at runtime. Its Init runs right after it is added and
                    // before str, Type and BodyStr are assigned. Its countdown button starts
                    // hidden, and BodyStr starts at 1, the value that BtnFalse later replaces with
                    // 2.
                    temp.AddComponent<BodyBtnItem>();
                    temp.GetComponent<BodyBtnItem>().Init();
                    temp.GetComponent<BodyBtnItem>().str = DataManager._Instance.btn[j].Id;
                    temp.GetComponent<BodyBtnItem>().Type = DataManager._Instance.btn[j].Type;
                    temp.GetComponent<BodyBtnItem>().CountDownBtn.gameObject.SetActive(false);
                    width = temp.GetComponent<RectTransform>().rect.width;
                    // Buttons go left to right at x = (i - 1) * (width + 30), with y at -300
                    // inside the box. For a prefab 100 wide, the first three buttons sit at 0, 130
                    // and 260.
                    temp.transform.localPosition = new Vector3((i - 1) * (width + width2), -300, 0);
                    temp.GetComponent<BodyBtnItem>().BodyStr = 1;
                }
                else if (isTrue) 
                {
                    i++;
                    temp = Instantiate(MainPanelmanager.MainPanelview.BodyBtnItem, MainPanelmanager.MainPanelview.ObjBtnBox.transform);
                    temp.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.btn[j].Name);
                    temp.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.btn[j].IconId);
                    temp.AddComponent<BodyBtnItem>();
                    temp.GetComponent<BodyBtnItem>().Init();
                    temp.GetComponent<BodyBtnItem>().str = DataManager._Instance.btn[j].Id;
                    temp.GetComponent<BodyBtnItem>().Type = DataManager._Instance.btn[j].Type;
                    temp.GetComponent<BodyBtnItem>().CountDownBtn.gameObject.SetActive(false);
                    width = temp.GetComponent<RectTransform>().rect.width;
                    temp.transform.localPosition = new Vector3((i - 1) * (width + width2), -300, 0);
                    temp.GetComponent<BodyBtnItem>().BodyStr = 1;
                }
            }
            // The check runs after every table row, so at most four buttons are created even when
            // more rows match str.
            if (i == 4) 
            {
                break;
            }
        }
        // Moves the box left by half the row's span so the row is centred. Three buttons 100 wide
        // give -(3 - 1) * (130 / 2) = -130, so they land at -130, 0 and 130 relative to the box's
        // parent. With no match, i is 0 and width is 0, so the box ends at x = 15.
        MainPanelmanager.MainPanelview.ObjBtnBox.transform.localPosition = new Vector3(-(i - 1) * ((width + width2) / 2), -409, 0);
        i = 0;
    }
    // 按钮状态切换
    public void BtnFalse()
    {
        // Only while the box is active is every child's BodyStr set to 2, the counterpart of the 1
        // that ShowBtn writes. Each child is expected to carry a BodyBtnItem, and ShowBtn adds one
        // to every button it creates.
        if (MainPanelmanager.MainPanelview.ObjBtnBox.activeInHierarchy == true)
        {
            for (int i = 0; i < MainPanelmanager.MainPanelview.ObjBtnBox.transform.childCount; i++)
            {
                MainPanelmanager.MainPanelview.ObjBtnBox.transform.GetChild(i).GetComponent<BodyBtnItem>().BodyStr = 2;
            }
        }
      
    }
    /// <summary>
    /// Hides the object-button box and sets the main camera's ScaleAndMove.istrue to false.
    /// </summary>
    public void BtnTrue()
    {
        MainPanelmanager.MainPanelview.ObjBtnBox.gameObject.SetActive(false);
        Camera.main.GetComponent<ScaleAndMove>().istrue = false;
    }
    // 设置界面按钮
    public void Set()
    {
        // Set, WMap, PlayerAccout, Architecture, Pack and most other panel buttons first call Back
        // on the read panel whenever UiManager._Instance.ReadPanel is set, so it does not stay
        // open beneath the panel being opened.
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        UiManager._Instance.InitSetPanel();
    }
    //传送界面
    public void WMap()
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }

        UiManager._Instance.InitWMapPanel();
    }
    // 界面数据刷新
    public void NumRefresh() 
    {
        // Eliminate blanks the five resource texts, and the lines below write them again.
        // NumRefresh updates only the header numbers and bars. Refresh repeats the same writes and
        // then adds the full-bag warning, the action icon, the shortcut slots and the guide text.
        Eliminate();
        // The Fps label shows Application.targetFrameRate, which is the requested frame-rate cap
        // and not a measured frame rate.
        MainPanelmanager.MainPanelview.Fps.text = Application.targetFrameRate.ToString();
        MainPanelmanager.MainPanelview.Food.text = UiManager._Instance.playerdata.AcctonArchive[0].Food.ToString();
        MainPanelmanager.MainPanelview.Ore.text = UiManager._Instance.playerdata.AcctonArchive[0].Ore.ToString();
        MainPanelmanager.MainPanelview.Wood.text = UiManager._Instance.playerdata.AcctonArchive[0].Wood.ToString();
        MainPanelmanager.MainPanelview.Gold.text = UiManager._Instance.playerdata.AcctonArchive[0].Gold.ToString();
        MainPanelmanager.MainPanelview.Crystal.text = UiManager._Instance.playerdata.AcctonArchive[0].Crystal.ToString();
        MainPanelmanager.MainPanelview.Name.text = (UiManager._Instance.playerdata.AcctonArchive[0].PlayerName).ToString();
        MainPanelmanager.MainPanelview.Lv.text = UiManager._Instance.playerdata.AcctonArchive[0].LV.ToString();
        // Both values are cast to float so the ratio keeps its fraction. Hp 30 of MaxHp 120 gives
        // a slider value of 0.25, where integer division would give 0. The EP slider below follows
        // the same rule.
        MainPanelmanager.MainPanelview.Hp.value = (float)UiManager._Instance.playerdata.AcctonArchive[0].Hp / (float)UiManager._Instance.playerdata.AcctonArchive[0].MaxHp;
        MainPanelmanager.MainPanelview.Ep.value = (float)UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower / (float)UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower;
        MainPanelmanager.MainPanelview.HpNumShow.text = UiManager._Instance.playerdata.AcctonArchive[0].Hp.ToString() + " / " + UiManager._Instance.playerdata.AcctonArchive[0].MaxHp.ToString();
        MainPanelmanager.MainPanelview.EpNumShow.text = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower.ToString() + " / " + UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower.ToString();
        // Below MaxLV, the experience image fills in proportion to Exp / MaxExp scaled by 0.495,
        // so Exp 50 of MaxExp 100 gives 0.2475. At or above MaxLV it is fixed at the full 0.495.
        if (UiManager._Instance.playerdata.AcctonArchive[0].LV < UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
        {
            MainPanelmanager.MainPanelview.Exp.fillAmount = ((float)UiManager._Instance.playerdata.AcctonArchive[0].Exp / (float)UiManager._Instance.playerdata.AcctonArchive[0].MaxExp) * 0.495f;
        }
        else
        {
            MainPanelmanager.MainPanelview.Exp.fillAmount = 0.495f;
        }
    }
    // 切换手持道具
    public void TcObj()
    {
        // Works like RefTool's Opt 0 branch. Only when Opt is 0, and only when the equipped weapon
        // id is found both in the weapon table and in the player's AcctonWeapon list, are the icon
        // and the held item updated. Otherwise nothing changes.
        if (Opt == 0)
        {
            for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
            {
                if (DataManager._Instance.weapon[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                {
                    // The inner loop only confirms that the player owns the weapon. The icon comes
                    // from the table entry found by the outer loop, and Tools.PlayerHold runs at
                    // most once.
                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                        {
                            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(DataManager._Instance.weapon[i].IconId);
                            Tools.PlayerHold();
                            break;
                        }
                    }
                    break;
                }
            }
        }
    }
    // 重置手持道具
    public void RefTool()
    {
        // Picks the action-button icon for Opt. Opt 0 and 1 use the equipped weapon's IconId, and
        // Opt 2 and 11 use the equipped tool's IconId, each only when the id is also in the
        // player's owned list. These four cases also call Tools.PlayerHold. Every other listed Opt
        // passes a fixed icon id to Tools.PlayerAccoutIcon and sets NJ.fillAmount to 0.
        if (Opt == 0)
        {
            for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
            {
                if (DataManager._Instance.weapon[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                        {
                            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(DataManager._Instance.weapon[i].IconId);
                            Tools.PlayerHold();
                            break;
                        }
                    }
                    break;
                }
            }
        }
        else if (Opt == 1)
        {
            for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
            {
                if (DataManager._Instance.weapon[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonWeapon.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.AcctonWeapon[j].Id == UiManager._Instance.playerdata.AcctonArchive[0].Weapon)
                        {
                            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(DataManager._Instance.weapon[i].IconId);
                            Tools.PlayerHold();
                            break;
                        }
                    }
                    break;
                }
            }
        }
        else if (Opt == 2)
        {
            for (int i = 0; i < DataManager._Instance.tool.Count; i++)
            {
                // If no tool table entry has the equipped Tool id, or the player does not own it,
                // the icon keeps its previous sprite and PlayerHold is not called.
                if (DataManager._Instance.tool[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Tool)
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonTool.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.AcctonTool[j].Id == UiManager._Instance.playerdata.AcctonArchive[0].Tool)
                        {
                            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(DataManager._Instance.tool[i].IconId);
                            Tools.PlayerHold();
                            break;
                        }
                    }
                    break;
                }
            }
        }
        else if (Opt == 3)
        {
            // From this branch on, each Opt uses a fixed icon id instead of a table lookup.
            // Several Opt values share the same id.
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(102);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 4) 
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(101);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 5)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(104);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 6)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(217);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 7)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(101);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 8)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(100);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 9)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(102);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 10)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(103);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 11)
        {
            for (int i = 0; i < DataManager._Instance.tool.Count; i++)
            {
                if (DataManager._Instance.tool[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].Tool)
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonTool.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.AcctonTool[j].Id == UiManager._Instance.playerdata.AcctonArchive[0].Tool)
                        {
                            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(DataManager._Instance.tool[i].IconId);
                            Tools.PlayerHold();
                            break;
                        }
                    }
                    break;
                }
            }
        }
        else if (Opt == 12)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(211);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 13)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(101);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 14)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(209);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;        
        }
        else if (Opt == 15)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(101);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 16)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(101);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 17)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(103);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 18)
        {
            // Opt 18 and 19 change the icon only when a target exists and its ShopNpcMove
            // component (for 18) or Raise component (for 19) has isGoods set. The target must
            // carry that component. Otherwise the icon and NJ stay as they were.
            if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go != null && UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<ShopNpcMove>().isGoods)
            {
                UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(103);
                MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
            }
        }
        else if (Opt == 19) 
        {
            if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go != null && UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<Raise>().isGoods)
            {
                UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(102);
                MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
            }
        }
        else if (Opt == 20) 
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(103);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }

        else if (Opt == 22)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(101);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;
        }
        else if (Opt == 23)
        {
           
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(103);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;

        }
        else if (Opt == 24)
        {
            UiManager._Instance.MainPanelManager.MainPanelview.Tool_Prop.sprite = Tools.PlayerAccoutIcon(103);
            MainPanelmanager.MainPanelview.NJ.fillAmount = 0;

        }
    }
    // 左下刷新
    public void Refresh() 
    {
        // Refresh is the full update. It starts with the same writes as NumRefresh, then refreshes
        // the full-bag warning, the action icon and both shortcut slots, and ends with the guide
        // or task text from DiaryR.
        Eliminate();
        MainPanelmanager.MainPanelview.Fps.text = Application.targetFrameRate.ToString();
        MainPanelmanager.MainPanelview.Food.text = UiManager._Instance.playerdata.AcctonArchive[0].Food.ToString();
        MainPanelmanager.MainPanelview.Ore.text = UiManager._Instance.playerdata.AcctonArchive[0].Ore.ToString();
        MainPanelmanager.MainPanelview.Wood.text = UiManager._Instance.playerdata.AcctonArchive[0].Wood.ToString();
        MainPanelmanager.MainPanelview.Gold.text = UiManager._Instance.playerdata.AcctonArchive[0].Gold.ToString();
        MainPanelmanager.MainPanelview.Crystal.text = UiManager._Instance.playerdata.AcctonArchive[0].Crystal.ToString();
        MainPanelmanager.MainPanelview.Name.text = (UiManager._Instance.playerdata.AcctonArchive[0].PlayerName).ToString();
        MainPanelmanager.MainPanelview.Lv.text = UiManager._Instance.playerdata.AcctonArchive[0].LV.ToString();
        MainPanelmanager.MainPanelview.Hp.value = (float)UiManager._Instance.playerdata.AcctonArchive[0].Hp / (float)UiManager._Instance.playerdata.AcctonArchive[0].MaxHp;
        MainPanelmanager.MainPanelview.Ep.value = (float)UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower / (float)UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower;
        MainPanelmanager.MainPanelview.HpNumShow.text = UiManager._Instance.playerdata.AcctonArchive[0].Hp.ToString() + " / " + UiManager._Instance.playerdata.AcctonArchive[0].MaxHp.ToString();
        MainPanelmanager.MainPanelview.EpNumShow.text = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower.ToString() + " / " + UiManager._Instance.playerdata.AcctonArchive[0].MaxPlayerPower.ToString();
        if (UiManager._Instance.playerdata.AcctonArchive[0].LV < UiManager._Instance.playerdata.AcctonArchive[0].MaxLV)
        {
            MainPanelmanager.MainPanelview.Exp.fillAmount = ((float)UiManager._Instance.playerdata.AcctonArchive[0].Exp / (float)UiManager._Instance.playerdata.AcctonArchive[0].MaxExp) * 0.495f;
        }
        else
        {
            MainPanelmanager.MainPanelview.Exp.fillAmount = 0.495f;
        }
        PackFull();//背包满
        RefTool();
        // For shortcut slot A, an id of 0 means empty: the count text and sprite are cleared and
        // the image made transparent. Otherwise the prop table is searched for the id. If the
        // player now holds none of that prop, the slot is cleared both on screen and in the
        // archive. If the player holds some, the count and icon are shown in white.
        if (UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA == 0)
        {
            MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = null;
            MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().sprite = null;
            MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().color = Color.clear;

        }
        else
        {
            // If the shortcut id matches no prop table entry, the loop ends without touching the
            // slot, so the slot keeps whatever it showed before.
            for (int i = 0; i < DataManager._Instance.prop.Count; i++)
            {
                if (UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA == DataManager._Instance.prop[i].Id)
                {
                    if (Tools.NowPropNum(DataManager._Instance.prop[i].Id) == 0)
                    {
                        // Resetting ShortcutA writes into the player's archive, so a used-up prop
                        // stays out of the slot on every later refresh.
                        UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA = 0;
                        MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = null;
                        MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().sprite = null;
                        MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().color = Color.clear;
                        break;
                    }
                    MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = Tools.NowPropNum(DataManager._Instance.prop[i].Id).ToString();
                    MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i].IconId);
                    MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().color = Color.white;
                    break;
                }
            }
           
        }
        // Slot B follows the same rules as slot A, using ShortcutB and the Prop_B child.
        if (UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB == 0)
        {
            MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = null;
            MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().sprite = null;
            MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().color = Color.clear;
        }
        else
        {
            for (int i = 0; i < DataManager._Instance.prop.Count; i++)
            {
                if (UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB == DataManager._Instance.prop[i].Id)
                {
                    if (Tools.NowPropNum(DataManager._Instance.prop[i].Id) == 0)
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB = 0;
                        MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = null;
                        MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().sprite = null;
                        MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().color = Color.clear;
                        break;
                    }
                    MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = Tools.NowPropNum(DataManager._Instance.prop[i].Id).ToString();
                    MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i].IconId);
                    MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().color = Color.white;
                    break;
                }
            }

        }
        // DiaryR runs last. It may call NextDiary, which queues another DiaryR half a second
        // later.
        DiaryR();
    }
    // 左下清除
    public void Eliminate() 
    {
        // Blanks only the five resource labels. Name, level, bars and shortcut slots are left as
        // they are.
        MainPanelmanager.MainPanelview.Food.text = "";
        MainPanelmanager.MainPanelview.Ore.text = "";
        MainPanelmanager.MainPanelview.Wood.text = "";
        MainPanelmanager.MainPanelview.Gold.text = "";
        MainPanelmanager.MainPanelview.Crystal.text = "";
    }

    // 调整视角
    public void Spin()
    {
        // Turns the main camera 90 degrees about the vertical axis and moves it 28.28 units along
        // a direction taken from its yaw plus 45 degrees.
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        // With yaw 0, the angle is 45 degrees and cos and sin are both about 0.7071, so x drops by
        // about 20, z rises by about 20, and the yaw becomes 90.
        float radians = (Camera.main.transform.eulerAngles.y + 45) * Mathf.Deg2Rad;
        float cos = Mathf.Cos(radians);
        float sin = Mathf.Sin(radians);
        // Over four calls the offsets are about (-20, +20), (+20, +20), (+20, -20) and (-20, -20).
        // They cancel, so the camera returns to its start, up to float rounding, if nothing else
        // moved it.
        Camera.main.transform.position = new Vector3(Camera.main.transform.position.x - 28.28f * cos, Camera.main.transform.position.y, Camera.main.transform.position.z + 28.28f * sin);
        Camera.main.transform.eulerAngles = new Vector3(Camera.main.transform.eulerAngles.x, Camera.main.transform.eulerAngles.y + 90, Camera.main.transform.eulerAngles.z);
    }
    // 人物信息
    public void PlayerAccout()
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        UiManager._Instance.InitAccoutDesPanel();
    }
    //科研
    public void Architecture()
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        UiManager._Instance.InitSciencePanel();
        UiManager._Instance.SciencePanelManager.SciencePanelctrl.ReScience();
    }
    //摇杆
    public void Joystick()
    {
        // PlayerMoveAi.end receives the on-screen Joystick component before PlayerMoveAi.Init
        // runs, so Init is called with the joystick already in place.
        GameObject playerTwo = UiManager._Instance.player;
        playerTwo.GetComponent<PlayerMoveAi>().end = MainPanelmanager.MainPanelview.Joystick.GetComponent<Joystick>();
        playerTwo.GetComponent<PlayerMoveAi>().Init();
    }
    //背包
    public void Pack()
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        // Opens the bag: the pack panel is created, PackOpen is raised, and Refresh and Cancel are
        // called. Delay then calls the pack controller's RefreshTwo 0.05 seconds later, found by
        // method name.
        UiManager._Instance.InitPackPanel();
        UiManager._Instance.PackOpen = true;
        UiManager._Instance.PackPanelManager.PackPanelctrl.Refresh();
        UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
        Invoke("Delay", 0.05f);
    }
    // 背包快捷键
    public void UseA() 
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        // A slot id of 0 means empty. The hint string for id 504 is shown and nothing is used.
        if (UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA == 0)
        {
            Tools.HinPanel(Tools.StrHin(504));
            return;
        }
        // Tools.PlayerUseTwo receives the shortcut prop id together with the archive's GridNumber.
        Tools.PlayerUseTwo(UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA, UiManager._Instance.playerdata.AcctonArchive[0].GridNumber);
    }
    /// <summary>
    /// Same as UseA, but for shortcut slot B and ShortcutB.
    /// </summary>
    public void UseB()
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        if (UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB == 0)
        {
            Tools.HinPanel(Tools.StrHin(504));
            return;
        }
        Tools.PlayerUseTwo(UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB, UiManager._Instance.playerdata.AcctonArchive[0].GridNumber);
    }
    /// <summary>
    /// type is the skill toggle shared by Skill, Ride and PlayerGo. Skill calls SkillRelease with
    /// the current value and then flips it, so false means the last call was SkillRelease(true).
    /// Most other actions first call SkillRelease(false) and set type back to true.
    /// </summary>
    private bool type = true;
    /// <summary>
    /// While isMove is true, PlayerGo returns at once and the action button does nothing.
    /// </summary>
    public bool isMove;
    // 按钮功能
    public void PlayerGo()
    {
        if (isMove==true)
        {
            return;
        }
        // A mounted player is dismounted first, because Ride toggles the mount state when
        // isplayerMount is 1.
        if (UiManager._Instance.isplayerMount == 1)
        {
            Ride();
        }
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        // Opt 0 has an empty branch, so the button does nothing in that state. Opt 1 attacks
        // without touching the skill toggle, and every later branch resets the toggle first.
        if (Opt == 0) { }
        else if (Opt == 1) 
        {
            UiManager._Instance.player.GetComponent<PlayerMoveAi>().PlayerAttack();
        }
        else if (Opt == 2)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            UiManager._Instance.player.GetComponent<PlayerMoveAi>().PlayerWork();
        }
        else if (Opt == 3) 
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            TaskOpen();
        }
        else if (Opt == 4)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            Storing();
        }
        else if (Opt == 5)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            Sleep();
        }
        else if (Opt == 6) 
        {
            // For Opt 6, when the active scene is named Map009, the local time from DateTime.Now
            // is stored in ByTime before Into runs.
            if (SceneManager.GetActiveScene().name == "Map009") 
            {
                UiManager._Instance.playerdata.AcctonArchive[0].ByTime = DateTime.Now;
            }
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            Into();
        }
        else if (Opt == 7)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            Make();
        }
        else if (Opt == 8)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            Farm();
        }
        else if (Opt == 9)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            Post();
        }
        else if (Opt == 10)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            Pedlar();
        }
        else if (Opt == 11)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            // fish selects the fishing step: 0 calls PlayerFish, 1 ignores the press, and 2 calls
            // Fish. Any other value does nothing.
            if (fish == 0)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().PlayerFish();
            }
            else if (fish == 1)
            {
                return;
            }
            else if (fish == 2) 
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().Fish();
            }
        }
        else if (Opt == 12)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            ReBuild();
        }
        else if (Opt == 13)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            MatrixGo();
        }
        else if (Opt == 14)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            StudyGo();
        }
        else if (Opt == 15)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            IntensifyGo();
        }
        else if (Opt == 16)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            PrayGodsGo();
        }
        else if (Opt == 17)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            Favorability();
        }
        else if (Opt == 18)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            Inn();
        }
        else if (Opt == 19)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            Raise();
        }
        else if (Opt == 20) 
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            NiuDan();
        }
        else if (Opt == 22) 
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            OnMet();

        }
        else if (Opt == 23)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            RecNpc();

        }
        else if (Opt == 24)
        {
            if (!type)
            {
                UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
                type = true;
            }
            EntNpc();

        }
       

    }
    /// <summary>
    /// The fishing step that PlayerGo reads. Skill also refuses to toggle while this value is not
    /// 0.
    /// </summary>
    public int fish;

    /// <summary>
    /// Opens the Rec panel only when the target's NpcMoveAi.Category is 8. It passes the target's
    /// Id and GameObject before calling Refresh, and other categories do nothing. PlayerMoveAi.go
    /// must be set and must carry an NpcMoveAi.
    /// </summary>
    public void RecNpc() 
    {
        if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<NpcMoveAi>().Category == 8)
        {
            UiManager._Instance.InitRecPanel();
            UiManager._Instance.RecPanelManager.RecPanelctrl.NpcID = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<NpcMoveAi>().Id;
            UiManager._Instance.RecPanelManager.RecPanelctrl.Npc = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.gameObject;
            UiManager._Instance.RecPanelManager.RecPanelctrl.Refresh();
        }
    }

    /// <summary>
    /// Follows the same pattern as RecNpc, but for Category 9 and the Ent panel. Here Npc is
    /// assigned before NpcID, and both are set before Refresh.
    /// </summary>
    public void EntNpc()
    {
        if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<NpcMoveAi>().Category == 9)
        {
            UiManager._Instance.InitEntPanel();
            UiManager._Instance.EntPanelManager.EntPanelctrl.Npc = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.gameObject;
            UiManager._Instance.EntPanelManager.EntPanelctrl.NpcID = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<NpcMoveAi>().Id;
            UiManager._Instance.EntPanelManager.EntPanelctrl.Refresh();
        }
    }

    /// <summary>
    /// Opens the Metro panel when the target's BuildAi.Category is 19, handing the target
    /// GameObject to MetroPanelctrl.JC before Refresh.
    /// </summary>
    public void OnMet() 
    {
        if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<BuildAi>().Category==19)
        {
            UiManager._Instance.InitMetroPanel();
            UiManager._Instance.MetroPanelManager.MetroPanelctrl.JC = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.gameObject;
            UiManager._Instance.MetroPanelManager.MetroPanelctrl.Refresh();
        }
        
    }
    /// <summary>
    /// Opens the MailBox panel and gives its controller the current target object before Refresh.
    /// No category check is made.
    /// </summary>
    public void Post()
    {
        UiManager._Instance.InitMailBoxPanel();
        UiManager._Instance.MailBoxPanelManager.MailBoxPanelctrl.go = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go;
        UiManager._Instance.MailBoxPanelManager.MailBoxPanelctrl.Refresh();
    }
    /// <summary>
    /// Opens the NpcRequire panel for the target's ShopNpcMove.shopid, but only when that
    /// component's isGoods flag is set.
    /// </summary>
    public void Inn()
    {
        if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<ShopNpcMove>().isGoods)
        {
            UiManager._Instance.InitNpcRequirePanel();
            UiManager._Instance.NpcRequirePanelManager.NpcRequirePanelctrl.Refresh(UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<ShopNpcMove>().shopid);
        }
    }
    /// <summary>
    /// Opens the Raise panel only for targets whose Raise component has isGoods set and whose Id is
    /// 4441 or 4442. Id 4441 also needs DWji.Zt equal to 1, and 4442 needs DWnu.Zt equal to 1.
    /// Otherwise the hint string 679 or 724 is shown. Any other Id does nothing.
    /// </summary>
    public void Raise()
    {
        
        if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<Raise>().isGoods)
        {
            
            if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<Raise>().Id ==4441)
            {
                if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<DWji>().Zt == 1)
                {
                    UiManager._Instance.InitRaisePanel();
                    UiManager._Instance.RaisePanelManager.RaisePanelctrl.NpcID = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<Raise>().Id;
                    UiManager._Instance.RaisePanelManager.RaisePanelctrl.Npc = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go;
                    UiManager._Instance.RaisePanelManager.RaisePanelctrl.Refresh();
                }
                else
                {
                    Tools.HinPanel(Tools.StrHin(679));
                }
                
            }
            else if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<Raise>().Id == 4442)
            {
                if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<DWnu>().Zt == 1)
                {
                    UiManager._Instance.InitRaisePanel();
                    UiManager._Instance.RaisePanelManager.RaisePanelctrl.NpcID = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go.GetComponent<Raise>().Id;
                    UiManager._Instance.RaisePanelManager.RaisePanelctrl.Npc = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go;
                    UiManager._Instance.RaisePanelManager.RaisePanelctrl.Refresh();
                }
                else
                {
                    Tools.HinPanel(Tools.StrHin(724));
                }
               
            }
        }
    }
    //骑乘界面
    public void Ride() 
    {
        // Toggles riding. With Car 0, the account panel opens and the mount state is untouched. A
        // mounted player is dismounted. An unmounted player mounts unless the map entry for the
        // active scene forbids it. Tools.PlayerHurt runs at the end of every path except a refused
        // mount.
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        if (!type)
        {
            UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
            type = true;
        }
        if (UiManager._Instance.playerdata.AcctonArchive[0].Car == 0)
        {
            PlayerAccout();
        }
        else if (UiManager._Instance.isplayerMount==1)
        {
            // Dismounting clears both UiManager's isplayerMount and the archive's isMount, and
            // swaps in the ride02 sprite from Resources.
            UiManager._Instance.isplayerMount = 0;
            UiManager._Instance.playerdata.AcctonArchive[0].isMount = false;
            MainPanelmanager.MainPanelview.Ride.GetComponent<Image>().sprite = Resources.Load("ride02", typeof(Sprite)) as Sprite;
            Tools.PlayerHZ();
        }
        else if (UiManager._Instance.isplayerMount == 0)
        {
            // 主场景禁止骑乘
            for (int i = 0; i < DataManager._Instance.map.Count; i++)
            {
                // The map entry is found by matching MapRes against the active scene's name. Ride
                // 0 there blocks mounting and shows hint 636. If no entry matches the scene,
                // mounting goes ahead.
                if (DataManager._Instance.map[i].MapRes == SceneManager.GetActiveScene().name)
                {
                    if (DataManager._Instance.map[i].Ride == 0)
                    {
                        Tools.HinPanel(Tools.StrHin(636));
                        return;
                    }
                    break;
                }
            }
            MainPanelmanager.MainPanelview.Ride.GetComponent<Image>().sprite = Resources.Load("ride01", typeof(Sprite)) as Sprite;
            UiManager._Instance.isplayerMount = 1;
            UiManager._Instance.playerdata.AcctonArchive[0].isMount = true;
            // Mounting drops the current target, clears the attack and gathering flags, and sets
            // Tool to 0. It then runs a full Refresh so that the action icon and shortcut slots
            // are rebuilt for the mounted state.
            UiManager._Instance.player.GetComponent<PlayerMoveAi>().go = null;
            UiManager._Instance.player.GetComponent<PlayerMoveAi>().isAttack = false;
            UiManager._Instance.player.GetComponent<PlayerMoveAi>().isPlayerGatherL = false;
            UiManager._Instance.playerdata.AcctonArchive[0].Tool = 0;
            UiManager._Instance.MainPanelManager.MainPanelctrl.Refresh();
            Tools.PlayerHZ();//骑乘外观切换
        }
        Tools.PlayerHurt();
    }
    // 制造
    public int Type;
    /// <summary>
    /// Opens the Make panel for the saved building that matches the target. isManufacture 0 opens
    /// it in the select state, 1 loads the record and passes the current time, and any other value
    /// loads the record and calls Gather. The first full match returns. If nothing matches, only
    /// the debug message is logged.
    /// </summary>
    public void Make()
    {
        for (int i = 0; i < UiManager._Instance.playerdata.PlayerArchitecture.Count; i++)
        {
            // The record must match on two keys: the target's ObjectControlManager.Id equal to the
            // record's ID, and the target parent's world position equal to the stored x, y and z.
            if (UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.GetComponent<ObjectControlManager>().Id == UiManager._Instance.playerdata.PlayerArchitecture[i].ID)
            {
                GameObject aiGo = UiManager._Instance.player.GetComponent<PlayerMoveAi>().go;
                // These are exact float comparisons, so the stored coordinates must be the very
                // values the parent was placed at. A building with the same ID at another position
                // is skipped.
                if (aiGo.transform.parent.position.x==UiManager._Instance.playerdata.PlayerArchitecture[i].x && aiGo.transform.parent.position.y == UiManager._Instance.playerdata.PlayerArchitecture[i].y && aiGo.transform.parent.position.z == UiManager._Instance.playerdata.PlayerArchitecture[i].z)
                {
                    if (UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture == 0)
                    {
                        UiManager._Instance.InitMakePanel();
                        // This class's Type field is copied to the Make panel on every path. te is
                        // set to 0 only on the idle path, before SelectBtn.
                        UiManager._Instance.MakePanelManager.MakePanelctrl.Type = Type;
                        UiManager._Instance.MakePanelManager.MakePanelctrl.te = 0;
                        UiManager._Instance.MakePanelManager.MakePanelctrl.SelectBtn();
                        return;
                    }
                    else if (UiManager._Instance.playerdata.PlayerArchitecture[i].isManufacture == 1)
                    {
                        UiManager._Instance.InitMakePanel();
                        UiManager._Instance.MakePanelManager.MakePanelctrl.Type = Type;
                        UiManager._Instance.MakePanelManager.MakePanelctrl.BackTwo();
                        UiManager._Instance.MakePanelManager.MakePanelctrl.ReMakePanel(UiManager._Instance.playerdata.PlayerArchitecture[i]);

                        // The timestamp is DateTime.UtcNow.Ticks converted to seconds. It counts
                        // from DateTime.MinValue, as all DateTime ticks do, not from the Unix
                        // epoch, so CurrentTime must compare it with values built the same way.
                        DateTime dtNow = System.DateTime.UtcNow;
                        TimeSpan spashTime = new TimeSpan(dtNow.Ticks);
                        double timestamp = spashTime.TotalSeconds;
                        UiManager._Instance.MakePanelManager.MakePanelctrl.CurrentTime(timestamp);
                        return;
                    }
                    else 
                    {
                        UiManager._Instance.InitMakePanel();
                        UiManager._Instance.MakePanelManager.MakePanelctrl.Type = Type;
                        UiManager._Instance.MakePanelManager.MakePanelctrl.BackTwo();
                        UiManager._Instance.MakePanelManager.MakePanelctrl.ReMakePanel(UiManager._Instance.playerdata.PlayerArchitecture[i]);
                        UiManager._Instance.MakePanelManager.MakePanelctrl.Gather();
                        return;
                    }
                }
            }
        }
        // Reached only when no saved building matches both the Id and the position. No panel
        // opens.
        Debug.Log("数据错误");
    }
    //祝福
    public void PrayGodsGo()
    {
        UiManager._Instance.InitPrayPanel();
        // The Pray panel receives the target's BuildAi.Id as NpcID before its Refresh.
        UiManager._Instance.PrayPanelManager.PrayPanelctrl.NpcID = UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.GetComponent<BuildAi>().Id;
        UiManager._Instance.PrayPanelManager.PrayPanelctrl.Refresh();
    }
    // 附魔
    public void IntensifyGo()
    {
        // The Intensify panel needs no target. It is created, and EquipRefresh is called.
        UiManager._Instance.InitIntensifyPanel();
        UiManager._Instance.IntensifyPanelManager.IntensifyPanelctrl.EquipRefresh();
    }
    // 科技
    public void StudyGo()
    {
        UiManager._Instance.InitStudyPanel();
        // The Study and Matrix panels take PlayerMoveAi.GoId rather than reading a component on
        // the target object.
        UiManager._Instance.StudyPanelManager.StudyPanelctrl.NpcId = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().GoId;
        UiManager._Instance.StudyPanelManager.StudyPanelctrl.Refresh();
    }
    // 矩阵
    public void MatrixGo()
    {
        UiManager._Instance.InitMatrixPanel();
        UiManager._Instance.MatrixPanelManager.MatrixPanelctrl.NpcID = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().GoId;
        UiManager._Instance.MatrixPanelManager.MatrixPanelctrl.Refresh();
    }
    // 修
    public void ReBuild()
    {
        UiManager._Instance.InitReBuildPanel();
        // Passes both the target's BuildAi.Id and its ReBuildId to the ReBuild panel's Refresh.
        UiManager._Instance.ReBuildPanelManager.ReBuildPanelctrl.Refresh(UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.GetComponent<BuildAi>().Id, UiManager._Instance.player.GetComponent<PlayerMoveAi>().go.GetComponent<BuildAi>().ReBuildId);
    }
    // 进入
    public void Into()
    {
        // PlayerMoveAi's isStorageLocation is cleared and StorageLocation is called before
        // Tools.MapInto receives GoId, so these steps run before the map change.
        UiManager._Instance.player.gameObject.transform.GetComponent<PlayerMoveAi>().isStorageLocation = false;
        UiManager._Instance.player.gameObject.transform.GetComponent<PlayerMoveAi>().StorageLocation();
        Tools.MapInto(UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().GoId);
    }
    // 家
    public void Sleep()
    {
        UiManager._Instance.InitSleepPanel();
        UiManager._Instance.SleepPanelManager.SleepPanelctrl.Refresh();
    }
    // 任务
    public void TaskOpen()
    {
        UiManager._Instance.InitTaskPanel();
        UiManager._Instance.TaskPanelManager.TaskPanelctrl.Refresh();
    }
    // 农
    public void Farm()
    {
        // Farm is the only action started from PlayerGo that checks for a missing target and
        // returns quietly instead of opening its panel.
        if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go == null)
        {
            return;
        }
        UiManager._Instance.InitFarmPanel();
        UiManager._Instance.FarmPanelManager.FarmPanelctrl.Farm = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go;
        UiManager._Instance.FarmPanelManager.FarmPanelctrl.Refresh();
    }
    // 摊
    public void Pedlar()
    {
        UiManager._Instance.InitPedlarPanel();
        UiManager._Instance.PedlarPanelManager.PedlarPanelctrl.NpcId = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().GoId;
        UiManager._Instance.PedlarPanelManager.PedlarPanelctrl.Refresh();
    }
    // 仓
    public void Storing()
    {
        // Opens the bag the same way Pack does, but queues Delay after 0.01 seconds. StoringBox
        // then queues BoxStoring after the same delay, both found by method name.
        UiManager._Instance.InitPackPanel();
        UiManager._Instance.PackOpen = true;
        UiManager._Instance.PackPanelManager.PackPanelctrl.Refresh();
        UiManager._Instance.PackPanelManager.PackPanelctrl.Cancel();
        Invoke("Delay", 0.01f);
        StoringBox();
    }
    //仓
    public void StoringBox()
    {
        Invoke("BoxStoring", 0.01f);
    }
    //仓
    public void BoxStoring()
    {
        // The Box panel gets GoId as str, and then omit, Refresh and RefreshTwo are called on it
        // in that order.
        UiManager._Instance.InitBoxPanel();
        UiManager._Instance.BoxOpen = true;
        UiManager._Instance.BoxPanelManager.BoxPanelctrl.str = UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().GoId;
        UiManager._Instance.BoxPanelManager.BoxPanelctrl.omit();
        UiManager._Instance.BoxPanelManager.BoxPanelctrl.Refresh();
        UiManager._Instance.BoxPanelManager.BoxPanelctrl.RefreshTwo();
    }
    /// <summary>
    /// Runs through Invoke from Pack and Storing, after the pack panel has been created there.
    /// </summary>
    public void Delay()
    {
        UiManager._Instance.PackPanelManager.PackPanelctrl.RefreshTwo();
    }

    // 刷新主UI快捷键
    public void MainPropIcon()
    {
        // Repeats only the shortcut part of Refresh, with the same rules. An id of 0 clears the
        // slot. A prop the player no longer holds resets the saved id to 0. An id with no prop
        // entry leaves the slot as it was.
        if (UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA == 0)
        {
            MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = null;
            MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().sprite = null;
            MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().color = Color.clear;
        }
        else
        {
            for (int i = 0; i < DataManager._Instance.prop.Count; i++)
            {
                if (UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA == DataManager._Instance.prop[i].Id)
                {
                    if (Tools.NowPropNum(DataManager._Instance.prop[i].Id) == 0)
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].ShortcutA = 0;
                        MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = null;
                        MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().sprite = null;
                        MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().color = Color.clear;
                        break;
                    }
                    MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = Tools.NowPropNum(DataManager._Instance.prop[i].Id).ToString();
                    MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i].IconId);
                    MainPanelmanager.MainPanelview.Shortcut_A.gameObject.transform.Find("Prop_A").gameObject.transform.GetComponent<Image>().color = Color.white;
                    break;
                }
            }

        }
        // Slot B uses ShortcutB and the Prop_B child, with the same three outcomes as slot A.
        if (UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB == 0)
        {
            MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = null;
            MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().sprite = null;
            MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().color = Color.clear;
        }
        else
        {
            for (int i = 0; i < DataManager._Instance.prop.Count; i++)
            {
                if (UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB == DataManager._Instance.prop[i].Id)
                {
                    if (Tools.NowPropNum(DataManager._Instance.prop[i].Id) == 0)
                    {
                        UiManager._Instance.playerdata.AcctonArchive[0].ShortcutB = 0;
                        MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = null;
                        MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().sprite = null;
                        MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().color = Color.clear;
                        break;
                    }
                    MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Text").gameObject.transform.GetComponent<Text>().text = Tools.NowPropNum(DataManager._Instance.prop[i].Id).ToString();
                    MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.prop[i].IconId);
                    MainPanelmanager.MainPanelview.Shortcut_B.gameObject.transform.Find("Prop_B").gameObject.transform.GetComponent<Image>().color = Color.white;
                    break;
                }
            }

        }
    }
    // 长按
    public void LongPress()
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        // Only a weapon whose table entry has Type 2 enables the laser and draws the aim line.
        // Other weapons leave the laser untouched. The loop does not stop at the first match.
        for (int i = 0; i < DataManager._Instance.weapon.Count; i++)
        {
            if (UiManager._Instance.playerdata.AcctonArchive[0].Weapon == DataManager._Instance.weapon[i].Id)
            {
                if (DataManager._Instance.weapon[i].Type == 2)
                {
                    UiManager._Instance.player.GetComponent<PlayerMoveAi>().Laser.enabled = true;
                    // longPress is pulled into the range MinRange to MaxRange and otherwise grows
                    // by 2 units per second of frame time. With MinRange 3, MaxRange 10 and
                    // longPress 0, the first call sets 3 and later calls add 2 * deltaTime. Once
                    // an addition passes 10, the next call sets it back to 10.
                    if (longPress < DataManager._Instance.weapon[i].MinRange)
                    {
                        longPress = DataManager._Instance.weapon[i].MinRange;
                    }
                    else if (longPress > DataManager._Instance.weapon[i].MaxRange)
                    {
                        longPress = DataManager._Instance.weapon[i].MaxRange;
                    }
                    else 
                    {
                        longPress += Time.deltaTime*2;
                    }
                    //线设置起始位置  
                    UiManager._Instance.player.GetComponent<PlayerMoveAi>().Laser.SetPosition(0, UiManager._Instance.player.transform.position);
                    // 这里要保证线是从发射器的前方射出来的
                    Vector3 PlayerDirection = UiManager._Instance.player.transform.forward.normalized * longPress;
                    // The end point is the player position plus the forward direction scaled to
                    // longPress, so the drawn line is longPress units long.
                    Vector3 direction = new Vector3(UiManager._Instance.player.transform.position.x + PlayerDirection.x, UiManager._Instance.player.transform.position.y + PlayerDirection.y, UiManager._Instance.player.transform.position.z + PlayerDirection.z);
                    UiManager._Instance.player.GetComponent<PlayerMoveAi>().Laser.SetPosition(1, direction);
                }
            }
        }
    }


    // 长按距离
    public float longPress;
    /// <summary>
    /// Moves to the next guide step: GuidePar resets to 0, GuideId rises by one, and DiaryR is
    /// invoked by name 0.5 seconds later. DiaryR calls this method when a step is already complete,
    /// so completed steps are skipped at a rate of one per half second.
    /// </summary>
    public void NextDiary() 
    {
        UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = 0;
        UiManager._Instance.playerdata.AcctonArchive[0].GuideId += 1;
        Invoke("DiaryR", 0.5f);
    }
    // 新手指引
    public int GuideTask;
    /// <summary>
    /// Shows the current guide step in the Diary widget, or the tracked task when no guide row has
    /// the current GuideId. When a step's goal is already met, it calls NextDiary instead of
    /// showing the text. Goals include a held item count, a finished book, a stored amount, a
    /// friend level, LV or MaxLV. Every branch returns, so only the first row with that Id is used.
    /// </summary>
    public void DiaryR()
    {
        // Shouz is hidden first and is shown again only for the guide ids handled below.
        MainPanelmanager.MainPanelview.Shouz.gameObject.SetActive(false);
        for (int i = 0; i < DataManager._Instance.guide.Count; i++)
        {
            if (DataManager._Instance.guide[i].Id == UiManager._Instance.playerdata.AcctonArchive[0].GuideId)
            {
                // For GuideId 5, 7 and 11, the Resources prefab Obj/Scenery/jiantou is attached to
                // the player and named jiantou. The Find check on that name stops repeated
                // refreshes from stacking copies.
                if ((UiManager._Instance.playerdata.AcctonArchive[0].GuideId ==5|| UiManager._Instance.playerdata.AcctonArchive[0].GuideId == 7 || UiManager._Instance.playerdata.AcctonArchive[0].GuideId == 11) && UiManager._Instance.player.transform.Find("jiantou") == null)
                {
                    GameObject gas = Instantiate(Resources.Load("Obj/Scenery/jiantou"), UiManager._Instance.player.gameObject.transform) as GameObject;
                    gas.transform.name = "jiantou";
                }
                if (DataManager._Instance.guide[i].Id == 4|| DataManager._Instance.guide[i].Id == 16|| DataManager._Instance.guide[i].Id == 28)
                {
                    MainPanelmanager.MainPanelview.Shouz.gameObject.SetActive(true);
                    // The world position is set before SetParent, and SetParent keeps the world
                    // position by default. Shouz therefore stays 60 units left of and 40 above the
                    // build button after it is parented there.
                    MainPanelmanager.MainPanelview.Shouz.gameObject.transform.position = new Vector3(MainPanelmanager.MainPanelview.BuildBtn.transform.position.x - 60, MainPanelmanager.MainPanelview.BuildBtn.transform.position.y + 40, MainPanelmanager.MainPanelview.BuildBtn.transform.position.z);
                    MainPanelmanager.MainPanelview.Shouz.gameObject.transform.rotation = Quaternion.Euler(0, 0, 135);
                    MainPanelmanager.MainPanelview.Shouz.transform.SetParent(MainPanelmanager.MainPanelview.BuildBtn.transform);
                }
                else if (DataManager._Instance.guide[i].Id == 20)
                {
                    // For guide 20, Shouz is placed 80 units above the Architecture button,
                    // rotated 90 degrees and parented to it.
                    MainPanelmanager.MainPanelview.Shouz.gameObject.SetActive(true);
                    MainPanelmanager.MainPanelview.Shouz.gameObject.transform.position = new Vector3(MainPanelmanager.MainPanelview.Architecture.transform.position.x, MainPanelmanager.MainPanelview.Architecture.transform.position.y + 80, MainPanelmanager.MainPanelview.Architecture.transform.position.z);
                    MainPanelmanager.MainPanelview.Shouz.gameObject.transform.rotation = Quaternion.Euler(0, 0, 90);
                    MainPanelmanager.MainPanelview.Shouz.transform.SetParent(MainPanelmanager.MainPanelview.Architecture.transform);
                }
                else
                {
                    // For every other step, Shouz is moved back under this panel and hidden.
                    MainPanelmanager.MainPanelview.Shouz.transform.SetParent(this.transform);
                    MainPanelmanager.MainPanelview.Shouz.gameObject.SetActive(false);
                }
                // Type 3 and below count a held item. When PropID is above 0 and the player holds
                // fewer than Par, GuidePar takes the held count; holding Par or more advances the
                // step. With Par 5 and 3 held, the text ends in [3/5], and with 5 held NextDiary
                // runs. PropID 0 shows GuidePar unchanged.
                if (DataManager._Instance.guide[i].Type <= 3)
                {
                    if (DataManager._Instance.guide[i].PropID > 0)
                    {
                        int num = Tools.NowPropNum(DataManager._Instance.guide[i].PropID);
                        if (DataManager._Instance.guide[i].Par > num)
                        {
                            UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = num;
                        }
                        else
                        {
                            NextDiary();
                            return;
                        }
                    }
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TaTX) + "[" + UiManager._Instance.playerdata.AcctonArchive[0].GuidePar.ToString() + "/" + DataManager._Instance.guide[i].Par.ToString() + "]";
                    return;
                }
                else if (DataManager._Instance.guide[i].Type == 4)
                {
                    // Type 4 advances when the player's book entry with id ObjId has state 2. If
                    // there is no entry, or the state differs, the text is shown with the current
                    // GuidePar.
                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonBook.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.AcctonBook[j].Id == DataManager._Instance.guide[i].ObjId)
                        {
                            if (UiManager._Instance.playerdata.AcctonBook[j].state == 2)
                            {
                                NextDiary();
                                return;
                            }
                            break;
                        }
                    }
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TaTX) + "[" + UiManager._Instance.playerdata.AcctonArchive[0].GuidePar.ToString() + "/" + DataManager._Instance.guide[i].Par.ToString() + "]";
                    return;
                }
                else if (DataManager._Instance.guide[i].Type == 5)
                {
                    // Type 5 goes from building ObjId to the item whose ObjectId matches it, then
                    // to that item's stored Number. Below Par, that Number becomes GuidePar;
                    // otherwise the step advances. If any link is missing, GuidePar keeps its old
                    // value.
                    for (int j = 0; j < UiManager._Instance.playerdata.PlayerArchitecture.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.PlayerArchitecture[j].ID == DataManager._Instance.guide[i].ObjId)
                        {
                            for (int p = 0; p < DataManager._Instance.item.Count; p++)
                            {
                                if (DataManager._Instance.item[p].ObjectId == UiManager._Instance.playerdata.PlayerArchitecture[j].ID)
                                {
                                    for (int g = 0; g < UiManager._Instance.playerdata.PlayerStorageNumber.Count; g++)
                                    {
                                        if (UiManager._Instance.playerdata.PlayerStorageNumber[g].Id == DataManager._Instance.item[p].Id)
                                        {
                                            if (UiManager._Instance.playerdata.PlayerStorageNumber[g].Number < DataManager._Instance.guide[i].Par)
                                            {
                                                UiManager._Instance.playerdata.AcctonArchive[0].GuidePar = UiManager._Instance.playerdata.PlayerStorageNumber[g].Number;
                                            }
                                            else
                                            {
                                                NextDiary();
                                                return;
                                            }
                                            break;
                                        }
                                    }
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TaTX) + "[" + UiManager._Instance.playerdata.AcctonArchive[0].GuidePar.ToString() + "/" + DataManager._Instance.guide[i].Par.ToString() + "]";
                    return;
                }
                //到达指定位置
                else if (DataManager._Instance.guide[i].Type == 6)
                {
                    // Type 6 only displays its text. Nothing in this method changes GuidePar for
                    // it.
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TaTX) + "[" + UiManager._Instance.playerdata.AcctonArchive[0].GuidePar.ToString() + "/" + DataManager._Instance.guide[i].Par.ToString() + "]";
                    return;
                }

                else if (DataManager._Instance.guide[i].Type == 7)
                {
                    // Type 7 advances when the friend entry with id ObjId has Lv of at least Par.
                    // Otherwise the body text comes from one of four fixed string ids chosen by
                    // Par. A Par outside 1 to 4 changes the title and leaves the previous body
                    // text in place.
                    for (int j = 0; j < UiManager._Instance.playerdata.Frienddata.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.Frienddata[j].Id == DataManager._Instance.guide[i].ObjId)
                        {
                            if (UiManager._Instance.playerdata.Frienddata[j].Lv >= DataManager._Instance.guide[i].Par)
                            {
                                NextDiary();
                                return;
                            }
                            break;
                        }
                    }
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    if (DataManager._Instance.guide[i].Par == 1)
                    {
                        MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(50);
                    }
                    else if (DataManager._Instance.guide[i].Par == 2)
                    {
                        MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(51);
                    }
                    else if (DataManager._Instance.guide[i].Par == 3)
                    {
                        MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(52);
                    }
                    else if (DataManager._Instance.guide[i].Par == 4)
                    {
                        MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(53);
                    }
                    return;
                }

                else if (DataManager._Instance.guide[i].Type == 8)
                {
                    // Types 8, 11 and 14 show title and text with no progress counter and never
                    // advance from here.
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TaTX);
                    return;
                }

                else if (DataManager._Instance.guide[i].Type == 9)
                {
                    // Types 9 and 10 compare the player's LV or MaxLV with Par and show that value
                    // as progress. For example, LV 3 with Par 5 shows [3/5], and LV 5 advances.
                    if (UiManager._Instance.playerdata.AcctonArchive[0].LV >= DataManager._Instance.guide[i].Par)
                    {
                        NextDiary();
                        return;
                    }
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TaTX) + "[" + UiManager._Instance.playerdata.AcctonArchive[0].LV.ToString() + "/" + DataManager._Instance.guide[i].Par.ToString() + "]";
                    return;
                }
                else if (DataManager._Instance.guide[i].Type == 10)
                {
                    if (UiManager._Instance.playerdata.AcctonArchive[0].MaxLV >= DataManager._Instance.guide[i].Par)
                    {
                        NextDiary();
                        return;
                    }
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TaTX) + "[" + UiManager._Instance.playerdata.AcctonArchive[0].MaxLV.ToString() + "/" + DataManager._Instance.guide[i].Par.ToString() + "]";
                    return;
                }

                else if (DataManager._Instance.guide[i].Type == 11)
                {
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TaTX);
                    return;
                }
                else if (DataManager._Instance.guide[i].Type == 12)
                {
                    // Types 12 and 13 display GuidePar against Par without any completion check
                    // here.
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TaTX) + "[" + UiManager._Instance.playerdata.AcctonArchive[0].GuidePar.ToString() + "/" + DataManager._Instance.guide[i].Par.ToString() + "]";
                    return;
                }
                else if (DataManager._Instance.guide[i].Type == 13)
                {
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TaTX) + "[" + UiManager._Instance.playerdata.AcctonArchive[0].GuidePar.ToString() + "/" + DataManager._Instance.guide[i].Par.ToString() + "]";
                    return;
                }
                else if (DataManager._Instance.guide[i].Type == 14)
                {
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TiTX);
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.guide[i].TaTX);
                    return;
                }
                // A matched guide row whose Type is not listed above returns without changing the
                // Diary texts.
                return;
            }
        }
        // When no guide row matches GuideId and GuideTask is 0, the string for id 620 goes into
        // both the title and the text. Otherwise the task with id GuideTask is shown.
        if (GuideTask == 0)
        {
            MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(620);
            MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(620);
        }
        else
        {
            for (int i = 0; i < DataManager._Instance.task.Count; i++)
            {
                if (DataManager._Instance.task[i].Id == GuideTask)
                {
                    MainPanelmanager.MainPanelview.Diary.transform.Find("Title").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[i].Title);
                    // The body text is written only when the player's PlayrTask list contains the
                    // task; if it does not, only the title changes. NpcId 0 shows the tips alone,
                    // and any other value appends [Number/NpcNum], for example [2/5].
                    for (int p = 0; p < UiManager._Instance.playerdata.PlayrTask.Count; p++)
                    {
                        if (UiManager._Instance.playerdata.PlayrTask[p].Id == DataManager._Instance.task[i].Id)
                        {
                            if (DataManager._Instance.task[i].Type == 1)
                            {
                                if (DataManager._Instance.task[i].NpcId == 0)
                                {
                                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[i].TipsTX);
                                }
                                else
                                {
                                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[i].TipsTX) + "[" + UiManager._Instance.playerdata.PlayrTask[p].Number + "/" + DataManager._Instance.task[i].NpcNum + "]";
                                }

                            }
                            else
                            {
                                if (DataManager._Instance.task[i].NpcId == 0)
                                {
                                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[i].TipsTX);
                                }
                                else
                                {
                                    MainPanelmanager.MainPanelview.Diary.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.task[i].TipsTX) + "[" + UiManager._Instance.playerdata.PlayrTask[p].Number + "/" + DataManager._Instance.task[i].NpcNum + "]";
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
        }

    }
    //新手指引面板
    public void Diary()
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        UiManager._Instance.InitDiaryPanel();
        UiManager._Instance.DiaryPanelManager.DiaryPanelctrl.Refresh();
    }
    //武器界面
    public void EquipBtn()
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        Debug.Log("进入武器界面");
        UiManager._Instance.InitEquipPanel();
        UiManager._Instance.EquipPanelManager.EquipPanelctrl.Refresh();
    }
    //才能界面
    public void Talent()
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        Debug.Log("进入才能界面");
        UiManager._Instance.InitTalentPanel();
        UiManager._Instance.TalentPanelManager.TalentPanelctrl.Refresh();
    }
    //好感度界面
    public void Favorability()
    {
        // The Favorability panel is refreshed with PlayerMoveAi.GoId rather than with a component
        // on the target.
        UiManager._Instance.InitFavorabilityPanel();
        UiManager._Instance.FavorabilityPanelManager.FavorabilityPanelctrl.Refresh(UiManager._Instance.player.GetComponent<PlayerMoveAi>().GoId);
    }
    //技能界面
    public void Skill()
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        // Skill dismounts first and then refuses to toggle while fish is not 0 or while
        // PlayerMoveAi.switcher is Switch.Fight_Attack.
        if (UiManager._Instance.isplayerMount == 1)
        {
            Ride();
        }
        if (fish != 0)
        {
            return;
        }
        if (UiManager._Instance.player.GetComponent<PlayerMoveAi>().switcher == Switch.Fight_Attack)
        {
            return;
        }
        // Otherwise SkillRelease receives the current type, and type is flipped, so two presses in
        // a row call SkillRelease(true) and then SkillRelease(false).
        if (type == true)
        {
            UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
            type = false;
        }
        else
        {
            UiManager._Instance.player.GetComponent<PlayerMoveAi>().SkillRelease(type);
            type = true;
        }
    }
    //背包满界面
    public void PackFull()
    {
        // The bag counts as full once the number of AcctonProp entries reaches GridNumber. With 20
        // slots, 19 entries hide the warning, and 20 or more show the string for id 673.
        if (UiManager._Instance.playerdata.AcctonProp.Count < UiManager._Instance.playerdata.AcctonArchive[0].GridNumber)
        {
            MainPanelmanager.MainPanelview.PackFull.gameObject.SetActive(false);
            MainPanelmanager.MainPanelview.PackFull.text = null;
            return;
        }
        MainPanelmanager.MainPanelview.PackFull.gameObject.SetActive(true);
        MainPanelmanager.MainPanelview.PackFull.text = Tools.StrHin(673);
    }
    //库存界面
    public void InventoryBtn()
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        // Tools.UpdateAccount runs with DataManager's Curret before the Inventory panel is created
        // and refreshed. Hint 91 is shown afterwards.
        Tools.UpdateAccount(DataManager._Instance.Curret);
        UiManager._Instance.InitInventoryPanel();
        UiManager._Instance.InventoryPanelManager.InventoryPanelctrl.Refresh();
        Tools.HinPanel(Tools.StrHin(91));
    }
    /// <summary>
    /// Closes the read panel when it is open, then creates and refreshes the Niu panel. PlayerGo
    /// reaches this method when Opt is 20.
    /// </summary>
    public void NiuDan() 
    {
        if (UiManager._Instance.ReadPanel)
        {
            UiManager._Instance.ReadPanelManager.ReadPanelctrl.Back();
        }
        UiManager._Instance.InitNiuPanel();
        UiManager._Instance.NiuPanelManager.NiuPanelctrl.Refresh();
    }
}
