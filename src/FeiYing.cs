/*
 * Every 60 seconds, after a 5-second delay, spawns a DaYing bird named "Ying" with a ToAtt
 * component, but only while UiManager allows attacks. Spawns alternate between a small bird set up
 * with InitB and a larger one set up with InitA.
 */
using UnityEngine;

public class FeiYing : MonoBehaviour
{
    bool ke;
    // Start is called before the first frame update
    void Start()
    {
        InvokeRepeating("Fei", 5f, 60f);
        ke = true;
    }

    void Fei()
    {
        if (UiManager._Instance.isWhetherAttack)
        {
            GameObject go = Resources.Load("Obj/Npc/DaYing") as GameObject;
            go = Instantiate(go);
            go.transform.name = "Ying";
            go.AddComponent<ToAtt>();
            // ke starts true, so the first bird is the small one; ke flips only when a bird is
            // actually spawned.
            if (ke)
            {
                go.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
                go.GetComponent<ToAtt>().InitB();
                ke = false;
            }
            else
            {
                go.transform.localScale = new Vector3(0.8f, 0.8f, 0.8f);
                go.GetComponent<ToAtt>().InitA();
                ke = true;
            }
            

            Debug.Log("yingfei");
        }



    }
}
