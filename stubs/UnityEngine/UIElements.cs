// Stand-in for the Unity engine's UI Toolkit: a UIDocument's tree read from its UXML file, styles,
// pointer events and buttons. Changes are reported as a player would see them.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace UnityEngine.UIElements
{
    public enum DisplayStyle { Flex, None }

    public class Style
    {
        readonly VisualElement owner;
        internal DisplayStyle shownAs;
        Color colour;
        Texture2D image;

        internal Style(VisualElement owner) => this.owner = owner;

        public DisplayStyle display { get => shownAs; set => shownAs = Changed("display", shownAs, value); }
        public Color backgroundColor { get => colour; set => colour = Changed("backgroundColor", colour, value); }
        public Texture2D backgroundImage { get => image; set => image = Changed("backgroundImage", image, value); }

        T Changed<T>(string property, T was, T now)
        {
            Report.Set(owner, owner.name + " " + property + " = ", was, now);
            return now;
        }
    }

    public delegate void EventCallback<in T>(T evt);

    public class EventBase
    {
        public object target;
    }

    public class PointerEnterEvent : EventBase { }

    public class PointerLeaveEvent : EventBase { }

    public class VisualElement
    {
        public string name;
        internal readonly List<VisualElement> children = new List<VisualElement>();
        readonly List<(Type type, Delegate callback)> callbacks = new List<(Type, Delegate)>();
        bool isVisible = true;

        public VisualElement() => style = new Style(this);

        public Style style { get; }

        public bool visible
        {
            get => isVisible;
            set
            {
                Report.Set(this, name + " visible = ", isVisible, value);
                isVisible = value;
            }
        }

        public VisualElement Q(string name) => Q<VisualElement>(name);

        /// <summary>This element or the first descendant of that name and type.</summary>
        public T Q<T>(string name) where T : VisualElement =>
            this is T self && this.name == name ? self : children.Select(c => c.Q<T>(name)).FirstOrDefault(e => e != null);

        public void RegisterCallback<T>(EventCallback<T> callback) where T : EventBase => callbacks.Add((typeof(T), callback));

        public void SendEvent(EventBase evt)
        {
            foreach (var (type, callback) in callbacks.Where(c => c.type == evt.GetType()).ToArray())
                Engine.Guard(() => callback.DynamicInvoke(evt));
        }
    }

    public class Button : VisualElement
    {
        public event Action clicked;

        public void Click() => Engine.Guard(() => clicked?.Invoke());
    }

    public class ProgressBar : VisualElement
    {
        float current;

        public float value
        {
            get => current;
            set
            {
                Report.Set(this, name + " value = ", current, value);
                current = value;
            }
        }
    }

    public class UIDocument : Component
    {
        /// <summary>The UXML file, relative to the output folder; set by the start.</summary>
        public string sourceFile;
        VisualElement root;

        public VisualElement rootVisualElement => root ??= Read(XElement.Load(Path.Combine(AppContext.BaseDirectory, sourceFile)));

        static VisualElement Read(XElement node)
        {
            // Any other tag, such as a Label or an Image, becomes a plain VisualElement, where
            // Unity would create the control that the tag names.
            VisualElement element = node.Name.LocalName switch
            {
                "Button" => new Button(),
                "ProgressBar" => new ProgressBar(),
                _ => new VisualElement(),
            };
            element.name = (string)node.Attribute("name");
            // Only an inline display:none is read from the UXML; other inline properties, classes
            // and style sheets are ignored, though Unity would apply them.
            if (((string)node.Attribute("style") ?? "").Replace(" ", "").Contains("display:none")) element.style.shownAs = DisplayStyle.None;
            element.children.AddRange(node.Elements().Select(Read));
            return element;
        }
    }
}
