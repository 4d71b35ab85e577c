using UnityEngine;

public class MetroUD : MonoBehaviour
{
    //目的地图ID (Archive.toMID)
    public int cid;

    public void Init()
    {
    }

    /// <summary>
    /// 乘坐地铁前往地图 cid
    /// </summary>
    public void UpMet()
    {
        Tools.MapInto(cid);
    }
}
