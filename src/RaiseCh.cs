/*
 * Runs one check on the first Update: if the child DW has no children, it loads a model from
 * Resources and puts it at DW's origin. After that the check never runs again.
 */
using UnityEngine;

public class RaiseCh : MonoBehaviour
{

    private bool isCh;
    private string path;
    private string model;
    void Start()
    {
        isCh = false;
        path = "Obj/Npc/";
        model = "Raise_ji";
    }
    void Update()
    {
        if (!isCh)
        {
            if (gameObject.transform.Find("DW").gameObject.transform.childCount == 0)//控制造型更换
            {
                GameObject BodyUp = Instantiate(Resources.Load(path + model) as GameObject);
                BodyUp.name = "Ji";
                BodyUp.transform.name = "Ji";

                BodyUp.transform.SetParent(gameObject.transform.Find("DW").gameObject.transform);
                BodyUp.transform.localPosition = Vector3.zero;

                // isCh latches after the first check in either branch, so removing the model later
                // does not bring it back.
                isCh = true;
            }
            else
            {
                isCh = true;
            }
        }
    }
}
