/*
 * Keeps a camera at a fixed offset from the player while limiting how far it follows toward the
 * map edges. Start and Init place the camera above the player and store that offset in pos. Init
 * also reads the map size for the player's MapId and turns the far margins into bounds. LateUpdate
 * then clamps the followed player position into the rectangle Lpx to Lox on x and Lpz to Loz on z
 * before adding pos.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    private float MapZ = 80f;
    private float MapX = 80f;
    /// <summary>
    /// Loz and Lox start as margins from the far map edges and become upper bounds in fanwei; Lpz
    /// and Lpx are lower bounds used as they are.
    /// </summary>
    private float Loz = 10.5f;
    private float Lpz = 12.5f;
    private float Lox = 10.5f;
    private float Lpx = 12.5f;


    void Start()
    {
        this.gameObject.transform.position = new Vector3(UiManager._Instance.player.transform.position.x, UiManager._Instance.player.transform.position.y + 30, UiManager._Instance.player.transform.position.z);
        this.gameObject.transform.localRotation = Quaternion.Euler(90, 225, 0);
        pos = this.gameObject.transform.position - UiManager._Instance.player.transform.position;
    }
    public void Init()
    {
        // If no map entry matches the MapId, MapX and MapZ keep their default of 80.
        for (int i = 0; i < DataManager._Instance.map.Count; i++)
        {
            if (DataManager._Instance.map[i].Id == UiManager._Instance.playerdata.MapId)
            {
                MapX = DataManager._Instance.map[i].MapX;
                MapZ = DataManager._Instance.map[i].MapZ;
                break;
            }
        }
        if (this.gameObject.name == "Camera")//正式相机
        {
            this.gameObject.transform.position = new Vector3(UiManager._Instance.player.transform.position.x, 30, UiManager._Instance.player.transform.position.z);
            this.gameObject.transform.localRotation = Quaternion.Euler(90, 225, 0);
        }
        else//Map的相机
        {
            this.gameObject.transform.localRotation = Quaternion.Euler(55, 225, 0);
            this.gameObject.transform.position = new Vector3(UiManager._Instance.player.transform.position.x + 14.851f, 30, UiManager._Instance.player.transform.position.z + 14.851f);
        }
        pos = this.gameObject.transform.position - UiManager._Instance.player.transform.position;

        fanwei();
    }
    private void fanwei()
    {
        // With the defaults, Loz becomes 80 minus 10.5 = 69.5, so the followed z stays between
        // 12.5 and 69.5.
        Loz = MapZ - Loz;
        Lox = MapX - Lox;
    }
    void LateUpdate()//视角跟随,相机的移动范围限制,
    {
        if (UiManager._Instance.player != null)
        {
            var p = UiManager._Instance.player.transform.position;
            // The nine branches cover each region around the allowed rectangle and clamp only the
            // axis or corner that is out, e.g. a player at x 5, z 40 is followed as x 12.5, z 40.
            if (p.x >= Lpx && p.x <= Lox && p.z >= Lpz && p.z <= Loz)
                this.gameObject.transform.position = p + pos;
            else if (p.x < Lpx && p.z >= Lpz && p.z <= Loz)
            {
                p.x = Lpx;
                this.gameObject.transform.position = p + pos;
            }
            else if (p.x > Lox && p.z >= Lpz && p.z <= Loz)
            {
                p.x = Lox;
                this.gameObject.transform.position = p + pos;
            }
            else if (p.x >= Lpx && p.x <= Lox && p.z < Lpz)
            {
                p.z = Lpz;
                this.gameObject.transform.position = p + pos;
            }
            else if (p.x >= Lpx && p.x <= Lox && p.z > Loz)
            {
                p.z = Loz;
                this.gameObject.transform.position = p + pos;
            }
            else if (p.x > Lox && p.z > Loz)
            {
                p.x = Lox;
                p.z = Loz;
                this.gameObject.transform.position = p + pos;
            }
            else if (p.x < Lpx && p.z > Loz)
            {
                p.x = Lpx;
                p.z = Loz;
                this.gameObject.transform.position = p + pos;
            }
            else if (p.x < Lpx && p.z < Lpz)
            {
                p.x = Lpx;
                p.z = Lpz;
                this.gameObject.transform.position = p + pos;
            }
            else if (p.x > Lox && p.z < Lpz)
            {
                p.x = Lox;
                p.z = Lpz;
                this.gameObject.transform.position = p + pos;
            }
        }
    }
    public Vector3 pos;
}
