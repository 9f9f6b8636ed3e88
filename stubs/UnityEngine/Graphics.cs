// Stand-in for the Unity engine (UnityEngine): the orthographic camera, textures with real pixels
// (PNG through BigGustave), sprites, and renderers, text and audio that keep their settings but
// draw and sound nothing. Reading the screen gives blank pixels.
using System;
using System.Collections.Generic;
using System.IO;
using BigGustave;

namespace UnityEngine
{
    /// <summary>
    /// Camera.main takes the first Camera on any active object and ignores the tag and the enabled
    /// flag, while Unity takes the first enabled camera tagged MainCamera.
    /// </summary>
    public class Camera : Behaviour
    {
        public bool orthographic = true;
        public float orthographicSize = 5f;

        public float aspect => (float)Screen.width / Screen.height;

        /// <summary>
        /// The first active camera of the scene.
        /// </summary>
        public static Camera main => (Camera)FindObjectOfType(typeof(Camera));

        /// <summary>
        /// Uses orthographic projection whatever orthographic holds, and no rotation; Unity
        /// projects in perspective when orthographic is false.
        /// </summary>
        public Vector3 ScreenToWorldPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(c.x + (p.x / Screen.width * 2f - 1f) * orthographicSize * aspect,
                c.y + (p.y / Screen.height * 2f - 1f) * orthographicSize, c.z + p.z);
        }

