/*
 * Lets the player enter the Main scene only after a server is chosen, and opens the server list on
 * request.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.ImageEffects;

public class SelectServerPanelCtrl : MonoBehaviour
{
    public SelectServerPanelManager SelectServerPanelmanager;
    public void Init()
    {
        SelectServerPanelmanager = this.gameObject.GetComponent<SelectServerPanelManager>();
    }
    public void EnterInto()
    {
        // If the name label still holds this fixed default text, no server was picked, so the
        // panel only logs and stays open.
        if (SelectServerPanelmanager.SelectServerPanelview.NameText.text == "服务器名称")
        {
            Debug.Log("请选择服务器之后再进入游戏");
        }
        else
        {
            this.gameObject.SetActive(false);
            // Rebate is set before the loading panel starts for "Main".
            UiManager._Instance.Rebate = 1;
            UiManager._Instance.InitLoadpanl("Main");
        }
        
    }
    public void Select()
    {
        UiManager._Instance.InitSelectPanel();
    }
}
