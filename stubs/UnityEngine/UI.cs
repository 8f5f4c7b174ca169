// Stand-in for the Unity engine: the UI slider, events and the scene manager.
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        private readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> call in listeners.ToArray())
            {
                call(arg0);
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        [SerializeField]
        private float m_Value;

        public Events.UnityEvent<float> onValueChanged { get; set; } = new Events.UnityEvent<float>();

        // Kept within 0..1; a change calls the listeners with the new value.
        public float value
        {
            get { return m_Value; }
            set
            {
                value = Math.Clamp(value, 0, 1);
                if (value != m_Value)
                {
                    m_Value = value;
                    onValueChanged.Invoke(value);
                }
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
    }
}
