// Stand-in for Caliburn.Micro 1.x: IWindowManager / WindowManager. ShowDialog and ShowWindow find the view of
// the model by name (ViewLocator), bind it (DataContext and conventions), wrap it in a Window unless it is one
// and apply the settings (property name -> value on the window, e.g. WindowStartupLocation, ResizeMode, Title).
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null);
        void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        public virtual bool? ShowDialog(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            return CreateWindow(rootModel, true, context, settings).ShowDialog();
        }

        public virtual void ShowWindow(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            CreateWindow(rootModel, false, context, settings).Show();
        }

        private static Window CreateWindow(object rootModel, bool isDialog, object context, IDictionary<string, object> settings)
        {
            var view = ViewLocator.LocateForModel(rootModel, null, context);
            // Unlike Caliburn.Micro, this stub does not bind the window title to the model's
            // display name, and it does not activate or deactivate the model over the window's
            // lifetime.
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
            ApplySettings(window, settings);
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
                    property.SetValue(target, pair.Value, null);
            }
        }
    }
}
