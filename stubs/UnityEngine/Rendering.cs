// Stand-in for Unity's rendering classes: Camera, Light, the renderers, RenderSettings,
// QualitySettings, Screen and SystemInfo keep their settable state; nothing is drawn. The quality
// level and the screen mode are kept across runs, as the engine keeps them, among the saved
// PlayerPrefs. The host says whether a graphics device exists (-nographics gives GraphicsDeviceType.Null).
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Rendering;

namespace UnityEngine.Rendering
{
    public enum GraphicsDeviceType { OpenGLES2 = 8, OpenGLES3 = 11, Metal = 16, OpenGLCore = 17, Direct3D11 = 2, Null = 4, Vulkan = 21 }
}

namespace UnityEngine
{
    public enum LightType { Spot = 0, Directional = 1, Point = 2, Area = 3 }
    public enum LightRenderMode { Auto = 0, ForcePixel = 1, ForceVertex = 2 }

    public partial class Camera : Behaviour
    {
        /// <summary>The first enabled camera tagged MainCamera.</summary>
        public static Camera main => Object.FindObjectsOfType<Camera>().FirstOrDefault(c => c.enabled && c.CompareTag("MainCamera"));

        public float fieldOfView { get; set; } = 60f;
        public float orthographicSize { get; set; } = 5f;
        public bool orthographic { get; set; }
        public float nearClipPlane { get; set; } = 0.3f;
        public float farClipPlane { get; set; } = 1000f;
        public int cullingMask { get; set; } = -1;
        public Color backgroundColor { get; set; } = Color.black;
        public float depth { get; set; }
        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>A plain perspective projection onto the screen's pixels.</summary>
        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            // Orthographic mode and the camera's viewport rect are not taken into account, unlike
            // Unity, which applies both.
            Vector3 local = transform.InverseTransformPoint(position);
            float z = local.z;
            float scale = Screen.height / 2f / Mathf.Max(1E-4f, (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f));
            float d = Mathf.Abs(z) < 1E-4f ? 1E-4f : z;
            return new Vector3(Screen.width / 2f + local.x / d * scale, Screen.height / 2f + local.y / d * scale, z);
        }

        public Vector3 WorldToViewportPoint(Vector3 position)
        {
            Vector3 s = WorldToScreenPoint(position);
            return new Vector3(s.x / Screen.width, s.y / Screen.height, s.z);
        }

