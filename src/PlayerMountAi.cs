/*
 * OutBusy clears this component's isBusy and the player's PlayerMoveAi.isBusy. It then calls Dj on
 * that PlayerMoveAi, but only while the main panel controller's isMove is set.
 */
using UnityEngine;


public class PlayerMountAi : MonoBehaviour
{
    public bool isBusy;
    public float Speed;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    private void OutBusy()
    {
        isBusy = false;
        UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().isBusy = false;
        if (UiManager._Instance.MainPanelManager.MainPanelctrl.isMove)
        {
            UiManager._Instance.player.transform.GetComponent<PlayerMoveAi>().Dj();
        }
    }
}
