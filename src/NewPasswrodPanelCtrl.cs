using UnityEngine;

public class NewPasswrodPanelCtrl : MonoBehaviour
{
    public NewPasswrodPanelManager NewPasswrodPanelmanager;

    public void Init()
    {
        NewPasswrodPanelmanager = this.gameObject.GetComponent<NewPasswrodPanelManager>();
    }
    // 确定新密码
    public void Enter()
    {
        if (NewPasswrodPanelmanager.NewPasswrodPanelview.NewPasswordInput.text == "")
        {
            Tools.HinPanel(Tools.StrHin(607));
            return;
        }
        if (NewPasswrodPanelmanager.NewPasswrodPanelview.EnterPasswordInput.text != NewPasswrodPanelmanager.NewPasswrodPanelview.NewPasswordInput.text)
        {
            Tools.HinPanel(Tools.StrHin(656));
            return;
        }
        for (int i = 0; i < DataManager._Instance.acc.Count; i++)
        {
            if (UiManager._Instance.FindPanelManager.FindPanelview.CellphoneInput.text == DataManager._Instance.acc[i].Account)
            {
                DataManager._Instance.acc[i].Passwode = NewPasswrodPanelmanager.NewPasswrodPanelview.NewPasswordInput.text;
                Tools.UpdateAccount(DataManager._Instance.acc[i]);
                UiManager._Instance.FindPanelManager.FindPanelctrl.Back();
                this.gameObject.SetActive(false);
                return;
            }
        }
        Tools.HinPanel(Tools.StrHin(613));
    }
}
