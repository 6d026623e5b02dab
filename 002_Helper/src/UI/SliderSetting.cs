/*
 * Setting backed by a Slider on the same object that reports changes only once the slider has
 * rested. Each move stores the new value and restarts a 0.7 s timer, and Update raises onChanged
 * once when the timer runs out. Dragging for two seconds therefore gives one notification, 0.7 s
 * after the last move.
 */
using UnityEngine;

using UnityEngine.UI;

namespace Helper.UI
{
    [RequireComponent(typeof(Slider))]
    public abstract class SliderSetting : Setting
    {
        protected Slider m_slider;
        float m_timer;

        protected virtual void Awake()
        {
            m_slider = GetComponent<Slider>();
            m_slider.onValueChanged.AddListener(OnValueChanged);
            value = m_slider.value;
        }

        public override void InitializeValue(object value)
        {
            base.InitializeValue(value);
            // value must be a boxed float; any other boxed type throws when unboxed.
            m_slider.value = (float)value;
            // The slider's change event started the wait; an initial value raises no onChanged.
            m_timer = 0;
        }

        protected virtual void OnValueChanged(float value)
        {
            this.value = value;
            m_timer = .7f;
        }

        protected virtual void Update()
        {
            if(m_timer > 0)
            {
                m_timer -= Time.deltaTime;
                if(m_timer <= 0)
                {
                    OnChanged();
                }
            }
        }
    }
}
