/*
 * Merges all child meshes into one mesh on this object at Start, hiding the children and giving
 * the new renderer their materials. Each filter becomes its own submesh, so submesh i draws with
 * the material of renderer i. Vertices are baked with world matrices, so the result lines up with
 * the children only while this object has an identity transform.
 */
using UnityEngine;

public class GarnozoMergeMesh : MonoBehaviour
{
    void Start()
    {
        MeshRenderer[] meshRendererChcildren = GetComponentsInChildren<MeshRenderer>();

        Material[] materials = new Material[meshRendererChcildren.Length];

        for (int i = 0; i < meshRendererChcildren.Length; i++)
        {
            materials[i] = meshRendererChcildren[i].sharedMaterial;
        }

        MeshFilter[] meshFilters;

        meshFilters = GetComponentsInChildren<MeshFilter>();

        CombineInstance[] combine = new CombineInstance[meshFilters.Length];
        for (int i = 0; i < meshFilters.Length; i++)
        {
            combine[i].mesh = meshFilters[i].sharedMesh;
            combine[i].transform = meshFilters[i].transform.localToWorldMatrix;
            meshFilters[i].gameObject.SetActive(false);
        }

        MeshRenderer meshRenderer = this.gameObject.AddComponent<MeshRenderer>();
        MeshFilter meshFilter = this.gameObject.AddComponent<MeshFilter>();
        meshFilter.mesh = new Mesh();
        meshFilter.mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;

        meshFilter.mesh.CombineMeshes(combine, false);
        this.gameObject.SetActive(true);
        meshRenderer.sharedMaterials = materials;
    }
}
