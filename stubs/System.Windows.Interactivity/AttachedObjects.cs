// Stand-in for System.Windows.Interactivity (Blend SDK): TriggerBase, TriggerBase<T>, TriggerAction,
// TriggerAction<T> and their collections. Written from the callers: 006's InputBindingTrigger derives from
// TriggerBase<FrameworkElement>, overrides OnAttached, reads AssociatedObject and calls InvokeActions; the
// Caliburn.Micro stand-in attaches EventTriggers carrying ActionMessages through Interaction.GetTriggers.
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.microsoft.com/expression/2010/interactivity", "System.Windows.Interactivity")]
[assembly: XmlnsPrefix("http://schemas.microsoft.com/expression/2010/interactivity", "i")]

namespace System.Windows.Interactivity
{
    /// <summary>Something that runs when a trigger fires.</summary>
    public abstract class TriggerAction : DependencyObject
    {
        private DependencyObject associatedObject;

        internal DependencyObject AssociatedObject => associatedObject;

        private protected virtual Type AssociatedObjectTypeConstraint => typeof(DependencyObject);

        internal void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
                return;
            if (associatedObject != null)
                throw new InvalidOperationException("An action can be attached to one object only.");
            if (dependencyObject != null && !AssociatedObjectTypeConstraint.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + dependencyObject.GetType().Name + ".");
            associatedObject = dependencyObject;
        }

        internal void Detach()
        {
            associatedObject = null;
        }

        /// <summary>
        /// This stub runs an attached action unconditionally, while the library's CallInvoke also
        /// skips an action whose IsEnabled is false, a property this stub does not have.
        /// </summary>
        internal void CallInvoke(object parameter)
        {
            if (associatedObject != null)
                Invoke(parameter);
        }

        protected abstract void Invoke(object parameter);
    }

    /// <summary>An action for one kind of associated object.</summary>
    public abstract class TriggerAction<T> : TriggerAction where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;

        private protected override Type AssociatedObjectTypeConstraint => typeof(T);
    }

    /// <summary>Fires its actions when something happens to the associated object.</summary>
    public abstract class TriggerBase : DependencyObject
    {
        private DependencyObject associatedObject;

        protected TriggerBase()
        {
            Actions = new TriggerActionCollection(this);
        }

        public TriggerActionCollection Actions { get; }

        internal DependencyObject AssociatedObject => associatedObject;

        private protected virtual Type AssociatedObjectTypeConstraint => typeof(DependencyObject);

        internal void Attach(DependencyObject dependencyObject)
        {
            if (dependencyObject == associatedObject)
                return;
            if (associatedObject != null)
                throw new InvalidOperationException("A trigger can be attached to one object only.");
            if (dependencyObject != null && !AssociatedObjectTypeConstraint.IsInstanceOfType(dependencyObject))
                throw new InvalidOperationException(GetType().Name + " cannot be attached to " + dependencyObject.GetType().Name + ".");
            associatedObject = dependencyObject;
            foreach (var action in Actions)
                action.Attach(dependencyObject);
            OnAttached();
        }

        internal void Detach()
        {
            OnDetaching();
            foreach (var action in Actions)
                action.Detach();
            associatedObject = null;
        }

        /// <summary>Runs every action of this trigger with the given parameter.</summary>
        protected void InvokeActions(object parameter)
        {
            // The library first raises PreviewInvoke and runs no action if a handler cancels it;
            // this stub has no such event and always runs the actions.
            foreach (var action in Actions)
                action.CallInvoke(parameter);
        }

        protected virtual void OnAttached() { }

        /// <summary>
        /// OnDetaching is private protected here, so a trigger in another assembly cannot override
        /// it, unlike the library, where it is protected virtual.
        /// </summary>
        private protected virtual void OnDetaching() { }
    }

    /// <summary>A trigger for one kind of associated object.</summary>
    public abstract class TriggerBase<T> : TriggerBase where T : DependencyObject
    {
        protected new T AssociatedObject => (T)base.AssociatedObject;

        private protected override Type AssociatedObjectTypeConstraint => typeof(T);
    }

    /// <summary>The actions of one trigger; actions added later are attached to the trigger's object.</summary>
    public class TriggerActionCollection : Collection<TriggerAction>
    {
        private readonly TriggerBase owner;

        internal TriggerActionCollection(TriggerBase owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, TriggerAction item)
        {
            base.InsertItem(index, item);
            if (owner.AssociatedObject != null)
                item.Attach(owner.AssociatedObject);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }
    }

    /// <summary>The triggers of one element; triggers added are attached to it.</summary>
    public class TriggerCollection : Collection<TriggerBase>
    {
        private readonly DependencyObject owner;

        internal TriggerCollection(DependencyObject owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, TriggerBase item)
        {
            base.InsertItem(index, item);
            item.Attach(owner);
        }

        protected override void RemoveItem(int index)
        {
            this[index].Detach();
            base.RemoveItem(index);
        }
    }
}
