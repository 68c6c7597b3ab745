// Stand-in for Unity's UI (UnityEngine.UI), plain: graphics keep their colour, fill, sprite and
// text for the example's `screen` command to print; nothing is drawn.
namespace UnityEngine
{
    public enum TextAnchor
    {
        UpperLeft,
        MiddleCenter
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return GetComponent<RectTransform>() ?? gameObject.AddComponent<RectTransform>(); }
        }
    }

    public class Image : Graphic
    {
        public float fillAmount = 1;
        public Sprite sprite;
    }

    public class Text : Graphic
    {
        public string text = "";
        public TextAnchor alignment;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
    }

    public class GridLayoutGroup : Behaviour
    {
    }
}
