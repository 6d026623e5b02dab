// A stand-in for the Unity engine (not the engine itself): UI components keep their state and events; nothing is drawn.
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    /// <summary>The mesh a graphic would fill.</summary>
    public partial class VertexHelper
    {
        public void Clear()
        {
        }
    }

    /// <summary>Something drawn on a canvas: a colour and a rectangle.</summary>
    public abstract partial class Graphic : UIBehaviour
    {
        [SerializeField] private Color m_Color = new Color(1f, 1f, 1f, 1f);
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

        public virtual void SetMaterialDirty()
        {
        }

        public virtual void SetVerticesDirty()
        {
        }

        protected virtual void OnPopulateMesh(VertexHelper vh)
        {
            vh.Clear();
        }
    }

    /// <summary>Text with a plain measure: a character is fontSize/2 wide, a line fontSize high; rich-text tags are not counted.</summary>
    public partial class Text : Graphic
    {
        [SerializeField] private string m_Text = "";
        public int fontSize = 14;

        public virtual string text
        {
            get { return m_Text; }
            set { m_Text = value ?? ""; }
        }

        private string[] lines
        {
            get { return Regex.Replace(m_Text, "<[^>]*>", "").Replace("\r", "").Split('\n'); }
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
                float width = rectTransform.rect.width;
                int count = 0;
                foreach (string line in lines)
                    count += width > 0f ? Math.Max(1, (int)Math.Ceiling(line.Length * fontSize * 0.5f / width)) : 1;
                return count * fontSize;
            }
        }
    }

    /// <summary>A sprite drawn in a rectangle.</summary>
    public partial class Image : Graphic
    {
        public enum Type
        {
            Simple,
            Sliced,
            Tiled,
            Filled
        }

        public Sprite sprite;
        public Type type;
        public bool preserveAspect;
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

        public bool interactable
        {
            get { return m_Interactable; }
            set { m_Interactable = value; }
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
    public partial class Button : Selectable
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
    }

    /// <summary>A text field; setting text raises onValueChanged.</summary>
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
        public OnChangeEvent onValueChanged = new OnChangeEvent();
        public SubmitEvent onEndEdit = new SubmitEvent();

        public string text
        {
            get { return m_Text; }
            set
            {
                string v = value ?? "";
                if (v == m_Text)
                    return;
                m_Text = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>A choice among options; setting value (clamped to the options) raises onValueChanged.</summary>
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
    }

    /// <summary>A value between 0 and 1; setting value raises onValueChanged.</summary>
    public partial class Slider : Selectable
    {
        [Serializable]
        public partial class SliderEvent : UnityEvent<float>
        {
        }

        [SerializeField] private float m_Value;
        public SliderEvent onValueChanged = new SliderEvent();

        public float value
        {
            get { return m_Value; }
            set
            {
                float v = Mathf.Clamp01(value);
                if (v == m_Value)
                    return;
                m_Value = v;
                onValueChanged.Invoke(v);
            }
        }
    }

    /// <summary>A scrolling view over its content.</summary>
    public partial class ScrollRect : UIBehaviour
    {
        public RectTransform content;
    }
}

namespace UnityEngine
{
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
        /// <summary>The first enabled camera on an active object, or null.</summary>
        public static Camera main
        {
            get { return (Camera)Array.Find(Object.FindObjectsOfType<Camera>(), c => c.enabled); }
        }
    }

    public static partial class RectTransformUtility
    {
        /// <summary>A world point on screen: the stand-in's world space is the screen's (an overlay canvas), whatever the camera.</summary>
        public static Vector2 WorldToScreenPoint(Camera cam, Vector3 worldPoint)
        {
            return new Vector2(worldPoint.x, worldPoint.y);
        }
    }
}
