/*
 * Opens the strengthening view for one equipment entry when its button is clicked. Start attaches
 * OnChick to the Button on the same object. OnChick uses str to pick the owned weapon, suit or
 * back list and finds the owned record whose Id matches. It then looks up the improve row for that
 * record's Id and current level. A positive Rate shows the Strong view through PresentRefresh;
 * otherwise the lvMax view is shown through StrongShow.
 */
using UnityEngine;
using UnityEngine.UI;
public class IntensifyItem : MonoBehaviour
{
    /// <summary>
    /// Any value assigned in the Inspector is replaced in Start by the Button on this object.
    /// </summary>
    public Button end;
    public int Icon;
    public int str;
    public int Id;
    public int lv;
    /// <summary>
    /// The listener is added once per Start, so a single click triggers OnChick once.
    /// </summary>
    void Start()
    {
        end = gameObject.GetComponent<Button>();
        end.onClick.AddListener(OnChick);
    }
    /// <summary>
    /// The three branches below differ only in which owned list they search; the panel calls are
    /// the same. Nothing happens if no owned record matches Id, or if no improve row matches that
    /// record's Id and level.
    /// </summary>
    void OnChick()
    {
        // str 1 searches weapons, 2 searches suits, and any other value (0, 3 and so on) falls
        // through to the back list.
        if (str == 1)
        {
            // This outer loop keeps going after a matching record whose level has no improve row,
            // so a later record with the same Id can still be used.
            for (int i = 0; i < UiManager._Instance.playerdata.AcctonWeapon.Count; i++)
            {
                if (UiManager._Instance.playerdata.AcctonWeapon[i].Id == Id)
                {
                    for (int j = 0; j < DataManager._Instance.improve.Count; j++)
                    {
                        // The lookup uses the level stored in the player record, not this
                        // component's lv field. For example, weapon Id 5 stored at Lv 3 selects
                        // the improve row with EqId 5 and Lv 3.
                        if (DataManager._Instance.improve[j].EqId == UiManager._Instance.playerdata.AcctonWeapon[i].Id && DataManager._Instance.improve[j].Lv == UiManager._Instance.playerdata.AcctonWeapon[i].Lv)
                        {
                            // A Rate of 0 or below sends the entry to the lvMax view. For example,
                            // Rate 0 hides Strong and calls StrongShow instead of PresentRefresh.
                            if (DataManager._Instance.improve[j].Rate > 0)
                            {
                                // OptionalEquip is hidden and the other view is hidden before the
                                // chosen one is shown, so exactly one of Strong and lvMax stays
                                // visible.
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.OptionalEquip.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.lvMax.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.Strong.gameObject.SetActive(true);                               
                                  // The panel receives this component's own lv and Icon values,
                                  // not the ones read from the player record.
                                  UiManager._Instance.IntensifyPanelManager.IntensifyPanelctrl.PresentRefresh(str, Id, lv, Icon);
                            }
                            else
                            {
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.OptionalEquip.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.Strong.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.lvMax.gameObject.SetActive(true);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelctrl.StrongShow(lv, Id, Icon);
                            }
                            // Returning here stops both loops at the first matching improve row,
                            // so later duplicates are ignored.
                            return;
                        }
                    }
                }
            }
        }
        else if (str == 2)
        {
            // This repeats the weapon lookup against the suit list.
            for (int i = 0; i < UiManager._Instance.playerdata.AcctonSuit.Count; i++)
            {
                if (UiManager._Instance.playerdata.AcctonSuit[i].Id == Id)
                {
                    for (int j = 0; j < DataManager._Instance.improve.Count; j++)
                    {
                        if (DataManager._Instance.improve[j].EqId == UiManager._Instance.playerdata.AcctonSuit[i].Id && DataManager._Instance.improve[j].Lv == UiManager._Instance.playerdata.AcctonSuit[i].Lv)
                        {
                            if (DataManager._Instance.improve[j].Rate > 0)
                            {
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.OptionalEquip.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.lvMax.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.Strong.gameObject.SetActive(true);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelctrl.PresentRefresh(str, Id, lv, Icon);
                            }
                            else
                            {
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.OptionalEquip.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.Strong.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.lvMax.gameObject.SetActive(true);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelctrl.StrongShow(lv, Id,Icon);
                            }
                            return;
                        }
                    }
                }
            }
        }
        else
        {
            // This repeats the weapon lookup against the back list.
            for (int i = 0; i < UiManager._Instance.playerdata.AcctonBack.Count; i++)
            {
                if (UiManager._Instance.playerdata.AcctonBack[i].Id == Id)
                {
                    for (int j = 0; j < DataManager._Instance.improve.Count; j++)
                    {
                        if (DataManager._Instance.improve[j].EqId == UiManager._Instance.playerdata.AcctonBack[i].Id && DataManager._Instance.improve[j].Lv == UiManager._Instance.playerdata.AcctonBack[i].Lv)
                        {
                            if (DataManager._Instance.improve[j].Rate > 0)
                            {
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.OptionalEquip.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.lvMax.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.Strong.gameObject.SetActive(true);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelctrl.PresentRefresh(str, Id, lv, Icon);
                            }
                            else
                            {
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.OptionalEquip.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.Strong.gameObject.SetActive(false);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelview.lvMax.gameObject.SetActive(true);
                                UiManager._Instance.IntensifyPanelManager.IntensifyPanelctrl.StrongShow(lv, Id, Icon);
                            }
                            return;
                        }
                    }
                }
            }
        }                   
    }
}
