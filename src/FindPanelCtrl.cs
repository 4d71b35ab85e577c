/*
 * Handles the first step of password recovery. Send requires a non-empty phone field, then
 * relabels its button and shows a hint. NextStep opens the new-password panel once both the phone
 * and code fields are non-empty.
 */
using UnityEngine;
using UnityEngine.UI;

public class FindPanelCtrl : MonoBehaviour
{
    public FindPanelManager FindPanelmanager;
    /// <summary>
    /// 初始化面板
    /// </summary>
    public void Init()
    {
        FindPanelmanager = base.gameObject.GetComponent<FindPanelManager>();
    }
    /// <summary>
    /// 关闭面板
    /// </summary>
    public void Back()
    {
        base.gameObject.SetActive(false);
    }
    /// <summary>
    /// 发送验证码
    /// </summary>
    public void Send()
    {
        if (FindPanelmanager.FindPanelview.CellphoneInput.text=="")
        {
            Tools.HinPanel(Tools.StrHin(604));
            return;
        }
        FindPanelmanager.FindPanelview.Send.transform.Find("Text").GetComponent<Text>().text= Tools.StrHin(648);
        Tools.HinPanel(Tools.StrHin(650));
    }
    /// <summary>
    /// 下一步
    /// </summary>
    public void NextStep()
    {
        // Only emptiness is checked; the field contents are not compared with anything here.
        if (FindPanelmanager.FindPanelview.CellphoneInput.text != "" && FindPanelmanager.FindPanelview.VerificationCodeInput.text != "")
        {
            UiManager._Instance.InitNewPasswrodPanel();
            return;
        }
        Debug.Log("信息没有填完整");
    }
}
