/*
 * Handles the account panel: Enter logs in or creates an account from the string held on
 * UiManager, and Register checks the typed account and password against the loaded list. On
 * success, both paths set DataManager's current account, open and refresh the archive panel, and
 * then hide this panel. Init must run before Register so that Register can reach the input fields
 * through the manager component on the same object.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;
public class RegisterPanelCtrl : MonoBehaviour
{
    public RegisterPanelManager RegisterPanelmanager;
    public void Init()
    {
        RegisterPanelmanager = this.gameObject.GetComponent<RegisterPanelManager>();
    }
    public void Enter()
    {
        // Matches UiManager's str against account names only; the first match becomes current and
        // returns at once, so any later duplicate is never reached.
        for (int l = 0; l < DataManager._Instance.acc.Count; l++)
            {
                if (UiManager._Instance.str == DataManager._Instance.acc[l].Account)
                {
                    DataManager._Instance.Curret = DataManager._Instance.acc[l];
                    UiManager._Instance.InitArchivePanel();
                    UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.Refresh();
                    this.gameObject.SetActive(false);
                    return;
                }
            }
        // With no match, a new account is built with str as both constructor arguments and given
        // three Data entries with ids 1, 2 and 3. The whole list is then written to Accout.txt as
        // JSON.
        AcctonModel acc = new AcctonModel(UiManager._Instance.str, UiManager._Instance.str);
        for (int i = 0; i < 3; i++)
        {
            Data data = new Data(i+1, 0, Tools.StrHin(611), 1);
            acc.AcctonData.Add(data);
        }
        DataManager._Instance.acc.Add(acc);
        string str = JsonConvert.SerializeObject(DataManager._Instance.acc);
        Tools.Save("Accout.txt", str);
        UiManager._Instance.InitArchivePanel();
        UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.Refresh();
        this.gameObject.SetActive(false);
    }
    public void NewReg()
    {
        UiManager._Instance.InitNewRegPanel();
    }
    public void Find()
    {
        UiManager._Instance.InitFindPanel();
    }
    public void SendMS()
    {
        int i = 1;
        string str = "abcd";
        UiManager._Instance.NetworkSocketManager.Send(i, str);
    }
    public void Register()
    {
        if (RegisterPanelmanager.RegisterPanelview.AccountInput.text== "")
        {
            Tools.HinPanel(Tools.StrHin(612));
            return;
        }
        if (RegisterPanelmanager.RegisterPanelview.PasswordInput.text== "")
        {
            Tools.HinPanel(Tools.StrHin(607));
            return;
        }
        for (int i = 0; i < DataManager._Instance.acc.Count; i++)
        {
            // Account and password must both match the same entry; a pair that matches no single
            // entry falls through to the hint below.
            if (RegisterPanelmanager.RegisterPanelview.AccountInput.text == DataManager._Instance.acc[i].Account&& RegisterPanelmanager.RegisterPanelview.PasswordInput.text== DataManager._Instance.acc[i].Passwode)
            {
                DataManager._Instance.Curret = DataManager._Instance.acc[i];
                UiManager._Instance.InitArchivePanel();
                UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.Refresh();
                this.gameObject.SetActive(false);
                return;
            }
        }
        Tools.HinPanel(Tools.StrHin(613));
    }
}
