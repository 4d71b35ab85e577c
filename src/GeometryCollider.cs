/*
 * Builds PolygonCollider2D paths from the triangle mesh that a SpriteShape renderer produced. Bake
 * reads the renderer's index and vertex channels and shifts each segment's indices so they all
 * point into one shared vertex list. It then passes them to OuterEdges, which keeps the edges that
 * belong to a single triangle, chains them into closed loops and writes each loop as a collider
 * path. With m_UpdateCollider set, the component rebakes every frame, in the editor as well
 * because of ExecuteAlways. A stored spline hash lets unforced bakes return early while the spline
 * is unchanged.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.U2D;


[ExecuteAlways]
public class GeometryCollider : MonoBehaviour
{
    /// <summary>
    /// When true, Update calls Bake every frame. ExecuteAlways makes this happen in edit mode too.
    /// </summary>
    [SerializeField]
    bool m_UpdateCollider = false;

    /// <summary>
    /// Hash of the spline at the last bake. It is zero until the first bake stores a value.
    /// </summary>
    int m_HashCode = 0;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The call is unforced, so Bake returns early on frames where the spline hash matches the
        // stored one.
        if (m_UpdateCollider)
            GeometryCollider.Bake(this.gameObject, false);
    }

    /// <summary>
    /// Does nothing unless go has both a SpriteShapeController and a PolygonCollider2D. Without a
    /// GeometryCollider there is no hash to compare against, so it bakes every time.
    /// </summary>
    public static void Bake(GameObject go, bool forced)
    {
        SpriteShapeController sc = go.GetComponent<SpriteShapeController>();
        SpriteShapeRenderer sr = go.GetComponent<SpriteShapeRenderer>();
        PolygonCollider2D pc = go.GetComponent<PolygonCollider2D>();
        GeometryCollider gc = go.GetComponent<GeometryCollider>();

        if (sc != null && pc != null)
        {
            Spline spline = sc.spline;

            if (gc != null)
            {
                int hashCode = spline.GetHashCode();
                // A forced call ignores the hash match and rebakes, but it still stores the new
                // hash.
                if (hashCode == gc.m_HashCode && !forced)
                    return;
                gc.m_HashCode = hashCode;
            }

            Unity.Collections.NativeArray<ushort> srcTriangles;
            Unity.Collections.NativeSlice<Vector3> srcVertices;
            Unity.Collections.NativeSlice<Vector2> srcUVs;
            sr.GetChannels(65536, out srcTriangles, out srcVertices, out srcUVs);

            Unity.Collections.NativeArray<SpriteShapeSegment> segments = sr.GetSegments(spline.GetPointCount() * 8);
            Unity.Collections.NativeArray<ushort> triangles = new Unity.Collections.NativeArray<ushort>(srcTriangles.Length,
                Unity.Collections.Allocator.Persistent, Unity.Collections.NativeArrayOptions.UninitializedMemory);

            // vertexDest ends as the number of indices copied; vertexSegmentCount is the running
            // vertex offset of the segments already processed.
            int vertexDest = 0, vertexSegmentCount = 0, triangleDest = 0;
            for (int i = 0; i < segments.Length; ++i)
            {
                SpriteShapeSegment segment = segments[i];

                if (segment.indexCount > 0)
                {
                    for (int j = 0; j < segment.indexCount; ++j)
                    {
                        // Segment indices are local to that segment's own vertices. Adding the
                        // vertex count of earlier segments makes them index the shared vertex
                        // slice: if segment 0 has 4 vertices, local index 1 in segment 1 becomes
                        // 5.
                        triangles[triangleDest] = (ushort)(srcTriangles[triangleDest] + vertexSegmentCount);
                        ++triangleDest;
                    }

                    vertexSegmentCount += segment.vertexCount;
                    vertexDest += segment.indexCount;
                }
            }

            Debug.Log(go.name + " : " + triangleDest);
            // The last argument counts indices, not triangles. OuterEdges steps through it three
            // at a time.
            try
            {
                OuterEdges(pc, triangles, srcVertices, vertexDest);
            }
            finally
            {
                triangles.Dispose();
            }
        }
    }

    static void OuterEdges(PolygonCollider2D polygonCollider, Unity.Collections.NativeArray<ushort> triangles, Unity.Collections.NativeSlice<Vector3> vertices, int triangleCount)
    {
        // The key is built from min and max, so A→B and B→A map to the same edge; the stored pair
        // keeps the direction first seen.
        Dictionary<string, KeyValuePair<int, int>> edgesDict = new Dictionary<string, KeyValuePair<int, int>>();
        // Find outer edges
        for (int i = 0; i < triangleCount; i += 3)
        {
            for (int j = 0; j < 3; ++j)
            {
                int ii = triangles[i + j];
                // Takes the next corner of the same triangle and wraps from the third back to the
                // first: for j = 2, i + 3 exceeds i + 2, so index i is used.
                int jj = triangles[(i + j + 1) > (i + 2) ? i : (i + j + 1)];
                string key = Mathf.Min(ii, jj) + ":" + Mathf.Max(ii, jj);
                // An edge shared by two triangles is seen twice and cancels out. Only boundary
                // edges, seen once, remain.
                if (edgesDict.ContainsKey(key))
                    edgesDict.Remove(key);
                else
                    edgesDict.Add(key, new KeyValuePair<int, int>(ii, jj));
            }
        }

        // Make connection table
        Dictionary<int, int> connections = new Dictionary<int, int>();
        // Maps each boundary edge's start vertex to its end vertex. If two edges start at the same
        // vertex, only the first one is kept.
        foreach (KeyValuePair<int, int> pair in edgesDict.Values)
        {
            if (!connections.ContainsKey(pair.Key))
                connections.Add(pair.Key, pair.Value);
        }

        // Assign Paths
        polygonCollider.pathCount = 0;
        // Tracing begins at vertex 0, so vertex 0 must start a boundary edge for the first lookup
        // to succeed.
        int from = 0;
        int current = from;
        // greatest is the highest vertex index reached so far. The next loop starts at greatest +
        // 1, which relies on each loop using a consecutive block of vertex indices.
        int greatest = from;
        List<Vector2> convexHullPoints = new List<Vector2>();

        while (true)
        {
            // Conversion to Vector2 drops the z coordinate.
            convexHullPoints.Add(vertices[current]);
            current = connections[current];
            if (current > greatest)
                greatest = current;

            if (current == from)
            {
                polygonCollider.pathCount++;
                polygonCollider.SetPath(polygonCollider.pathCount - 1, convexHullPoints.ToArray());
                convexHullPoints.Clear();

                // Tracing ends when no boundary edge starts just past the highest vertex used so
                // far.
                if (!connections.ContainsKey(greatest + 1))
                    break;

                from = greatest + 1;
                current = from;
            }
        }
    }
}