        public Vector3 WorldToScreenPoint(Vector3 p)
        {
            var c = transform.position;
            return new Vector3(((p.x - c.x) / (orthographicSize * aspect) + 1f) * 0.5f * Screen.width,
                ((p.y - c.y) / orthographicSize + 1f) * 0.5f * Screen.height, p.z - c.z);
        }
    }

    public enum TextureFormat { ARGB32 = 5, RGBA32 = 4, RGB24 = 3 }
    public enum TextureWrapMode { Repeat, Clamp }
    public enum FilterMode { Point, Bilinear, Trilinear }

    public class Texture : Object
    {
        public int width { get; protected set; }
        public int height { get; protected set; }
        public TextureWrapMode wrapMode;
        public FilterMode filterMode = FilterMode.Bilinear;
    }

    /// <summary>
    /// Pixels are kept bottom row first, as in the engine.
    /// </summary>
    public class Texture2D : Texture
    {
        Color[] _pixels;
        public TextureFormat format { get; }

        public Texture2D(int width, int height) : this(width, height, TextureFormat.RGBA32, true) { }

        public Texture2D(int width, int height, TextureFormat format, bool mipChain)
        {
            this.width = width;
            this.height = height;
            this.format = format;
            _pixels = new Color[width * height];
        }

        int Wrap(int v, int size) => wrapMode == TextureWrapMode.Repeat ? ((v % size) + size) % size : Math.Clamp(v, 0, size - 1);

        public Color GetPixel(int x, int y) => _pixels[Wrap(y, height) * width + Wrap(x, width)];
        public Color[] GetPixels() => (Color[])_pixels.Clone();
        public Color[] GetPixels(int miplevel) => GetPixels();
        /// <summary>
        /// The array is taken at any length while width and height stay as they were; Unity rejects
        /// an array shorter than width times height.
        /// </summary>
        public void SetPixels(Color[] colors) => _pixels = (Color[])colors.Clone();
        public void SetPixels(Color[] colors, int miplevel) => SetPixels(colors);
        public void Apply() { }

        /// <summary>
        /// Interpolates between the four nearest pixel centres.
        /// </summary>
        public Color GetPixelBilinear(float u, float v)
        {
            float x = u * width - 0.5f, y = v * height - 0.5f;
            int x0 = (int)Math.Floor(x), y0 = (int)Math.Floor(y);
            float tx = x - x0, ty = y - y0;
            var bottom = Color.Lerp(GetPixel(x0, y0), GetPixel(x0 + 1, y0), tx);
            var top = Color.Lerp(GetPixel(x0, y0 + 1), GetPixel(x0 + 1, y0 + 1), tx);
            return Color.Lerp(bottom, top, ty);
        }

        /// <summary>
        /// Nothing is drawn, so the screen reads blank.
        /// </summary>
        public void ReadPixels(Rect source, int destX, int destY)
        {
            for (int y = 0; y < (int)source.height && destY + y < height; y++)
                for (int x = 0; x < (int)source.width && destX + x < width; x++)
                    _pixels[(destY + y) * width + destX + x] = Color.clear;
        }

        public bool LoadImage(byte[] data)
        {
            // Only PNG is read here, and a bad file throws from Png.Open; Unity also reads JPG and
            // returns false on failure.
            var png = Png.Open(new MemoryStream(data));
            width = png.Width;
            height = png.Height;
            _pixels = new Color[width * height];
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var p = png.GetPixel(x, height - 1 - y);
                    _pixels[y * width + x] = new Color(p.R / 255f, p.G / 255f, p.B / 255f, p.A / 255f);
                }
            return true;
        }

        public byte[] EncodeToPNG()
        {
            var builder = PngBuilder.Create(width, height, true);
            for (int y = 0; y < height; y++)
                for (int x = 0; x < width; x++)
                {
                    var c = _pixels[y * width + x];
                    builder.SetPixel(new Pixel(ToByte(c.r), ToByte(c.g), ToByte(c.b), ToByte(c.a), false), x, height - 1 - y);
                }
            var stream = new MemoryStream();
            builder.Save(stream);
            return stream.ToArray();
        }

        static byte ToByte(float f) => (byte)Math.Round(Math.Clamp(f, 0f, 1f) * 255f);
    }

    /// <summary>
    /// 100 pixels a world unit.
    /// </summary>
    public class Sprite : Object
    {
        public Texture2D texture { get; private set; }
        public Rect rect { get; private set; }
        public Bounds bounds { get; private set; }

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            var size = new Vector3(rect.width / 100f, rect.height / 100f, 0);
            var center = new Vector3((0.5f - pivot.x) * size.x, (0.5f - pivot.y) * size.y, 0);
            return new Sprite { texture = texture, rect = rect, bounds = new Bounds(center, size), name = texture.name };
        }
    }

    /// <summary>
    /// Keeps its keywords, floats and textures.
    /// </summary>
    public class Material : Object
    {
        readonly HashSet<string> _keywords = new HashSet<string>();
        readonly Dictionary<string, float> _floats = new Dictionary<string, float>();
        readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();

        public Material() { }

        public Material(Material source)
        {
            _keywords.UnionWith(source._keywords);
            foreach (var f in source._floats) _floats[f.Key] = f.Value;
            foreach (var t in source._textures) _textures[t.Key] = t.Value;
        }

        public void EnableKeyword(string keyword) => _keywords.Add(keyword);
        public void DisableKeyword(string keyword) => _keywords.Remove(keyword);
        public bool IsKeywordEnabled(string keyword) => _keywords.Contains(keyword);
        public void SetFloat(string name, float value) => _floats[name] = value;
        public void SetTexture(string name, Texture value) => _textures[name] = value;
    }

    public class Gradient { }

    public enum LineTextureMode { Stretch, Tile, DistributePerSegment, RepeatPerSegment }
    public enum LineAlignment { View, TransformZ }
    public enum MotionVectorGenerationMode { Camera, Object, ForceNoMotion }

    namespace Rendering
    {
        public enum ShadowCastingMode { Off, On, TwoSided, ShadowsOnly }
        public enum LightProbeUsage { Off, BlendProbes, UseProxyVolume, CustomProvided = 4 }
        public enum ReflectionProbeUsage { Off, BlendProbes, BlendProbesAndSkybox, Simple }
    }

    /// <summary>
    /// Draws nothing. Its material, as in the engine, is its own copy made on first use.
    /// </summary>
    public class Renderer : Component
    {
        public bool enabled = true;
        public Material sharedMaterial;
        public Material[] sharedMaterials = new Material[0];
        [NonSerialized] Material _material;
        public int sortingOrder;
        public int sortingLayerID;
        public string sortingLayerName = "Default";
        public Rendering.ShadowCastingMode shadowCastingMode;
        public bool receiveShadows;
        public int lightmapIndex = -1;
        public int realtimeLightmapIndex = -1;
        public Vector4 lightmapScaleOffset;
        public Vector4 realtimeLightmapScaleOffset;
        public MotionVectorGenerationMode motionVectorGenerationMode;
        public Rendering.LightProbeUsage lightProbeUsage;
        public Rendering.ReflectionProbeUsage reflectionProbeUsage;
        public GameObject lightProbeProxyVolumeOverride;
        public Transform probeAnchor;

        public Material material
        {
            // sharedMaterial still names the original after the copy is made, unlike Unity, where
            // the renderer switches to the copy and sharedMaterial returns it.
            get => _material ??= sharedMaterial == null ? new Material() : new Material(sharedMaterial);
            set => _material = value;
        }

        /// <summary>
        /// materials returns sharedMaterials itself, unlike Unity, which hands out per-renderer
        /// copies; sharedMaterial here is also a separate field, not the first entry of
        /// sharedMaterials.
        /// </summary>
        public Material[] materials { get => sharedMaterials; set => sharedMaterials = value; }
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MeshRenderer : Renderer { }

    public class LineRenderer : Renderer
    {
        public float startWidth = 1f;
        public float endWidth = 1f;
        public float widthMultiplier = 1f;
        public Color startColor = Color.white;
        public Color endColor = Color.white;
        public Gradient colorGradient = new Gradient();
        public bool useWorldSpace = true;
        public bool loop;
        public int numCornerVertices;
        public int numCapVertices;
        public LineTextureMode textureMode;
        public LineAlignment alignment;
        public Vector3[] positions = new Vector3[0];

        public int positionCount
        {
            get => positions.Length;
            set => Array.Resize(ref positions, value);
        }

        public int GetPositions(Vector3[] destination)
        {
            int n = Math.Min(destination.Length, positions.Length);
            Array.Copy(positions, destination, n);
            return n;
        }

        /// <summary>
        /// Replaces the whole array, so positionCount changes to the source length; in Unity
        /// positionCount must be set first, and this call does not change it.
        /// </summary>
        public void SetPositions(Vector3[] source) => positions = (Vector3[])source.Clone();
    }

    public class TextMesh : Component
    {
        public string text = "";
        public Color color = Color.white;
    }

    public class CanvasRenderer : Component { }

    public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
    public enum HorizontalWrapMode { Wrap, Overflow }
    public enum VerticalWrapMode { Truncate, Overflow }
    public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }

    namespace UI
    {
        public class Text : MonoBehaviour
        {
            public TextAnchor alignment;
            public HorizontalWrapMode horizontalOverflow;
            public VerticalWrapMode verticalOverflow;
            public FontStyle fontStyle;
        }
    }

    public class AudioClip : Object { }

    /// <summary>
    /// Sounds nothing; logs each clip it plays.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool loop;
        public float volume = 1f;
        public void Play() => Debug.Log("[sound] plays " + clip?.name);

        public void Stop() { }

        public void PlayOneShot(AudioClip clip, float volumeScale) => Debug.Log("[sound] plays " + clip?.name);
    }
}
