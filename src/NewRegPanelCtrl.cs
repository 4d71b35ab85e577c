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
    // 注册
    public void Register()
    {
        if (NewRegPanelmanager.NewRegPanelview.CellphoneInput.text == "")
        {
            Tools.HinPanel(Tools.StrHin(604));
            return;
        }
        if (NewRegPanelmanager.NewRegPanelview.VerifyInput.text == "")
        {
            Tools.HinPanel(Tools.StrHin(647));
            return;
        }
        if (NewRegPanelmanager.NewRegPanelview.PasswordInput.text == "")
        {
            Tools.HinPanel(Tools.StrHin(607));
            return;
        }
        if (NewRegPanelmanager.NewRegPanelview.EnterPasswordInput.text != NewRegPanelmanager.NewRegPanelview.PasswordInput.text)
        {
            Tools.HinPanel(Tools.StrHin(656));
            return;
        }
        if (!NewRegPanelmanager.NewRegPanelview.AgreementToggle.isOn)
        {
            Debug.Log("请同意用户协议");
            return;
        }
        for (int i = 0; i < DataManager._Instance.acc.Count; i++)
        {
            if (NewRegPanelmanager.NewRegPanelview.CellphoneInput.text == DataManager._Instance.acc[i].Account)
            {
                Debug.Log("账号已存在");
                return;
            }
        }
        AcctonModel acc = new AcctonModel(NewRegPanelmanager.NewRegPanelview.CellphoneInput.text, NewRegPanelmanager.NewRegPanelview.PasswordInput.text);
        for (int i = 0; i < 3; i++)
        {
            Data data = new Data(i + 1, 0, Tools.StrHin(611), 1);
            acc.AcctonData.Add(data);
        }
        DataManager._Instance.acc.Add(acc);
        string str = JsonConvert.SerializeObject(DataManager._Instance.acc);
        Tools.Save("Accout.txt", str);
        DataManager._Instance.Curret = acc;
        UiManager._Instance.InitArchivePanel();
        UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.Refresh();
        UiManager._Instance.RegisterPanelManager.gameObject.SetActive(false);
        Back();
    }
}
