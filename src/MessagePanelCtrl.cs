/*
 * Menu panel with three actions, each of which first hides the panel. Homeland looks up map 100,
 * resets the player's storage location, writes that map's convey position into archive slot 0,
 * sets Rebate to 1 and starts the load panel with the map's resource. PlayerAccout opens the
 * account details panel.
 */
using UnityEngine;

public class MessagePanelCtrl : MonoBehaviour
{
    public MessagePanelManager MessagePanelmanager;

    public void Init()
    {
        MessagePanelmanager = gameObject.GetComponent<MessagePanelManager>();
    }
    // 返回
    public void Back()
    {
        gameObject.SetActive(false);
    }
    // 回家园
    public void Homeland()
    {
        Back();
        for (int i = 0; i < DataManager._Instance.map.Count; i++)
        {
            // Map 100 is fixed here; if no map row has that Id, Homeland only hides the panel.
            if (DataManager._Instance.map[i].Id == 100)
            {
                UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().isStorageLocation = false;
                UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().StorageLocation();
                for (int j = 0; j < DataManager._Instance.convey.Count; j++)
                {
                    if (DataManager._Instance.convey[j].MapId == 100)
                    {
                        // If no convey row has MapId 100, archive slot 0 keeps its old place.
                        UiManager._Instance.playerdata.AcctonArchive[0].PlaceX = DataManager._Instance.convey[j].PosX;
                        UiManager._Instance.playerdata.AcctonArchive[0].PlaceY = DataManager._Instance.convey[j].PosY;
                        UiManager._Instance.playerdata.AcctonArchive[0].PlaceZ = DataManager._Instance.convey[j].PosZ;
                        break;
                    }
                }
                // Rebate multiplies shop prices in PedlarItem, so 1 means a Gold 10 item costs 10.
                UiManager._Instance.Rebate = 1;
                UiManager._Instance.InitLoadpanl(DataManager._Instance.map[i].MapRes);
                break;
            }
        }
    }
    // 人物信息
    public void PlayerAccout()
    {
        Back();
        UiManager._Instance.InitAccoutDesPanel();
    }
}
