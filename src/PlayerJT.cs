/*
 * Keeps a marker object beside the player, pointing at a fixed target point P, and removes the
 * marker once it reaches that point. Start reads GuideId from the first AcctonArchive entry and
 * the current MapId, both from UiManager's player data, to choose P, or destroys the object at
 * once. After that, LateUpdate moves the marker every frame using the player's position and P.
 * UiManager._Instance, its playerdata and its player must all exist when these run.
 */
using UnityEngine;

public class PlayerJT : MonoBehaviour
{
    /// <summary>
    /// Target point. It keeps its default (0,0,0) when the MapId matches no branch, including the
    /// empty 307 and 311 branches, so the marker then aims at the world origin.
    /// </summary>
    Vector3 P;
    private void Start()
    {
        // Reads element 0 of AcctonArchive, so that collection must hold at least one entry. In
        // every target chosen below, y is the object's own height at Start.
        if (UiManager._Instance.playerdata.AcctonArchive[0].GuideId == 7)
        {
            if (UiManager._Instance.playerdata.MapId == 301)
            {
                // Under GuideId 7, map 301 gets no target and the marker is removed.
                Destroy(gameObject);
            }
            else if (UiManager._Instance.playerdata.MapId == 302)
            {
                P = new Vector3(39f, this.transform.position.y , 58);
            }
            else if (UiManager._Instance.playerdata.MapId == 303)
            {
                P = new Vector3(33f, this.transform.position.y, 6f);

            }
            else if (UiManager._Instance.playerdata.MapId == 304)
            {
                P = new Vector3(54f, this.transform.position.y, 10f);

            }
            else if (UiManager._Instance.playerdata.MapId == 305)
            {
                P = new Vector3(10f, this.transform.position.y, 54f);

            }
            else if (UiManager._Instance.playerdata.MapId == 307)
            {
            }

            else if (UiManager._Instance.playerdata.MapId == 310)
            {
                P = new Vector3(12f, this.transform.position.y, 38f);

            }

            else if (UiManager._Instance.playerdata.MapId == 311)
            {

            }
            else if (UiManager._Instance.playerdata.MapId == 100)
            {
                P = new Vector3(53f, this.transform.position.y, 53f);

            }
            else if (UiManager._Instance.playerdata.MapId == 201)
            {
                P = new Vector3(48f, this.transform.position.y, 31f);

            }
            else if (UiManager._Instance.playerdata.MapId == 200)
            {

                P = new Vector3(48f, this.transform.position.y, 31f);

            }
        }
        else if (UiManager._Instance.playerdata.AcctonArchive[0].GuideId == 5)
        {

            if (UiManager._Instance.playerdata.MapId == 301)
            {
                // GuideId 5 differs from GuideId 7 on two maps only: map 301 gets a target instead
                // of being destroyed, and map 100 uses (34, 39) instead of (53, 53).
                P = new Vector3(11f, this.transform.position.y, 11);
            }
            else if (UiManager._Instance.playerdata.MapId == 302)
            {
                P = new Vector3(39f, this.transform.position.y, 58);
            }
            else if (UiManager._Instance.playerdata.MapId == 303)
            {
                P = new Vector3(33f, this.transform.position.y, 6f);

            }
            else if (UiManager._Instance.playerdata.MapId == 304)
            {
                P = new Vector3(54f, this.transform.position.y, 10f);

            }
            else if (UiManager._Instance.playerdata.MapId == 305)
            {
                P = new Vector3(10f, this.transform.position.y, 54f);

            }
            else if (UiManager._Instance.playerdata.MapId == 307)
            {
            }

            else if (UiManager._Instance.playerdata.MapId == 310)
            {
                P = new Vector3(12f, this.transform.position.y, 38f);

            }

            else if (UiManager._Instance.playerdata.MapId == 311)
            {

            }
            else if (UiManager._Instance.playerdata.MapId == 100)
            {
                P = new Vector3(34f, this.transform.position.y, 39f);

            }
            else if (UiManager._Instance.playerdata.MapId == 201)
            {
                P = new Vector3(48f, this.transform.position.y, 31f);

            }
            else if (UiManager._Instance.playerdata.MapId == 200)
            {

                P = new Vector3(48f, this.transform.position.y, 31f);

            }
        }
        else if (UiManager._Instance.playerdata.AcctonArchive[0].GuideId == 11)
        {
            // GuideId 11 matches GuideId 7 except for two maps: map 301 gets a target here, and
            // map 302 destroys the marker instead.
            if (UiManager._Instance.playerdata.MapId == 301)
            {
                P = new Vector3(39f, this.transform.position.y, 6f);
            }
            else if (UiManager._Instance.playerdata.MapId == 302)
            {
                Destroy(gameObject);
            }
            else if (UiManager._Instance.playerdata.MapId == 303)
            {
                P = new Vector3(33, this.transform.position.y, 6f);

            }
            else if (UiManager._Instance.playerdata.MapId == 304)
            {
                P = new Vector3(54f, this.transform.position.y, 10f);

            }
            else if (UiManager._Instance.playerdata.MapId == 305)
            {
                P = new Vector3(10f, this.transform.position.y, 54f);

            }
            else if (UiManager._Instance.playerdata.MapId == 307)
            {
            }

            else if (UiManager._Instance.playerdata.MapId == 310)
            {
                P = new Vector3(12f, this.transform.position.y, 38f);

            }

            else if (UiManager._Instance.playerdata.MapId == 311)
            {

            }
            else if (UiManager._Instance.playerdata.MapId == 100)
            {
                P = new Vector3(53f, this.transform.position.y, 53f);

            }
            else if (UiManager._Instance.playerdata.MapId == 201)
            {
                P = new Vector3(48f, this.transform.position.y, 31f);

            }
            else if (UiManager._Instance.playerdata.MapId == 200)
            {

                P = new Vector3(48f, this.transform.position.y, 31f);

            }
        }
        else
        {

            // Any other GuideId removes the marker.
            Destroy(this.gameObject);
        }
    }

    Vector3 c = new Vector3(0, 0.2f, 0);

    private void LateUpdate()
    {
        // Putting P.y in place of the player's y zeroes the vertical part, so this is a purely
        // horizontal vector from the player to P.
        Vector3 a = P - new Vector3(UiManager._Instance.player.transform.position.x, P.y, UiManager._Instance.player.transform.position.z);

        // Scaled to length 1.5. For example, with the player at x=0, z=0 and P at x=3, z=4, a is
        // (0.9, 0, 1.2). If the player is level with P horizontally, the vector is zero and stays
        // zero, so the marker sits on the player.
        a = a.normalized * 1.5f;

        this.transform.position = UiManager._Instance.player.transform.position + a + c;

        // Faces P itself, so the marker tilts if P's height differs from its own.
        this.transform.LookAt(P);



        // The marker's position is 1.5 units nearer to P than the player. With equal heights, the
        // marker is removed once the player's horizontal distance to P is between 1 and 2 units.
        if (Vector3.Distance(this.transform.position, P) < 0.5f)
        {
            Destroy(gameObject);
        }
    }
}
