// Stand-in for Unity UI (UnityEngine.UI, not rebuilt): the graphics, controls and layout components the views use, keeping their values and raising their events; nothing is drawn or laid out.
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    [RequireComponent(typeof(RectTransform))]
    public abstract class Graphic : MonoBehaviour
    {
        private Material m_Material;

        public Color color { get; set; } = Color.white;
        public bool raycastTarget { get; set; } = true;

        public Material material
        {
            get => m_Material ?? (m_Material = new Material(Shader.Find("UI/Default")));
            set => m_Material = value;
        }

        /// <summary>
        /// The body is empty in this stub, while Unity marks the graphic's layout, vertices and
        /// material for rebuild.
        /// </summary>
        public void SetAllDirty()
        {
        }
    }

    public abstract class MaskableGraphic : Graphic
    {
    }

    public class Image : MaskableGraphic
    {
        private float m_FillAmount = 1f;

        public Sprite sprite { get; set; }

        public float fillAmount
        {
            get => m_FillAmount;
            set => m_FillAmount = Mathf.Clamp01(value);
        }

        public void SetNativeSize()
        {
            if (sprite != null)
            {
                ((RectTransform)transform).sizeDelta = sprite.rect.size;
            }
        }
    }

    public class Text : MaskableGraphic
    {
        private string m_Text = "";

        public string text
        {
            get => m_Text;
            set => m_Text = value ?? "";
        }
    }

    public class Selectable : MonoBehaviour
    {
        public bool interactable { get; set; } = true;
        public Graphic targetGraphic { get; set; }
    }

    public class Button : Selectable, IPointerClickHandler
    {
        public class ButtonClickedEvent : UnityEvent
        {
        }

        public ButtonClickedEvent onClick { get; set; } = new ButtonClickedEvent();

        // A press through the event system needs an active, interactable button; onClick.Invoke() does not.
        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                onClick.Invoke();
            }
        }

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            onClick = new ButtonClickedEvent();
        }
    }

    public class Toggle : Selectable, IPointerClickHandler
    {
        public class ToggleEvent : UnityEvent<bool>
        {
        }

        private bool m_IsOn;

        public ToggleEvent onValueChanged { get; set; } = new ToggleEvent();

        public bool isOn
        {
            get => m_IsOn;
            set
            {
                if (m_IsOn != value)
                {
                    m_IsOn = value;
                    onValueChanged.Invoke(value);
                }
            }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (isActiveAndEnabled && interactable)
            {
                isOn = !isOn;
            }
        }

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            onValueChanged = new ToggleEvent();
        }
    }

    public class Slider : Selectable
    {
        private float m_Value;

        public float minValue { get; set; }
        public float maxValue { get; set; } = 1f;

        public float value
        {
            get => Mathf.Clamp(m_Value, minValue, maxValue);
            // Setting the value raises no event in this stub, while Unity's Slider invokes its
            // onValueChanged when the value changes.
            set => m_Value = Mathf.Clamp(value, minValue, maxValue);
        }
    }

    public class InputField : Selectable
    {
        private string m_Text = "";

        public string text
        {
            get => m_Text;
            // Setting the text raises no event in this stub, while Unity's InputField invokes its
            // onValueChanged when the text changes.
            set => m_Text = value ?? "";
        }
    }

    public class LayoutElement : MonoBehaviour
    {
        public bool ignoreLayout { get; set; }
    }

    public abstract class LayoutGroup : MonoBehaviour
    {
        public RectOffset padding { get; set; } = new RectOffset();

        internal override void ResetForClone(GameObject owner)
        {
            base.ResetForClone(owner);
            padding = new RectOffset { left = padding.left, right = padding.right, top = padding.top, bottom = padding.bottom };
        }
    }

    public class VerticalLayoutGroup : LayoutGroup
    {
    }

    public class LayoutRebuilder
    {
        /// <summary>
        /// The body is empty in this stub, while Unity recomputes the layout under the given root
        /// at once.
        /// </summary>
        public static void ForceRebuildLayoutImmediate(RectTransform layoutRoot)
        {
        }
    }
}
