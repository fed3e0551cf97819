// Stand-in for Unity's packages: UnityEngine.UI, TextMesh Pro, Cinemachine, the event system's pointer
// handlers, Timeline's PlayableDirector and the Input System, with only what the scripts in src/ call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class RectTransformUtility
    {
        /// <summary>The local point is the screen point less the rect's pivot position.</summary>
        public static bool ScreenPointToLocalPointInRectangle(RectTransform rect, Vector2 screenPoint, Camera cam, out Vector2 localPoint)
        {
            localPoint = screenPoint - (Vector2)rect.position;
            return true;
        }
    }
}

namespace UnityEngine.UI
{
    public class Button : Behaviour { }

    public class Image : Behaviour
    {
        public Sprite sprite;
        public RectTransform rectTransform => (RectTransform)transform;
    }
}

namespace TMPro
{
    public class TextMeshProUGUI : UnityEngine.Behaviour
    {
        public string text = "";
    }
}

namespace Cinemachine
{
    public class CinemachineVirtualCamera : UnityEngine.Behaviour
    {
        public UnityEngine.Transform Follow;
    }
}

namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
        public Camera pressEventCamera;
    }

    public interface IPointerDownHandler { void OnPointerDown(PointerEventData eventData); }
    public interface IPointerUpHandler { void OnPointerUp(PointerEventData eventData); }
    public interface IDragHandler { void OnDrag(PointerEventData eventData); }
}

namespace UnityEngine.Playables
{
    public class PlayableDirector : Behaviour
    {
        /// <summary>Set once Play was called: the stand-in has no timeline to run.</summary>
        public bool played;
        public void Play() => played = true;
    }
}

namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        internal static readonly List<InputAction> enabledActions = new List<InputAction>();
        public readonly string name;
        readonly string[] bindings;

        public event Action<CallbackContext> performed;
        public event Action<CallbackContext> canceled;

        public InputAction(string name, params string[] bindings)
        {
            this.name = name;
            this.bindings = bindings;
        }

        public void Enable()
        {
            if (!enabledActions.Contains(this)) enabledActions.Add(this);
        }

        public struct CallbackContext
        {
            internal object value;
            public TValue ReadValue<TValue>() where TValue : struct => value is TValue v ? v : default;
        }

        // The device side: a control at a binding path is pressed with a value, or released.
        /// <summary>Performs every enabled action bound to the path; false when none is.</summary>
        public static bool Press(string path, object value) => Send(path, a => a.performed, value);
        public static bool Release(string path) => Send(path, a => a.canceled, null);

        static bool Send(string path, Func<InputAction, Action<CallbackContext>> handler, object value)
        {
            var bound = enabledActions.Where(a => a.bindings.Contains(path)).ToList();
            foreach (var action in bound) handler(action)?.Invoke(new CallbackContext { value = value });
            return bound.Count > 0;
        }
    }
}
