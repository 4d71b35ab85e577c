/*
 * Every five seconds after a two-second delay, while the UI manager's attack flag is set, spawns a
 * DaShi prefab named "Shi".
 */
using UnityEngine;

public class LuoShi : MonoBehaviour
{
    void Start()
    {
        InvokeRepeating("Luo", 2f, 5f);
    }

    void Luo()
    {
        if (UiManager._Instance.isWhetherAttack)
        {
            GameObject shi = Instantiate(Resources.Load("Obj/Npc/DaShi") as GameObject);
            shi.transform.name = "Shi";
            // ShiInit is called on the ToAtt component added just above.
            shi.AddComponent<ToAtt>();
            shi.GetComponent<ToAtt>().ShiInit();
            Debug.Log("Luo");
        }
    }
}
