/*
 * Calls UiManager's InitUpdatePanel and then hides this object's parent; it reads as a hook an
 * animation fires when it ends.
 */
using UnityEngine;

public class Animation : MonoBehaviour
{
    public void send()
    {
        UiManager._Instance.InitUpdatePanel();
        this.gameObject.transform.parent.gameObject.SetActive(false);
    }
}
