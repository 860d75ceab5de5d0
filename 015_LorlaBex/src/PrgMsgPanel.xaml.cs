/*
 * A progress-and-message panel: setting InProgress to true clears MsgText and sets NotInProgress
 * to its inverse, and each non-null MsgText change recolours the text through MsgTextColor. The
 * change callbacks keep these dependency properties in step, so callers only need to set
 * InProgress and MsgText. The constructor registers the Syncfusion license and makes the control
 * itself the data context of LayoutRoot.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;

namespace LorlaBex
{
    /// <summary>
    /// Interaction logic for PrgMsgPanel.xaml
    /// </summary>
    public partial class PrgMsgPanel : UserControl
    {

        

        /// <summary>
        /// Defaults to false, and the callback runs only when the effective value changes.
        /// </summary>
        public static readonly DependencyProperty InProgressProperty =
            DependencyProperty.Register("InProgress", typeof(bool),
            typeof(PrgMsgPanel), new PropertyMetadata(false, new PropertyChangedCallback(InProgressCallBack)));
        public bool InProgress
        {
            get { return (bool)GetValue(InProgressProperty); }
            set { SetValue(InProgressProperty, value); }
        }

        /// <summary>
        /// Keeps NotInProgress as the inverse of InProgress. Starting progress also empties
        /// MsgText, and MsgTextCallBack then resets the colour to black.
        /// </summary>
        private static void InProgressCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PrgMsgPanel p = (PrgMsgPanel)d;
            p.NotInProgress = !(bool)e.NewValue;
            if ((bool)e.NewValue)
            {
                p.MsgText = "";
            }
        }

        /// <summary>
        /// The default of true matches InProgress defaulting to false, and InProgressCallBack keeps
        /// the two in step afterwards.
        /// </summary>
        public static readonly DependencyProperty NotInProgressProperty =
      DependencyProperty.Register("NotInProgress", typeof(bool), typeof(PrgMsgPanel), new PropertyMetadata(true));
        public bool NotInProgress
        {
            get { return (bool)GetValue(NotInProgressProperty); }
            set { SetValue(NotInProgressProperty, value); }
        }

        public static readonly DependencyProperty MsgTextProperty =
        DependencyProperty.Register("MsgText", typeof(string), typeof(PrgMsgPanel),
            new PropertyMetadata("", new PropertyChangedCallback(MsgTextCallBack)));
        public string MsgText
        {
            get { return (string)GetValue(MsgTextProperty); }
            set { SetValue(MsgTextProperty, value); }
        }

        /// <summary>
        /// Matching ignores case through ToUpper. For example, "Upload failed" becomes "UPLOAD
        /// FAILED", contains FAILED and turns red, while text with none of the four words turns
        /// black.
        /// </summary>
        private static void MsgTextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PrgMsgPanel p = (PrgMsgPanel)d;
            if (p.MsgText == null) return;
            String msg = p.MsgText?.ToUpper();
            if (msg.Contains("CANCEL") || msg.Contains("FAILED") || msg.Contains("ERROR") || msg.Contains("EXCEPTION"))
            {
                p.MsgTextColor = new BrushConverter().ConvertFromString("#FFFF0000") as SolidColorBrush;
            }
            else
            {
                p.MsgTextColor = new BrushConverter().ConvertFromString("#FF000000") as SolidColorBrush;
            }
        }


        /// <summary>
        /// Private, so outside code cannot set the colour directly; it starts black.
        /// </summary>
        private static readonly DependencyProperty MsgTextColorProperty =
        DependencyProperty.Register("MsgTextColor", typeof(Brush), typeof(PrgMsgPanel),
            new PropertyMetadata(new BrushConverter().ConvertFromString("#FF000000") as SolidColorBrush));
        private Brush MsgTextColor
        {
            get { return (Brush)GetValue(MsgTextColorProperty); }
            set { SetValue(MsgTextColorProperty, value); }
        }



     

        public PrgMsgPanel()
        {
            InitializeComponent();
            // Any exception from registration is discarded, so the control still constructs.
            try
            {
                Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { };
            // Bindings under LayoutRoot then resolve against this control's own properties.
            LayoutRoot.DataContext = this;
        }
    }
}
