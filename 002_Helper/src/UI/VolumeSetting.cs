/*
 * Slider setting that writes the slider value to a parameter of group's AudioMixer as soon as it
 * changes, while onChanged still waits for the base delay.
 */
using UnityEngine;
using UnityEngine.Audio;

namespace Helper.UI
{
    public class VolumeSetting : SliderSetting
    {
        public AudioMixerGroup group;
        public string parameter;
        public float min;
        public float max;

        protected override void Awake()
        {
            base.Awake();
            SetVolume(m_slider.value);
        }

        public override void InitializeValue(object value)
        {
            base.InitializeValue(value);
            SetVolume((float)value);
        }

        protected override void OnValueChanged(float value)
        {
            base.OnValueChanged(value);
            SetVolume(value);
        }

        /// <summary>
        /// Zero writes -80 regardless of min. Other values interpolate between min and max, clamped
        /// to that range by Mathf.Lerp. Example: min -40, max 0 and value 0.5 give -20.
        /// </summary>
        private void SetVolume(float value)
        {
            if(value == 0)
            {
                group.audioMixer.SetFloat(parameter, -80);
            }
            else
            {
                group.audioMixer.SetFloat(parameter, Mathf.Lerp(min, max, value));
            }
        }
    }
}
