/*
 * Sets a new password on the account whose Account equals the phone number in the Find panel. The
 * two inputs must match or hint 608 shows. A match is written to the account and passed to
 * Tools.UpdateAccount, then both panels close; no match shows hint 605.
 */
using UnityEngine;

public class NewPasswrodPanelCtrl : MonoBehaviour
{
    public NewPasswrodPanelManager NewPasswrodPanelmanager;

    public void Init()
    {
        NewPasswrodPanelmanager = this.gameObject.GetComponent<NewPasswrodPanelManager>();
    }
    // 确定新密码: 找回面板手机号的账号
    public void Enter()
    {
        if (NewPasswrodPanelmanager.NewPasswrodPanelview.EnterPasswordInput.text != NewPasswrodPanelmanager.NewPasswrodPanelview.NewPasswordInput.text)
        {
            Tools.HinPanel(Tools.StrHin(608));
            return;
        }
        // Only the first account with that phone number is changed.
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
        Tools.HinPanel(Tools.StrHin(605));
    }
}
