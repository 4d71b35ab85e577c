/*
 * Adds the study controller, whose Init finds this manager by GetComponent, and then the view,
 * which its Refresh writes into.
 */
using UnityEngine;

public class StudyPanelManager : MonoBehaviour
{
    public StudyPanelCtrl StudyPanelctrl;
    public StudyPanelView StudyPanelview;

    public void Init()
    {
        StudyPanelctrl = gameObject.AddComponent<StudyPanelCtrl>();
        StudyPanelctrl.Init();
        StudyPanelview = gameObject.AddComponent<StudyPanelView>();
        StudyPanelview.Init();
    }

}
