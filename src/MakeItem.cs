/*
 * A click sends a recipe entry either to the farm panel or to the make panel, depending on type.
 * Its id, max count and (for farms) output are copied into the panel controller, and the count is
 * reset to 1. BackTwo then runs before RefreshTwo.
 */
using UnityEngine;
using UnityEngine.UI;

public class MakeItem : MonoBehaviour
{
    public Button End;
    public int id;
    public int MaxNum;
    public int type;
    public int output;
    public int state;
    void Start()
    {
        End = gameObject.GetComponent<Button>();
        End.onClick.AddListener(OnChick);
    }

    void OnChick()
    {
        // type 1 goes to the farm panel no matter what state is; every other type goes to the make
        // panel.
        if (type == 1)
        {
            UiManager._Instance.FarmPanelManager.FarmPanelctrl.str = id;
            // The count starts at 1 on every click, so a previous selection's count is not carried
            // over.
            UiManager._Instance.FarmPanelManager.FarmPanelctrl.Number = 1;
            UiManager._Instance.FarmPanelManager.FarmPanelctrl.MaxNum = MaxNum;
            UiManager._Instance.FarmPanelManager.FarmPanelctrl.Output = output;
            UiManager._Instance.FarmPanelManager.FarmPanelctrl.BackTwo();
            UiManager._Instance.FarmPanelManager.FarmPanelctrl.RefreshTwo();
        }
        else
        {
            
            // Only state 2 opens the make detail. State 1 shows hint 662, and any other state does
            // nothing.
            if (state == 2)
            {
                UiManager._Instance.MakePanelManager.MakePanelctrl.str = id;
                UiManager._Instance.MakePanelManager.MakePanelctrl.Number = 1;
                UiManager._Instance.MakePanelManager.MakePanelctrl.MaxNum = MaxNum;
                UiManager._Instance.MakePanelManager.MakePanelctrl.BackTwo();
                UiManager._Instance.MakePanelManager.MakePanelctrl.RefreshTwo();
            }
            else if(state == 1)
            {
                Tools.HinPanel(Tools.StrHin(662));
            }
        }   
    }
}
