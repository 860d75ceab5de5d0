/*
 * A WPF user control that shows one summary card: a title, counts, and up to four labelled numeric
 * values. Assigning a Core.SummaryPanelModel to SummaryData fires a callback that copies its
 * fields into the individual display properties. The Value2Text, Value3Text and Value4Text
 * callbacks then set private column-width strings, so an empty label gives its column zero width.
 * InProgress drives a private visibility property that hides the summary content while work is
 * running. All values reach the XAML through bindings, because the constructor makes the control
 * its own DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using Syncfusion.Licensing;
using EvviTo.Core;

namespace EvviTo.Controls.Common
{
    /// <summary>
    /// Interaction logic for SummaryPanel.xaml
    /// </summary>
    public partial class SummaryPanel : UserControl
    {
        /// <summary>
        /// Defaults to false, so the content starts visible; every change is passed to
        /// InProgressCallBack.
        /// </summary>
        public static readonly DependencyProperty InProgressProperty =
             DependencyProperty.Register("InProgress", typeof(Boolean),
                    typeof(SummaryPanel),
                    new PropertyMetadata(false, new PropertyChangedCallback(InProgressCallBack)));
        public bool InProgress
        {
            get { return (bool)(GetValue(InProgressProperty)); }
            set { SetValue(InProgressProperty, value); }
        }

        /// <summary>
        /// True collapses the summary content and false makes it visible again; only
        /// SummContentVisible is changed here.
        /// </summary>
        private static void InProgressCallBack(DependencyObject d,
               DependencyPropertyChangedEventArgs e)
        {
            SummaryPanel uc = (SummaryPanel)d;
            if ((Boolean)e.NewValue)
            {
                uc.SummContentVisible = System.Windows.Visibility.Collapsed;

            }
            else
            {
                uc.SummContentVisible = System.Windows.Visibility.Visible;

            }
        }

        /// <summary>
        /// Defaults to "Loading..."; no code in this class reads or changes it, so only bindings
        /// use it.
        /// </summary>
        public static readonly DependencyProperty ProgressTextProperty =
             DependencyProperty.Register("ProgressText", typeof(string),
                    typeof(SummaryPanel),
                    new PropertyMetadata("Loading..."));
        public string ProgressText
        {
            get { return (string)GetValue(ProgressTextProperty); }
            set { SetValue(ProgressTextProperty, value); }
        }

        /// <summary>
        /// The callback runs only when the property's value changes. Assigning the same model
        /// instance again, or changing fields on the model already assigned, does not refresh the
        /// copied display values.
        /// </summary>
        public static readonly DependencyProperty SummaryDataProperty =
            DependencyProperty.Register("SummaryData", typeof(Core.SummaryPanelModel),
                   typeof(SummaryPanel), new PropertyMetadata(null,
            new PropertyChangedCallback(SummaryDataCallBack)));
        public Core.SummaryPanelModel SummaryData
        {
            get { return (Core.SummaryPanelModel)GetValue(SummaryDataProperty); }
            set { SetValue(SummaryDataProperty, value); }
        }

        /// <summary>
        /// A null NewValue leaves the display properties as they were.
        /// </summary>
        private static void SummaryDataCallBack(DependencyObject d,
            DependencyPropertyChangedEventArgs e)
        {
            SummaryPanel uc = (SummaryPanel)d;
            Core.SummaryPanelModel smdata = (Core.SummaryPanelModel)e.NewValue;
            if (smdata == null)
                return;
            // The fields are copied one at a time. Setting Value2Text and Value3Text here fires
            // their width callbacks. Value4 and Value4Text are not copied, so they change only
            // when set directly.
            uc.SectionTitle = smdata.SectionTitle;
            uc.Count = smdata.Count;
            uc.SectionName = smdata.SectionName;
            uc.PendingActionCount = smdata.PendingActionCount;
            uc.PendingUploadCount = smdata.PendingUploadCount;
            uc.Value1Text = smdata.Value1Text;
            uc.Value1 = smdata.Value1;
            uc.Value2 = smdata.Value2;
            uc.Value2Text = smdata.Value2Text;
            uc.Value3 = smdata.Value3;
            uc.Value3Text = smdata.Value3Text;
            
        }

        /// <summary>
        /// The default text "Section Title" stays visible until a model or caller supplies a title.
        /// </summary>
        public static readonly DependencyProperty SectionTitleProperty =
           DependencyProperty.Register("SectionTitle", typeof(string),
                  typeof(SummaryPanel),
                      new PropertyMetadata("Section Title"));
        public string SectionTitle
        {
            get { return (string)GetValue(SectionTitleProperty); }
            set { SetValue(SectionTitleProperty, value); }
        }

        /// <summary>
        /// Stored as a string rather than a number, so the caller decides how the count is
        /// formatted.
        /// </summary>
        public static readonly DependencyProperty CountProperty =
         DependencyProperty.Register("Count", typeof(string),
                typeof(SummaryPanel),
                    new PropertyMetadata(""));
        public string Count
        {
            get { return (string)GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }

        public static readonly DependencyProperty SectionNameProperty =
        DependencyProperty.Register("SectionName", typeof(string),
               typeof(SummaryPanel),
                   new PropertyMetadata(""));
        public string SectionName
        {
            get { return (string)GetValue(SectionNameProperty); }
            set { SetValue(SectionNameProperty, value); }
        }

        /// <summary>
        /// A string like Count; the empty-string default leaves the field blank until a value
        /// arrives.
        /// </summary>
        public static readonly DependencyProperty PendingActionCountProperty =
       DependencyProperty.Register("PendingActionCount", typeof(string),
              typeof(SummaryPanel),
                  new PropertyMetadata(""));
        public string PendingActionCount
        {
            get { return (string)GetValue(PendingActionCountProperty); }
            set { SetValue(PendingActionCountProperty, value); }
        }

        public static readonly DependencyProperty PendingUploadCountProperty =
       DependencyProperty.Register("PendingUploadCount", typeof(string),
              typeof(SummaryPanel),
                  new PropertyMetadata(""));
        public string PendingUploadCount
        {
            get { return (string)GetValue(PendingUploadCountProperty); }
            set { SetValue(PendingUploadCountProperty, value); }
        }

        public static readonly DependencyProperty Value1TextProperty =
        DependencyProperty.Register("Value1Text", typeof(string),
               typeof(SummaryPanel),
                   new PropertyMetadata(""));
        public string Value1Text
        {
            get { return (string)GetValue(Value1TextProperty); }
            set { SetValue(Value1TextProperty, value); }
        }

        /// <summary>
        /// Value1 has no width property of its own, unlike Value2 to Value4, and defaults to 0.
        /// </summary>
        public static readonly DependencyProperty Value1Property =
       DependencyProperty.Register("Value1", typeof(long),
              typeof(SummaryPanel),
                  new PropertyMetadata((long)0));
        public long Value1
        {
            get { return (long)GetValue(Value1Property); }
            set { SetValue(Value1Property, value); }
        }

        /// <summary>
        /// Holds "0" or "1*", the GridLength forms for zero width and one star share. It is private
        /// and set only by Value2TextCallBack, and its default of "0" applies until a label
        /// arrives.
        /// </summary>
        private static readonly DependencyProperty Col2WidthProperty =
        DependencyProperty.Register("Col2Width", typeof(string),
               typeof(SummaryPanel),
                   new PropertyMetadata("0"));
        private string Col2Width
        {
            get { return (string)GetValue(Col2WidthProperty); }
            set { SetValue(Col2WidthProperty, value); }
        }

        public static readonly DependencyProperty Value2TextProperty =
           DependencyProperty.Register("Value2Text", typeof(string),
                  typeof(SummaryPanel),
                      new PropertyMetadata("",
                          new PropertyChangedCallback(Value2TextCallBack)));
        public string Value2Text
        {
            get { return (string)GetValue(Value2TextProperty); }
            set { SetValue(Value2TextProperty, value); }
        }

        /// <summary>
        /// A non-empty label such as "Paid" gives "1*". A null or empty label gives "0", so the
        /// column's width follows whether Value2 has a label.
        /// </summary>
        private static void Value2TextCallBack(DependencyObject d,
           DependencyPropertyChangedEventArgs e)
        {
            SummaryPanel uc = (SummaryPanel)d;
            if (string.IsNullOrEmpty((string)e.NewValue))
            {
                uc.Col2Width = "0";
            }
            else
            {
                uc.Col2Width = "1*";
            }
        }

        /// <summary>
        /// Shown beside Value2Text; a non-zero value with an empty label still gets width "0"
        /// through Col2Width.
        /// </summary>
        public static readonly DependencyProperty Value2Property =
          DependencyProperty.Register("Value2", typeof(long),
                 typeof(SummaryPanel),
                     new PropertyMetadata((long)0));
        public long Value2
        {
            get { return (long)GetValue(Value2Property); }
            set { SetValue(Value2Property, value); }
        }

        /// <summary>
        /// Same pattern as Col2Width, driven by Value3TextCallBack.
        /// </summary>
        private static readonly DependencyProperty Col3WidthProperty =
        DependencyProperty.Register("Col3Width", typeof(string),
               typeof(SummaryPanel),
                   new PropertyMetadata("0"));
        private string Col3Width
        {
            get { return (string)GetValue(Col3WidthProperty); }
            set { SetValue(Col3WidthProperty, value); }
        }

        public static readonly DependencyProperty Value3TextProperty =
           DependencyProperty.Register("Value3Text", typeof(string),
                  typeof(SummaryPanel),
                      new PropertyMetadata("",
                          new PropertyChangedCallback(Value3TextCallBack)));
        public string Value3Text
        {
            get { return (string)GetValue(Value3TextProperty); }
            set { SetValue(Value3TextProperty, value); }
        }

        /// <summary>
        /// Same rule as Value2TextCallBack, applied to the third value column.
        /// </summary>
        private static void Value3TextCallBack(DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            SummaryPanel uc = (SummaryPanel)d;
            if (string.IsNullOrEmpty((string)e.NewValue))
            {
                uc.Col3Width = "0";
            }
            else
            {
                uc.Col3Width = "1*";
            }
        }

        public static readonly DependencyProperty Value3Property =
          DependencyProperty.Register("Value3", typeof(long),
                 typeof(SummaryPanel),
                     new PropertyMetadata((long)0));
        public long Value3
        {
            get { return (long)GetValue(Value3Property); }
            set { SetValue(Value3Property, value); }
        }

        /// <summary>
        /// Same pattern as Col2Width. SummaryData never sets Value4Text, so this stays "0" unless
        /// Value4Text is set directly.
        /// </summary>
        private static readonly DependencyProperty Col4WidthProperty =
        DependencyProperty.Register("Col4Width", typeof(string),
               typeof(SummaryPanel),
                   new PropertyMetadata("0"));
        private string Col4Width
        {
            get { return (string)GetValue(Col4WidthProperty); }
            set { SetValue(Col4WidthProperty, value); }
        }

        public static readonly DependencyProperty Value4TextProperty =
           DependencyProperty.Register("Value4Text", typeof(string),
                  typeof(SummaryPanel),
                      new PropertyMetadata("",
                          new PropertyChangedCallback(Value4TextCallBack)));
        public string Value4Text
        {
            get { return (string)GetValue(Value4TextProperty); }
            set { SetValue(Value4TextProperty, value); }
        }

        /// <summary>
        /// Same rule as Value2TextCallBack, applied to the fourth value column.
        /// </summary>
        private static void Value4TextCallBack(DependencyObject d,
          DependencyPropertyChangedEventArgs e)
        {
            SummaryPanel uc = (SummaryPanel)d;
            if (string.IsNullOrEmpty((string)e.NewValue))
            {
                uc.Col4Width = "0";
            }
            else
            {
                uc.Col4Width = "1*";
            }
        }

        public static readonly DependencyProperty Value4Property =
          DependencyProperty.Register("Value4", typeof(long),
                 typeof(SummaryPanel),
                     new PropertyMetadata((long)0));
        public long Value4
        {
            get { return (long)GetValue(Value4Property); }
            set { SetValue(Value4Property, value); }
        }

        /// <summary>
        /// Private and changed only through InProgressCallBack. Its default of Visible matches
        /// InProgress starting as false.
        /// </summary>
        private static readonly DependencyProperty SummContentVisibleProperty =
        DependencyProperty.Register("SummContentVisible", typeof(System.Windows.Visibility),
               typeof(SummaryPanel),
                   new PropertyMetadata(Visibility.Visible));
        private System.Windows.Visibility SummContentVisible
        {
            get { return (Visibility)GetValue(SummContentVisibleProperty); }
            set { SetValue(SummContentVisibleProperty, value); }
        }

        public SummaryPanel()
        {
            InitializeComponent();
            // Any exception from license registration is swallowed, so the control still builds if
            // registration fails.
            try
            {
                SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
            }
            catch { }
            // Makes the control its own binding source, so the XAML reads these dependency
            // properties directly.
            LayoutRoot.DataContext = this;

        }
    }
}
