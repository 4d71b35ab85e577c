/*
 * Handles the two buttons of an entry panel. EnterBtn searches DataManager.acc for the account
 * whose Account equals UiManager._Instance.b. If there is none, it creates one with three starting
 * Data entries, saves the whole list as JSON to "Accout.txt" and reads it back. It then sets
 * Curret, opens and refreshes the archive panel, and hides itself. TuanBtn toggles TuanTips and
 * its button colour.
 */
using Newtonsoft.Json;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


public class UpdatePanelCtrl : MonoBehaviour
{

    public UpdatePanelManager UpdatePanelmanager;
    public void Init()
    {
        UpdatePanelmanager = gameObject.GetComponent<UpdatePanelManager>();
    }

    /// <summary>
    /// The button colours are reset before the lookup, so TuanBtn's text turns white even when the
    /// tips were already hidden.
    /// </summary>
    public void EnterBtn()
    {
        if (UpdatePanelmanager.UpdatePanelview.TuanTips.gameObject.activeSelf) { UpdatePanelmanager.UpdatePanelview.TuanTips.gameObject.SetActive(false); }
        UpdatePanelmanager.UpdatePanelview.TuanBtn.transform.Find("Text").GetComponent<Text>().color = Color.white;
        UpdatePanelmanager.UpdatePanelview.EnterBtn.transform.Find("Text").GetComponent<Text>().color = Color.yellow;

        for (int i = 0; i < DataManager._Instance.acc.Count; i++)
        {
            // An existing account is used as it is and the method returns early, so nothing is
            // written to the file.
            if (UiManager._Instance.b == DataManager._Instance.acc[i].Account)
            {
                DataManager._Instance.Curret = DataManager._Instance.acc[i];
                UiManager._Instance.InitArchivePanel();
                UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.Refresh();
                gameObject.SetActive(false);
                return;
            }
        }
        // Both constructor arguments receive the same value, b.
        AcctonModel accton = new AcctonModel(UiManager._Instance.b,UiManager._Instance.b);
        // Three starting Data entries numbered 1 to 3, each built with 0, the StrHin(611) text and
        // 1.
        for (int i = 0; i < 3; i++)
        {
            Data data = new Data(i + 1, 0, Tools.StrHin(611), 1);
            accton.AcctonData.Add(data);
        }
        
        // The whole account list is written, not just the new account, so the file always holds
        // every account loaded so far.
        DataManager._Instance.acc.Add(accton);
        string json = JsonConvert.SerializeObject(DataManager._Instance.acc);
        Tools.Save("Accout.txt",json);
        // Reloading replaces the list with freshly deserialized objects. Curret, set below,
        // therefore points to the reloaded copy, not to the accton object built above.
        DataManager._Instance.acc = JsonConvert.DeserializeObject<List<AcctonModel>>(Tools.LoadFile("Accout.txt"));
        
        for (int i = 0; i < DataManager._Instance.acc.Count; i++)
        {
            if (UiManager._Instance.b == DataManager._Instance.acc[i].Account)
            {
                DataManager._Instance.Curret = DataManager._Instance.acc[i];
                UiManager._Instance.InitArchivePanel();
                UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.Refresh();
                gameObject.SetActive(false);
                break;
            }
        }


    }
    /// <summary>
    /// The text turns yellow while TuanTips is shown and white when it is hidden. EnterBtn also
    /// hides the tips and sets the text back to white.
    /// </summary>
    public void TuanBtn()
    {
        if (!UpdatePanelmanager.UpdatePanelview.TuanTips.gameObject.activeSelf)
        {
            UpdatePanelmanager.UpdatePanelview.TuanTips.gameObject.SetActive(true);
            UpdatePanelmanager.UpdatePanelview.TuanBtn.transform.Find("Text").GetComponent<Text>().color = Color.yellow; 
        }
        else
        {
            UpdatePanelmanager.UpdatePanelview.TuanTips.gameObject.SetActive(false);
            UpdatePanelmanager.UpdatePanelview.TuanBtn.transform.Find("Text").GetComponent<Text>().color = Color.white;
        }
    }


}
