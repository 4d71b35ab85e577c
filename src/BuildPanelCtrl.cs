/*
 * Drives a build panel. It fills scrollable lists of item-kind buttons and buildable goods from
 * the DataManager tables, shows the materials and remaining allowance for one chosen item, and
 * lays out a row of up to four action buttons for a selected object. Init must run first, because
 * every other method reaches the view through BuildPanelmanager. Refresh rebuilds both lists,
 * RefreshTwo swaps the goods list for another kind, and BuildBtn fills the materials panel with
 * help from Buildnum and Icon. Back undoes the current selection and, after a 0.1 second delay,
 * hands off to BackTwo, which hides the panel and restores the main panel and the player's
 * colliders.
 */
using UnityEngine;
using UnityEngine.UI;

public class BuildPanelCtrl : MonoBehaviour 
{
    /// <summary>
    /// Looked up from this same GameObject by Init. It stays null until Init runs, and every list,
    /// panel and button method dereferences its BuildPanelview.
    /// </summary>
    public BuildPanelManager BuildPanelmanager;
    /// <summary>
    /// Id of the item kind whose button Refresh and RefreshTwo highlight with an active Image and
    /// yellow text. BackTwo puts it back to 1 when the panel closes.
    /// </summary>
    public int NowType = 1;
    /// <summary>
    /// Scratch reference to the most recently instantiated action button or material row. Each
    /// builder overwrites it, so it holds nothing beyond the last call.
    /// </summary>
    GameObject temp;

