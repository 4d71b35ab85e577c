/*
 * Clicking a matrix entry teleports the player to that entry's stored position and pays for it
 * with player power. The matrix row selects a map row. If that map's scene is already loaded, the
 * player is moved at once; otherwise the position is saved and a scene load is started.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
public class MatrixItem : MonoBehaviour
{
    public  int ID;
    public  int str;
    private Button go;
    void Start()
    {
        go = gameObject.GetComponent<Button>();
        go.onClick.AddListener(send);
    }

    private void send()
    {
        // An ID of 0 ends the click before the panel is closed.
        if (ID == 0)
        {
            return;
        }
        // The matrix panel closes before the power check, so it is already shut when the
        // too-little-power hint appears.
        UiManager._Instance.MatrixPanelManager.MatrixPanelctrl.Back();
        for (int i = 0; i < DataManager._Instance.matrix.Count; i++)
        {
            if (DataManager._Instance.matrix[i].Id == ID)
            {
                // Power equal to the cost passes. For example, power 20 against Ep 20 leaves 0,
                // while power 10 against Ep 20 shows hint 513 and changes nothing.
                if (UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower < DataManager._Instance.matrix[i].Ep)
                {
                    Tools.HinPanel(Tools.StrHin(513));
                    return;
                }
                UiManager._Instance.MainPanelManager.MainPanelctrl.Opt = 0;
                // The busy flag is set and any move target is cleared before the map lookup, so
                // they change even if no map row matches MapId.
                UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().isBusy = true;
                if (UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go != null)
                {
                    UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().go = null;
                    UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().goName = 0;
                }
                
                for (int j = 0; j < DataManager._Instance.map.Count; j++)
                {
                    if (DataManager._Instance.matrix[i].MapId == DataManager._Instance.map[j].Id)
                    {   
                        UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().isStorageLocation = false;
                        // The flag is cleared first and StorageLocation is called before the
                        // archive position is overwritten below.
                        UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().StorageLocation();

                        //复制传送门位置
                        Vector3 pos = new Vector3((float)DataManager._Instance.matrix[i].PosX, (float)DataManager._Instance.matrix[i].PosY, (float)DataManager._Instance.matrix[i].PosZ);

                        // The target is written into the archive, so a newly loaded scene can
                        // place the player from PlaceX, PlaceY and PlaceZ.
                        UiManager._Instance.playerdata.AcctonArchive[0].PlaceX = pos.x;
                        UiManager._Instance.playerdata.AcctonArchive[0].PlaceY = pos.y;
                        UiManager._Instance.playerdata.AcctonArchive[0].PlaceZ = pos.z;
                        // Power is only spent once a matching map row is found. For example, 50
                        // power minus Ep 20 leaves 30.
                        UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower = UiManager._Instance.playerdata.AcctonArchive[0].PlayerPower - DataManager._Instance.matrix[i].Ep;

                        // The map's MapRes is compared with the active scene's name to decide
                        // between a direct move and a load.
                        if (DataManager._Instance.map[j].MapRes == SceneManager.GetActiveScene().name)
                        {
                            UiManager._Instance.player.transform.position = pos;
                        }
                        else
                        {
                            UiManager._Instance.Rebate = 1;
                            UiManager._Instance.InitLoadpanl(DataManager._Instance.map[j].MapRes);                           //加载场景
                        }
                        
                        break;
                    }
                }
                // Only the first matrix row with this ID is used.
                break;
            }
        }
    }
}
