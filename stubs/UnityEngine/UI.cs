// A plain stand-in for the Unity engine's UI, and a placeholder in each namespace the scripts only name.
using System;

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        public float minValue;
        /// <summary>
        /// Changing limits leaves value unclamped, unlike Unity's Slider.
        /// </summary>
        public float maxValue = 1;
        float current;

        public float value
        {
            get => current;
            set => current = Math.Clamp(value, minValue, maxValue);
        }
    }
}

namespace UnityEngine.Audio
{
    internal class Placeholder { }
}

namespace UnityEngine.SceneManagement
{
    internal class Placeholder { }
}
