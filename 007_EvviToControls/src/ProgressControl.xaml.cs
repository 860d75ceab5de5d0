/*
 * A status control that shows either a busy panel or the last API and database actions, taking its
 * values by binding to lowercase property names on its DataContext. InProgress chooses which
 * panels are visible. Each last-action text is coerced to carry a local timestamp before its
 * change callback runs. That callback then shows or hides the matching panel and turns its text
 * red when it contains an error keyword. The control's own layout binds to the private visibility
 * and brush properties below, since LayoutRoot's DataContext is the control itself.
 */
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Media;
using Syncfusion.Windows.Controls.Notification;
using System;
using Syncfusion.Licensing;


namespace EvviTo.Controls
{
    /// <summary>
    /// Interaction logic for ProgressControl.xaml
    /// </summary>
    public partial class ProgressControl : UserControl
    {
        /// <summary>
        /// Defaults to false, so a new control starts with every panel collapsed, matching the
        /// Collapsed defaults of the panel properties.
        /// </summary>
        public static readonly DependencyProperty InProgressProperty = DependencyProperty.Register("InProgress", typeof(bool), typeof(ProgressControl), new PropertyMetadata(false, new PropertyChangedCallback(InProgressCallBack)));
        public bool InProgress
        {
            get { return (bool)GetValue(InProgressProperty); }
            set { SetValue(InProgressProperty, value); }
        }

        /// <summary>
        /// Runs only when the value actually changes, so setting InProgress to its current value
        /// leaves the panels as they are.
        /// </summary>
        private static void InProgressCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProgressControl prgControl = (ProgressControl)d;

            // While busy, both last-action panels are hidden even when they hold text, so only the
            // progress panel shows.
            if ((bool)e.NewValue)
            {
                prgControl.PanelProgressVisible = System.Windows.Visibility.Visible;
                prgControl.PanelAPILastActionVisible = System.Windows.Visibility.Collapsed;
                prgControl.PanelDBLastActionVisible = System.Windows.Visibility.Collapsed;
            }
            else
            {
                // When busy ends, a last-action panel is shown only if its text is non-empty; an
                // empty one is not collapsed here, but it is already collapsed, either from the
                // busy state or from its own callback.
                prgControl.PanelProgressVisible = System.Windows.Visibility.Collapsed;
                if(prgControl.APILastAction != "")
                {
                    prgControl.PanelAPILastActionVisible = System.Windows.Visibility.Visible;
                }
                if (prgControl.DBLastAction != "")
                {
                    prgControl.PanelDBLastActionVisible = System.Windows.Visibility.Visible;
                }

            }
        }

        public static readonly DependencyProperty ProgressTextProperty = DependencyProperty.Register("ProgressText", typeof(string), typeof(ProgressControl), new PropertyMetadata(""));
        public string ProgressText
        {
            get { return (string)GetValue(ProgressTextProperty); }
            set { SetValue(ProgressTextProperty, value); }
        }

        /// <summary>
        /// The coerce callback runs before the change callback, so APILastActionCallBack always
        /// sees the timestamped text.
        /// </summary>
        public static readonly DependencyProperty APILastActionProperty = DependencyProperty.Register("APILastAction", typeof(string), typeof(ProgressControl), 
            new PropertyMetadata("", new PropertyChangedCallback(APILastActionCallBack), new CoerceValueCallback(PrefixDtTimeToLastAction)));

        public string APILastAction
        {
            get { return (string)GetValue(APILastActionProperty); }
            set { SetValue(APILastActionProperty, value); }
        }

        /// <summary>
        /// Sets panel visibility and text colour from the coerced value; e.NewValue is never null
        /// here because PrefixDtTimeToLastAction returns a string for every input.
        /// </summary>
        private static void APILastActionCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProgressControl prgControl = (ProgressControl)d;

            string _newValue = e.NewValue.ToString().ToUpper();
            if(_newValue == "")
            {
                prgControl.PanelAPILastActionVisible = System.Windows.Visibility.Collapsed;
            }
            else
            {
                prgControl.PanelAPILastActionVisible = System.Windows.Visibility.Visible;
            }

