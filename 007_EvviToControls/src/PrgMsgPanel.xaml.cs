/*
 * A progress-and-message panel whose XAML binds to its own properties. Setting InProgress keeps
 * NotInProgress as its inverse and clears the message when work starts; setting MsgText recolours
 * it red when it contains a failure word and black otherwise, through the private MsgTextColor
 * property.
 */
#pragma warning disable 1591

namespace EvviTo.Controls {
    using System;
    using System.CodeDom.Compiler;
    using System.Linq;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;
    
    
    /// <summary>
    /// Interaction logic for PrgMsgPanel.xaml
    /// </summary>
    public partial class PrgMsgPanel : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector {
        public static readonly DependencyProperty InProgressProperty = DependencyProperty.Register("InProgress", typeof(bool), typeof(PrgMsgPanel), new PropertyMetadata(false, new PropertyChangedCallback(InProgressCallBack)));
        /// <summary>
        /// Default true matches InProgress defaulting to false; after that only InProgressCallBack
        /// keeps the two opposite, so setting NotInProgress directly breaks the pairing.
        /// </summary>
        public static readonly DependencyProperty NotInProgressProperty = DependencyProperty.Register("NotInProgress", typeof(bool), typeof(PrgMsgPanel), new PropertyMetadata(true));
        public static readonly DependencyProperty MsgTextProperty = DependencyProperty.Register("MsgText", typeof(string), typeof(PrgMsgPanel), new PropertyMetadata("", new PropertyChangedCallback(MsgTextCallBack)));
        /// <summary>
        /// Private, so the colour is driven only by MsgText; the default is opaque black.
        /// </summary>
        private static readonly DependencyProperty MsgTextColorProperty = DependencyProperty.Register("MsgTextColor", typeof(Brush), typeof(PrgMsgPanel), new PropertyMetadata((Brush)new BrushConverter().ConvertFromString("#FF000000")));

        public bool InProgress
        {
            get { return (bool)GetValue(InProgressProperty); }
            set { SetValue(InProgressProperty, value); }
        }

        static void InProgressCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PrgMsgPanel msgPanel = (PrgMsgPanel)d;
            msgPanel.NotInProgress = !(((bool)e.NewValue));
            if ((bool)e.NewValue == true)
            {
                // Starting work clears the previous message, which, if it changes, also resets its
                // colour to black through MsgTextCallBack.
                msgPanel.MsgText = "";
            }
        }

        public bool NotInProgress
        {
            get { return (bool)GetValue(NotInProgressProperty); }
            set { SetValue(NotInProgressProperty, value); }
        }

        public string MsgText
        {
            get { return (string)GetValue(MsgTextProperty); }
            set { SetValue(MsgTextProperty, value); }
        }

        static void MsgTextCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            PrgMsgPanel msgPanel = (PrgMsgPanel)d;
            // A null message leaves the colour as it was.
            if (msgPanel.MsgText == null) return;
            string strMsgTextUpper = msgPanel.MsgText?.ToUpper();
            // Matching is case-insensitive and by substring, e.g. Upload Cancelled or 3 errors
            // found turn red, while Done stays black.
            if (strMsgTextUpper.Contains("CANCEL") || strMsgTextUpper.Contains("FAILED") ||
                strMsgTextUpper.Contains("MISSING") || strMsgTextUpper.Contains("INVALID") ||
                strMsgTextUpper.Contains("ERROR") || strMsgTextUpper.Contains("EXCEPTION"))
            {
                msgPanel.MsgTextColor = (Brush)new BrushConverter().ConvertFromString("#FFFF0000");
            }
            else
            {
                msgPanel.MsgTextColor = (Brush)new BrushConverter().ConvertFromString("#FF000000");
            }
        }

        private Brush MsgTextColor
        {
            get { return (Brush)GetValue(MsgTextColorProperty); }
            set { SetValue(MsgTextColorProperty, value); }
        }

        public PrgMsgPanel()
        {
            InitializeComponent();
            // Lets the XAML under LayoutRoot bind directly to this panel's properties.
            LayoutRoot.DataContext = this;
        }
    }
}
#pragma warning restore 1591
