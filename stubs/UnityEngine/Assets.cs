// Stands in for Unity's blank assets: Sprite, Material, AudioClip, RuntimeAnimatorController, Mesh (nothing is drawn or played).
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        internal Sprite() { }
    }

    public class Material : Object
    {
        private readonly Dictionary<string, object> m_Properties = new Dictionary<string, object>();

        public Color color { get; set; } = Color.white;
        public Vector2 mainTextureScale { get; set; } = Vector2.one;

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            mainTextureScale = source.mainTextureScale;
            m_Properties = new Dictionary<string, object>(source.m_Properties);
        }

        internal Material() { }

        internal override Object CloneAsset() { return new Material(this); }

        public void SetColor(string name, Color value) { m_Properties[name] = value; }
        public void SetFloat(string name, float value) { m_Properties[name] = value; }
    }

    public sealed class AudioClip : Object
    {
        /// <summary>
        /// Always 0 in this stub, unlike Unity, where it is the clip's length in seconds.
        /// </summary>
        public float length { get { return 0f; } }

        internal AudioClip() { }
    }

    public class RuntimeAnimatorController : Object
    {
        protected RuntimeAnimatorController() { }
    }

    public sealed class Mesh : Object
    {
        public Mesh() { }

        public Rendering.IndexFormat indexFormat { get; set; }

        /// <summary>
        /// Does nothing here; Unity fills this mesh with the combined meshes.
        /// </summary>
        public void CombineMeshes(CombineInstance[] combine, bool mergeSubMeshes) { }
    }

    public struct CombineInstance
    {
        public Mesh mesh { get; set; }
        public Matrix4x4 transform { get; set; }
    }
}

namespace UnityEngine.Rendering
{
    public enum IndexFormat { UInt16, UInt32 }
}
