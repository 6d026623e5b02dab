// A stand-in for the Unity engine (not the engine itself): UI components keep their state and events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public enum HorizontalWrapMode
    {
        Wrap,
        Overflow
    }

    /// <summary>The mesh a graphic would fill.</summary>
    public partial class VertexHelper : IDisposable
    {
        private readonly List<Vector3> m_vertices = new List<Vector3>();

        public int currentVertCount
        {
            get { return m_vertices.Count; }
        }

        public void AddVert(Vector3 position, Color32 color, Vector2 uv0)
        {
            m_vertices.Add(position);
        }

        public void Clear()
        {
            m_vertices.Clear();
        }

        public void Dispose()
        {
        }
    }

    /// <summary>Something drawn on a canvas: a colour and a rectangle.</summary>
    public abstract partial class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = Color.white;
        [SerializeField] private bool m_RaycastTarget = true;

        public virtual Color color
        {
            get { return m_Color; }
            set { m_Color = value; }
        }

        public virtual bool raycastTarget
        {
            get { return m_RaycastTarget; }
            set { m_RaycastTarget = value; }
        }

        public RectTransform rectTransform
        {
            get { return transform as RectTransform; }
        }

        public Canvas canvas
        {
            get { return GetComponentInParent<Canvas>(); }
        }

        public virtual void SetAllDirty()
        {
            SetMaterialDirty();
            SetVerticesDirty();
        }

        public virtual void SetMaterialDirty()
        {
        }

        /// <summary>Refills the mesh at once (there is no render loop to wait for).</summary>
        public virtual void SetVerticesDirty()
        {
            using (VertexHelper vh = new VertexHelper())
                OnPopulateMesh(vh);
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }

        public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale)
        {
            Color c = color;
            c.a = alpha;
            color = c;
        }
    }

    public abstract partial class MaskableGraphic : Graphic
    {
        public bool maskable = true;
    }

    /// <summary>Text with a plain measure: a character is fontSize/2 wide, a line fontSize × lineSpacing high.</summary>
    public partial class Text : MaskableGraphic
    {
        #region Fields
        [SerializeField] private string m_Text = "";
        public Font font;
        public int fontSize = 14;
        public FontStyle fontStyle;
        public float lineSpacing = 1f;
        public bool supportRichText = true;
        public bool resizeTextForBestFit;
        public TextAnchor alignment;
        public HorizontalWrapMode horizontalOverflow;
        #endregion

        #region Properties
        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        private string[] lines
        {
            get
            {
                string t = supportRichText ? Regex.Replace(m_Text, "<[^>]*>", "") : m_Text;
                return t.Replace("\r", "").Split('\n');
            }
        }

        /// <summary>The widest line, unwrapped.</summary>
        public virtual float preferredWidth
        {
            get
            {
                int max = 0;
                foreach (string line in lines)
                    max = Math.Max(max, line.Length);
                return max * fontSize * 0.5f;
            }
        }

        /// <summary>The lines' height, each line wrapped at the rectangle's width.</summary>
        public virtual float preferredHeight
        {
            get
            {
                float width = rectTransform == null ? 0f : rectTransform.rect.width;
                int count = 0;
                foreach (string line in lines)
                {
                    float w = line.Length * fontSize * 0.5f;
                    count += horizontalOverflow == HorizontalWrapMode.Wrap && width > 0f ? Math.Max(1, (int)Math.Ceiling(w / width)) : 1;
                }
                return count * fontSize * lineSpacing;
            }
        }
        #endregion
    }

    /// <summary>A sprite drawn in a rectangle.</summary>
    public partial class Image : MaskableGraphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite;
        public Sprite overrideSprite;
        public Type type;
        public bool preserveAspect;
        public float fillAmount = 1f;

        public float preferredWidth
        {
            get { return sprite == null ? 0f : sprite.rect.width; }
        }

        public float preferredHeight
        {
            get { return sprite == null ? 0f : sprite.rect.height; }
        }
    }

    public partial class RawImage : MaskableGraphic
    {
        public Texture texture;
    }

    /// <summary>Something the user can interact with.</summary>
    public partial class Selectable : UIBehaviour
    {
        public enum Transition
        {
            None,
            ColorTint,
            SpriteSwap,
            Animation
        }

        [SerializeField] private bool m_Interactable = true;
        public Transition transition = Transition.ColorTint;
        public Graphic targetGraphic;

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
        }

        public Image image
        {
            get { return targetGraphic as Image; }
            set { targetGraphic = value; }
        }

        /// <summary>Interactable, and no canvas group above forbids it.</summary>
        public virtual bool IsInteractable()
        {
            return m_Interactable && GroupsAllow(transform, false);
        }

        /// <summary>Whether the canvas groups above let interaction (or, with raycasts, a pointer) through.</summary>
        internal static bool GroupsAllow(Transform t, bool raycasts)
        {
            for (; t != null; t = t.parent)
            {
                foreach (CanvasGroup g in t.gameObject.GetComponents<CanvasGroup>())
                {
                    if (!g.enabled)
                        continue;
                    if (raycasts ? !g.blocksRaycasts : !g.interactable)
                        return false;
                    if (g.ignoreParentGroups)
                        return true;
                }
            }
            return true;
        }
    }

    /// <summary>A button: onClick runs when the host clicks it (Host.Click).</summary>
    public partial class Button : Selectable, IPointerClickHandler
    {
        [Serializable]
        public partial class ButtonClickedEvent : UnityEvent
        {
        }

        [SerializeField] private ButtonClickedEvent m_OnClick = new ButtonClickedEvent();

        public ButtonClickedEvent onClick
        {
            get { return m_OnClick; }
            set { m_OnClick = value; }
        }

        public virtual void OnPointerClick(PointerEventData eventData)
        {
            if (IsActive() && IsInteractable())
                m_OnClick.Invoke();
        }
    }

    /// <summary>A single-line text field; setting text raises onValueChanged.</summary>
    public partial class InputField : Selectable
    {
        [Serializable]
        public partial class OnChangeEvent : UnityEvent<string>
        {
        }

        [Serializable]
        public partial class SubmitEvent : UnityEvent<string>
        {
        }

        [SerializeField] private string m_Text = "";
        public int characterLimit;
        public Text textComponent;
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (characterLimit > 0 && v.Length > characterLimit)
                    v = v.Substring(0, characterLimit);
                if (v == m_Text)
                    return;
                m_Text = v;
                if (textComponent != null)
                    textComponent.text = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>A choice among options; setting value raises onValueChanged.</summary>
    public partial class Dropdown : Selectable
    {
        [Serializable]
        public partial class DropdownEvent : UnityEvent<int>
        {
        }

        [Serializable]
        public partial class OptionData
        {
            public string text;
            public Sprite image;

            public OptionData()
            {
            }

            public OptionData(string text)
            {
                this.text = text;
            }
        }

        [SerializeField] private int m_Value;
        public List<OptionData> options = new List<OptionData>();
        public DropdownEvent onValueChanged = new DropdownEvent();

        public int value
        {
            get { return m_Value; }
            set
            {
                int v = options.Count == 0 ? 0 : Mathf.Clamp(value, 0, options.Count - 1);
                if (v == m_Value)
                    return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public void AddOptions(List<string> texts)
        {
            foreach (string t in texts)
                options.Add(new OptionData(t));
        }

        public void ClearOptions()
        {
            options.Clear();
            m_Value = 0;
        }

        public void RefreshShownValue()
        {
        }
    }

    /// <summary>A value between min and max; setting value raises onValueChanged.</summary>
    public partial class Slider : Selectable
    {
        [Serializable]
        public partial class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_Value;
        public float minValue;
        public float maxValue = 1f;
        public bool wholeNumbers;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp(value, minValue, maxValue);
                if (wholeNumbers)
                    v = Mathf.RoundToInt(v);
                if (v == m_Value)
                    return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }

        public float normalizedValue
        {
            get { return maxValue == minValue ? 0f : (m_Value - minValue) / (maxValue - minValue); }
            set { this.value = Mathf.Lerp(minValue, maxValue, value); }
        }
    }

    /// <summary>A scrolling view over its content.</summary>
    public partial class ScrollRect : UIBehaviour
    {
        public RectTransform content;
        public RectTransform viewport;
        public bool horizontal = true;
        public bool vertical = true;
        public Vector2 velocity;
        public float verticalNormalizedPosition;
        public float horizontalNormalizedPosition;

        public void StopMovement()
        {
            velocity = Vector2.zero;
        }
    }

    public partial class Toggle : Selectable
    {
        [Serializable]
        public partial class ToggleEvent : UnityEvent<bool>
        {
        }

        [SerializeField] private bool m_IsOn;
        public ToggleEvent onValueChanged = new ToggleEvent();

        public bool isOn
        {
            get { return m_IsOn; }
            set
            {
                if (m_IsOn == value)
                    return;
                m_IsOn = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace UnityEngine
{
    public enum FontStyle
    {
        Normal,
        Bold,
        Italic,
        BoldAndItalic
    }

    public enum TextAnchor
    {
        UpperLeft,
        UpperCenter,
        UpperRight,
        MiddleLeft,
        MiddleCenter,
        MiddleRight,
        LowerLeft,
        LowerCenter,
        LowerRight
    }

    public partial class Font : Object
    {
    }

    [Serializable]
    public partial struct Color32
    {
        public byte r;
        public byte g;
        public byte b;
        public byte a;

        public Color32(byte r, byte g, byte b, byte a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public static implicit operator Color32(Color c)
        {
            return new Color32((byte)Mathf.RoundToInt(Mathf.Clamp01(c.r) * 255f), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.g) * 255f), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.b) * 255f), (byte)Mathf.RoundToInt(Mathf.Clamp01(c.a) * 255f));
        }

        public static implicit operator Color(Color32 c)
        {
            return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    /// <summary>The root of a UI; a root canvas is the size of the screen.</summary>
    public partial class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public int sortingOrder;
        public bool overrideSorting;
        public Camera worldCamera;
        public float scaleFactor = 1f;
    }

    /// <summary>Alpha and interaction settings for a UI subtree.</summary>
    public partial class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }

    /// <summary>A camera; renders nothing.</summary>
    public partial class Camera : Behaviour
    {
        public float orthographicSize = 5f;
        public bool orthographic;

        /// <summary>The first active camera tagged MainCamera, or null.</summary>
        public static Camera main
        {
            get
            {
                foreach (Object o in Runtime.FindAll(typeof(Camera)))
                {
                    if (((Camera)o).CompareTag("MainCamera"))
                        return (Camera)o;
                }
                return null;
            }
        }

        public Vector3 WorldToScreenPoint(Vector3 position)
        {
            return position;
        }
    }

    public static partial class RectTransformUtility
    {
        /// <summary>A world point on screen: the stand-in's world space is the screen's, whatever the camera.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return cam == null ? new Vector2(worldPoint.x, worldPoint.y) : (Vector2)cam.WorldToScreenPoint(worldPoint);
        }

        public static bool RectangleContainsScreenPoint(RectTransform rect, Vector2 screenPoint)
        {
            Vector3[] c = new Vector3[4];
            rect.GetWorldCorners(c);
            return screenPoint.x >= c[0].x && screenPoint.x <= c[2].x && screenPoint.y >= c[0].y && screenPoint.y <= c[2].y;
        }
    }
}
