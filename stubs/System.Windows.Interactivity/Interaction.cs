// Stand-in for System.Windows.Interactivity (Blend SDK): Interaction.GetTriggers and EventTrigger, used by the
// Caliburn.Micro stand-in to hook "[Event X]" triggers onto elements.
using System;
using System.Reflection;
using System.Windows;

namespace System.Windows.Interactivity
{
    /// <summary>Holds the triggers attached to an element.</summary>
    public static class Interaction
    {
        private static readonly DependencyProperty TriggersProperty =
            DependencyProperty.RegisterAttached("ShadowTriggers", typeof(TriggerCollection), typeof(Interaction), new PropertyMetadata(null));

        public static TriggerCollection GetTriggers(DependencyObject obj)
        {
            var triggers = (TriggerCollection)obj.GetValue(TriggersProperty);
            if (triggers == null)
            {
                triggers = new TriggerCollection(obj);
                obj.SetValue(TriggersProperty, triggers);
            }
            return triggers;
        }
    }

    /// <summary>Fires its actions when the named CLR event of the associated object is raised, passing the event args.</summary>
    public class EventTrigger : TriggerBase<DependencyObject>
    {
        private Delegate handler;
        private EventInfo eventInfo;

        public EventTrigger(string eventName)
        {
            EventName = eventName;
        }

        private string EventName { get; }

        protected override void OnAttached()
        {
            base.OnAttached();
            eventInfo = AssociatedObject.GetType().GetEvent(EventName);
            if (eventInfo == null)
                throw new ArgumentException("Event " + EventName + " not found on " + AssociatedObject.GetType().Name + ".");
            var method = typeof(EventTrigger).GetMethod(nameof(OnEvent), BindingFlags.Instance | BindingFlags.NonPublic);
            handler = Delegate.CreateDelegate(eventInfo.EventHandlerType, this, method);
            eventInfo.AddEventHandler(AssociatedObject, handler);
        }

        private protected override void OnDetaching()
        {
            if (eventInfo != null && handler != null)
                eventInfo.RemoveEventHandler(AssociatedObject, handler);
            handler = null;
            eventInfo = null;
            base.OnDetaching();
        }

        private void OnEvent(object sender, EventArgs eventArgs)
        {
            InvokeActions(eventArgs);
        }
    }
}
