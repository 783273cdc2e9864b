// Stand-in for Unity's UI (UnityEngine.UI) and UnityEvent. A button's persistent calls name a
// target and a method, as the scene stores them, so a copied row calls its own copy.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine.Events;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public abstract class UnityEventBase
    {
        internal readonly List<(Object target, string method, object[] args)> persistent = new List<(Object, string, object[])>();

        /// <summary>What the scene wires: a method of the target, with the arguments it takes.</summary>
        public void AddPersistentListener(Object target, string method, params object[] args) { persistent.Add((target, method, args)); }

        protected void InvokePersistent()
        {
            foreach (var (target, method, args) in persistent.ToArray())
            {
                var m = target.GetType().GetMethods().First(x => x.Name == method && x.GetParameters().Length == args.Length);
                try { m.Invoke(target, args.Length == 0 ? null : args); }
                catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
            }
        }

        internal UnityEventBase Copy(Dictionary<Object, Object> map)
        {
            var e = (UnityEventBase)MemberwiseClone();
            e.GetType().GetField("persistent", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                .SetValue(e, persistent.Select(p => (map.TryGetValue(p.target, out var t) ? t : p.target, p.method, p.args)).ToList());
            return e;
        }
    }

    public class UnityEvent : UnityEventBase
    {
        public void Invoke() { InvokePersistent(); }
    }

    public class UnityEvent<T> : UnityEventBase
    {
        /// <summary>
        /// The value is not passed to any listener in this stub; only the stored arguments reach
        /// them. Unity passes it to dynamic listeners.
        /// </summary>
        public void Invoke(T value) { InvokePersistent(); }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
        public RectTransform rectTransform { get { return (RectTransform)transform; } }
    }

    public class Text : Graphic
    {
        string value = "";
        // As in Unity, null is kept as an empty text.
        public string text { get { return value; } set { this.value = value ?? ""; } }
    }

    public class Image : Graphic
    {
        public Sprite sprite;
    }

    public class Outline : Behaviour { }

    public class Selectable : Behaviour
    {
        public bool interactable = true;
    }

    public class Button : Selectable
    {
        public class ButtonClickedEvent : UnityEvent { }
        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }

    public class Toggle : Selectable
    {
        public class ToggleEvent : UnityEvent<bool> { }
        public ToggleEvent onValueChanged = new ToggleEvent();
        bool value = true;
        public bool isOn
        {
            get { return value; }
            set { if (this.value != value) { this.value = value; onValueChanged.Invoke(value); } }
        }
    }
}
