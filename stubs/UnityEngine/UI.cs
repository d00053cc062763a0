// Stand-in for Unity's engine: the UnityEngine.UI components, as plain state with no drawing.
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        public Image image
        {
            get { return GetComponent<Image>(); }
        }
    }

    public class Button : Selectable
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Graphic : MonoBehaviour
    {
        public Color color = Color.white;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1;
    }

    public class Text : Graphic
    {
        public string text = "";
    }

    public class RawImage : Graphic
    {
        public Texture2D texture;
    }

    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Unity clamps value to the slider's minValue–maxValue range; this stub keeps any number
        /// set.
        /// </summary>
        public float value;
    }
}
