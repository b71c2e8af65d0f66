// Stand-in for the Unity engine (not Unity itself): renderers, assets, particles, sound and canvas
// parts. Nothing is drawn or heard: they hold only what the scripts read back.
namespace UnityEngine
{
    public class Sprite : Object { }

    public class Texture : Object { }

    public class Font : Object { }

    public class AudioClip : Object { }

    public class Material : Object
    {
        /// <summary>
        /// Does nothing in this stub; in Unity it sets the named float property on the material's
        /// shader.
        /// </summary>
        public void SetFloat(string name, float value) { }
    }

    public class Renderer : Component
    {
        public bool enabled { get; set; } = true;
        public Material material { get; set; }
        public Bounds bounds { get { return new Bounds(Size()); } }
        /// <summary>
        /// The size is only the transform's local scale, ignoring any parent scale and what is
        /// drawn, unlike Unity, whose bounds enclose the rendered content in world space.
        /// </summary>
        internal virtual Vector3 Size() { return transform.localScale; }
    }

    // A sprite is a blank one-unit square, scaled by the transform.
    public class SpriteRenderer : Renderer
    {
        public Sprite sprite { get; set; }
        public Color color { get; set; } = Color.white;
        internal override Vector3 Size() { return sprite == null ? Vector3.zero : transform.localScale; }
    }

    public class ParticleSystemRenderer : Renderer { }

    public class GradientColorKey
    {
        public GradientColorKey(Color col, float time) { }
    }

    public class GradientAlphaKey
    {
        public GradientAlphaKey(float alpha, float time) { }
    }

    public class Gradient
    {
        public void SetKeys(GradientColorKey[] colorKeys, GradientAlphaKey[] alphaKeys) { }
    }

    public class LineRenderer : Renderer
    {
        Vector3[] positions = new Vector3[0];
        public int positionCount
        {
            get { return positions.Length; }
            set { System.Array.Resize(ref positions, value); }
        }
        public float startWidth { get; set; }
        public float endWidth { get; set; }
        public float widthMultiplier { get; set; } = 1f;
        public Gradient colorGradient { get; set; }
        public bool useWorldSpace { get; set; }
        public void SetPosition(int index, Vector3 position) { positions[index] = position; }
    }

    public class ParticleSystem : Component
    {
        float mainDuration = 5f;
        Color mainStartColor = Color.white;

        /// <summary>
        /// Emits nothing here, unlike Unity, which starts the particle system.
        /// </summary>
        public void Play() { }
        public MainModule main { get { return new MainModule(this); } }

        public struct MainModule
        {
            readonly ParticleSystem system;
            internal MainModule(ParticleSystem system) { this.system = system; }
            public float duration { get { return system.mainDuration; } set { system.mainDuration = value; } }
            public Color startColor { get { return system.mainStartColor; } set { system.mainStartColor = value; } }
        }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool isPlaying { get; private set; }
        /// <summary>
        /// isPlaying stays true until Stop, even with no clip, unlike Unity, where it turns false
        /// when playback ends.
        /// </summary>
        public void Play() { isPlaying = true; }
        public void Stop() { isPlaying = false; }
        public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) { }
    }

    public class CanvasGroup : Component
    {
        float groupAlpha = 1f;
        public float alpha { get { return groupAlpha; } set { groupAlpha = value < 0f ? 0f : value > 1f ? 1f : value; } }
    }

    public class CanvasRenderer : Component
    {
        public void SetAlpha(float alpha) { }
    }

    public enum TextAnchor { MiddleCenter = 4 }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color { get; set; } = Color.white;
        public RectTransform rectTransform { get { return transform as RectTransform; } }
        public CanvasRenderer canvasRenderer
        {
            get { return GetComponent<CanvasRenderer>() ?? gameObject.AddComponent<CanvasRenderer>(); }
        }
        // No fade is drawn.
        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }
    }

    public class Text : Graphic
    {
        public string text { get; set; } = "";
        public Font font { get; set; }
        public int fontSize { get; set; } = 14;
        public TextAnchor alignment { get; set; }
    }

    public class Image : Graphic
    {
        public Sprite sprite { get; set; }
    }

    public class Selectable : Behaviour
    {
        public bool interactable { get; set; } = true;
        public bool IsInteractable() { return interactable && enabled; }
    }

    public class Button : Selectable { }

    public class Scrollbar : Selectable
    {
        public float value { get; set; }
    }

    public class Slider : Selectable
    {
        public float value { get; set; }
    }

    public class CanvasScaler : Behaviour
    {
        public Vector2 referenceResolution { get; set; }
        public float matchWidthOrHeight { get; set; }
    }
}
