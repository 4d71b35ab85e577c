/*
 * Clicking opens the Jie panel and refreshes it with 1; str is stored but not read here.
 */
using UnityEngine;
using UnityEngine.UI;
public class LockBtnItem : MonoBehaviour
{
    public Button Btn;
    public int   str;
    void Start()
    {
        Btn = gameObject.GetComponent<Button>();
        Btn.onClick.AddListener(OnChick);
    }
    void OnChick()
    {
        UiManager._Instance. InitJiePanel();
        UiManager._Instance.JiePanelManager.JiePanelctrl.Refresh(1);                        //打开界面
    }
}
