using System;
using System.Collections;
using FictionEngine.Adjustable;
using Helper.Animation;
using UnityEngine;
using UnityEngine.UI;

namespace FictionEngine.Template.Classic
{
    /// <summary>
    /// Plays a kinematic: its shot, one image, shows in the shot prefab inside this object's
    /// area less the padding, fades in, then fades out.
    /// </summary>
    [RequireComponent(typeof(RectTransform))]
    [RequireComponent(typeof(CanvasGroup))]
    public class KinematicsLoader : MonoBehaviour, IAdjustableObject
    {
        #region Fields

        /// <summary> The data: padding, shot prefab and fade duration. </summary>
        private KinematicsLoaderData m_data;
        /// <summary> The fade of this object's CanvasGroup. </summary>
        private CanvasFade m_fade;
        /// <summary> The shot on screen. </summary>
        private GameObject m_shot;
        /// <summary> Called once the kinematic has faded out. </summary>
        private Action m_onEnd;

        #endregion

        #region Monobehaviours

        /// <summary>
        /// Hides the area and adds its fade.
        /// </summary>
        private void Awake()
        {
            GetComponent<CanvasGroup>().alpha = 0f;
            m_fade = gameObject.AddComponent<CanvasFade>();
        }

        #endregion

        #region Public

        /// <summary>
        /// Keeps the KinematicsLoaderData and sets the fade from it.
        /// </summary>
        public void Initialize(AdjustableObjectData data)
        {
            m_data = (KinematicsLoaderData)data;
            Hashtable tween = new Hashtable();
            tween.Add("Duration", m_data.fadeDuration);
            tween.Add("Target", 1f);
            m_fade.Initialize(tween);
        }

        /// <summary>
        /// Shows the kinematic at the path, then calls onEnd when it has faded out.
        /// </summary>
        public void Play(string path, Action onEnd)
        {
            m_onEnd = onEnd;
            m_shot = Instantiate(Resources.Load(m_data.prefab) as GameObject);
            RectTransform shot = m_shot.GetComponent<RectTransform>();
            RectTransform area = (RectTransform)transform;
            shot.SetParent(area);
            shot.anchoredPosition3D = Vector3.zero;
            shot.localScale = Vector3.one;
            shot.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, area.rect.width - 2 * m_data.padding);
            shot.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, area.rect.height - 2 * m_data.padding);
            m_shot.GetComponentInChildren<Image>().sprite = Resources.Load<Sprite>(path);

            m_fade.Play(OnShown);
        }

        #endregion

        #region Private

        /// <summary>
        /// Fades the shot out once it is fully shown.
        /// </summary>
        private void OnShown()
        {
            m_fade.Rewind(OnHidden);
        }

        /// <summary>
        /// Removes the shot and hands on.
        /// </summary>
        private void OnHidden()
        {
            Destroy(m_shot);
            m_onEnd();
        }

        #endregion
    }
}
