/*
 * Reads an id and a number from two input fields. Once both are filled and parse as integers, with
 * the number at least 1, it passes them to Tools.PlayerGatherTWO.
 */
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

        // The number is parsed before the id, so when both are malformed only the number error is
        // logged. Failures go only to the console.
        if (!int.TryParse(WhiteToPanelmanager.WhiteToPanelview.InputFieldNumber.text, out int number) || number <1)
        {
            Debug.Log("数量不能小于1");
            return;
        }

        if (!int.TryParse(WhiteToPanelmanager.WhiteToPanelview.InputFieldId.text, out int id))
        {
            Debug.Log("Id无效");
            return;
        }

        Tools.PlayerGatherTWO(id, number);
    }
}
