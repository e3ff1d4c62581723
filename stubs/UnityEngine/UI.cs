// Stand-in for the Unity engine (UnityEngine.UI, UnityEngine.Events): texts with alpha fades,
// buttons and toggles; nothing is drawn.
using System.Collections;
using System.Collections.Generic;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    /// <summary>
    /// Fades run as coroutines that step the stored alpha each frame, and a Button's listeners run
    /// only when something calls Invoke.
    /// </summary>
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new List<UnityAction>();
        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() { foreach (var call in listeners.ToArray()) call(); }
    }
}

namespace UnityEngine.UI
{
    public class CanvasRenderer
    {
        float alpha = 1;
        public void SetAlpha(float alpha) { this.alpha = alpha; }
        public float GetAlpha() => alpha;
    }

    public class Text : MonoBehaviour
    {
        public string text = "";
        public CanvasRenderer canvasRenderer { get; } = new CanvasRenderer();
        int fades;

        public void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) =>
            StartCoroutine(Fade(canvasRenderer.GetAlpha(), alpha, duration, ignoreTimeScale));

        IEnumerator Fade(float from, float to, float duration, bool ignoreTimeScale)
        {
            // A newer fade takes over from this one.
            for (float t = 0, fade = ++fades; t < duration && fade == fades; )
            {
                yield return null;
                t += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
                canvasRenderer.SetAlpha(Mathf.Lerp(from, to, t / duration));
            }
        }
    }

    public class Button : MonoBehaviour
    {
        public UnityEvent onClick = new UnityEvent();
    }

    public class Toggle : MonoBehaviour
    {
        public bool isOn;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex) => Engine.LoadScene(sceneBuildIndex);
    }
}