    /// <summary>
    /// Item Id whose materials ShowRe redraws through BuildBtn. This class only reads it, so it has
    /// to be assigned from outside.
    /// </summary>
    public int NowItemID;
	/// <summary>
	/// Fetches the BuildPanelManager on the same GameObject as this component. It must be called
	/// before any other method here, because each of them goes through BuildPanelmanager.
	/// </summary>
	public void Init () {
        BuildPanelmanager = this.gameObject.GetComponent<BuildPanelManager>();
	}
    //返回按钮
    public void Back()
    {
        // Runs only when an object is selected. It hands that object's go to the main panel's
        // Temp, clears isTarget and restores colours through Tools.MaterColorEntity, then drops
        // the selection so the next selection starts from nothing.
        if (UiManager._Instance.OptForObject != null)
        {
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().FwPoint();                             //姿态复位
            UiManager._Instance.MainPanelManager.MainPanelctrl.Temp = (UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().go);
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Building.GetComponent<BuildingSize>().isOK = true;  //确认获取成功
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().Building.GetComponent<MeshRenderer>().enabled = false;       //Moel的Mesh关闭
            UiManager._Instance.OptForObject.GetComponent<ObjectControlManager>().isTarget = false;
            Tools.MaterColorEntity(UiManager._Instance.OptForObject);
            UiManager._Instance.OptForObject = null;
        }

        // isLand is set false here and true again below, so the value left after Back is true.
        // BtnFalse runs in between and sets BodyStr to 2 on any visible action buttons.
        UiManager._Instance.MainPanelManager.MainPanelctrl.isLand = false;
        UiManager._Instance.BuildPanelManager.BuildPanelctrl.BtnFalse();
        Camera.main.GetComponent<ScaleAndMove>().istrue = false;
        UiManager._Instance.MainPanelManager.MainPanelctrl.isLand = true;
        // Destroys the parent of the current object, not just the object, so the whole parent
        // hierarchy, siblings included, is removed at the end of the frame.
        if (UiManager._Instance.AtPresentObj!= null)
        {
            Destroy(UiManager._Instance.AtPresentObj.transform.parent.gameObject);
        }
        Camera.main.GetComponent<MainCameraNove>().isCameraMove = false;
        // The target is named by a string, so renaming BackTwo breaks this without a compile
        // error. Invoke also runs on scaled time, so while Time.timeScale is 0 the delayed close
        // does not fire.
        Invoke("BackTwo", 0.1f);
    }
    public void BackTwo()
    {
        // Resets the highlighted kind to 1 before the panel is deactivated, so the next Refresh
        // opens with kind 1 highlighted.
        NowType = 1;
        gameObject.SetActive(false);
        UiManager._Instance.isBuild = false;
        UiManager._Instance.InitMainPanel();
        // Re-enables the sphere colliders on the player root and on its children named Find and
        // Body. Transform.Find returns null for a missing child, so renaming either child would
        // throw here after the panel is already hidden.
        UiManager._Instance.player.GetComponent<SphereCollider>().enabled = true;
        UiManager._Instance.player.gameObject.transform.Find("Find").gameObject.transform.GetComponent<SphereCollider>().enabled = true;
        UiManager._Instance.player.gameObject.transform.Find("Body").gameObject.transform.GetComponent<SphereCollider>().enabled = true;
    }
    //刷新按钮
    public void Refresh()
    {
        // Clears both lists and hides the materials panel before rebuilding. Destroy is deferred
        // to the end of the frame, so the old children still exist while the new ones are added
        // beside them.
        Eliminate();
        BuildBack();
        // Creates one button per kind, in itemkind order. Each button stores its kind Id in
        // BtnItem.str, which RefreshTwo later compares with NowType to restyle the buttons without
        // recreating them.
        for (int i = 0; i < DataManager._Instance.itemkind.Count; i++)
        {
            GameObject obj =UnityEngine.Object.Instantiate (BuildPanelmanager.BuildPanelview.BtnItem, BuildPanelmanager.BuildPanelview.BtnContent.transform);
            obj.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.itemkind[i].Name);
            obj.GetComponent<BtnItem>().str = DataManager._Instance.itemkind[i].Id;
            if (DataManager._Instance.itemkind[i].Id == NowType)
            {
                obj.transform.Find("Image").gameObject.SetActive(true);
                obj.transform.Find("Text").GetComponent<Text>().color = Color.yellow;
            }else
            {
                obj.transform.Find("Image").gameObject.SetActive(false);
                obj.transform.Find("Text").GetComponent<Text>().color = Color.white;
            }
        }
        // Fills the goods list with items whose KindId is 1. Other kinds are listed through
        // RefreshTwo.
        for (int i = 0; i < DataManager._Instance.item.Count; i++)
        {
            if (DataManager._Instance.item[i].KindId == 1)
            {
                // An item with BookId 0 is listed unconditionally.
                if (DataManager._Instance.item[i].BookId == 0)
                {
                    GameObject obj = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.GoodsItem, BuildPanelmanager.BuildPanelview.Content.transform);
                    obj.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.item[i].NameTX);
                    // The row's GoodsItemMove receives ObjectId as str, plus the item Id and Type.
                    // The name and icon are set on the row's children instead.
                    obj.GetComponent<GoodsItemMove>().str = DataManager._Instance.item[i].ObjectId;
                    obj.GetComponent<GoodsItemMove>().ItemId = DataManager._Instance.item[i].Id;
                    obj.GetComponent<GoodsItemMove>().ItemType = DataManager._Instance.item[i].Type;
                    obj.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.item[i].IconId);
                }
                else
                {
                    // Any other item appears only if the player's AcctonBook has an entry with
                    // that Id in state 2. For example, BookId 7 is skipped when entry 7 is in
                    // state 1, and also when there is no entry 7 at all.
                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonBook.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.AcctonBook[j].Id== DataManager._Instance.item[i].BookId)
                        {
                            if (UiManager._Instance.playerdata.AcctonBook[j].state == 2)
                            {
                                GameObject obj = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.GoodsItem, BuildPanelmanager.BuildPanelview.Content.transform);
                                obj.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.item[i].NameTX);
                                obj.GetComponent<GoodsItemMove>().str = DataManager._Instance.item[i].ObjectId;
                                obj.GetComponent<GoodsItemMove>().ItemId = DataManager._Instance.item[i].Id;
                                obj.GetComponent<GoodsItemMove>().ItemType = DataManager._Instance.item[i].Type;
                                obj.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.item[i].IconId);
                            }
                            // Stops at the first entry with the matching Id, whether or not it was
                            // in state 2, so a later duplicate entry is never checked.
                            break;
                        }
                    }
                    
                }

            }
           
        }
    }
    /// <summary>
    /// 刷新物资面板
    /// </summary>
    /// <param name="str"></param>
    public void RefreshTwo(int str)
    {
        // Clears only the goods list; the kind buttons are kept and restyled in place. Because
        // Destroy is deferred, the new rows sit beside old ones until the old ones vanish at frame
        // end.
        for (int i = 0; i < BuildPanelmanager.BuildPanelview.Content.transform.childCount; i++)
        {
            Destroy(BuildPanelmanager.BuildPanelview.Content.transform.GetChild(i).gameObject);
        }


        for (int i = 0; i < BuildPanelmanager.BuildPanelview.BtnContent.transform.childCount; i++)
        {
            // The highlight follows NowType, not the str argument, so NowType must already hold
            // the chosen kind for the highlighted button to match the listed goods.
            if (BuildPanelmanager.BuildPanelview.BtnContent.transform.GetChild(i).GetComponent<BtnItem>().str == NowType)
            { 
                BuildPanelmanager.BuildPanelview.BtnContent.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(true);
                BuildPanelmanager.BuildPanelview.BtnContent.transform.GetChild(i).transform.Find("Text").GetComponent<Text>().color = Color.yellow;
            }
            else
            {
                BuildPanelmanager.BuildPanelview.BtnContent.transform.GetChild(i).transform.Find("Image").gameObject.SetActive(false);
                BuildPanelmanager.BuildPanelview.BtnContent.transform.GetChild(i).transform.Find("Text").GetComponent<Text>().color = Color.white;
            }
        }
        for (int i = 0; i < DataManager._Instance.item.Count; i++)
        {
            // Uses the same filter and book gating as Refresh, but for kind str. For example, str
            // 3 lists every KindId 3 item whose BookId is 0 or whose matching AcctonBook entry is
            // in state 2.
            if (DataManager._Instance.item[i].KindId == str)
            {
                if (DataManager._Instance.item[i].BookId == 0)
                {
                    GameObject obj = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.GoodsItem, BuildPanelmanager.BuildPanelview.Content.transform);
                    obj.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.item[i].NameTX);
                    obj.GetComponent<GoodsItemMove>().str = DataManager._Instance.item[i].ObjectId;
                    obj.GetComponent<GoodsItemMove>().ItemId = DataManager._Instance.item[i].Id;
                    obj.GetComponent<GoodsItemMove>().ItemType = DataManager._Instance.item[i].Type;
                    obj.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.item[i].IconId);
                }
                else
                {
                    for (int j = 0; j < UiManager._Instance.playerdata.AcctonBook.Count; j++)
                    {
                        if (UiManager._Instance.playerdata.AcctonBook[j].Id == DataManager._Instance.item[i].BookId)
                        {
                            if (UiManager._Instance.playerdata.AcctonBook[j].state == 2)
                            {
                                GameObject obj = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.GoodsItem, BuildPanelmanager.BuildPanelview.Content.transform);
                                obj.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.item[i].NameTX);
                                obj.GetComponent<GoodsItemMove>().str = DataManager._Instance.item[i].ObjectId;
                                obj.GetComponent<GoodsItemMove>().ItemId = DataManager._Instance.item[i].Id;
                                obj.GetComponent<GoodsItemMove>().ItemType = DataManager._Instance.item[i].Type;
                                obj.transform.Find("Icon").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.item[i].IconId);
                            }
                            break;
                        }
                    }

                }

            }

        }
    }
    //清空按钮
    public void Eliminate()
    {
        // Removes all kind buttons and all goods rows. Destroy takes effect at frame end, so
        // childCount stays fixed during each loop and indexing by i reaches every child.
        for (int i = 0; i < BuildPanelmanager.BuildPanelview.BtnContent.transform.childCount; i++)
        {
            Destroy(BuildPanelmanager.BuildPanelview.BtnContent.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < BuildPanelmanager.BuildPanelview.Content.transform.childCount; i++)
        {
            Destroy(BuildPanelmanager.BuildPanelview.Content.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// 体素功能按钮
    /// </summary>
    /// <param name="str">功能按钮</param>
    /// <param name="isTrue">是否是非统一功能</param>
    public void ShowBtn(int str,bool isTrue)
    {
        // Old action buttons are destroyed first, but only at frame end, so the new ones share
        // ObjBtnBox with them for the rest of the frame.
        BtnEliminate();
        // num counts the buttons created, t holds the width of the last one created, and M is the
        // gap between buttons, in the box's local units.
        int num = 0;
        float t=0;                  //获取Btn的长
        int M = 30;
        BuildPanelmanager.BuildPanelview.ObjBtnBox.SetActive(true);
        for (int i=0;i<DataManager._Instance.btn.Count;i++)
        {
            // Rows in btn are picked when their Id equals str. When isTrue is false, rows of Type
            // 4 are skipped; when it is true, every matching row is used.
            if (str== DataManager._Instance.btn[i].Id)
            {
                if (!isTrue)  //功能按钮
                {
                    if (DataManager._Instance.btn[i].Type != 4)
                    {
                        num++;
                        temp = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.BodyBtnItem, BuildPanelmanager.BuildPanelview.ObjBtnBox.transform);
                        temp.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin((DataManager._Instance.btn[i].Name));
                        temp.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.btn[i].IconId);
                        // BodyBtnItem is added at runtime and initialised before its fields are
                        // set. BtnFalse later relies on finding it through GetComponent on every
                        // child of ObjBtnBox.
                        temp.AddComponent<BodyBtnItem>();
                        temp.GetComponent<BodyBtnItem>().Init();
                        temp.GetComponent<BodyBtnItem>().str = DataManager._Instance.btn[i].Id;
                        temp.GetComponent<BodyBtnItem>().Type = DataManager._Instance.btn[i].Type;
                        temp.GetComponent<BodyBtnItem>().CountDownBtn.gameObject.SetActive(false);
                        t = temp.GetComponent<RectTransform>().rect.width;
                        // Buttons are laid out left to right starting at x 0. With width 100 and M
                        // 30, the first three sit at 0, 130 and 260, all at y -300.
                        temp.transform.localPosition = new Vector3((num - 1)* (t+ M), -300, 0);
                        // BodyStr starts at 1 here; BtnFalse sets it to 2 on every child when Back
                        // runs.
                        temp.GetComponent<BodyBtnItem>().BodyStr = 1;
                    }
                }
                else
                {
                    if (isTrue)
                    {
                        num++;
                        temp = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.BodyBtnItem, BuildPanelmanager.BuildPanelview.ObjBtnBox.transform);
                        temp.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.btn[i].Name);
                        temp.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(DataManager._Instance.btn[i].IconId);
                        temp.AddComponent<BodyBtnItem>();
                        temp.GetComponent<BodyBtnItem>().Init();
                        temp.GetComponent<BodyBtnItem>().str = DataManager._Instance.btn[i].Id;
                        temp.GetComponent<BodyBtnItem>().Type = DataManager._Instance.btn[i].Type;
                        temp.GetComponent<BodyBtnItem>().CountDownBtn.gameObject.SetActive(false);
                        t = temp.GetComponent<RectTransform>().rect.width;
                        temp.transform.localPosition = new Vector3((num - 1) * (t + M), -300, 0);
                        temp.GetComponent<BodyBtnItem>().BodyStr = 1;
                    }
                
                }
            }
            // This check runs after every row, matching or not. So at most four buttons are made,
            // and any later matching rows are ignored.
            if (num == 4)
            {
                break;
            }
        }
        // Shifts the box left by half the row's span so the buttons are centred on it. For three
        // buttons of width 100, x is -(2)*(130/2) = -130, which puts them at -130, 0 and 130. With
        // no match, num and t are both 0, so x becomes 15.
        BuildPanelmanager.BuildPanelview.ObjBtnBox.transform.localPosition = new Vector3(-(num - 1) * ((t + M) / 2), -409, 0);
        num = 0;
    }
    public void BtnFalse()
    {
        // Does nothing when ObjBtnBox is inactive in the hierarchy, including when one of its
        // parents is inactive. Otherwise every child must carry a BodyBtnItem, as ShowBtn ensures,
        // or the assignment throws on a null component.
        if (BuildPanelmanager.BuildPanelview.ObjBtnBox.activeInHierarchy)
        {
            for (int i = 0; i < BuildPanelmanager.BuildPanelview.ObjBtnBox.transform.childCount; i++)
            {
                BuildPanelmanager.BuildPanelview.ObjBtnBox.transform.GetChild(i).GetComponent<BodyBtnItem>().BodyStr = 2;
            }
        }
    }
    //清空按钮
    public void BtnEliminate()
    {
        // Deferred Destroy leaves childCount unchanged during the loop, so every action button is
        // reached.
        for (int i = 0; i < BuildPanelmanager.BuildPanelview.ObjBtnBox.transform.childCount; i++)
        {
            Destroy(BuildPanelmanager.BuildPanelview.ObjBtnBox.transform.GetChild(i).gameObject);
        }
    }
    /// <summary>
    /// Hides the action-button box without destroying its buttons. It also clears istrue on the
    /// main camera's ScaleAndMove, just as Back does.
    /// </summary>
    public void BtnTrue()
    {
        BuildPanelmanager.BuildPanelview.ObjBtnBox.gameObject.SetActive(false);
        Camera.main.GetComponent<ScaleAndMove>().istrue = false;
    }


    //显示材料刷新
    public void ShowRe()
    {
        // Redraws the materials panel for the current NowItemID, which must already have been set
        // from outside this class.
        BuildBtn(NowItemID);
    }
    //按钮显示
    public void BuildBtn(int str)
    {
        // Clears the name and the old material rows, then shows the panel before searching. An Id
        // with no item therefore leaves the panel visible with an empty name, no rows and whatever
        // BuildNum text it had before.
        Expurgate();
        BuildPanelmanager.BuildPanelview.Build.gameObject.SetActive(true);
        for (int i = 0; i < DataManager._Instance.item.Count; i++)
        {
            if (DataManager._Instance.item[i].Id == str)
            {
                BuildPanelmanager.BuildPanelview.Build.transform.Find("BuildName").transform.GetComponent<Text>().text = Tools.StrHin(DataManager._Instance.item[i].NameTX);
                // The count shown is Buildnum's remaining allowance, appended to the text from
                // StrHin(533).
                BuildPanelmanager.BuildPanelview.Build.transform.Find("BuildNum").transform.GetComponent<Text>().text = Tools.StrHin(533)+ Buildnum(str);
                // Material slots A to F are drawn in that order, each only when its prop Id is
                // above 0. So the rows under materials follow slot order, with empty slots left
                // out.
                if (DataManager._Instance.item[i].PropAId > 0)
                {
                    temp = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.Prop, BuildPanelmanager.BuildPanelview.materials.transform);
                    temp.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Icon(DataManager._Instance.item[i].PropAId));
                    // When PlayerPackMackNumber returns true, the row shows the required quantity
                    // on both sides, e.g. 5/5, with a white icon. Otherwise it shows PropNum's
                    // count over the requirement, e.g. 3/5, with a grey icon.
                    if (Tools.PlayerPackMackNumber(DataManager._Instance.item[i].PropAId, DataManager._Instance.item[i].PropAQTY))
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropAId)) + ":" + DataManager._Instance.item[i].PropAQTY + "/" + DataManager._Instance.item[i].PropAQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.white;
                    }
                    else 
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropAId)) +":"+ Tools.PropNum(DataManager._Instance.item[i].PropAId) +"/"+ DataManager._Instance.item[i].PropAQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.gray;
                    }
                }
                if (DataManager._Instance.item[i].PropBId > 0)
                {
                    temp = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.Prop, BuildPanelmanager.BuildPanelview.materials.transform);
                    temp.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Icon(DataManager._Instance.item[i].PropBId));
                    if (Tools.PlayerPackMackNumber(DataManager._Instance.item[i].PropBId, DataManager._Instance.item[i].PropBQTY))
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropBId)) + ":" + DataManager._Instance.item[i].PropBQTY + "/" + DataManager._Instance.item[i].PropBQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.white;
                    }
                    else 
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin( Tools.PropName(DataManager._Instance.item[i].PropBId)) +":"+ Tools.PropNum(DataManager._Instance.item[i].PropBId)+"/"+ DataManager._Instance.item[i].PropBQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.gray;
                    }
                }
                if (DataManager._Instance.item[i].PropCId > 0)
                {
                    temp = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.Prop, BuildPanelmanager.BuildPanelview.materials.transform);
                    temp.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Icon(DataManager._Instance.item[i].PropCId));
                    if (Tools.PlayerPackMackNumber(DataManager._Instance.item[i].PropCId, DataManager._Instance.item[i].PropCQTY))
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropCId)) + ":" + DataManager._Instance.item[i].PropCQTY + "/" + DataManager._Instance.item[i].PropCQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.white;
                    }
                    else 
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropCId))+":"+Tools.PropNum(DataManager._Instance.item[i].PropCId)+"/"+ DataManager._Instance.item[i].PropCQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.gray;
                    }
                }
                if (DataManager._Instance.item[i].PropDId > 0)
                {
                    temp = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.Prop, BuildPanelmanager.BuildPanelview.materials.transform);
                    temp.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Icon(DataManager._Instance.item[i].PropDId));
                    if (Tools.PlayerPackMackNumber(DataManager._Instance.item[i].PropDId, DataManager._Instance.item[i].PropDQTY))
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropDId)) + ":" + DataManager._Instance.item[i].PropDQTY + "/" + DataManager._Instance.item[i].PropDQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.white;
                    }
                    else 
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropDId)) + ":"+Tools.PropNum(DataManager._Instance.item[i].PropDId)+"/"+ DataManager._Instance.item[i].PropDQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.gray;
                    }
                }
                if (DataManager._Instance.item[i].PropEId > 0)
                {
                    temp = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.Prop, BuildPanelmanager.BuildPanelview.materials.transform);
                    temp.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Icon(DataManager._Instance.item[i].PropEId));
                    if (Tools.PlayerPackMackNumber(DataManager._Instance.item[i].PropEId, DataManager._Instance.item[i].PropEQTY))
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropEId)) + ":" + DataManager._Instance.item[i].PropEQTY + "/" + DataManager._Instance.item[i].PropEQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.white;
                    }
                    else
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropEId))+":"+Tools.PropNum(DataManager._Instance.item[i].PropEId)+"/"+ DataManager._Instance.item[i].PropEQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.gray;
                    }
                }
                if (DataManager._Instance.item[i].PropFId > 0)
                {
                    temp = UnityEngine.Object.Instantiate(BuildPanelmanager.BuildPanelview.Prop, BuildPanelmanager.BuildPanelview.materials.transform);
                    temp.transform.Find("Image").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Icon(DataManager._Instance.item[i].PropFId));
                    temp.transform.Find("Text").GetComponent<Text>().text =Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropFId))+":"+ Tools.PropNum(DataManager._Instance.item[i].PropFId) +"/"+ DataManager._Instance.item[i].PropFQTY;
                    if (Tools.PlayerPackMackNumber(DataManager._Instance.item[i].PropFId, DataManager._Instance.item[i].PropFQTY))
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropFId)) + ":" + DataManager._Instance.item[i].PropFQTY + "/" + DataManager._Instance.item[i].PropFQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.white;
                    }
                    else
                    {
                        temp.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.item[i].PropFId)) + ":"+ Tools.PropNum(DataManager._Instance.item[i].PropFId) +"/"+ DataManager._Instance.item[i].PropFQTY;
                        temp.transform.Find("Image").GetComponent<Image>().color = Color.gray;
                    }
                }
                // Returns after the first item with the Id, so later duplicates in the table are
                // never drawn.
                return;
            }
        }
    }
    //清除按钮
    public void Expurgate()
    {
        // Only the name is cleared. The BuildNum text keeps its last value until BuildBtn finds an
        // item and rewrites it.
        BuildPanelmanager.BuildPanelview.Build.transform.Find("BuildName").transform.GetComponent<Text>().text ="";
        for (int i=0;i< BuildPanelmanager.BuildPanelview.materials.transform.childCount; i++)
        {
            Destroy(BuildPanelmanager.BuildPanelview.materials.transform.GetChild(i).gameObject);
        }
    }
    //返回物资ICONID
    public int Icon(int str)
    {
        // Searches the prop table in order and returns the IconId of the first prop with that Id.
        // When none matches it returns 0, which callers pass on to Tools.PlayerAccoutIcon
        // unchanged.
        for (int i = 0; i < DataManager._Instance.prop.Count; i++)
        {
            if (DataManager._Instance.prop[i].Id == str)
            {
                return DataManager._Instance.prop[i].IconId; 
            }
        }
        return 0;
    }
    /// <summary>
    /// Hides the materials panel without clearing its rows; BuildBtn clears them the next time it
    /// runs.
    /// </summary>
    public void BuildBack()
    {
        BuildPanelmanager.BuildPanelview.Build.gameObject.SetActive(false);
    }
    /// <summary>
    /// Items of Type 0 use their own Quota minus the player's PlayerStorageNumber entry with the
    /// same item Id. Other items use the Quota of the itemtype row whose Id equals their Type,
    /// minus the player's PlayerTypeStorageNumber entry for that type. With no stored entry, the
    /// full Quota is returned; an unknown item Id, or a Type with no itemtype row, gives 0.
    /// </summary>
    public int Buildnum(int ItemId)
    {
        for (int i=0;i< DataManager._Instance.item.Count;i++)
        {
            if (DataManager._Instance.item[i].Id== ItemId)
            {
                int number;
                if (DataManager._Instance.item[i].Type==0)
                {
                    number = DataManager._Instance.item[i].Quota;
                    for (int a = 0; a < UiManager._Instance.playerdata.PlayerStorageNumber.Count; a++)
                    {
                        if (UiManager._Instance.playerdata.PlayerStorageNumber[a].Id== ItemId)
                        {
                            // For example, Quota 10 and Number 3 give 7. Nothing clamps the
                            // result, so a Number above Quota yields a negative value.
                            number = DataManager._Instance.item[i].Quota- UiManager._Instance.playerdata.PlayerStorageNumber[a].Number;
                            break;
                        }
                    }
                    return number;
                }
                else
                {
                    int num = 0;
                    for (int b = 0; b < DataManager._Instance.itemtype.Count; b++)
                    {
                        if (DataManager._Instance.itemtype[b].Id == DataManager._Instance.item[i].Type)
                        {
                            num = DataManager._Instance.itemtype[b].Quota;
                            for (int c = 0; c < UiManager._Instance.playerdata.PlayerTypeStorageNumber.Count; c++)
                            {
                                if (UiManager._Instance.playerdata.PlayerTypeStorageNumber[c].Id == DataManager._Instance.item[i].Type)
                                {
                                    // For example, a type Quota of 20 with 15 stored gives 5.
                                    // Every item sharing that type gets this same figure.
                                    num = DataManager._Instance.itemtype[b].Quota - UiManager._Instance.playerdata.PlayerTypeStorageNumber[c].Number;
                                    break;
                                }
                            }
                            break;
                        }
                    }
                    return num;
                }
               
            }
        }
        return 0;
    }
}
