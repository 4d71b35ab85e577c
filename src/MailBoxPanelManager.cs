/*
 * Attaches the mail box panel controller and view to this object, calling each one's Init as soon
 * as it is added.
 */
using UnityEngine;

public class MailBoxPanelManager : MonoBehaviour
{
    public MailBoxPanelCtrl MailBoxPanelctrl;
    public MailBoxPanelView MailBoxPanelview;

    public void Init()
    {
        MailBoxPanelctrl = gameObject.AddComponent<MailBoxPanelCtrl>();
        MailBoxPanelctrl.Init();
        MailBoxPanelview = gameObject.AddComponent<MailBoxPanelView>();
        MailBoxPanelview.Init();
    }

}
