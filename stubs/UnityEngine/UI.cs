// Stand-in for Unity's UI slider, UnityEvent and scene loading (UnityEngine.UI, UnityEngine.Events, UnityEngine.SceneManagement).
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Slider : MonoBehaviour
    {
        /// <summary>
        /// Unlike Unity's Slider, setting this never clamps or fires onValueChanged.
        /// </summary>
        public float value;
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            listeners.Add(call);
        }

        public void Invoke()
        {
            foreach (UnityAction call in listeners.ToArray())
            {
                call();
            }
        }
    }
}

namespace UnityEngine.SceneManagement
{
    // The scene goes at the end of the frame, and scene i of the host's list is built in its place.
    public static class SceneManager
    {
        public static void LoadSceneAsync(int sceneBuildIndex)
        {
            Engine.sceneToLoad = sceneBuildIndex;
        }
    }
}
