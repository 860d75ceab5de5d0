// Stand-in for Caliburn.Micro 1.x: ConventionManager.AddElementConvention. A convention names, per element type,
// the property a view model property of the element's name binds to, the property read when the element is an
// action parameter, and the default event of its actions. 006 adds one for DockingAdapter (ItemsSource,
// "DataContext", "Loaded"); the binder and Message.Attach look conventions up here.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Interactivity;
using TriggerBase = System.Windows.Interactivity.TriggerBase;
using TriggerAction = System.Windows.Interactivity.TriggerAction;

namespace Caliburn.Micro
{
    internal class ElementConvention
    {
        /// <summary>The property read when the element is named as an action parameter.</summary>
        public string ParameterProperty { get; set; }

        /// <summary>The property a view model property of the element's name is bound to.</summary>
        public Func<DependencyObject, DependencyProperty> GetBindableProperty { get; set; }

        /// <summary>The trigger of an action attached without an event.</summary>
        public Func<TriggerBase> CreateTrigger { get; set; }

        /// <summary>Binds the element's bindable property to the view model path; false when nothing was bound.</summary>
        public Func<string, FrameworkElement, bool> ApplyBinding { get; set; }
    }

    public static class ConventionManager
    {
        private static readonly Dictionary<Type, ElementConvention> ElementConventions = new Dictionary<Type, ElementConvention>();

        static ConventionManager()
        {
            AddElementConvention<FrameworkElement>(UIElement.VisibilityProperty, "DataContext", "Loaded");
            AddElementConvention<ButtonBase>(ContentControl.ContentProperty, "DataContext", "Click");
            AddElementConvention<ToggleButton>(ToggleButton.IsCheckedProperty, "IsChecked", "Click");
            AddElementConvention<TextBox>(TextBox.TextProperty, "Text", "TextChanged");
            AddElementConvention<TextBlock>(TextBlock.TextProperty, "Text", "Loaded");
            AddElementConvention<PasswordBox>(null, "Password", "PasswordChanged");
            AddElementConvention<ItemsControl>(ItemsControl.ItemsSourceProperty, "DataContext", "Loaded");
            AddElementConvention<Selector>(ItemsControl.ItemsSourceProperty, "SelectedItem", "SelectionChanged");
            AddElementConvention<Image>(Image.SourceProperty, "Source", "Loaded");
            AddElementConvention<ContentControl>(View.ModelProperty, "DataContext", "Loaded");
            ElementConventions[typeof(ContentControl)].GetBindableProperty = element => element is ContentControl c && c.ContentTemplate == null && c.ContentTemplateSelector == null
                ? View.ModelProperty
                : ContentControl.ContentProperty;
        }

        /// <summary>Adds (or replaces) the convention of element type T.</summary>
        public static void AddElementConvention<T>(DependencyProperty bindableProperty, string parameterProperty, string eventName)
        {
            var convention = new ElementConvention
            {
                ParameterProperty = parameterProperty,
                GetBindableProperty = element => bindableProperty,
                CreateTrigger = () => new System.Windows.Interactivity.EventTrigger(eventName),
            };
            convention.ApplyBinding = (path, element) => SetBinding(convention, path, element);
            ElementConventions[typeof(T)] = convention;
        }

        /// <summary>The convention of the element type or of its nearest base type that has one.</summary>
        internal static ElementConvention GetElementConvention(Type elementType)
        {
            for (var type = elementType; type != null; type = type.BaseType)
            {
                if (ElementConventions.TryGetValue(type, out var convention))
                    return convention;
            }
            return null;
        }

        private static bool SetBinding(ElementConvention convention, string path, FrameworkElement element)
        {
            var property = convention.GetBindableProperty(element);
            if (property == null || element.GetBindingExpression(property) != null)
                return false;
            var binding = new Binding(path);
            if (!property.ReadOnly && property.GetMetadata(element.GetType()) is FrameworkPropertyMetadata metadata && metadata.BindsTwoWayByDefault)
                binding.Mode = BindingMode.TwoWay;
            BindingOperations.SetBinding(element, property, binding);
            return true;
        }
    }
}
