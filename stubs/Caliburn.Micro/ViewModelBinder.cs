// Stand-in for Caliburn.Micro 1.x: ViewModelBinder. Sets the view's DataContext to the view model, then joins
// named elements to the view model by name: an element named as a public method calls it on the element's
// default event; an element named as a property (Customer_Name for Customer.Name) is bound through its
// element convention. Finally the view model, if IViewAware, is given the view.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Interactivity;

namespace Caliburn.Micro
{
    internal static class ViewModelBinder
    {
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
                var unmatched = BindActions(GetNamedElements(element), viewModel.GetType());
                BindProperties(unmatched, viewModel.GetType());
            }
            if (viewModel is IViewAware aware)
                aware.AttachView(view, context);
        }

        /// <summary>The named elements of a view, not looking into the views nested in it.</summary>
        private static List<FrameworkElement> GetNamedElements(FrameworkElement root)
        {
            var found = new List<FrameworkElement>();
            var queue = new Queue<object>();
            queue.Enqueue(root);
            while (queue.Count > 0)
            {
                var current = queue.Dequeue();
                if (!(current is DependencyObject d))
                    continue;
                if (current is FrameworkElement fe && !ReferenceEquals(fe, root))
                {
                    if (!string.IsNullOrEmpty(fe.Name))
                        found.Add(fe);
                    if (fe is UserControl || fe is Window)
                        continue;
                }
                foreach (var child in LogicalTreeHelper.GetChildren(d))
                    queue.Enqueue(child);
            }
            return found;
        }

        private static List<FrameworkElement> BindActions(List<FrameworkElement> elements, Type viewModelType)
        {
            var unmatched = new List<FrameworkElement>(elements);
            var methods = viewModelType.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                .Where(m => !m.IsSpecialName && m.DeclaringType != typeof(object));
            foreach (var method in methods)
            {
                var element = unmatched.FirstOrDefault(e => e.Name == method.Name);
                var convention = element == null ? null : ConventionManager.GetElementConvention(element.GetType());
                if (convention == null)
                    continue;
                unmatched.Remove(element);
                if (!string.IsNullOrEmpty(Message.GetAttach(element)))
                    continue;
                var trigger = convention.CreateTrigger();
                var message = new ActionMessage { MethodName = method.Name };
                message.Parameters.AddRange(method.GetParameters().Select(p => p.Name));
                trigger.Actions.Add(message);
                Interaction.GetTriggers(element).Add(trigger);
            }
            return unmatched;
        }

        private static void BindProperties(List<FrameworkElement> elements, Type viewModelType)
        {
            foreach (var element in elements)
            {
                var path = element.Name.Replace('_', '.');
                if (!HasPath(viewModelType, path))
                    continue;
                ConventionManager.GetElementConvention(element.GetType())?.ApplyBinding(path, element);
            }
        }

        private static bool HasPath(Type type, string path)
        {
            foreach (var part in path.Split('.'))
            {
                var property = type.GetProperty(part, BindingFlags.Public | BindingFlags.Instance);
                if (property == null)
                    return false;
                type = property.PropertyType;
            }
            return true;
        }
    }
}
