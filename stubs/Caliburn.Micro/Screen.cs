// Stand-in for Caliburn.Micro 1.x: Screen (TryClose, OnViewLoaded) and the IViewAware plumbing by which the
// binder gives a view model its views. Written from 006's view models: they derive from Screen, close
// themselves with TryClose and override OnViewLoaded.
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    /// <summary>A view model that knows its views.</summary>
    internal interface IViewAware
    {
        void AttachView(object view, object context = null);
        object GetView(object context = null);
    }

    /// <summary>A view model that remembers the views bound to it, is told when one has loaded, and can close them.</summary>
    public class Screen : PropertyChangedBase, IViewAware
    {
        /// <summary>The context key of a view attached without context.</summary>
        private static readonly object DefaultContext = new object();

        private readonly Dictionary<object, object> views = new Dictionary<object, object>();

        void IViewAware.AttachView(object view, object context)
        {
            views[context ?? DefaultContext] = view;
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

        object IViewAware.GetView(object context)
        {
            views.TryGetValue(context ?? DefaultContext, out var view);
            return view;
        }

        /// <summary>Called once the attached view has loaded.</summary>
        protected virtual void OnViewLoaded(object view) { }

        /// <summary>Closes this screen: the window showing its view closes.</summary>
        public void TryClose()
        {
            foreach (var view in views.Values)
            {
                var window = view as Window ?? (view is DependencyObject d ? Window.GetWindow(d) : null);
                if (window == null)
                    continue;
                window.Close();
                return;
            }
        }
    }
}
