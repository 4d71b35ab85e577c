/*
 * Drives the repair panel for one selected item whose state is held in the public fields.
 * RefreshTwo clears the texts and shows Dp over MaxDp and the item icon. It then picks one tip by
 * checking, in order, for no item selected, already full, and too little gold or power. Repair
 * runs that same refresh only when power is above 0 and gold is above 10, and Back resets every
 * field to its default and hides the panel.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
public class RepairPanelCtrl : MonoBehaviour
{
    public RepairPanelManager RepairPanelmanager;
    public int Id = 0;
    public int Type = 0;
    public int Dp = 0;
    /// <summary>
    /// Defaults to 1 rather than 0, so a freshly reset panel shows 0/1 and the Dp == MaxDp check is
    /// false.
    /// </summary>
    public int MaxDp = 1;
    public int IconId = 0;
    /// <summary>
    /// Zero means no item is chosen; RefreshTwo and Repair both stop with a prompt in that case.
    /// </summary>
    public int te = 0;
    public void Init()
    {
        RepairPanelmanager = this.gameObject.GetComponent<RepairPanelManager>();
    }
    public void Back()
    {
        Id = 0;
        Type = 0;
        Dp = 0;
        MaxDp = 1;
        IconId = 0;
        te = 0;
        this.gameObject.SetActive(false);
    }
    public void BackTwo()
    {
        RepairPanelmanager.RepairPanelview.DesObj.gameObject.SetActive(false);
    }
    public void Refresh()
    {
        RepairPanelmanager.RepairPanelview.DesObj.gameObject.SetActive(true);
        Expurgate();
    }
    public void Expurgate()
    {
        // Destroy takes effect at the end of the frame, so childCount stays fixed during the loop
        // and every index is still valid.
        for (int i = 0; i < RepairPanelmanager.RepairPanelview.Content.transform.childCount; i++)
        {
            GameObject.Destroy(RepairPanelmanager.RepairPanelview.Content.transform.GetChild(i).gameObject);
        }
    }
    public void RefreshTwo()
    {
        Replacement();
        RepairPanelmanager.RepairPanelview.NowDp.text = Dp.ToString() + "/" + MaxDp.ToString();
        RepairPanelmanager.RepairPanelview.SelectBtn.transform.GetChild(0).GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(IconId);
        RepairPanelmanager.RepairPanelview.Artifact.GetComponent<Image>().sprite = Tools.PlayerAccoutIcon(IconId);
        // An IconId of 0 makes both images transparent instead of showing whatever sprite that id
        // yields.
        if (IconId == 0)
        {
            RepairPanelmanager.RepairPanelview.SelectBtn.transform.GetChild(0).GetComponent<Image>().color = Color.clear;
            RepairPanelmanager.RepairPanelview.Artifact.GetComponent<Image>().color = Color.clear;
        }
        else
        {
            RepairPanelmanager.RepairPanelview.SelectBtn.transform.GetChild(0).GetComponent<Image>().color = Color.white;
            RepairPanelmanager.RepairPanelview.Artifact.GetComponent<Image>().color = Color.white;
        }
        if (te == 0)
        {
            RepairPanelmanager.RepairPanelview.Tips.text = "请先选择工具或武器";
            return;
        }
        if (Dp == MaxDp)
        {
            RepairPanelmanager.RepairPanelview.Tips.text = "无需修理";
            return;
        }
        // For example, 0 gold with 5 power still shows the shortage tip; only when both are at
        // least 1 is the tip cleared.
        if(UiManager._Instance.playerdata.AcctonArchive[0].Gold < 1|| UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower  < 1)
        {
            RepairPanelmanager.RepairPanelview.Tips.text = "需要足够的体力与宝石";
            return;
        }
        else
        {
            RepairPanelmanager.RepairPanelview.Tips.text = "";
        }
    }
    public void Replacement()
    {
        RepairPanelmanager.RepairPanelview.NameText.text = "";
        RepairPanelmanager.RepairPanelview.NowDp.text = "";
        RepairPanelmanager.RepairPanelview.Tips.text = "";
        RepairPanelmanager.RepairPanelview.Artifact.GetComponent<Image>().sprite = null;
    }
    public void Repair()
    {
        if (te == 0)
        {
            RepairPanelmanager.RepairPanelview.Tips.text = "请先选择工具或武器";
            return;
        }
                    if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower >0 && UiManager._Instance.playerdata.AcctonArchive[0].Gold > 10)
                    {
                        RefreshTwo();
                    }
                    else
                    {
                        RepairPanelmanager.RepairPanelview.Tips.text = "需要足够的体力与宝石";
                    }        
    }
}
