// Stand-in for the Unity engine: the UI controls, events and scene loading that the scripts in src/
// use. SceneManager.AddToBuildSettings is the stand-in's own: the player lists its scenes with it.
using System;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text = "";
    }

    public class Slider : MonoBehaviour
    {
        float current;
        public float minValue;
        public float maxValue = 1;
        public bool wholeNumbers;
        public UnityEvent<float> onValueChanged = new UnityEvent<float>();

        /// <summary>
        /// Kept within minValue..maxValue and rounded where wholeNumbers is set; the listeners are
        /// called when it changes.
        /// </summary>
        public float value
        {
            get => current;
            set
            {
                float next = Math.Clamp(value, minValue, maxValue);
                if (wholeNumbers)
                {
                    next = MathF.Round(next);
                }
                if (next != current)
                {
                    current = next;
                    onValueChanged.Invoke(next);
                }
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction<T0>(T0 arg0);

    public class UnityEvent<T0>
    {
        readonly List<UnityAction<T0>> listeners = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            listeners.Add(call);
        }

        public void Invoke(T0 arg0)
        {
            foreach (UnityAction<T0> listener in listeners.ToArray())
            {
                listener(arg0);
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> buildSettings = new Dictionary<string, Action>();
        static Action asked;

        /// <summary>
        /// Lists a scene under its name, with the code that builds it, as Unity's build settings do.
        /// </summary>
        public static void AddToBuildSettings(string sceneName, Action build)
        {
            buildSettings[sceneName] = build;
        }

        /// <summary>
        /// The scene changes at the start of the next frame; an unknown name changes nothing.
        /// </summary>
        public static void LoadScene(string sceneName)
        {
            if (buildSettings.TryGetValue(sceneName, out Action build))
            {
                asked = build;
            }
            else
            {
                Debug.LogError($"Scene '{sceneName}' is not in the build settings, so it can't be loaded.");
            }
        }

        internal static void LoadAsked()
        {
            if (asked != null)
            {
                Action build = asked;
                asked = null;
                Engine.ClearScene();
                build();
            }
        }
    }
}
