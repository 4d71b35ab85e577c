/*
 * Hides this object's MeshRenderer while the player's x and z lie strictly inside its bounds;
 * height is ignored.
 */
using UnityEngine;

public class MeshConceal : MonoBehaviour
{
    private MeshRenderer mesh;
    private Bounds bounds;

    void Start()
    {
        mesh = this.gameObject.GetComponent<MeshRenderer>();
    }

    /// <summary>
    /// The cover is hidden while the player stands under it.
    /// </summary>
    void Update()
    {
        if (UiManager._Instance.player == null)
            return;
        if (mesh.enabled)
        {
            // Bounds are refreshed only while the mesh shows, so while hidden the test uses the
            // last visible footprint.
            bounds = mesh.bounds;
        }
        Vector3 p = UiManager._Instance.player.transform.position;
        mesh.enabled = !(p.x > bounds.min.x && p.x < bounds.max.x && p.z > bounds.min.z && p.z < bounds.max.z);
    }
}
