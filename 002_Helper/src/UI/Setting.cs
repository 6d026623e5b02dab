/*
 * Base for a setting that holds an untyped value. InitializeValue sets the value without
 * notifying, while subclasses call OnChanged to invoke onChanged.
 */
using UnityEngine;
using System;

using UnityEngine.UI;

namespace Helper.UI
{
    public abstract class Setting : MonoBehaviour
    {
        public Action onChanged;

        public object value { get; set; }

        public virtual void InitializeValue(object value)
        {
            this.value = value;
        }

        protected void OnChanged()
        {
            if (onChanged != null)
                onChanged();
        }
    }
}
