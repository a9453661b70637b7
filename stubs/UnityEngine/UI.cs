// Stand-in for Unity's UI (UnityEngine.UI) and scene manager (UnityEngine.SceneManagement):
// labels, sliders and images hold their values; nothing is drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }

    public class Slider : MonoBehaviour { public float value; }

    public class Image : MonoBehaviour { public Color color = Color.white; }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // As in Unity, the scene changes at the end of the frame.
        public static void LoadScene(string sceneName) => Engine.next_scene = sceneName;

        // Host side: how each scene is built, as the editor would hold it.
        public static void Register(string sceneName, Action build) => Engine.builders[sceneName] = build;
    }
}
