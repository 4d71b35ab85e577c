/*
 * On start, scatters copies of a prefab over the interior points of this object's spline. Each
 * point has a chance set by m_RandomFactor. With m_UseNormals set, each copy is rotated by the
 * angles that the point's neighbours form around it.
 */
using UnityEngine;
using UnityEngine.U2D;

public class Sprinkler : MonoBehaviour
{

    /// <summary>
    /// Percentage-like chance per point. Random.Range(0,100) yields 0–99 and must exceed 100 −
    /// factor, so 10 passes only for 91–99, which is 9 in 100.
    /// </summary>
    public float m_RandomFactor = 10.0f;
    public GameObject m_Prefab;
    public bool m_UseNormals = false;

    /// <summary>
    /// Signed angle in degrees from a to b in the XY plane, positive counterclockwise, within −180
    /// to 180.
    /// </summary>
    float Angle(Vector3 a, Vector3 b)
    {
        float dot = Vector3.Dot(a, b);
        float det = a.x * b.y - b.x * a.y;
        return Mathf.Atan2(det, dot) * Mathf.Rad2Deg;
    }

    // Start is called before the first frame update
    void Start()
    {
     
        //Grab our Sprite Shape Controller.
        SpriteShapeController sc = GetComponent<SpriteShapeController>();

        //Grab our Spline.
        Spline spline = sc.spline;

        // The first and last points are skipped because the rotation needs a neighbour on both
        // sides.
        for (int i = 1; i < spline.GetPointCount() - 1; ++i)
        {
            if(Random.Range(0,100) > (100 - m_RandomFactor))
            {
                GameObject go = Instantiate(m_Prefab) as GameObject;
                go.transform.position = spline.GetPosition(i);

                if(m_UseNormals)
                {
                    Vector3 v1 = Vector3.Normalize(spline.GetPosition(i - 1) - spline.GetPosition(i));
                    Vector3 v2 = Vector3.Normalize(spline.GetPosition(i + 1) - spline.GetPosition(i));

                    float f1 = Angle(Vector3.up, v1);
                    float f2 = Angle(v1, v2);

                    // Starts from the direction of the previous neighbour and turns by half the
                    // angle toward the next one. When that angle is positive, 180° is added.
                    float r = f1 + (f2 * 0.5f);
                    if (f2 > 0)
                        r = 180.0f + r;

                    go.transform.rotation = Quaternion.Euler(0, 0, r);
                }
            }
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
