/*
 * Walks this object along four fixed waypoints with its Rigidbody and destroys it at the last one.
 * Until Init sets isGo to 1, FixedUpdate does nothing; Init also fetches the Rigidbody that ToGo
 * uses.
 */
using UnityEngine;

public class MetNpcL : MonoBehaviour
{
    public int isGo;
    Vector3 po = new Vector3(21, 2, 44);
    int p;
    Rigidbody rig;

    public void Init()
    {
        isGo = 1;
        p = 1;
        rig = gameObject.transform.GetComponent<Rigidbody>();
        rig.constraints = RigidbodyConstraints.FreezeRotation;
        transform.GetComponent<Animator>().SetFloat("Speed", 0.5f);
    }

    void OutBusy()
    { 

    }
    void OverFish()
    {

    }
    void OutAtt()
    {

    }

    void FixedUpdate()
    {
        Debug.Log("MNL");
        if(isGo == 1)
        {
            ToGo();
        }
    }

    void ToGo()
    {
        gameObject.transform.LookAt(po);
        Vector3 vec = po - gameObject.transform.position;
        vec = vec.normalized;
        // Steps toward the target at 0.8 units per second.
        rig.MovePosition(rig.position + vec * 0.8f * Time.fixedDeltaTime);
        // Within 0.1 units, p advances: 1 retargets to (19,2,40), 2 to (16,2,38), 3 to (13,2,38),
        // and arriving at p 4 destroys the object.
        if(Vector3.Distance(po,transform.position) < 0.1f)
        {
            if(p == 4)
            {
                Destroy(gameObject);
            }
            else if(p == 1)
            {
                p = 2;
                po = new Vector3(19, 2, 40);
            }
            else if(p == 2)
            {
                p = 3;
                po = new Vector3(16, 2, 38);
            }
            else if (p == 3)
            {
                p = 4;
                po = new Vector3(13, 2, 38);
            }
        }
    }
}
