// Stand-in for Unity's rendering (nothing is drawn: renderers, materials and cameras keep state only).
using System.Linq;

namespace UnityEngine
{
    public class Renderer : Component
    {
        [SerializeField] Material m_Material;
        [SerializeField] Bounds m_Bounds;
        [System.NonSerialized] Material instance;
        // Unity's bounds are computed from the mesh; here the host sets them.
        public Bounds bounds { get { return m_Bounds; } set { m_Bounds = value; } }
        public Material sharedMaterial { get { return m_Material; } set { m_Material = value; instance = null; } }

        // Like Unity: the first read makes this renderer's own copy of the shared material.
        public Material material
        {
            get
            {
                if (instance == null || m_Material != instance)
                    instance = m_Material = m_Material != null ? new Material(m_Material) : new Material();
                return instance;
            }
            set { sharedMaterial = value; }
        }
    }

    public class MeshRenderer : Renderer { }

    public class Material : Object
    {
        public Color color = Color.white;
        public Material() { }
        public Material(Material source) { name = source.name; color = source.color; }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public class Texture2D : Texture
    {
    }

    public class RenderTexture : Texture
    {
        public int depth;
        public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; this.depth = depth; }
    }

    public class Sprite : Object { }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public RenderTexture targetTexture;

        // The first active, enabled camera tagged "MainCamera".
        public static Camera main
        {
            get { return FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.gameObject.activeInHierarchy && c.CompareTag("MainCamera")); }
        }

        public int pixelWidth { get { return targetTexture != null ? targetTexture.width : Screen.width; } }
        public int pixelHeight { get { return targetTexture != null ? targetTexture.height : Screen.height; } }
    }

    // The host sets the size.
    public static class Screen
    {
        public static int width { get; set; } = 1920;
        public static int height { get; set; } = 1080;
    }
}
