/*
 * Lists metro stations for travel. Refresh clears Content and, for each rebuild point whose ConID
 * is positive and differs from the player's current map, adds a ZhanDian item. Each item gets that
 * ConID as its destination, Fare as its price, the id of JC's BuildAi, and the destination map's
 * name.
 */
using UnityEngine;

public class MetroPanelCtrl : MonoBehaviour
{
    public MetroPanelManager MetroPanelmanager;
    public GameObject JC;
    //车费 (没有表记录)
    public int Fare = 10;

    public void Init()
    {
        MetroPanelmanager = gameObject.GetComponent<MetroPanelManager>();
    }
    // 返回
    public void Back()
    {
        // Refresh reads JC, so it must be set again before the next Refresh after Back.
        JC = null;
        gameObject.SetActive(false);
    }
    // 刷新站点: 其他地图的车站 (重建点 ConID 为其地图), 需是与本站相同的车站
    public void Refresh()
    {
        for (int i = 0; i < MetroPanelmanager.MetroPanelview.Content.transform.childCount; i++)
        {
            Destroy(MetroPanelmanager.MetroPanelview.Content.transform.GetChild(i).gameObject);
        }
        for (int i = 0; i < DataManager._Instance.mapreb.Count; i++)
        {
            // Two rebuild points with the same ConID produce two items, since entries are not
            // merged.
            if (DataManager._Instance.mapreb[i].ConID > 0 && DataManager._Instance.mapreb[i].ConID != UiManager._Instance.playerdata.MapId)
            {
                MetroItem item = Instantiate(MetroPanelmanager.MetroPanelview.ZhanDian, MetroPanelmanager.MetroPanelview.Content.transform).GetComponent<MetroItem>();
                item.FindUI();
                item.Cid = DataManager._Instance.mapreb[i].ConID;
                item.Gold = Fare;
                item.ZdNpc = JC.GetComponent<BuildAi>().Id;
                item.GoldT.text = Fare.ToString();
                for (int j = 0; j < DataManager._Instance.map.Count; j++)
                {
                    if (DataManager._Instance.map[j].Id == item.Cid)
                    {
                        // If no map row matches Cid, NameT keeps the prefab's text.
                        item.NameT.text = Tools.StrHin(DataManager._Instance.map[j].NameTX);
                        break;
                    }
                }
            }
        }
    }
}
