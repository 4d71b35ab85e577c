/*
 * A click stores FID as the account detail panel's FriendID, then refreshes that panel for this
 * friend and refreshes its item list, in that order.
 */
using UnityEngine;
using UnityEngine.UI;
public class FriendItem : MonoBehaviour
{
    private Button OBJ;
    public int FID;
    void Start()
    {
        OBJ = gameObject.GetComponent<Button>();
        OBJ.onClick.AddListener(OnChink);
    }
    private void OnChink()
    {
        UiManager._Instance.AccoutDesPanelManager.AccoutDesPanelctrl.FriendID = FID;
        UiManager._Instance.AccoutDesPanelManager.AccoutDesPanelctrl.RefreshF(FID);
        UiManager._Instance.AccoutDesPanelManager.AccoutDesPanelctrl.RefreshItem();
    }
}
