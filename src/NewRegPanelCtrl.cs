/*
 * Registration panel. Get needs a phone number, then relabels the gain button and shows hint 650.
 * Register checks in order: phone present, password present, confirmation equal, agreement ticked,
 * phone not yet used. Each failure shows its own hint and stops. On success it appends a new
 * AcctonModel to DataManager's account list and saves the whole list as JSON.
 */
using UnityEngine;
using UnityEngine.UI;
using Newtonsoft.Json;

public class NewRegPanelCtrl : MonoBehaviour
{
    public NewRegPanelManager NewRegPanelmanager;

    public void Init()
    {
        NewRegPanelmanager = this.gameObject.GetComponent<NewRegPanelManager>();
    }
    // 返回
    public void Back()
    {
        this.gameObject.SetActive(false);
    }
    // 发送验证码
    public void Get()
    {
        if (NewRegPanelmanager.NewRegPanelview.CellphoneInput.text == "")
        {
            Tools.HinPanel(Tools.StrHin(604));
            return;
        }
        NewRegPanelmanager.NewRegPanelview.GainBtn.transform.Find("Text").GetComponent<Text>().text = Tools.StrHin(648);
        Tools.HinPanel(Tools.StrHin(650));
    }
    // 注册: 手机号, 密码, 确认密码, 用户协议
    public void Register()
    {
        if (NewRegPanelmanager.NewRegPanelview.CellphoneInput.text == "")
        {
            Tools.HinPanel(Tools.StrHin(604));
            return;
        }
        if (NewRegPanelmanager.NewRegPanelview.PasswordInput.text == "")
        {
            Tools.HinPanel(Tools.StrHin(607));
            return;
        }
        if (NewRegPanelmanager.NewRegPanelview.EnterPasswordInput.text != NewRegPanelmanager.NewRegPanelview.PasswordInput.text)
        {
            Tools.HinPanel(Tools.StrHin(608));
            return;
        }
        if (!NewRegPanelmanager.NewRegPanelview.AgreementToggle.isOn)
        {
            Tools.HinPanel(Tools.StrHin(609));
            return;
        }
        // Exact string comparison, so numbers that differ only by spaces count as different
        // accounts.
        for (int i = 0; i < DataManager._Instance.acc.Count; i++)
        {
            if (NewRegPanelmanager.NewRegPanelview.CellphoneInput.text == DataManager._Instance.acc[i].Account)
            {
                Tools.HinPanel(Tools.StrHin(610));
                return;
            }
        }
        AcctonModel acc = new AcctonModel(NewRegPanelmanager.NewRegPanelview.CellphoneInput.text, NewRegPanelmanager.NewRegPanelview.PasswordInput.text);
        // Three Data entries numbered 1 to 3, each built with 0, string 611 and 1.
        for (int i = 0; i < 3; i++)
        {
            Data data = new Data(i + 1, 0, Tools.StrHin(611), 1);
            acc.AcctonData.Add(data);
        }
        DataManager._Instance.acc.Add(acc);
        // The whole list is serialized, so Accout.txt mirrors every in-memory account, not just
        // the new one.
        string str = JsonConvert.SerializeObject(DataManager._Instance.acc);
        Tools.Save("Accout.txt", str);
        Back();
    }
}
