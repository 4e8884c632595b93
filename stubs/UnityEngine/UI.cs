// Stand-in for the Unity engine's UI and event system: graphics keep their colour, text, sprite
// and fill; a canvas takes clicks while its GraphicRaycaster is enabled.
using System;
using System.Collections.Generic;

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;

        public bool IsActive()
        {
            return enabled && gameObject.activeInHierarchy;
        }
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        public bool interactable = true;
        public ButtonClickedEvent onClick = new ButtonClickedEvent();

        public class ButtonClickedEvent
        {
            private readonly List<Action> _listeners = new List<Action>();

            public void AddListener(Action call)
            {
                _listeners.Add(call);
            }

            public void Invoke()
            {
                foreach (Action call in _listeners.ToArray())
                    call();
            }
        }
    }

    /// <summary>
    /// An empty body in this stub, unlike Unity's GraphicRaycaster, which raycasts against the
    /// canvas's graphics to find what the pointer hits.
    /// </summary>
    public class GraphicRaycaster : Behaviour
    {
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
    }

    public interface IPointerClickHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }
}
