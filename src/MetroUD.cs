/*
 * Station object. On spawn, Init places a player who arrived by metro beside it. UpMet sends the
 * player to map cid.
 */
using UnityEngine;

public class MetroUD : MonoBehaviour
{
    //目的地图ID (Archive.toMID)
    public int cid;

    /// <summary>
    /// 车站生成: 乘地铁到达本图的玩家 (onMet, toMID) 站到车站旁
    /// </summary>
    public void Init()
    {
        if (UiManager._Instance.playerdata.AcctonArchive[0].onMet == 1 && UiManager._Instance.playerdata.AcctonArchive[0].toMID == UiManager._Instance.playerdata.MapId)
        {
            // onMet is cleared first, so Init on a second station in the same map leaves the
            // player where the first placed them.
            UiManager._Instance.playerdata.AcctonArchive[0].onMet = 0;
            // Two units along the station's forward axis.
            UiManager._Instance.player.transform.position = this.transform.position + this.transform.forward * 2;
        }
    }

    /// <summary>
    /// 乘坐地铁前往地图 cid
    /// </summary>
    public void UpMet()
    {
        Tools.MapInto(cid);
    }
}
