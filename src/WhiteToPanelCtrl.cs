using UnityEngine;

public class WhiteToPanelCtrl : MonoBehaviour
{
    public WhiteToPanelManager WhiteToPanelmanager;

    public void Init()
    {
        WhiteToPanelmanager = gameObject.GetComponent<WhiteToPanelManager>();
    }

    public void Back()
    {
        gameObject.SetActive(false);
    }

    public void EnterBtn()
    {
        if(WhiteToPanelmanager.WhiteToPanelview.InputFieldId.text == "")
        {
            Debug.Log("Id不能为空");
            return;
        }

        if (WhiteToPanelmanager.WhiteToPanelview.InputFieldNumber.text == "")
        {
            Debug.Log("数量不能为空");
            return;
        }

        if (int.Parse(WhiteToPanelmanager.WhiteToPanelview.InputFieldNumber.text) <1)
        {
            Debug.Log("数量不能小于1");
            return;
        }

        Tools.PlayerGatherTWO(int.Parse(WhiteToPanelmanager.WhiteToPanelview.InputFieldId.text), int.Parse(WhiteToPanelmanager.WhiteToPanelview.InputFieldNumber.text));
    }
}
