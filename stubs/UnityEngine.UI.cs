// A plain stand-in for Unity's UI (namespace UnityEngine.UI): the Image, Button and Text the scripts use.
namespace UnityEngine.UI
{
    public class Image : Component
    {
        // An Image starts white and opaque, as in Unity.
        public Color color = new Color(1, 1, 1, 1);
        public Sprite sprite;
    }

    public class Button : Component
    {
        public Image image => GetComponent<Image>();
    }

    public class Text : Component { public string text; }
}
