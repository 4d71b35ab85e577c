using UnityEngine;

public class SleepTree : MonoBehaviour
{
    /// <summary>
    /// 1: the sleeper (child "Sleep") lies here; 0: it gets up. SleepPanelCtrl hides and shows the player's Body itself.
    /// </summary>
    public void Sleep(int state)
    {
        this.gameObject.transform.Find("Sleep").gameObject.SetActive(state == 1);
    }
}
