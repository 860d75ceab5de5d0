// Stand-in for Caliburn.Micro 1.x: AssemblySource, ViewLocator (finds the view of a view model by name:
// Some.NameViewModel -> Some.NameView, ViewModels -> Views) and the View.Model attached property that a
// ContentControl named as a view model property is bound to, to show that view model's view.
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>The assemblies searched for views.</summary>
    public static class AssemblySource
    {
        public static readonly ObservableCollection<Assembly> Instance = new ObservableCollection<Assembly>();
    }

    /// <summary>Finds and creates the view of a view model.</summary>
    internal static class ViewLocator
    {
        /// <summary>The name of the view type for a view model type name.</summary>
        public static string TransformName(string viewModelTypeName)
        {
            var name = viewModelTypeName.Replace(".ViewModels.", ".Views.");
            if (name.EndsWith("ViewModel", StringComparison.Ordinal))
                return name.Substring(0, name.Length - "Model".Length);
            return name;
        }

        /// <summary>The view type of a view model type, looked up in its own assembly and in AssemblySource.</summary>
        public static Type LocateTypeForModelType(Type modelType)
        {
            var viewName = TransformName(modelType.FullName);
            return new[] { modelType.Assembly }.Concat(AssemblySource.Instance).Distinct()
                .Select(assembly => assembly.GetType(viewName, false))
                .FirstOrDefault(type => type != null && typeof(UIElement).IsAssignableFrom(type));
        }

        /// <summary>
        /// The view for a model: the model itself when it is a UIElement, the view it already has when that view
        /// is not shown elsewhere, else a new view found by name; a TextBlock saying so when there is none.
        /// </summary>
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            if (model is UIElement element)
                return element;
            if (model is IViewAware aware && aware.GetView(context) is UIElement cached)
            {
                if (!(cached is FrameworkElement fe) || (fe.Parent == null && !(cached is Window)))
                    return cached;
            }
            var viewType = LocateTypeForModelType(model.GetType());
            if (viewType == null)
                return new TextBlock { Text = "Cannot find view for " + model.GetType() + "." };
            return (UIElement)Activator.CreateInstance(viewType);
        }
    }

    /// <summary>The attached property that shows a view model's view in a ContentControl.</summary>
    internal static class View
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.RegisterAttached("Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (Execute.InDesignMode || ReferenceEquals(e.OldValue, e.NewValue))
                return;
            UIElement view = null;
            if (e.NewValue != null)
            {
                view = ViewLocator.LocateForModel(e.NewValue, d, null);
                ViewModelBinder.Bind(e.NewValue, view, null);
            }
            if (d is ContentControl host)
                host.Content = view;
        }
    }
}
