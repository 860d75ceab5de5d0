/*
 * Shows a progress state and a status message, and colours the message red when it reads like a
 * failure. Setting InProgress drives the rest: its callback keeps NotInProgress as the inverse and
 * clears MsgText when work starts. Every MsgText change runs a second callback, which picks the
 * brush stored in MsgTextColor. The constructor makes the control itself the DataContext of its
 * layout root.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Syncfusion.Licensing;

namespace WAProAPI.Controls
{
    /// <summary>
    /// Interaction logic for PrgMsgPanel.xaml
    /// </summary>
    public partial class PrgMsgPanel : UserControl
    {
        /// <summary>
        /// Defaults to false, while NotInProgress defaults to true, so the pair starts out
        /// consistent.
        /// </summary>
        public static readonly DependencyProperty InProgressProperty =
          DependencyProperty.Register("InProgress", typeof(bool), typeof(PrgMsgPanel), new PropertyMetadata(false, InProgressCallBack));
        public bool InProgress
        {
            get
            {
                return (bool)this.GetValue(InProgressProperty);
            }
            set
            {
                this.SetValue(InProgressProperty, value);
            }
        }

        static void InProgressCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PrgMsgPanel x = (PrgMsgPanel)d;
            // Keeps NotInProgress the exact negation; for example, InProgress true gives
            // NotInProgress false.
            x.NotInProgress = !(Boolean)e.NewValue;

            if ((bool)e.NewValue)
            {
                // Starting work clears the previous message. That change also runs
                // MsgTextCallBack, which resets the colour to black because an empty string
                // matches no keyword.
                x.MsgText = "";
            }
        }

        public static readonly DependencyProperty NotInProgressProperty =
          DependencyProperty.Register("NotInProgress", typeof(bool), typeof(PrgMsgPanel), new PropertyMetadata(true));
        public bool NotInProgress
        {
            get
            {
                return (bool)this.GetValue(NotInProgressProperty);
            }
            set
            {
                this.SetValue(NotInProgressProperty, value);
            }
        }

        public static readonly DependencyProperty MsgTextProperty =
            DependencyProperty.Register("MsgText", typeof(string), typeof(PrgMsgPanel), new PropertyMetadata("", MsgTextCallBack));
        public string MsgText
        {
            get
            {
                return (string)this.GetValue(MsgTextProperty);
            }
            set
            {
                this.SetValue(MsgTextProperty, value);
            }
        }

        static void MsgTextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PrgMsgPanel x = (PrgMsgPanel)d;

            // A null message leaves the current colour unchanged.
            if (x.MsgText==null)
            {
                return;
            }
            string y = x.MsgText?.ToUpper();
            // The match ignores case because it runs on an upper-cased copy. "Upload failed"
            // becomes "UPLOAD FAILED", contains FAILED and turns red, while "Done" stays black.
            if (y.Contains("CANCEL")|| y.Contains("FAILED") || y.Contains("ERROR") || y.Contains("EXCEPTION"))
            {
                x.MsgTextColor = (Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#FFFF0000");
            }
            else
            {
                x.MsgTextColor = (Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#FF000000");
            }
            
        }

        /// <summary>
        /// The initial brush is opaque black, matching the non-error branch. The CLR wrapper is
        /// private, but the registered property is public.
        /// </summary>
        public static readonly DependencyProperty MsgTextColorProperty =
           DependencyProperty.Register("MsgTextColor", typeof(Brush), typeof(PrgMsgPanel), new PropertyMetadata((Brush)new System.Windows.Media.BrushConverter().ConvertFromString("#FF000000")));
        Brush MsgTextColor
        {
            get
            {
                return (Brush)this.GetValue(MsgTextColorProperty);
            }
            set
            {
                this.SetValue(MsgTextColorProperty, value);
            }
        }

        public PrgMsgPanel()
        {
            try
            {
                // Any exception from license registration is swallowed, so the control still
                // builds its UI.
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch
            {

            }
            InitializeComponent();

            LayoutRoot.DataContext = this;
        }
    }
}
