/*
 * Makes a button select talent type ID: a click stores ID as the talent panel's NowType and
 * refreshes that panel for it.
 */
using UnityEngine;
using UnityEngine.UI;

public class TalentItem : MonoBehaviour
{
    private Button OBJ;
    public int ID;
    void Start()
    {
        OBJ = gameObject.GetComponent<Button>();
        OBJ.onClick.AddListener(OnChink);
    }
    private void OnChink()
    {
        UiManager._Instance.TalentPanelManager.TalentPanelctrl.NowType = ID;
        UiManager._Instance.TalentPanelManager.TalentPanelctrl.RefreshTalent(ID);
    }
}
