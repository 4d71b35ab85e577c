/*
 * Links the children into a hinged chain. A kinematic Rigidbody on this object is the fixed
 * anchor, the first child hinges to it, and each later child hinges to the child before it.
 */
using UnityEngine;
using UnityEngine.Events;

public class Rope : MonoBehaviour
{
    internal Rigidbody RBody;
    internal void Start()
    {
        gameObject.AddComponent<Rigidbody>();
        RBody = gameObject.GetComponent<Rigidbody>();
        RBody.isKinematic = true;
        for (int i = transform.childCount, t = 0; t < i; t++)
        {
            Transform child = transform.GetChild(t);
            child.gameObject.AddComponent<HingeJoint>();
            HingeJoint childHinge = child.gameObject.GetComponent<HingeJoint>();
            // Adding a HingeJoint also adds a Rigidbody, so child t-1 already has one from the
            // previous pass.
            childHinge.connectedBody = t == 0 ? RBody : transform.GetChild(t - 1).GetComponent<Rigidbody>();
            childHinge.useSpring = true;
            childHinge.enableCollision = true;
        }
    }
}
