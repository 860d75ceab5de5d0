/*
 * A previous/next pager: the host sets Position and Count, and the control shows Position of Count
 * text and greys out whichever arrow cannot move. It never changes Position itself; clicks are
 * passed on through PrevClick and NextClick, and the host is expected to update Position, which
 * reruns the shared property callback.
 */
using System;
using System.CodeDom.Compiler;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace EvviTo.Controls {
    public partial class PagerControl : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        /// <summary>
        /// Static, so the four arrow images are loaded once from the EvviTo.Controls assembly
        /// resources and shared by every pager.
        /// </summary>
        private static ImageSource imgNextBlue = new BitmapImage(new Uri(@"pack://application:,,,/EvviTo.Controls;component/Images/rightarrowblue48.png"));
        private static ImageSource imgNextGray = new BitmapImage(new Uri(@"pack://application:,,,/EvviTo.Controls;component/Images/rightarrowgray48.png"));
        private static ImageSource imgPrevBlue = new BitmapImage(new Uri(@"pack://application:,,,/EvviTo.Controls;component/Images/leftarrowblue48.png"));
        private static ImageSource imgPrevGray = new BitmapImage(new Uri(@"pack://application:,,,/EvviTo.Controls;component/Images/leftarrowgray48.png"));

        public static readonly DependencyProperty PositionTextProperty = DependencyProperty.Register("PositionText", typeof(string), typeof(PagerControl), new PropertyMetadata(PositionProperty + " of " + CountProperty));
        /// <summary>
        /// Position and Count share one callback, so changing either refreshes the text and both
        /// buttons.
        /// </summary>
        public static readonly DependencyProperty PositionProperty = DependencyProperty.Register("Position", typeof(int), typeof(PagerControl), new PropertyMetadata(0, new PropertyChangedCallback(PositionCountChangedCallback)));
        public static readonly DependencyProperty CountProperty = DependencyProperty.Register("Count", typeof(int), typeof(PagerControl), new PropertyMetadata(0, new PropertyChangedCallback(PositionCountChangedCallback)));

        /// <summary>
        /// Gets or sets the position text.
        /// </summary>
        /// <value>The position text.</value>
        public string PositionText
        {
            get { return (string)GetValue(PositionTextProperty); }
            set { SetValue(PositionTextProperty, value); }
        }

        /// <summary>
        /// Gets or sets the position.
        /// </summary>
        /// <value>The position.</value>
        public int Position
        {
            get { return (int)GetValue(PositionProperty); }
            set { SetValue(PositionProperty, value); }
        }

        /// <summary>
        /// Gets or sets the total number of items.
        /// </summary>
        /// <value>The count.</value>
        public int Count
        {
            get { return (int)GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }

        /// <summary>
        /// Defines the Position and Count properties callback.
        /// </summary>
        /// <param name="d">The dependency object.</param>
        /// <param name="e">The dependency property changed event args.</param>
        private static void PositionCountChangedCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // The callback only runs on a change, so a pager whose values stay at the default 0
            // keeps the button state from its XAML.
            PagerControl Pager = (PagerControl)d;
            // N0 adds group separators and no decimals in the current culture, e.g. under an
            // English culture Position 3 and Count 1250 give 3 of 1,250.
            Pager.PositionText = Pager.Position.ToString("N0") + " of " + Pager.Count.ToString("N0");

            // Only an exact 1 disables Prev; values are not clamped, so Position 0 or below leaves
            // it enabled.
            if (Pager.Position == 1)
            {
                Pager.btnPrev.IsEnabled = false;
                Pager.imgBtnPrev.Source = imgPrevGray;
            }
            else
            {
                Pager.btnPrev.IsEnabled = true;
                Pager.imgBtnPrev.Source = imgPrevBlue;
            }

            // Next is disabled when Position equals Count, so with Count 1 and Position 1 both
            // buttons are grey, and Position 0 with Count 0 disables only Next.
            if (Pager.Position == Pager.Count)
            {
                Pager.btnNext.IsEnabled = false;
                Pager.imgBtnNext.Source = imgNextGray;
            }
            else
            {
                Pager.btnNext.IsEnabled = true;
                Pager.imgBtnNext.Source = imgNextBlue;
            }
        }

        /// <summary>
        /// Raised with the clicked button as sender; nothing is raised if no handler is attached.
        /// </summary>
        public event EventHandler PrevClick;
        public event EventHandler NextClick;

        public PagerControl()
        {
            InitializeComponent();

            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(EvviTo.Controls.SFLicense.SFLicenseKey);
            }
            catch
            {

            }
            // Bindings inside LayoutRoot resolve against the pager's own properties instead of the
            // host's DataContext, while the host can still bind to the pager itself.
            LayoutRoot.DataContext = this;
        }

        private void btnPrev_Click(object sender, RoutedEventArgs e)
        {
            if (PrevClick != null)
            {
                PrevClick(sender, e);
            }
        }

        private void btnNext_Click(object sender, RoutedEventArgs e)
        {
            if (NextClick != null)
            {
                NextClick(sender, e);
            }
        }
    }
}
