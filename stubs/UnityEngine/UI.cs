// A stand-in of the Unity engine's UI and TextMesh Pro: what the host reads and presses; nothing is drawn.
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;
using UnityEngine.EventSystems;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        readonly List<UnityAction> listeners = new();

        public void AddListener(UnityAction call) => listeners.Add(call);
        public void Invoke() => listeners.ToList().ForEach(call => call());
    }
}

namespace UnityEngine.EventSystems
{
    public sealed class EventSystem : MonoBehaviour
    {
        public static EventSystem current;
        public GameObject currentSelectedGameObject;

        void Awake() => current = this;
    }
}

namespace UnityEngine.UI
{
    public class Selectable : MonoBehaviour
    {
        public bool interactable = true;

        /// <summary>
        /// With no EventSystem awake this throws, while Unity's Select just returns; Unity also
        /// selects through SetSelectedGameObject, which sends select and deselect events.
        /// </summary>
        public void Select() => EventSystem.current.currentSelectedGameObject = gameObject;
    }

    public sealed class Button : Selectable
    {
        public UnityEvent onClick { get; } = new();
    }
}

namespace TMPro
{
    public class TMP_Text : UnityEngine.MonoBehaviour
    {
        public string text = "";
    }

    public sealed class TMP_InputField : UnityEngine.UI.Selectable
    {
        public string text = "";
    }
}
