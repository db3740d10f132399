// Stand-in for the Unity engine: the scene loading, UI and TextMesh Pro members that the game's scripts call.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.SceneManagement
{
    public enum LoadSceneMode { Single }

    public static class SceneManager
    {
        /// <summary>The load takes place at the end of the frame.</summary>
        public static void LoadScene(string sceneName, LoadSceneMode mode) => Engine.loading = sceneName;
    }
}

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        public class SliderEvent
        {
            readonly List<Action<float>> listeners = new List<Action<float>>();
            public void AddListener(Action<float> call) => listeners.Add(call);
            public void Invoke(float value) => listeners.ForEach(call => call(value));
        }

        public SliderEvent onValueChanged = new SliderEvent();
        float current;

        /// <summary>Setting a different value calls the listeners of onValueChanged.</summary>
        public float value
        {
            get => current;
            set
            {
                if (value == current) return;
                current = value;
                onValueChanged.Invoke(value);
            }
        }
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : MonoBehaviour
    {
        public string text;
    }
}
