/*
 * On first trigger contact with an Enemy-tagged collider, adopts that object as a child named Niu
 * and spawns NF children around itself. OpenWork places three at once and schedules WorkNF every
 * 30 seconds, which adds one more while a Niu child exists and fewer than four children remain,
 * and destroys this object once it has no children.
 */
using UnityEngine;

public class NiuFen : MonoBehaviour
{
    float str_x, str_z;
    //碰撞器触发
    void OnTriggerEnter(Collider other)
    {
        if(other.tag == "Enemy")
        {
            other.gameObject.transform.SetParent(gameObject.transform);
            other.gameObject.transform.name = "Niu";
            other.gameObject.name = "Niu";
            OpenWork();
            //停止碰撞
            gameObject.transform.GetComponent<BoxCollider>().enabled = false;
        }
    }

    //开启定时扩张
    void WorkNF()
    {
        for (int p = 0; p < gameObject.transform.childCount; p++) {
            // Niu plus the three from OpenWork make four children, so a new NF appears only after
            // one of them has left; the return limits this to one per call.
            if (gameObject.transform.GetChild(p).name == "Niu" && gameObject.transform.childCount < 4)
            {
                GameObject obj = Tools.GenerateTWO(0, 3060, gameObject.transform.position, 0, 0, 0, null, null, null, 0);
                obj.gameObject.transform.name = "NF";
                obj.gameObject.name = "NF";
                str_x = Random.Range(-5f, 5f);
                str_z = Random.Range(-5f, 5f);
                // Offsets within about 1.41 units of the centre are pushed out by 3 on both axes,
                // e.g. (0.5, -0.8) gives 0.89 < 2 and becomes (3.5, 2.2).
                if (str_z * str_z + str_x * str_x < 2f)
                {
                    str_x = str_x + 3f;
                    str_z = str_z + 3f;
                }
                obj.transform.SetParent(gameObject.transform);
                obj.transform.localPosition = new Vector3(str_x, 0, str_z);
                return;
            }
        }
        if (gameObject.transform.childCount==0)
        {
            Destroy(gameObject);
        }
    }

    //开启尿蛋扩张
    void OpenWork()
    {
        for (int p = 0; p < 3; p++)
        {
            GameObject obj = Tools.GenerateTWO(0, 3060, gameObject.transform.position, 0, 0, 0, null, null, null, 0);
            obj.gameObject.transform.name = "NF";
            obj.gameObject.name = "NF";
            str_x = Random.Range(-5f, 5f);
            str_z = Random.Range(-5f, 5f);
            if (str_z * str_z + str_x * str_x < 2f)
            {
                str_x = str_x + 3f;
                str_z = str_z + 3f;
            }
            obj.transform.SetParent(gameObject.transform);
            obj.transform.localPosition = new Vector3(str_x, 0, str_z);
        }
        InvokeRepeating("WorkNF", 30, 30);
    }
}
