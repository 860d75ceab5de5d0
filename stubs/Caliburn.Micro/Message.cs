// Stand-in for Caliburn.Micro 1.x: Parser (CreateTrigger, which 006 wraps to add "[Shortcut ...]" triggers),
// Message.Attach ("[Event X] = [Action Y(...)]") and ActionMessage, which calls the named method on the first
// DataContext up the element tree that has it.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Interactivity;
using System.Windows.Markup;
using TriggerBase = System.Windows.Interactivity.TriggerBase;
using TriggerAction = System.Windows.Interactivity.TriggerAction;
using System.Windows.Media;

[assembly: XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]
[assembly: XmlnsPrefix("http://www.caliburnproject.org", "cal")]

namespace Caliburn.Micro
{
    public static class Parser
    {
        /// <summary>
        /// Makes the trigger of one message: "[Event X]" gives an EventTrigger on event X; no trigger text gives the
        /// default event of the element's convention. Replaceable, so other trigger forms can be added.
        /// </summary>
        public static Func<DependencyObject, string, TriggerBase> CreateTrigger = (target, triggerText) =>
        {
            if (triggerText == null)
            {
                var convention = ConventionManager.GetElementConvention(target.GetType());
                if (convention == null)
                    throw new ArgumentException("No default trigger for " + target.GetType().Name + ".");
                return convention.CreateTrigger();
            }
            var trigger = MessageText.ParseTrigger(triggerText);
            // Unlike Caliburn.Micro, whose default parser strips the brackets and the word Event
            // and takes the rest as the event name, this stub throws FormatException for any
            // trigger key other than Event.
            if (!string.Equals(trigger.Key, "Event", StringComparison.OrdinalIgnoreCase))
                throw new FormatException("Unknown trigger: " + triggerText);
            return new System.Windows.Interactivity.EventTrigger(trigger.Value);
        };

        /// <summary>Makes the action of one message.</summary>
        internal static Func<DependencyObject, string, TriggerAction> InterpretMessageText = (target, text) =>
        {
            var action = MessageText.ParseAction(text);
            var message = new ActionMessage { MethodName = action.Key };
            message.Parameters.AddRange(action.Value);
            return message;
        };

        /// <summary>The triggers, each carrying its action, of a Message.Attach text.</summary>
        internal static IEnumerable<TriggerBase> Parse(DependencyObject target, string text)
        {
            var triggers = new List<TriggerBase>();
            foreach (var messageText in MessageText.SplitMessages(text))
            {
                var parts = MessageText.SplitTriggerAndAction(messageText);
                var trigger = CreateTrigger(target, parts.Key);
                trigger.Actions.Add(InterpretMessageText(target, parts.Value));
                triggers.Add(trigger);
            }
            return triggers;
        }
    }

    /// <summary>The Message.Attach attached property.</summary>
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        private static readonly DependencyProperty MessageTriggersProperty =
            DependencyProperty.RegisterAttached("MessageTriggers", typeof(TriggerBase[]), typeof(Message), new PropertyMetadata(null));

        public static string GetAttach(DependencyObject d) => (string)d.GetValue(AttachProperty);

        public static void SetAttach(DependencyObject d, string value) => d.SetValue(AttachProperty, value);

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (Execute.InDesignMode || Equals(e.OldValue, e.NewValue))
                return;
            var allTriggers = Interaction.GetTriggers(d);
            if (d.GetValue(MessageTriggersProperty) is TriggerBase[] previous)
            {
                foreach (var trigger in previous)
                    allTriggers.Remove(trigger);
            }
            var triggers = Parser.Parse(d, e.NewValue as string).ToArray();
            foreach (var trigger in triggers)
                allTriggers.Add(trigger);
            d.SetValue(MessageTriggersProperty, triggers);
        }
    }

    /// <summary>Calls a method of the view model when its trigger fires.</summary>
    internal class ActionMessage : TriggerAction<FrameworkElement>
    {
        public string MethodName { get; set; }

        /// <summary>The parameter texts: literals, $eventArgs, $dataContext, $source, $this, $view, or element names.</summary>
        public List<string> Parameters { get; } = new List<string>();

        /// <summary>
        /// Unlike Caliburn.Micro, this stub checks no Can-prefixed guard property or method and
        /// never disables the element; it only looks for a public method whose name and parameter
        /// count match.
        /// </summary>
        protected override void Invoke(object eventArgs)
        {
            var source = AssociatedObject;
            foreach (var target in Targets(source))
            {
                var method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance | BindingFlags.Static)
                    .FirstOrDefault(m => m.Name == MethodName && m.GetParameters().Length == Parameters.Count);
                if (method == null)
                    continue;
                var infos = method.GetParameters();
                var values = new object[infos.Length];
                for (int i = 0; i < infos.Length; i++)
                    values[i] = Coerce(Evaluate(Parameters[i], source, eventArgs), infos[i].ParameterType);
                // The return value is dropped here, whereas Caliburn.Micro runs a returned IResult
                // or IEnumerable<IResult> as a coroutine.
                method.Invoke(target, values);
                return;
            }
            throw new MissingMethodException("No target found for method " + MethodName + ".");
        }

        /// <summary>The DataContexts from the source element up to the root, each once.</summary>
        private static IEnumerable<object> Targets(FrameworkElement source)
        {
            object last = null;
            for (DependencyObject current = source; current != null; current = Parent(current))
            {
                if (current is FrameworkElement fe && fe.DataContext != null && !ReferenceEquals(fe.DataContext, last))
                {
                    last = fe.DataContext;
                    yield return last;
                }
            }
        }

        private static DependencyObject Parent(DependencyObject d)
        {
            var parent = d is Visual || d is System.Windows.Media.Media3D.Visual3D ? VisualTreeHelper.GetParent(d) : null;
            return parent ?? LogicalTreeHelper.GetParent(d);
        }

        private static object Evaluate(string text, FrameworkElement source, object eventArgs)
        {
            switch (text.ToLowerInvariant())
            {
                case "$eventargs": return eventArgs;
                case "$datacontext": return source.DataContext;
                case "$source":
                case "$this": return source;
                case "$view":
                    DependencyObject view = source;
                    while (Parent(view) != null && !(view is System.Windows.Controls.UserControl) && !(view is Window))
                        view = Parent(view);
                    return view;
            }
            if (MessageText.TryParseLiteral(text, out var literal))
                return literal;
            for (DependencyObject current = source; current != null; current = Parent(current))
            {
                if (current is FrameworkElement fe && fe.FindName(text) is FrameworkElement named)
                {
                    var property = ConventionManager.GetElementConvention(named.GetType())?.ParameterProperty;
                    return property == null ? named : named.GetType().GetProperty(property)?.GetValue(named);
                }
            }
            return text;
        }

        private static object Coerce(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
                return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            var target = Nullable.GetUnderlyingType(type) ?? type;
            try
            {
                if (value is string s)
                {
                    var converter = TypeDescriptor.GetConverter(target);
                    if (converter.CanConvertFrom(typeof(string)))
                        return converter.ConvertFromInvariantString(s);
                }
                return Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
            }
            catch
            {
                // As Caliburn.Micro's MessageBinder: a value that does not convert is passed as the type's default.
                return type.IsValueType ? Activator.CreateInstance(type) : null;
            }
        }
    }
}
