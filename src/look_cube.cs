/*
 * Orbits the camera around target: while the left button is held, mouse movement turns yaw r and
 * pitch z, the scroll wheel sets distance deep within 2 to 10, and each frame the camera is placed
 * deep units back along that rotation, facing target.
 */
using UnityEngine;

public class look_cube : MonoBehaviour
{
    public Transform target;
    private float r;
    private float z;
    private float deep;

    void Start()
    {

    }
    void Update()
    {
        if (Input.GetMouseButton(0))
        {
            float x = Input.GetAxis("Mouse X");
            r = r + x * 5f;
            float y = Input.GetAxis("Mouse Y");
            Debug.Log(y);
            z = z + y * 5f;
            z = Mathf.Clamp(z, -85f, 85f);


        }

        float zz = Input.GetAxis("Mouse ScrollWheel");
        deep = deep + 5f * zz;
        deep = Mathf.Clamp(deep, 2f, 10f);

        Vector3 temp;
        temp = target.position +
          Quaternion.Euler(-z, r, 0) * new Vector3(0, 0, -deep);

        transform.position = temp;
        Vector3 aa;
        aa = target.position - this.transform.position;
        this.transform.rotation = Quaternion.LookRotation(aa);

    }
}
