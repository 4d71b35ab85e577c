using UnityEngine;

public class MainCameraNove : MonoBehaviour
{
    /// <summary>
    /// Follows the player while true. Set false (build mode), it stays where it is and takes up the follow again once build mode is over.
    /// </summary>
    public bool isCameraMove = true;
    private Vector3 playerPos;

    void Start()
    {
        if (UiManager._Instance.player != null)
        {
            playerPos = UiManager._Instance.player.transform.position;
        }
    }

    void LateUpdate()
    {
        if (UiManager._Instance.player == null)
            return;
        if (isCameraMove)
        {
            //the camera moves as the player moves, so Spin and the build-mode pan keep their offset
            this.gameObject.transform.position += UiManager._Instance.player.transform.position - playerPos;
        }
        else if (!UiManager._Instance.isBuild)
        {
            isCameraMove = true;
        }
        playerPos = UiManager._Instance.player.transform.position;
    }
}
