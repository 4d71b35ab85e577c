/*
 * Builds a vendor panel for one NPC from the shared DataManager._Instance.pedlar list. Refresh
 * clears the Content container, finds the first entry whose NpcId matches this panel's NpcId, and
 * adds one PedlarItem row for each of the entry's four slots (A to D) that has a nonzero prop id.
 * The entry's Type picks the tips text, whether the ad button shows, and which text follows each
 * price. Displayed prices are the slot's gold times the shared UiManager Rebate. Init must run
 * before Refresh or Omit, and the caller sets NpcId before calling Refresh.
 */
using System;
using UnityEngine;
using UnityEngine.UI;
public class PedlarPanelCtrl : MonoBehaviour
{
    /// <summary>
    /// Cached by Init from the same GameObject. Refresh and Omit read the view through it, so they
    /// fail until Init has run.
    /// </summary>
    public PedlarPanelManager PedlarPanelmanager;
    /// <summary>
    /// Matched against each pedlar entry's NpcId in Refresh. Back resets it to 0, so a later
    /// Refresh finds no entry unless the caller sets it again.
    /// </summary>
    public int NpcId;
    public void Init()
    {
        // The manager must sit on this same GameObject, because GetComponent here does not search
        // children or parents.
        PedlarPanelmanager = gameObject.GetComponent<PedlarPanelManager>();
    }
    /// <summary>
    /// 返回
    /// </summary>
    public void Back()
    {
        // Clearing the NPC and putting the shared Rebate back to 1 means the next opening starts
        // with undiscounted prices.
        NpcId = 0;
        UiManager._Instance.Rebate = 1;
        gameObject.SetActive(false);
    }
    /// <summary>
    /// 调用ad
    /// </summary>
    public void ADgo()
    {
        // dreamType is set before the ad calls so that whatever reads it on the shared UiManager
        // sees the ad case.
        UiManager._Instance.dreamType = 5;//5广告
        // Load and Show run back to back on the Example component of the shared canvas, so that
        // component must be on the Canvas object.
        UiManager._Instance.Canvas.GetComponent<Example>().LoadExpressRewardAd();
        UiManager._Instance.Canvas.GetComponent<Example>().ShowExpressRewardAd();
    }
    /// <summary>
    /// 更新小贩物品
    /// </summary>
    public void Refresh()
    {
        // Omit uses Destroy, which takes effect at the end of the frame. The old rows stay under
        // Content alongside the new ones until then.
        Omit();
        PedlarPanelmanager.PedlarPanelview.Title.text = Tools.StrHin(541);
        // The loop does not stop at the end of the list. It stops at the first entry whose NpcId
        // matches, because both branches after slot D break. Later entries with the same NpcId are
        // never shown.
        for (int i=0;i< DataManager._Instance.pedlar.Count; i++)
        {
            if(DataManager._Instance.pedlar[i].NpcId== NpcId)
            {
                // Types 1 and 2 show the ad button. Types 3 and 4 hide it and also force Rebate
                // back to 1, so the prices built below are not discounted.
                if(DataManager._Instance.pedlar[i].Type<3)
                {
                    PedlarPanelmanager.PedlarPanelview.Tips.text = Tools.StrHin(542);
                    PedlarPanelmanager.PedlarPanelview.AD.gameObject.SetActive(true);//有广告
                }
                else
                {
                    PedlarPanelmanager.PedlarPanelview.Tips.text = Tools.StrHin(543);
                    UiManager._Instance.Rebate = 1;
                    PedlarPanelmanager.PedlarPanelview.AD.gameObject.SetActive(false);//无广告
                }
                // A prop id of 0 marks an empty slot, and no row is created for it. Slots A, B, C
                // and D repeat the same steps, each with its own prop, count and gold fields.
                if (DataManager._Instance.pedlar[i].APropId!=0)
                {                    
                    // Each row is a copy of the view's PedlarItem template placed under Content.
                    // Its children must be named Prop, Name, Qty and Price for the Find calls
                    // below to work.
                    GameObject item = GameObject.Instantiate(PedlarPanelmanager.PedlarPanelview.PedlarItem, PedlarPanelmanager.PedlarPanelview.Content.transform);
                    item.transform.Find("Prop").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.pedlar[i].APropId));
                    item.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.pedlar[i].APropId));
                    item.transform.Find("Qty").GetComponent<Text>().text = DataManager._Instance.pedlar[i].APropNum.ToString() ;
                    // Types 1 and 3 add the text of id 106 after the number, and types 2 and 4 add
                    // the text of id 108. Any other Type leaves the Price text as it is in the
                    // template.
                    if(DataManager._Instance.pedlar[i].Type == 1|| DataManager._Instance.pedlar[i].Type == 3)
                    {
                        // The price is gold times Rebate. For example, AGold 200 with Rebate 1
                        // shows 200 followed by the suffix.
                        item.transform.Find("Price").GetComponent<Text>().text = (DataManager._Instance.pedlar[i].AGold* UiManager._Instance.Rebate).ToString()+Tools.StrHin(106);
                    }
                    else if(DataManager._Instance.pedlar[i].Type == 2|| DataManager._Instance.pedlar[i].Type == 4)
                    {
                        item.transform.Find("Price").GetComponent<Text>().text = (DataManager._Instance.pedlar[i].AGold * UiManager._Instance.Rebate).ToString() + Tools.StrHin(108);
                    }
                    // The row component receives the entry Id, the Type and the raw gold, not the
                    // price after Rebate. Its Init runs only after all five fields are set.
                    item.GetComponent<PedlarItem>().str = DataManager._Instance.pedlar[i].Id;
                    item.GetComponent<PedlarItem>().Type = DataManager._Instance.pedlar[i].Type;
                    item.GetComponent<PedlarItem>().PropId = DataManager._Instance.pedlar[i].APropId ;
                    item.GetComponent<PedlarItem>().Number = DataManager._Instance.pedlar[i].APropNum;
                    item.GetComponent<PedlarItem>().Gold = DataManager._Instance.pedlar[i].AGold;
                    item.GetComponent<PedlarItem>().Init();
                }
                if (DataManager._Instance.pedlar[i].BPropId != 0)
                {
                    GameObject item = GameObject.Instantiate(PedlarPanelmanager.PedlarPanelview.PedlarItem, PedlarPanelmanager.PedlarPanelview.Content.transform);
                    item.transform.Find("Prop").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.pedlar[i].BPropId));
                    item.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.pedlar[i].BPropId));
                    item.transform.Find("Qty").GetComponent<Text>().text = DataManager._Instance.pedlar[i].BPropNum.ToString();
                    if (DataManager._Instance.pedlar[i].Type == 1 || DataManager._Instance.pedlar[i].Type == 3)
                    {
                        item.transform.Find("Price").GetComponent<Text>().text = (DataManager._Instance.pedlar[i].BGold* UiManager._Instance.Rebate).ToString() + Tools.StrHin(106);
                    }
                    else if (DataManager._Instance.pedlar[i].Type == 2 || DataManager._Instance.pedlar[i].Type == 4)
                    {
                        item.transform.Find("Price").GetComponent<Text>().text = (DataManager._Instance.pedlar[i].BGold * UiManager._Instance.Rebate).ToString() + Tools.StrHin(108);
                    }
                    item.GetComponent<PedlarItem>().str = DataManager._Instance.pedlar[i].Id;
                    item.GetComponent<PedlarItem>().Type = DataManager._Instance.pedlar[i].Type;
                    item.GetComponent<PedlarItem>().PropId = DataManager._Instance.pedlar[i].BPropId;
                    item.GetComponent<PedlarItem>().Number = DataManager._Instance.pedlar[i].BPropNum;
                    item.GetComponent<PedlarItem>().Gold = DataManager._Instance.pedlar[i].BGold;
                    item.GetComponent<PedlarItem>().Init();
                }
                if (DataManager._Instance.pedlar[i].CPropId != 0)
                {
                    GameObject item = GameObject.Instantiate(PedlarPanelmanager.PedlarPanelview.PedlarItem, PedlarPanelmanager.PedlarPanelview.Content.transform);
                    item.transform.Find("Prop").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.pedlar[i].CPropId));
                    item.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.pedlar[i].CPropId));
                    item.transform.Find("Qty").GetComponent<Text>().text = DataManager._Instance.pedlar[i].CPropNum.ToString();
                    if (DataManager._Instance.pedlar[i].Type == 1 || DataManager._Instance.pedlar[i].Type == 3)
                    {
                        item.transform.Find("Price").GetComponent<Text>().text = (DataManager._Instance.pedlar[i].CGold* UiManager._Instance.Rebate).ToString() + Tools.StrHin(106);
                    }
                    else if (DataManager._Instance.pedlar[i].Type == 2 || DataManager._Instance.pedlar[i].Type == 4)
                    {
                        item.transform.Find("Price").GetComponent<Text>().text = (DataManager._Instance.pedlar[i].CGold * UiManager._Instance.Rebate).ToString() + Tools.StrHin(108);
                    }
                    item.GetComponent<PedlarItem>().str = DataManager._Instance.pedlar[i].Id;
                    item.GetComponent<PedlarItem>().Type = DataManager._Instance.pedlar[i].Type;
                    item.GetComponent<PedlarItem>().PropId = DataManager._Instance.pedlar[i].CPropId;
                    item.GetComponent<PedlarItem>().Number = DataManager._Instance.pedlar[i].CPropNum;
                    item.GetComponent<PedlarItem>().Gold = DataManager._Instance.pedlar[i].CGold;
                    item.GetComponent<PedlarItem>().Init();
                }
                if(DataManager._Instance.pedlar[i].DPropId != 0)
                {
                    GameObject item = GameObject.Instantiate(PedlarPanelmanager.PedlarPanelview.PedlarItem, PedlarPanelmanager.PedlarPanelview.Content.transform);
                    item.transform.Find("Prop").GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(Tools.PropIcon(DataManager._Instance.pedlar[i].DPropId));
                    item.transform.Find("Name").GetComponent<Text>().text = Tools.StrHin(Tools.PropName(DataManager._Instance.pedlar[i].DPropId));
                    item.transform.Find("Qty").GetComponent<Text>().text = DataManager._Instance.pedlar[i].DPropNum.ToString();
                    if (DataManager._Instance.pedlar[i].Type == 1 || DataManager._Instance.pedlar[i].Type == 3)
                    {
                        item.transform.Find("Price").GetComponent<Text>().text = (DataManager._Instance.pedlar[i].DGold* UiManager._Instance.Rebate).ToString() + Tools.StrHin(106);
                    }
                    else if (DataManager._Instance.pedlar[i].Type == 2 || DataManager._Instance.pedlar[i].Type == 4)
                    {
                        item.transform.Find("Price").GetComponent<Text>().text = (DataManager._Instance.pedlar[i].DGold * UiManager._Instance.Rebate).ToString() + Tools.StrHin(108);
                    }
                    item.GetComponent<PedlarItem>().str = DataManager._Instance.pedlar[i].Id;
                    item.GetComponent<PedlarItem>().Type = DataManager._Instance.pedlar[i].Type;
                    item.GetComponent<PedlarItem>().PropId = DataManager._Instance.pedlar[i].DPropId;
                    item.GetComponent<PedlarItem>().Number = DataManager._Instance.pedlar[i].DPropNum;
                    item.GetComponent<PedlarItem>().Gold = DataManager._Instance.pedlar[i].DGold;
                    item.GetComponent<PedlarItem>().Init();
                    // Stops the search once slot D has been built. The else branch stops it just
                    // the same when slot D is empty.
                    break;
                }
                else
                {
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 销毁
    /// </summary>
    public void Omit()
    {
        // Counting up while destroying works only because Destroy is deferred. childCount and the
        // child indices stay unchanged during the loop.
        for (int i = 0; i < PedlarPanelmanager.PedlarPanelview.Content.transform.childCount; i++)
        {
            Destroy(PedlarPanelmanager.PedlarPanelview.Content.transform.GetChild(i).gameObject);
        }
    }

}
