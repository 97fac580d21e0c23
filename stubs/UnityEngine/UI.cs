// Stand-in for Unity's UI package (UnityEngine.UI: Text, Image, Button). Not Unity: nothing is
// drawn; each keeps what the game sets on it.
namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text { get; set; } = "";
    }

    public class Image : Component
    {
        public Color color { get; set; } = Color.white;
        public Sprite sprite { get; set; }
        public float fillAmount { get; set; } = 1f;
    }

    public class Button : Component
    {
        public bool interactable { get; set; } = true;
    }
}
