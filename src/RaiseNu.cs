/*
 * Runs one check on the first Update: if the child DW is empty, it loads a model from Resources
 * and parents it there, with its local position and rotation set to zero. A flag then stops any
 * further check.
 */
using UnityEngine;

public class RaiseNu : MonoBehaviour
{

    private bool isCh;
    private string path;
    private string model;
    void Start()
    {
        isCh = false;
        path = "Obj/Npc/";
        model = "Raise_nu";
    }
    void Update()
    {
        if (!isCh)
        {
            if (gameObject.transform.Find("DW").gameObject.transform.childCount == 0)//控制造型更换
            {
                GameObject BodyUp = Instantiate(Resources.Load(path + model) as GameObject);
                BodyUp.name = "Nu";
                BodyUp.transform.name = "Nu";

                BodyUp.transform.SetParent(gameObject.transform.Find("DW").gameObject.transform);
                BodyUp.transform.localPosition = Vector3.zero;
                // Euler(0,0,0) is the identity rotation, so the model lines up with DW's axes
                // rather than keeping the world rotation it had before parenting.
                BodyUp.transform.localRotation = Quaternion.Euler(0, 0, 0);

                isCh = true;
            }
            else
            {
                isCh = true;
            }
        }
    }
}
