#region NameSapces

using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Ink;
using System.Windows.Media.Animation;
using System.Windows.Threading;

#endregion

namespace SampleLayout.WPF
{
    /// <summary>
    /// Shows a tab navigation view that moves to its next tab on a timer while visible.
    /// </summary>
    public partial class ImageViewer : UserControl
    {
        static ImageViewer()
        {
            // This only adds a callback to the inherited Visibility property, so every visibility
            // change of this control starts or stops the rotation timer.
            UIElement.VisibilityProperty.OverrideMetadata(
                    typeof(ImageViewer),
                        new PropertyMetadata(new PropertyChangedCallback(OnVisibleChanged)));
        }

        private TabNavigationView view;
        public ImageViewer()
        {
            this.InitializeComponent();
            this.Loaded += new RoutedEventHandler(ImageViewer_Loaded);
        }

        /// <summary>
        /// Invokes while the property Visibility of the control is changed.
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="args">The event arguments.</param>
        private static void OnVisibleChanged(DependencyObject sender, DependencyPropertyChangedEventArgs args)
        {
            ImageViewer viewer = sender as ImageViewer;
            // Created on the first call and reused after that, so the Tick handler is
            // attached only once.
            if (viewer.timer == null)
            {
                viewer.timer = new System.Windows.Threading.DispatcherTimer();
                // Eight seconds per tab.
                viewer.timer.Interval = new TimeSpan(0, 0, 0, 8);
                viewer.timer.Tick += new EventHandler(viewer.timer_Tick);   
            }
            // Only Visible runs the timer; Hidden and Collapsed both stop it.
            if ((Visibility)args.NewValue == Visibility.Visible)
            {
                viewer.timer.Start();
            }
            else
            {
                viewer.timer.Stop();
            }
        }

        private System.Windows.Threading.DispatcherTimer timer;

        void ImageViewer_Loaded(object sender, RoutedEventArgs e)
        {
            // Loaded can fire more than once, so the grid is cleared and a fresh view is added
            // each time.
            view=new TabNavigationView();
                this.maingrid.Children.Clear();
            this.maingrid.Children.Add(this.view);
            OnVisibleChanged(this, new DependencyPropertyChangedEventArgs(UIElement.VisibilityProperty, this.Visibility, this.Visibility));
        }
        
        void timer_Tick(object sender, EventArgs e)
        {
            // Wraps from the last tab back to the first; with 3 tabs the order is 0, 1, 2, 0.
            if (view.SelectedIndex == (view.Items.Count - 1))
            {
                view.SelectedIndex = 0;
            }
            else
            {
                view.SelectedIndex += 1;
            }
        }
    }
}
