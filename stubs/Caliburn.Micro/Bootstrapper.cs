// Stand-in for Caliburn.Micro 1.x: Bootstrapper, Bootstrapper<TRootModel> and IoC. Created with
// useApplication = true (006's ShellBootstrapper lives in App.xaml's resources), it starts at once: captures the
// UI dispatcher, fills AssemblySource, hooks the application's Startup, runs Configure and routes IoC to
// GetInstance. On Startup it shows the view of TRootModel, taken from GetInstance, as the main window.
// GetAllInstances and BuildUp are there for 006's bootstrapper to override; nothing here calls them.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows;

namespace Caliburn.Micro
{
    /// <summary>The service lookups that the bootstrapper provides.</summary>
    internal static class IoC
    {
        public static Func<Type, string, object> GetInstance = (service, key) => throw new InvalidOperationException("IoC is not initialized.");

        public static T Get<T>(string key = null) => (T)GetInstance(typeof(T), key);
    }

    public class Bootstrapper
    {
        private readonly bool useApplication;
        private bool isInitialized;

        public Bootstrapper(bool useApplication = true)
        {
            this.useApplication = useApplication;
            Start();
        }

        private Application Application { get; set; }

        private void Start()
        {
            if (isInitialized)
                return;
            isInitialized = true;
            if (Execute.InDesignMode)
                return;
            Execute.InitializeWithDispatcher();
            foreach (var assembly in SelectAssemblies().Where(a => a != null && !AssemblySource.Instance.Contains(a)))
                AssemblySource.Instance.Add(assembly);
            if (useApplication && Application.Current != null)
            {
                Application = Application.Current;
                Application.Startup += OnStartup;
            }
            Configure();
            IoC.GetInstance = GetInstance;
        }

        private IEnumerable<Assembly> SelectAssemblies()
        {
            return new[] { Assembly.GetEntryAssembly() };
        }

        protected virtual void Configure() { }

        protected virtual object GetInstance(Type service, string key)
        {
            return Activator.CreateInstance(service);
        }

        protected virtual IEnumerable<object> GetAllInstances(Type service)
        {
            return new[] { Activator.CreateInstance(service) };
        }

        protected virtual void BuildUp(object instance) { }

        private protected virtual void OnStartup(object sender, StartupEventArgs e) { }

        /// <summary>Shows the view of the given view model type, taken from IoC, as a window.</summary>
        private protected void DisplayRootViewFor(Type viewModelType)
        {
            var windowManager = IoC.Get<IWindowManager>();
            var rootModel = IoC.GetInstance(viewModelType, null);
            windowManager.ShowWindow(rootModel, null, null);
            // The root view's window is the main window, even when another window (a login dialog) was created first.
            var window = Application?.Windows.OfType<Window>().LastOrDefault(w => ReferenceEquals(w.DataContext, rootModel));
            if (window != null)
                Application.MainWindow = window;
        }
    }

    /// <summary>A bootstrapper whose main window shows TRootModel.</summary>
    public class Bootstrapper<TRootModel> : Bootstrapper
    {
        public Bootstrapper(bool useApplication = true) : base(useApplication) { }

        private protected override void OnStartup(object sender, StartupEventArgs e)
        {
            DisplayRootViewFor(typeof(TRootModel));
        }
    }
}
