// Stand-in for UnityEngine's rendering parts: textures, materials, renderers, meshes, lights and
// cameras keep their state; nothing is drawn. A camera maps between world and screen points with
// its perspective, as Unity does; quality and device facts are set by the host.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    public class Texture2D : Texture
    {
    }

    public class RenderTexture : Texture
    {
        /// <summary>
        /// The sizes and depth are ignored and not kept, where Unity's RenderTexture stores them as
        /// width, height and depth.
        /// </summary>
        public RenderTexture(int width, int height, int depth) { }

        public bool isPowerOfTwo { get; set; }
        public bool isCubemap { get; set; }
        public bool useMipMap { get; set; }
    }

    /// <summary>
    /// Unity's Shader.Find gives null for an unknown name; this one makes and caches a shader for
    /// any name.
    /// </summary>
    public class Shader : Object
    {
        static readonly Dictionary<string, Shader> found = new Dictionary<string, Shader>();

        // Every shader a script names is there: no art is drawn.
        public static Shader Find(string name) => found.TryGetValue(name, out Shader s) ? s : found[name] = new Shader { name = name };
    }

    public class Material : Object
    {
        public Shader shader;

        readonly Dictionary<string, object> properties = new Dictionary<string, object>();

        Material() { }

        public Material(Material source)
        {
            name = source.name;
            shader = source.shader;
            foreach (var entry in source.properties) properties[entry.Key] = entry.Value;
        }

        public Color color
        {
            get => GetColor("_Color");
            set => SetColor("_Color", value);
        }

        public Vector2 mainTextureOffset
        {
            get => GetTextureOffset("_MainTex");
            set => SetTextureOffset("_MainTex", value);
        }

        public Texture mainTexture
        {
            get => properties.TryGetValue("_MainTex", out object t) ? (Texture)t : null;
            set => SetTexture("_MainTex", value);
        }

        public Color GetColor(string propertyName) => properties.TryGetValue(propertyName, out object c) ? (Color)c : Color.white;
        public void SetColor(string propertyName, Color color) => properties[propertyName] = color;
        public void SetTexture(string propertyName, Texture texture) => properties[propertyName] = texture;
        public Vector2 GetTextureOffset(string propertyName) => properties.TryGetValue(propertyName + "_Offset", out object o) ? (Vector2)o : Vector2.zero;
        public void SetTextureOffset(string propertyName, Vector2 offset) => properties[propertyName + "_Offset"] = offset;
    }

    public class Renderer : Behaviour
    {
        public Material sharedMaterial;
        bool ownMaterial;

        // The first use of material gives this renderer its own copy, as Unity does.
        public Material material
        {
            get
            {
                if (!ownMaterial && sharedMaterial)
                {
                    sharedMaterial = new Material(sharedMaterial) { name = sharedMaterial.name + " (Instance)" };
                    ownMaterial = true;
                }
                return sharedMaterial;
            }
            set
            {
                sharedMaterial = value;
                ownMaterial = true;
            }
        }

        public Material[] materials => new[] { material };

        // A unit cube on the transform, as the placeholder mesh is.
        public Bounds bounds => new Bounds(transform.position, Collider.Abs(transform.lossyScale));

        // Whether the main camera sees the bounds' centre: in front of it and inside its view.
        public bool isVisible
        {
            get
            {
                // Unity calls a renderer visible when any camera, the scene view included, would
                // draw any part of it; here only the main camera and the bounds' centre count, so
                // an object half off screen can read false.
                Camera camera = Camera.main;
                if (!camera || !gameObject.activeInHierarchy) return false;
                Vector3 at = camera.WorldToViewportPoint(bounds.center);
                return at.z > 0f && at.z <= camera.farClipPlane && at.x >= 0f && at.x <= 1f && at.y >= 0f && at.y <= 1f;
            }
        }

        internal bool wasVisible;
    }

    public class MeshRenderer : Renderer
    {
    }

    public class SkinnedMeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        readonly Dictionary<int, Vector3> positions = new Dictionary<int, Vector3>();

        public void SetPosition(int index, Vector3 position) => positions[index] = position;
    }

    public class Mesh : Object
    {
        public Vector3[] vertices = new Vector3[0];
        public int[] triangles = new int[0];

        /// <summary>
        /// Empty: this Mesh keeps no bounds, where Unity recomputes them from the vertices.
        /// </summary>
        public void RecalculateBounds() { }
    }

    public class MeshFilter : Component
    {
        public Mesh sharedMesh;
        bool ownMesh;

        // The first use of mesh gives this filter its own copy, as Unity does.
        public Mesh mesh
        {
            get
            {
                if (!ownMesh && sharedMesh)
                {
                    // Only the vertices are cloned; the copy shares its triangles array with the
                    // source, where Unity's instance owns its own data.
                    sharedMesh = new Mesh { name = sharedMesh.name + " Instance", vertices = (Vector3[])sharedMesh.vertices.Clone(), triangles = sharedMesh.triangles };
                    ownMesh = true;
                }
                return sharedMesh;
            }
            set
            {
                sharedMesh = value;
                ownMesh = true;
            }
        }
    }

    public class TextMesh : Component
    {
        string shown = "";

        public string text
        {
            get => shown;
            set => Trace.Changed(ref shown, value, "text", name);
        }
    }

    public enum LightShadows { None }

    public class Light : Behaviour
    {
        public LightShadows shadows;
    }

    public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

    public class Camera : Behaviour
    {
        public float fieldOfView = 60f;
        public float orthographicSize = 5f;
        public float farClipPlane = 1000f;
        public int cullingMask = -1;
        public CameraClearFlags clearFlags = CameraClearFlags.Skybox;
        public Color backgroundColor = new Color(0.19f, 0.3f, 0.47f, 0f);

        // The first enabled camera tagged MainCamera.
        public static Camera main
        {
            get
            {
                foreach (GameObject go in GameObject.FindGameObjectsWithTag("MainCamera"))
                {
                    var camera = go.GetComponent<Camera>();
                    if (camera && camera.enabled) return camera;
                }
                return null;
            }
        }

        // Half the screen height over the distance at which the view is one unit tall.
        float Scale => Screen.height / 2f / Mathf.Tan(fieldOfView * Mathf.Deg2Rad / 2f);

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            Vector3 local = transform.InverseTransformPoint(position);
            return new Vector3(Screen.width / 2f + local.x / local.z * Scale, Screen.height / 2f + local.y / local.z * Scale, local.z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 screen = WorldToScreenPoint(position);
            return new Vector3(screen.x / Screen.width, screen.y / Screen.height, screen.z);
        }

        public Vector3 ViewportToWorldPoint(Vector3 position) =>
            ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, position.z));

        public Ray ViewportPointToRay(Vector3 position)
        {
            Vector3 far = ScreenToWorldPoint(new Vector3(position.x * Screen.width, position.y * Screen.height, 1f));
            // The ray starts at the camera's position, where Unity's starts on the near clip
            // plane.
            return new Ray(transform.position, far - transform.position);
        }

        public Vector3 ScreenToWorldPoint(Vector3 position)
        {
            float depth = position.z;
            return transform.TransformPoint(new Vector3((position.x - Screen.width / 2f) * depth / Scale, (position.y - Screen.height / 2f) * depth / Scale, depth));
        }

        // Nothing is drawn, so the cubemap keeps what it had.
        public bool RenderToCubemap(RenderTexture cubemap, int faceMask) => true;
    }

    public enum HideFlags { None = 0, HideAndDontSave = 61 }

    public static class SystemInfo
    {
        public static bool supportsRenderTextures { get; set; } = true;
    }

    public static class QualitySettings
    {
        public static int currentLevel { get; set; }

        public static int GetQualityLevel() => currentLevel;
    }

    // Gizmos are drawn in the editor only.
    public static class Gizmos
    {
        public static Color color { get; set; }

        public static void DrawWireCube(Vector3 center, Vector3 size) { }
        public static void DrawSphere(Vector3 center, float radius) { }
        public static void DrawIcon(Vector3 center, string name) { }
    }
}
