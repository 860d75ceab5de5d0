// Stand-in for Caliburn.Micro 1.x: IWindowManager / WindowManager. ShowDialog and ShowWindow find the view of
// the model by name (ViewLocator), bind it (DataContext and conventions), wrap it in a Window unless it is one,
// apply the settings (property name -> value on the window, e.g. WindowStartupLocation, ResizeMode, Title),
// activate the model and deactivate it when the window closes.
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);
        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        private static readonly DependencyProperty IsDialogProperty =
            DependencyProperty.RegisterAttached("IsDialog", typeof(bool), typeof(WindowManager), new PropertyMetadata(false));

        public virtual bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = CreateWindow(rootModel, true, context, settings);
            window.SetValue(IsDialogProperty, true);
            return window.ShowDialog();
        }

        public virtual void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel, false, context, settings).Show();
        }

        internal static bool IsShownAsDialog(Window window) => (bool)window.GetValue(IsDialogProperty);

        protected virtual Window CreateWindow(object rootModel, bool isDialog, object context, IDictionary<string, object> settings)
        {
            var view = ViewLocator.LocateForModel(rootModel, null, context);
            ViewModelBinder.Bind(rootModel, view, context);
            var window = view as Window;
            if (window == null)
            {
                window = new Window
                {
                    Content = view,
                    SizeToContent = SizeToContent.WidthAndHeight,
                    DataContext = rootModel,
                };
                if (isDialog)
                {
                    var owner = Application.Current?.MainWindow;
                    if (owner != null && !ReferenceEquals(owner, window) && owner.IsVisible)
                    {
                        window.Owner = owner;
                        window.WindowStartupLocation = WindowStartupLocation.CenterOwner;
                    }
                }
            }
            if (rootModel is IHaveDisplayName && BindingOperations.GetBinding(window, Window.TitleProperty) == null && string.IsNullOrEmpty(window.Title))
                window.SetBinding(Window.TitleProperty, new Binding("DisplayName") { Mode = BindingMode.TwoWay });
            ApplySettings(window, settings);

            (rootModel as IActivate)?.Activate();
            if (rootModel is IGuardClose guard)
            {
                window.Closing += (s, e) =>
                {
                    if (e.Cancel)
                        return;
                    bool? answer = null;
                    guard.CanClose(canClose => answer = canClose);
                    e.Cancel = answer == false;
                };
            }
            if (rootModel is IDeactivate deactivate)
                window.Closed += (s, e) => deactivate.Deactivate(true);
            return window;
        }

        private static void ApplySettings(object target, IDictionary<string, object> settings)
        {
            if (settings == null)
                return;
            var type = target.GetType();
            foreach (var pair in settings)
            {
                var property = type.GetProperty(pair.Key);
                if (property != null && property.CanWrite)
                {
                    if (target is Window w && pair.Key == nameof(Window.Title))
                        BindingOperations.ClearBinding(w, Window.TitleProperty);
                    property.SetValue(target, pair.Value, null);
                }
            }
        }
    }
}
