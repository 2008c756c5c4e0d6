// Stand-in for Unity's UI components (UnityEngine.UI) and pointer events (UnityEngine.EventSystems): they hold what
// the scripts set; nothing is rendered.
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public Font font;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class RawImage : Graphic
    {
        public Texture texture;
    }

    /// <summary>
    /// Unity's Button has an onClick event and an interactable flag; this one has neither, so
    /// clicks can't be wired to it.
    /// </summary>
    public class Button : MonoBehaviour { }

    public class Shadow : MonoBehaviour { }

    public class CanvasScaler : MonoBehaviour
    {
        public Vector2 referenceResolution = new Vector2(800, 600);
        public float matchWidthOrHeight;
    }
}

namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public class PointerEventData { }
}
