using UnityEngine;

public class LiMove : MonoBehaviour
{
    public bool isOperation;

    /// <summary>
    /// The player's light shines while the sun (DataManager.sun) is below the horizon.
    /// </summary>
    void Update()
    {
        if (isOperation)
        {
            this.gameObject.GetComponent<Light>().enabled = DataManager._Instance.sun.transform.forward.y > 0;
        }
    }
}