        /// <summary>
        /// The ray always starts at the camera's own position and uses a perspective direction,
        /// while Unity starts it on the near clip plane and, for an orthographic camera, sends
        /// every ray straight along the view direction.
        /// </summary>
        public Ray ScreenPointToRay(Vector3 position)
        {
            float scale = Screen.height / 2f / Mathf.Max(1E-4f, (float)Math.Tan(fieldOfView * Mathf.Deg2Rad / 2f));
            Vector3 local = new Vector3((position.x - Screen.width / 2f) / scale, (position.y - Screen.height / 2f) / scale, 1f);
            return new Ray(transform.position, transform.TransformDirection(local).normalized);
        }
    }

    public partial class Light : Behaviour
    {
        public LightType type { get; set; } = LightType.Point;
        public Color color { get; set; } = Color.white;
        public float intensity { get; set; } = 1f;
        public float range { get; set; } = 10f;
        public float spotAngle { get; set; } = 30f;
        public LightRenderMode renderMode { get; set; }
        public Flare flare { get; set; }
    }

    public partial class Flare : Object { }

    public partial class LensFlare : Behaviour
    {
        public float brightness { get; set; } = 1f;
        public Color color { get; set; } = Color.white;
        public Flare flare { get; set; }
    }

    public partial class Renderer : Component
    {
        Material[] materialsValue;
        public bool enabled { get; set; } = true;

        /// <summary>One blank material until the game sets others.</summary>
        public Material[] sharedMaterials
        {
            get { return materialsValue ?? (materialsValue = new[] { new Material { name = name } }); }
            set { materialsValue = value; }
        }

        /// <summary>
        /// materials and material give back the shared array and its first entry, while Unity gives
        /// copies made for this renderer alone, so a change here reaches every user of the shared
        /// material.
        /// </summary>
        public Material[] materials { get { return sharedMaterials; } set { sharedMaterials = value; } }
        public Material material { get { return sharedMaterials.FirstOrDefault(); } set { sharedMaterials = new[] { value }; } }

        /// <summary>
        /// A box centred on the position, with the lossy scale as its size, where Unity computes
        /// the world box from the drawn geometry.
        /// </summary>
        public Bounds bounds => new Bounds(transform.position, transform.lossyScale);
    }

    public partial class MeshRenderer : Renderer { }

    public partial class MeshFilter : Component
    {
        public Mesh mesh { get; set; } = new Mesh();
    }

    public partial class SkinnedMeshRenderer : Renderer
    {
    }

    public partial class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        public bool flipX { get; set; }
    }

    public partial class LineRenderer : Renderer
    {
        public float startWidth { get; set; } = 1f;
        public float endWidth { get; set; } = 1f;
        public Color startColor { get; set; } = Color.white;
        public Color endColor { get; set; } = Color.white;
    }

    public partial class Terrain : Behaviour
    {
        public float detailObjectDistance { get; set; } = 80f;
    }

    public static partial class RenderSettings
    {
        public static bool fog { get; set; }
        public static Color fogColor { get; set; } = Color.gray;
        public static Material skybox { get; set; }
        public static Color ambientLight { get; set; } = Color.gray;
        public static float ambientIntensity { get; set; } = 1f;
        public static Light sun { get; set; }
    }

    public static partial class QualitySettings
    {
        /// <summary>
        /// A fixed list of six levels, while Unity takes the names from the project's quality
        /// settings.
        /// </summary>
        public static string[] names => new[] { "Very Low", "Low", "Medium", "High", "Very High", "Ultra" };
        public static int GetQualityLevel() => PlayerPrefs.GetInt("Engine.QualityLevel", 3);
        public static void SetQualityLevel(int index) => SetQualityLevel(index, true);
        /// <summary>
        /// applyExpensiveChanges is ignored, whereas in Unity false holds back costly changes such
        /// as anti-aliasing.
        /// </summary>
        public static void SetQualityLevel(int index, bool applyExpensiveChanges) => PlayerPrefs.SetInt("Engine.QualityLevel", Mathf.Clamp(index, 0, names.Length - 1));
    }

    public partial struct Resolution
    {
        public int width { get; set; }
        public int height { get; set; }
        public int refreshRate { get; set; }
        public override string ToString() => width + " x " + height + " @ " + refreshRate + "Hz";
    }

    public static partial class Screen
    {
        public static int width { get; private set; } = 1280;
        public static int height { get; private set; } = 720;
        public static bool fullScreen
        {
            get { return PlayerPrefs.GetInt("Engine.FullScreen") == 1; }
            set { PlayerPrefs.SetInt("Engine.FullScreen", value ? 1 : 0); }
        }

        /// <summary>
        /// A fixed list of three modes, where Unity lists the ones the monitor supports.
        /// </summary>
        public static Resolution[] resolutions => new[]
        {
            new Resolution { width = 800, height = 600, refreshRate = 60 },
            new Resolution { width = 1280, height = 720, refreshRate = 60 },
            new Resolution { width = 1920, height = 1080, refreshRate = 60 },
        };

        /// <summary>
        /// Width and height change at once, where Unity applies a new resolution at the end of the
        /// frame.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen)
        {
            width = w;
            height = h;
            fullScreen = fullscreen;
        }
    }

    public static partial class SystemInfo
    {
        /// <summary>Host side: false when the player runs with -nographics.</summary>
        public static bool HasGraphicsDevice { get; set; } = true;

        public static GraphicsDeviceType graphicsDeviceType => HasGraphicsDevice ? GraphicsDeviceType.OpenGLCore : GraphicsDeviceType.Null;
        public static string deviceModel => "Stand-in PC";
        public static string deviceName => Environment.MachineName;
        public static int graphicsMemorySize => HasGraphicsDevice ? 1024 : 0;
        public static int graphicsShaderLevel => HasGraphicsDevice ? 50 : 0;
        public static int processorCount => Environment.ProcessorCount;
        public static int processorFrequency => 2000;
        /// <summary>
        /// The process architecture, where Unity reports the processor's model name.
        /// </summary>
        public static string processorType => System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString();
        public static int systemMemorySize => (int)(GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (1024 * 1024));
    }

    public static partial class Gizmos
    {
        public static Color color { get; set; } = Color.white;
        public static void DrawSphere(Vector3 center, float radius) { }
    }
}
