// Stand-in for Unity's Sprite, AudioClip and Material: blank placeholders with a name (and a size or length, or a colour and named floats).
namespace UnityEngine
{
    public sealed class Sprite : Object
    {
        const float PixelsPerUnit = 100f;
        [SerializeField] Rect m_Rect;

        public Sprite(string name) : this(name, Vector2.zero) { }
        /// <summary>A blank sprite of the given size in pixels (100 pixels to a world unit, centred pivot).</summary>
        public Sprite(string name, Vector2 pixelSize)
        {
            this.name = name;
            m_Rect = new Rect(0, 0, pixelSize.x, pixelSize.y);
        }
        Sprite() { }

        public Rect rect { get { return m_Rect; } }
        public Bounds bounds { get { return new Bounds(Vector3.zero, new Vector3(m_Rect.width / PixelsPerUnit, m_Rect.height / PixelsPerUnit, 0)); } }
    }

    public sealed class AudioClip : Object
    {
        [SerializeField] float m_Length;

        public AudioClip(string name) : this(name, 0f) { }
        /// <summary>A silent clip that lasts the given seconds.</summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            m_Length = length;
        }
        AudioClip() { }

        public float length { get { return m_Length; } }
    }

    public class Material : Object
    {
        [SerializeField] Color m_Color = Color.white;

        public Material(string name) { this.name = name; }
        Material() { }

        public Color color { get { return m_Color; } set { m_Color = value; } }

        /// <summary>A named float of the shader (such as "_Brightness"); 0 until set.</summary>
        public void SetFloat(string name, float value)
        {
            int i = m_FloatNames.IndexOf(name);
            if (i < 0) { m_FloatNames.Add(name); m_Floats.Add(value); }
            else m_Floats[i] = value;
        }
        public float GetFloat(string name) { int i = m_FloatNames.IndexOf(name); return i < 0 ? 0f : m_Floats[i]; }
        [SerializeField] System.Collections.Generic.List<string> m_FloatNames = new System.Collections.Generic.List<string>();
        [SerializeField] System.Collections.Generic.List<float> m_Floats = new System.Collections.Generic.List<float>();
    }
}
