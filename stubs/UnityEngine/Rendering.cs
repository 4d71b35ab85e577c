// Stands in for Unity's rendering components as plain holders (nothing is drawn): Renderer, MeshRenderer, MeshFilter, LineRenderer, Light, Camera (Camera.main and its screen maths).
using System;

namespace UnityEngine
{
    public class Renderer : Component
    {
        private Material[] m_Materials = new Material[0];
        private bool m_Instanced;

        public bool enabled { get; set; } = true;

        // No mesh is known: the world box around the object's unit cube.
        public Bounds bounds
        {
            get
            {
                Bounds b = new Bounds(transform.position, Vector3.zero);
                for (int i = 0; i < 8; i++)
                {
                    b.Encapsulate(transform.TransformPoint(new Vector3((i & 1) - 0.5f, ((i >> 1) & 1) - 0.5f, ((i >> 2) & 1) - 0.5f)));
                }
                return b;
            }
        }

        public Material sharedMaterial
        {
            get { return m_Materials.Length > 0 ? m_Materials[0] : null; }
            set { m_Materials = new[] { value }; m_Instanced = false; }
        }

        public Material[] sharedMaterials
        {
            get { return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); m_Instanced = false; }
        }

        // As in Unity, the first read makes the renderer's own copies of its materials.
        public Material material
        {
            get { Instance(); return m_Materials[0]; }
            set { m_Materials = new[] { value }; m_Instanced = true; }
        }

        public Material[] materials
        {
            get { Instance(); return (Material[])m_Materials.Clone(); }
            set { m_Materials = (Material[])value.Clone(); m_Instanced = true; }
        }

        private void Instance()
        {
            if (m_Instanced) return;
            if (m_Materials.Length == 0) m_Materials = new[] { new Material { name = "Default-Material" } };
            for (int i = 0; i < m_Materials.Length; i++)
            {
                Material m = m_Materials[i];
                m_Materials[i] = m == null ? null : new Material(m) { name = m.name + " (Instance)" };
            }
            m_Instanced = true;
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh { get; set; }

        /// <summary>
        /// Unity's mesh getter gives the filter its own copy of the shared mesh on first read,
        /// while here mesh reads and writes sharedMesh itself, so changes reach every user of that
        /// mesh.
        /// </summary>
        public Mesh mesh
        {
            get { return sharedMesh; }
            set { sharedMesh = value; }
        }
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] m_Positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position) { m_Positions[index] = position; }
    }

    public class Light : Behaviour
    {
        public float intensity { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
    }

    public class Camera : Behaviour
    {
        internal static Camera s_Main;

        public float fieldOfView { get; set; } = 60f;
        public bool orthographic { get; set; }
        public float orthographicSize { get; set; } = 5f;
        public float nearClipPlane { get; set; } = 0.3f;
        /// <summary>
        /// Unity's aspect can be set and follows the camera's viewport rect, while here it is
        /// read-only and always the screen's width over its height.
        /// </summary>
        public float aspect { get { return Screen.width / (float)Screen.height; } }

        // The first enabled camera tagged MainCamera; when the scene has none, a placeholder "Main Camera" (made again after a scene load).
        public static Camera main
        {
            get
            {
                if (s_Main != null && s_Main.isActiveAndEnabled && s_Main.CompareTag("MainCamera")) return s_Main;
                foreach (GameObject go in EngineLoop.AllObjects)
                {
                    if (go.tag != "MainCamera" || !go.activeInHierarchy) continue;
                    foreach (Component c in go.m_Components)
                    {
                        if (c is Camera cam && cam.enabled) return s_Main = cam;
                    }
                }
                // Unity gives null when no enabled camera is tagged MainCamera, while this stub
                // makes and returns a placeholder camera instead.
                GameObject placeholder = new GameObject("Main Camera");
                placeholder.m_IsPlaceholder = true;
                placeholder.tag = "MainCamera";
                return s_Main = placeholder.AddComponent<Camera>();
            }
        }

        private float HalfHeightAt(float depth)
        {
            return orthographic ? orthographicSize : depth * (float)Math.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad);
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Transform t = transform;
            Vector3 v = Quaternion.Inverse(t.rotation) * (position - t.position);
            float h = HalfHeightAt(v.z);
            if (h == 0f) return new Vector3(Screen.width * 0.5f, Screen.height * 0.5f, v.z);
            return new Vector3((v.x / (h * aspect) + 1f) * 0.5f * Screen.width, (v.y / h + 1f) * 0.5f * Screen.height, v.z);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float h = HalfHeightAt(position.z);
            float nx = position.x / Screen.width * 2f - 1f;
            float ny = position.y / Screen.height * 2f - 1f;
            Vector3 v = new Vector3(nx * h * aspect, ny * h, position.z);
            return transform.position + transform.rotation * v;
        }

        public Ray ScreenPointToRay(Vector3 pos)
        {
            Vector3 origin = ScreenToWorldPoint(new Vector3(pos.x, pos.y, nearClipPlane));
            Vector3 direction = orthographic ? transform.forward : origin - transform.position;
            return new Ray(origin, direction);
        }
    }
}
