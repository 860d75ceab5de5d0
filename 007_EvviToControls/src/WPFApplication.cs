using System;
using System.Windows;

namespace EvviTo.Controls
{
    /// <summary>
    /// WPF Application 
    /// </summary>
    /// <seealso cref="System.Windows.Application" />
    public class WPFApplication : Application
    {
        private static WPFApplication _wpfApp;

        /// <summary>
        /// Starts this instance.
        /// </summary>
        public static void Start()
        {
            _wpfApp = new WPFApplication();
            // Explicit shutdown keeps the application running when its windows close, so hosted
            // WPF windows can be opened again.
            _wpfApp.ShutdownMode = ShutdownMode.OnExplicitShutdown;

            var dict = new ResourceDictionary();
            dict.Source = new Uri("/EvviTo.Controls;component/Resources/ResourceDictionary.xaml", UriKind.Relative);
            _wpfApp.Resources.MergedDictionaries.Add(dict);

            // A second dictionary object holds the styles, so the first keeps its own contents.
            dict = new ResourceDictionary();
            dict.Source = new Uri("/EvviTo.Controls;component/Resources/StyleDictionary.xaml", UriKind.Relative);
            _wpfApp.Resources.MergedDictionaries.Add(dict);
        }
    }
}
