/*
 * Lets the player draw a SpriteShape by holding the left mouse button. Each time the cursor moves
 * far enough in world space, a point is appended at the end of the spline. The point before it
 * gets smooth continuous tangents and the new point gets a random height. lastPosition carries the
 * previous point's position between frames.
 */
using UnityEngine;
using UnityEngine.U2D;

public class SimpleDraw : MonoBehaviour
{
    /// <summary>
    /// World distance the cursor must travel before a new point is added. Values below 1 are raised
    /// to 1.
    /// </summary>
    public float minimumDistance = 1.0f;

    /// <summary>
    /// Starts at the world origin, so the first point needs the cursor farther than the minimum
    /// distance from the origin.
    /// </summary>
    Vector3 lastPosition; 
    // Start is called before the first frame update
    void Start()
    {
        
    }
    /// <summary>
    /// NextIndex and PreviousIndex wrap around, so for index 0 the previous neighbour is the last
    /// point of the spline.
    /// </summary>
    void Smoothen(SpriteShapeController sc, int pointIndex)
    {
        Vector3 position = sc.spline.GetPosition(pointIndex);
        Vector3 position1 = sc.spline.GetPosition(SplineUtility.NextIndex(pointIndex, sc.spline.GetPointCount()));
        Vector3 position2 = sc.spline.GetPosition(SplineUtility.PreviousIndex(pointIndex, sc.spline.GetPointCount()));
        Vector3 forward = gameObject.transform.forward;

        // Tangent length is a third of the shorter neighbour distance; neighbours 3 and 6 units
        // away give 3 × 0.33 = 0.99.
        float scale = Mathf.Min((position1 - position).magnitude, (position2 - position).magnitude) * 0.33f;

        // Calculate our tangents based on the direction to our next and previous points.
        Vector3 leftTangent = (position2 - position).normalized * scale;
        // These two values are replaced, because CalculateTangents writes both tangents through
        // its out parameters.
        Vector3 rightTangent = (position1 - position).normalized * scale;

        // Set tangent mode to continuous since we will be setting the left and right tangents.
        sc.spline.SetTangentMode(pointIndex, ShapeTangentMode.Continuous);

        // Calculate our tangents based on a helper function taking into account our forward vector.
        SplineUtility.CalculateTangents(
            position, // Current point
            position2, // Previous point
            position1, // Next point
            forward, // Forward vector
            scale, // Scale modifier. We need to adjust this according to the distances from the previous and next points.
            out rightTangent, out leftTangent);

        // Assign the tangents to the spline.
        sc.spline.SetLeftTangent(pointIndex, leftTangent);
        sc.spline.SetRightTangent(pointIndex, rightTangent);
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 newVertexPos = Input.mousePosition;
        // Gives ScreenToWorldPoint a depth 10 units in front of the camera, so the point lands on
        // that plane.
        newVertexPos.z = 10.0f;
        newVertexPos = Camera.main.ScreenToWorldPoint(newVertexPos);

        float distance = Mathf.Abs((newVertexPos - lastPosition).magnitude);

        float minDist = minimumDistance > 1.0f ? minimumDistance : 1.0f;

        if (Input.GetMouseButton(0) && distance > minDist)
        {
            //Grab our Sprite Shape Controller.
            SpriteShapeController sc = gameObject.GetComponent<SpriteShapeController>();

            //Grab our Spline so that we can use it to add new points.
            Spline spline = sc.spline;

            // We need to insert our new point at the count or we will overwrite the current end point.
            spline.InsertPointAt(spline.GetPointCount(), newVertexPos);

            // Now we need to grab our new Sprite Index. Simply remove 1 for our index.
            int index = sc.spline.GetPointCount() - 1;


            // The new end point has no following neighbour yet, so the point before it is smoothed
            // now that both of its neighbours exist.
            Smoothen(sc, index - 1);

            // Height is chosen at random between 0.1 and 2.0.
            sc.spline.SetHeight(index, Random.Range(0.1f, 2.0f));
            lastPosition = newVertexPos;
        }
    }
}
