/*
 * Tech tree cell. A click records its id as the ctrl's isBuild on tab 1 or isProp otherwise. A sta
 * 1 cell unlocks: its book entry becomes state 2, Cn is added to the archive and the tab
 * refreshes. Other cells refresh the list and show details.
 */
using UnityEngine;
using UnityEngine.UI;

public class SciencePanelItem : MonoBehaviour
{
    private Button OBJ;
    public int str;
    // 0 未解锁 1 可解锁 2 已解锁
    public int sta;
    public int Cn;
    void Start()
    {
        OBJ = gameObject.GetComponent<Button>();
        OBJ.onClick.AddListener(OnChink);
    }
    private void OnChink()
    {
        SciencePanelCtrl ctrl = UiManager._Instance.SciencePanelManager.SciencePanelctrl;
        if (ctrl.str == 1)
        {
            ctrl.isBuild = str;
        }
        else
        {
            ctrl.isProp = str;
        }
        // Only sta 1 unlocks; sta 0 and 2 fall through to showing details.
        if (sta == 1)
        {
            //解锁
            for (int i = 0; i < UiManager._Instance.playerdata.AcctonBook.Count; i++)
            {
                if (UiManager._Instance.playerdata.AcctonBook[i].Id == str)
                {
                    UiManager._Instance.playerdata.AcctonBook[i].state = 2;
                    // The break keeps Cn from being added more than once, even if the book list
                    // repeats the id.
                    UiManager._Instance.playerdata.AcctonArchive[0].Cn += Cn;
                    break;
                }
            }
            ctrl.Refresh(ctrl.str);
            return;
        }
        if (ctrl.str == 1)
        {
            ctrl.RefreshBuild();
            ctrl.ReBuildShow();
        }
        else
        {
            ctrl.RefreshProp();
            ctrl.RePropShow();
        }
    }
}
