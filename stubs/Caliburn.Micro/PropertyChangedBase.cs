// Stand-in for Caliburn.Micro 1.x: PropertyChangedBase (NotifyOfPropertyChange by name and by expression)
// and Execute (runs work on the UI thread once the bootstrapper has captured its dispatcher).
// Neither touches a WPF type, so both work without WPF.
using System;
using System.ComponentModel;
using System.Linq.Expressions;

namespace Caliburn.Micro
{
    /// <summary>Base of objects that tell bound views about property changes.</summary>
    public class PropertyChangedBase : INotifyPropertyChanged
    {
        public virtual event PropertyChangedEventHandler PropertyChanged = delegate { };

        /// <summary>Reports a change of the named property, on the UI thread.</summary>
        public virtual void NotifyOfPropertyChange(string propertyName)
        {
            Execute.OnUIThread(() => OnPropertyChanged(new PropertyChangedEventArgs(propertyName)));
        }

        /// <summary>Reports a change of the property the expression reads, e.g. () => Name.</summary>
        public void NotifyOfPropertyChange<TProperty>(Expression<Func<TProperty>> property)
        {
            NotifyOfPropertyChange(GetMemberName(property));
        }

        private void OnPropertyChanged(PropertyChangedEventArgs e)
        {
            PropertyChanged?.Invoke(this, e);
        }

        internal static string GetMemberName(LambdaExpression expression)
        {
            var body = expression.Body;
            if (body is UnaryExpression unary && unary.NodeType == ExpressionType.Convert)
                body = unary.Operand;
            if (body is MemberExpression member)
                return member.Member.Name;
            throw new ArgumentException("The expression must read a property or field.", nameof(expression));
        }
    }

    /// <summary>Runs work on the UI thread.</summary>
    internal static class Execute
    {
        private static Action<System.Action> executor = action => action();

        /// <summary>Sends work to the dispatcher of the calling (UI) thread from now on.</summary>
        public static void InitializeWithDispatcher()
        {
            var dispatcher = System.Windows.Threading.Dispatcher.CurrentDispatcher;
            executor = action =>
            {
                if (dispatcher.CheckAccess())
                    action();
                else
                    dispatcher.Invoke(action);
            };
        }

        /// <summary>Runs the action on the UI thread and waits for it.</summary>
        public static void OnUIThread(this System.Action action)
        {
            executor(action);
        }

        /// <summary>True inside a XAML designer.</summary>
        public static bool InDesignMode => DesignMode.Value;

        private static class DesignMode
        {
            // Kept in its own class so that reading it is the only thing that loads the WPF designer types.
            internal static readonly bool Value = Read();

            private static bool Read()
            {
                var descriptor = DependencyPropertyDescriptor.FromProperty(
                    System.ComponentModel.DesignerProperties.IsInDesignModeProperty, typeof(System.Windows.FrameworkElement));
                return (bool)descriptor.Metadata.DefaultValue;
            }
        }
    }
}
