/*
 * Copies this item's Type, str and Name onto the archive panel controller when its Button is
 * clicked, then asks the controller to refresh.
 */
using UnityEngine;
using UnityEngine.UI;
public class ArchiveItem : MonoBehaviour
{
    public int Type;
    public int str;
    public string Name;
    private Button Btn;
    // Use this for initialization
    void Start()
    {
        Btn = this.gameObject.GetComponent<Button>();
        Btn.onClick.AddListener(OnClick);
    }
    public void OnClick()
    {
        UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.type = Type;
        UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.str = str;
        UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.Name = Name;
        // Called last so the refresh reads all three values of this item.
        UiManager._Instance.ArchivePanelManager.ArchivePanelctrl.Refresh();
    }
}
