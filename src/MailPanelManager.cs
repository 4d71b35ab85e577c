/*
 * Adds and initializes a mail panel controller, then a mail panel view, on the object this manager
 * sits on.
 */
using UnityEngine;

public class MailPanelManager : MonoBehaviour
{
    public MailPanelCtrl MailPanelctrl;
    public MailPanelView MailPanelview;

    public void Init()
    {
        MailPanelctrl = gameObject.AddComponent<MailPanelCtrl>();
        MailPanelctrl.Init();
        MailPanelview = gameObject.AddComponent<MailPanelView>();
        MailPanelview.Init();
    }

}
