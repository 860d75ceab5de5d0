// Stand-in for Caliburn.Micro 1.x: the screen life cycle (IScreen, IActivate, IDeactivate, IGuardClose,
// IHaveDisplayName, IViewAware, IChild), ViewAware, Screen (DisplayName, TryClose, OnViewLoaded) and
// Conductor<T>. Written from 006's view models: they derive from Screen, close themselves with TryClose and
// override OnViewLoaded.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IHaveDisplayName
    {
        string DisplayName { get; set; }
    }

    public interface IActivate
    {
        bool IsActive { get; }
        void Activate();
    }

    public interface IDeactivate
    {
        void Deactivate(bool close);
    }

    public interface IGuardClose
    {
        void CanClose(Action<bool> callback);
    }

    public interface IClose
    {
        void TryClose();
    }

    public interface IChild
    {
        object Parent { get; set; }
    }

    /// <summary>A view model that knows its views.</summary>
    public interface IViewAware
    {
        void AttachView(object view, object context = null);
        object GetView(object context = null);
    }

    public interface IScreen : IHaveDisplayName, IActivate, IDeactivate, IGuardClose, IClose, System.ComponentModel.INotifyPropertyChanged
    {
    }

    /// <summary>Holds a conducted item active.</summary>
    public interface IConductor
    {
        void ActivateItem(object item);
        void DeactivateItem(object item, bool close);
    }

    /// <summary>Remembers the views bound to a view model and tells it when one has loaded.</summary>
    public class ViewAware : PropertyChangedBase, IViewAware
    {
        /// <summary>The context key of a view attached without context.</summary>
        public static readonly object DefaultContext = new object();

        private readonly Dictionary<object, object> views = new Dictionary<object, object>();

        public void AttachView(object view, object context = null)
        {
            views[context ?? DefaultContext] = view;
            OnViewAttached(view, context);
            if (view is FrameworkElement element)
            {
                if (element.IsLoaded)
                    OnViewLoaded(view);
                else
                {
                    RoutedEventHandler handler = null;
                    handler = (s, e) =>
                    {
                        element.Loaded -= handler;
                        OnViewLoaded(view);
                    };
                    element.Loaded += handler;
                }
            }
        }

        public virtual object GetView(object context = null)
        {
            views.TryGetValue(context ?? DefaultContext, out var view);
            return view;
        }

        protected IEnumerable<object> Views => views.Values;

        protected virtual void OnViewAttached(object view, object context) { }

        /// <summary>Called once the attached view has loaded.</summary>
        protected virtual void OnViewLoaded(object view) { }
    }

    /// <summary>A view model with a display name, activation and closing.</summary>
    public class Screen : ViewAware, IScreen, IChild
    {
        private string displayName;
        private bool isActive;
        private bool isInitialized;
        private object parent;

        public Screen()
        {
            displayName = GetType().FullName;
        }

        public virtual string DisplayName
        {
            get { return displayName; }
            set { displayName = value; NotifyOfPropertyChange(nameof(DisplayName)); }
        }

        public bool IsActive
        {
            get { return isActive; }
            private set { isActive = value; NotifyOfPropertyChange(nameof(IsActive)); }
        }

        public bool IsInitialized
        {
            get { return isInitialized; }
            private set { isInitialized = value; NotifyOfPropertyChange(nameof(IsInitialized)); }
        }

        public virtual object Parent
        {
            get { return parent; }
            set { parent = value; NotifyOfPropertyChange(nameof(Parent)); }
        }

        void IActivate.Activate()
        {
            if (IsActive)
                return;
            if (!IsInitialized)
            {
                IsInitialized = true;
                OnInitialize();
            }
            IsActive = true;
            OnActivate();
        }

        void IDeactivate.Deactivate(bool close)
        {
            if (IsActive)
            {
                IsActive = false;
                OnDeactivate(close);
            }
            else if (close)
                OnDeactivate(true);
        }

        public virtual void CanClose(Action<bool> callback)
        {
            callback(true);
        }

        protected virtual void OnInitialize() { }

        protected virtual void OnActivate() { }

        protected virtual void OnDeactivate(bool close) { }

        /// <summary>Closes this screen: its conductor removes it, or the window showing its view closes.</summary>
        public void TryClose()
        {
            TryClose(null);
        }

        /// <summary>As TryClose(); a dialog window shown by the WindowManager returns dialogResult.</summary>
        public virtual void TryClose(bool? dialogResult)
        {
            if (Parent is IConductor conductor)
            {
                conductor.DeactivateItem(this, true);
                return;
            }
            foreach (var view in Views)
            {
                var window = view as Window ?? (view is DependencyObject d ? Window.GetWindow(d) : null);
                if (window == null)
                    continue;
                if (dialogResult != null && WindowManager.IsShownAsDialog(window))
                    window.DialogResult = dialogResult;
                else
                    window.Close();
                return;
            }
        }
    }

    /// <summary>A screen that holds one active item of type T.</summary>
    public class Conductor<T> : Screen, IConductor where T : class
    {
        private T activeItem;

        public T ActiveItem
        {
            get { return activeItem; }
            set { ActivateItem(value); }
        }

        public void ActivateItem(T item)
        {
            if (item != null && ReferenceEquals(item, activeItem))
            {
                if (IsActive)
                    (item as IActivate)?.Activate();
                return;
            }
            if (activeItem != null)
                DeactivateItem(activeItem, false);
            if (item is IChild child)
                child.Parent = this;
            activeItem = item;
            if (IsActive)
                (item as IActivate)?.Activate();
            NotifyOfPropertyChange(nameof(ActiveItem));
        }

        public virtual void DeactivateItem(T item, bool close)
        {
            if (item == null)
                return;
            if (close && item is IGuardClose guard)
            {
                guard.CanClose(canClose =>
                {
                    if (canClose)
                        CloseItem(item);
                });
                return;
            }
            (item as IDeactivate)?.Deactivate(close);
            if (close)
                CloseItem(item);
        }

        private void CloseItem(T item)
        {
            (item as IDeactivate)?.Deactivate(true);
            if (ReferenceEquals(item, activeItem))
            {
                activeItem = null;
                NotifyOfPropertyChange(nameof(ActiveItem));
            }
        }

        protected override void OnActivate()
        {
            (activeItem as IActivate)?.Activate();
        }

        protected override void OnDeactivate(bool close)
        {
            (activeItem as IDeactivate)?.Deactivate(close);
        }

        void IConductor.ActivateItem(object item) => ActivateItem((T)item);

        void IConductor.DeactivateItem(object item, bool close) => DeactivateItem((T)item, close);
    }
}