            string _uNewValue = _newValue.ToUpper();
            // Keywords are matched as substrings of the whole timestamped text, so "Upload
            // cancelled" turns red through CANCEL and "Errors: 0" turns red through ERROR. Any
            // text without a listed keyword is black.
            if((_uNewValue.Contains("CANCEL")) || (_uNewValue.Contains("FAILED")) || (_uNewValue.Contains("NOT A VALID")) || (_uNewValue.Contains("INVALID"))
                || (_uNewValue.Contains("ERROR")) || (_uNewValue.Contains("EXCEPTION")) || (_uNewValue.Contains("MISSING PARAMETER")))
            {
                prgControl.APIActionTextColor = (SolidColorBrush)new BrushConverter().ConvertFromString("#FFFF0000");
            }
            else
            {
                prgControl.APIActionTextColor = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF000000");
            }
        }


        /// <summary>
        /// Works like APILastAction, but its colour check uses a shorter keyword list with no
        /// INVALID or MISSING PARAMETER.
        /// </summary>
        public static readonly DependencyProperty DBLastActionProperty = DependencyProperty.Register("DBLastAction", typeof(string), typeof(ProgressControl), new PropertyMetadata("", new PropertyChangedCallback(DBLastActionCallBack), new CoerceValueCallback(PrefixDtTimeToLastAction)));
        public string DBLastAction
        {
            get { return (string)GetValue(DBLastActionProperty); }
            set { SetValue(DBLastActionProperty, value); }
        }

        private static void DBLastActionCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ProgressControl prgControl = (ProgressControl)d;

            string _newValue = e.NewValue.ToString().ToUpper();
            if (_newValue == "")
            {
                prgControl.PanelDBLastActionVisible = System.Windows.Visibility.Collapsed;
            }
            else
            {
                prgControl.PanelDBLastActionVisible = System.Windows.Visibility.Visible;
            }

            string _uNewValue = _newValue.ToUpper();
            // "Invalid user" stays black here but would be red as an API action, because INVALID
            // is only on the API list.
            if ((_uNewValue.Contains("CANCEL")) || (_uNewValue.Contains("FAILED")) || (_uNewValue.Contains("NOT A VALID")) || (_uNewValue.Contains("ERROR")) || (_uNewValue.Contains("EXCEPTION")))
            {
                prgControl.DBActionTextColor = (SolidColorBrush)new BrushConverter().ConvertFromString("#FFFF0000");
            }
            else
            {
                prgControl.DBActionTextColor = (SolidColorBrush)new BrushConverter().ConvertFromString("#FF000000");
            }
        }

        /// <summary>
        /// Shared coerce callback for both last-action properties. An empty string stays empty, so
        /// its panel collapses. Any other text gets the current local time in front.
        /// </summary>
        private static object PrefixDtTimeToLastAction(DependencyObject d, object baseValue)
        {
            if ((String)baseValue == "")
            {
                return "";
            }
            else
            {
                // "Saved" becomes "dd-MM-yy HH:mm: Saved", filled in with the time of this call. A
                // null value is not equal to "", so it becomes the timestamp and separator with
                // nothing after them. Each coercion stamps a fresh time, so re-coercing the same
                // text updates the stamp.
                return ((DateTime.Now).ToString("dd-MM-yy HH:mm")).ToString() + ": " + (string)baseValue;
            }
        }

        #region Properties
        /// <summary>
        /// These are registered as dependency properties so the XAML under LayoutRoot can bind to
        /// them. The CLR wrappers are private, so only the callbacks in this class set them.
        /// </summary>
        private static readonly DependencyProperty PanelProgressVisibleProperty = DependencyProperty.Register("PanelProgressVisible", typeof(Visibility), typeof(ProgressControl), new PropertyMetadata(System.Windows.Visibility.Collapsed));
        private System.Windows.Visibility PanelProgressVisible
        {
            get { return (Visibility)GetValue(PanelProgressVisibleProperty); }
            set { SetValue(PanelProgressVisibleProperty, value); }
        }

        private static readonly DependencyProperty PanelAPILastActionVisibleProperty = DependencyProperty.Register("PanelAPILastActionVisible", typeof(Visibility), typeof(ProgressControl), new PropertyMetadata(System.Windows.Visibility.Collapsed));
        private System.Windows.Visibility PanelAPILastActionVisible
        {
            get { return (Visibility)GetValue(PanelAPILastActionVisibleProperty); }
            set { SetValue(PanelAPILastActionVisibleProperty, value); }
        }

        private static readonly DependencyProperty PanelDBLastActionVisibleProperty = DependencyProperty.Register("PanelDBLastActionVisible", typeof(Visibility), typeof(ProgressControl), new PropertyMetadata(System.Windows.Visibility.Collapsed));
        private System.Windows.Visibility PanelDBLastActionVisible
        {
            get { return (Visibility)GetValue(PanelDBLastActionVisibleProperty); }
            set { SetValue(PanelDBLastActionVisibleProperty, value); }
        }

        /// <summary>
        /// Both colour properties start as opaque black, the same brush the callbacks use for
        /// non-error text.
        /// </summary>
        private static readonly DependencyProperty APIActionTextColorProperty = DependencyProperty.Register("APIActionTextColor", typeof(Brush), typeof(ProgressControl), new PropertyMetadata((SolidColorBrush)new BrushConverter().ConvertFromString("#FF000000")));
        private System.Windows.Media.Brush APIActionTextColor
        {
            get { return (Brush)GetValue(APIActionTextColorProperty); }
            set { SetValue(APIActionTextColorProperty, value); }
        }


        private static readonly DependencyProperty DBActionTextColorProperty = DependencyProperty.Register("DBActionTextColor", typeof(Brush), typeof(ProgressControl), new PropertyMetadata((SolidColorBrush)new BrushConverter().ConvertFromString("#FF000000")));
        private System.Windows.Media.Brush DBActionTextColor
        {
            get { return (Brush)GetValue(DBActionTextColorProperty); }
            set { SetValue(DBActionTextColorProperty, value); }
        }
        #endregion


        /// <summary>
        /// Sets up the XAML first, because LayoutRoot exists only after InitializeComponent.
        /// </summary>
        public ProgressControl()
        {
            InitializeComponent();
            // Any exception from license registration is swallowed, so the control is still built
            // if registration fails.
            try
            {
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }

            // Only LayoutRoot's DataContext is replaced, so the inner elements bind to this
            // control. The control keeps its inherited DataContext, which the bindings below read.
            LayoutRoot.DataContext = this;
            // The control itself shows the ProgressControlModel it is given as DataContext (as
            // DataContext="{Binding ProgressPanel}"); a host may bind or set these instead.
            SetBinding(InProgressProperty, "inProgress");
            // These properties are registered without a two-way flag, so the bindings are one-way:
            // the timestamped text stays in the control and is not written back to the model.
            SetBinding(ProgressTextProperty, "progressText");
            SetBinding(APILastActionProperty, "apiLastAction");
            SetBinding(DBLastActionProperty, "dbLastAction");
        }

        #region Activity Log Event
        /// <summary>
        /// Tunnel routing means the event travels from the root of the tree down to this control,
        /// so ancestors get it first. There is no CLR event wrapper, so handlers attach through
        /// AddHandler.
        /// </summary>
        public static readonly RoutedEvent ActivityLogClickEvent = EventManager.RegisterRoutedEvent("ActivityLogClick", RoutingStrategy.Tunnel, typeof(RoutedEventHandler), typeof(ProgressControl));

        /// <summary>
        /// Turns the inner click into ActivityLogClickEvent raised from this control, so hosts can
        /// handle one named event.
        /// </summary>
        private void onActivityLogClick(object sender, RoutedEventArgs e)
        {
            RoutedEventArgs Args = new RoutedEventArgs(ProgressControl.ActivityLogClickEvent);
            RaiseEvent(Args);
        }
        #endregion
    }
}
