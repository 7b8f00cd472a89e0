// Stand-in for Unity's UI module (UnityEngine.UI): labels, images and buttons, with nothing drawn.
using System;

namespace UnityEngine.UI
{
    public class Text : MonoBehaviour { public string text = ""; }
    public class Image : MonoBehaviour { public Sprite sprite; }

    public class Button : MonoBehaviour
    {
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            Action calls;
            public void AddListener(Action call) { calls += call; }
            public void RemoveAllListeners() { calls = null; }
            public void Invoke() { calls?.Invoke(); }
        }
    }
}
