// TEMPORARY name list of Unity types still to be filled in (the stand-in's owner moves each into its own file).
namespace UnityEngine
{
    public class Sprite : Object { }
    public class AudioClip : Object { }
    public class Material : Object { }
    public class Renderer : Component { }
    public class SpriteRenderer : Renderer { }
    public class LineRenderer : Renderer { }
    public class ParticleSystem : Component { }
    public class ParticleSystemRenderer : Renderer { }
    public class TextMesh : Component { }
    public class AudioSource : Behaviour { }
    public class AudioListener : Behaviour { }
    public class Animator : Behaviour { }
    public class Camera : Behaviour { }
    public class Canvas : Behaviour { }
    public class CanvasGroup : Component { }
    public class Collider : Component { }
    public class Collider2D : Behaviour { }
    public class BoxCollider2D : Collider2D { }
    public class CircleCollider2D : Collider2D { }
    public class Rigidbody2D : Component { }
}
namespace UnityEngine.EventSystems
{
    public class UIBehaviour : MonoBehaviour { }
}
namespace UnityEngine.UI
{
    public class Graphic : EventSystems.UIBehaviour { }
    public class MaskableGraphic : Graphic { }
    public class Text : MaskableGraphic { }
    public class Image : MaskableGraphic { }
    public class Selectable : EventSystems.UIBehaviour { }
    public class Button : Selectable { }
    public class Toggle : Selectable { }
    public class Slider : Selectable { }
    public class InputField : Selectable { }
    public class Dropdown : Selectable { }
    public class ToggleGroup : EventSystems.UIBehaviour { }
}
namespace UnityEngine.Serialization
{
    [System.AttributeUsage(System.AttributeTargets.Field, AllowMultiple = true)]
    public class FormerlySerializedAsAttribute : System.Attribute { public FormerlySerializedAsAttribute(string oldName) { } }
}
