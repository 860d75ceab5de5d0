/*
 * Lets the user pick four brushes (a main accent, a background, a foreground and a border) and
 * hands the choices back to the caller through dependency properties. The constructor fills four
 * selector lists with BrushModel items and selects a starting entry in each. The selection
 * handlers copy the chosen item's Brush into the matching property. With DataContext set to the
 * window itself, XAML bindings can read those properties. The OK and Cancel handlers end the
 * dialog, and the caller then reads the properties.
 */
namespace SampleLayout.WPF
{
    #region Namespaces

    using System.Windows;
    using System.Windows.Media;
    using Syncfusion.Windows.Shared;
    using Syncfusion.Windows.Tools.Controls;

    #endregion Namespaces

    /// <summary>
    /// Class to show Custom theme.
    /// </summary>
    public partial class CustomColorWindow : Window
    {
        #region Fields

        #region Public Fields

        /// <summary>
        /// Gets or sets brush
        /// </summary>
        public Brush Brush
        {
            // Until a value is set, this returns the registered default of Brushes.Green; the
            // other three properties work the same way, with Black, White and LightGray.
            get { return (Brush)this.GetValue(BrushProperty); }
            set { this.SetValue(BrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets foreground Brush
        /// </summary>
        public Brush ForegroundBrush
        {
            get { return (Brush)this.GetValue(ForegroundBrushProperty); }
            set { this.SetValue(ForegroundBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets back Brush
        /// </summary>
        public Brush BackBrush
        {
            get { return (Brush)this.GetValue(BackBrushProperty); }
            set { this.SetValue(BackBrushProperty, value); }
        }

        /// <summary>
        /// Gets or sets Metro Border Brush
        /// </summary>
        public Brush MetroBorderBrush
        {
            get { return (Brush)this.GetValue(MetroBorderBrushProperty); }
            set { this.SetValue(MetroBorderBrushProperty, value); }
        }

        /// <summary>
        /// Readonly property brush
        /// </summary>
        public static readonly DependencyProperty BrushProperty = DependencyProperty.Register(
            "Brush", typeof(Brush), typeof(CustomColorWindow), new UIPropertyMetadata(Brushes.Green));

        /// <summary>
        /// Readonly property foreground Brush
        /// </summary>
        public static readonly DependencyProperty ForegroundBrushProperty = DependencyProperty.Register(
            "ForegroundBrush", typeof(Brush), typeof(CustomColorWindow), new UIPropertyMetadata(Brushes.Black));

        /// <summary>
        /// Readonly property back Brush
        /// </summary>
        public static readonly DependencyProperty BackBrushProperty = DependencyProperty.Register(
            "BackBrush", typeof(Brush), typeof(CustomColorWindow), new UIPropertyMetadata(Brushes.White));

        /// <summary>
        /// Readonly property Metro Border Brush
        /// </summary>
        public static readonly DependencyProperty MetroBorderBrushProperty = DependencyProperty.Register(
            "MetroBorderBrush", typeof(Brush), typeof(CustomColorWindow), new UIPropertyMetadata(Brushes.LightGray));

        #endregion

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the CustomColorWindow class.
        /// </summary>
        /// <param name="isSfSkinManager">is SfSkinManager</param>
        public CustomColorWindow(bool isSfSkinManager)
        {
            // This must come first, because the named selectors filled below are created while the
            // XAML loads.
            this.InitializeComponent();
            // The first entry is a custom opaque colour built from ARGB bytes (255, 17, 158, 218);
            // the rest are stock brushes, and each Name is the text the list shows through
            // BrushModel.ToString.
            this.MetroBrushes.Items.Add(new BrushModel() { Brush = new SolidColorBrush(Color.FromArgb(255, 17, 158, 218)), Name = "MetroBrush" });
            this.MetroBrushes.Items.Add(new BrushModel() { Brush = Brushes.Magenta, Name = "Magenta" });
            this.MetroBrushes.Items.Add(new BrushModel() { Brush = Brushes.Purple, Name = "Purple" });
            this.MetroBrushes.Items.Add(new BrushModel() { Brush = Brushes.Teal, Name = "Teal" });
            this.MetroBrushes.Items.Add(new BrushModel() { Brush = Brushes.Lime, Name = "Lime" });
            this.MetroBrushes.Items.Add(new BrushModel() { Brush = Brushes.Brown, Name = "Brown" });
            this.MetroBrushes.Items.Add(new BrushModel() { Brush = Brushes.Pink, Name = "Pink" });
            this.MetroBrushes.Items.Add(new BrushModel() { Brush = Brushes.Orange, Name = "Orange" });
            this.MetroBrushes.Items.Add(new BrushModel() { Brush = Brushes.LightBlue, Name = "Blue" });
            this.MetroBrushes.Items.Add(new BrushModel() { Brush = Brushes.Red, Name = "Red" });
            this.MetroBrushes.Items.Add(new BrushModel() { Brush = Brushes.Green, Name = "Green" });
            // Index 0 makes the custom colour the starting choice; once the handler runs, Brush
            // holds it instead of the Green default.
            this.MetroBrushes.SelectedIndex = 0;


            // The background list offers only three neutral choices.
            this.BckBrushes.Items.Add(new BrushModel() { Name="Black", Brush = Brushes.Black });
            this.BckBrushes.Items.Add(new BrushModel() { Name="White", Brush = Brushes.White });
            this.BckBrushes.Items.Add(new BrushModel() { Name = "Gray", Brush = Brushes.Gray });
            // Index 1 is White, which matches the BackBrush default.
            this.BckBrushes.SelectedIndex = 1;

            // The foreground list has the three neutrals first, then some of the accent colours.
            this.FgBrushes.Items.Add(new BrushModel() { Name = "Black", Brush = Brushes.Black });
            this.FgBrushes.Items.Add(new BrushModel() { Name = "White", Brush = Brushes.White });
            this.FgBrushes.Items.Add(new BrushModel() { Name = "Gray", Brush = Brushes.Gray });
            this.FgBrushes.Items.Add(new BrushModel() { Brush = Brushes.Pink, Name = "Pink" });
            this.FgBrushes.Items.Add(new BrushModel() { Brush = Brushes.Orange, Name = "Orange" });
            this.FgBrushes.Items.Add(new BrushModel() { Brush = Brushes.LightBlue, Name = "Blue" });
            this.FgBrushes.Items.Add(new BrushModel() { Brush = Brushes.Red, Name = "Red" });
            this.FgBrushes.Items.Add(new BrushModel() { Brush = Brushes.Green, Name = "Green" });
            // Index 0 is Black, which matches the ForegroundBrush default.
            this.FgBrushes.SelectedIndex = 0;


            // This list has the same colours as the accent list, except that the first entry is
            // the custom ARGB (255, 204, 204, 204) brush.
            this.BorderBrushes.Items.Add(new BrushModel() { Brush = new SolidColorBrush(Color.FromArgb(255,204,204,204)), Name = "MetroBorderBrush" });
            this.BorderBrushes.Items.Add(new BrushModel() { Brush = Brushes.Magenta, Name = "Magenta" });
            this.BorderBrushes.Items.Add(new BrushModel() { Brush = Brushes.Purple, Name = "Purple" });
            this.BorderBrushes.Items.Add(new BrushModel() { Brush = Brushes.Teal, Name = "Teal" });
            this.BorderBrushes.Items.Add(new BrushModel() { Brush = Brushes.Lime, Name = "Lime" });
            this.BorderBrushes.Items.Add(new BrushModel() { Brush = Brushes.Brown, Name = "Brown" });
            this.BorderBrushes.Items.Add(new BrushModel() { Brush = Brushes.Pink, Name = "Pink" });
            this.BorderBrushes.Items.Add(new BrushModel() { Brush = Brushes.Orange, Name = "Orange" });
            this.BorderBrushes.Items.Add(new BrushModel() { Brush = Brushes.LightBlue, Name = "Blue" });
            this.BorderBrushes.Items.Add(new BrushModel() { Brush = Brushes.Red, Name = "Red" });
            this.BorderBrushes.Items.Add(new BrushModel() { Brush = Brushes.Green, Name = "Green" });
            // Index 0 selects that custom border brush, so MetroBorderBrush starts as that brush
            // and not the LightGray default.
            this.BorderBrushes.SelectedIndex = 0;

            // Bindings with no explicit source, such as those on Brush, ForegroundBrush, BackBrush
            // and MetroBorderBrush, resolve against this window.
            this.DataContext = this;
            // The flag chooses which of the two Syncfusion styling mechanisms applies the Metro
            // style to this window; only one of them is used.
            if (isSfSkinManager)
                Syncfusion.SfSkinManager.SfSkinManager.SetVisualStyle(this, Syncfusion.SfSkinManager.VisualStyles.Metro);
            else
            SkinStorage.SetVisualStyle(this, "Metro");
           
        }

        #endregion

        #region Private Methods

        #region Event Handlers

        /// <summary>
        /// Ok button click
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Argument of type RoutedEvent</param>
        private void Button_Click(object sender, RoutedEventArgs e)
        {
            // If the window was opened with ShowDialog, setting DialogResult closes it and makes
            // ShowDialog return true, which tells the caller to read the chosen brushes.
            this.DialogResult = true;
        }

        /// <summary>
        /// Cancel button click
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Argument of type RoutedEvent</param>
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Setting false closes a modal window the same way, and ShowDialog returns false.
            this.DialogResult = false;
        }


        /// <summary>
        /// Event handler for selected brushes change in the window
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments of type SelectionChangedEventArgs</param>
        private void MetroBrushes_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // This relies on SelectedItem being a BrushModel, which holds while something is
            // selected, because the constructor adds only BrushModel items.
            this.Brush = ((BrushModel)this.MetroBrushes.SelectedItem).Brush;
        }

        /// <summary>
        /// Event handler for selected brushes change in the window
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments of type SelectionChangedEventArgs</param>
        private void BckBrushes_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Copies the chosen background into BackBrush, so anything bound to BackBrush updates.
            this.BackBrush = ((BrushModel)this.BckBrushes.SelectedItem).Brush;
        }

        /// <summary>
        /// Event handler for selected brushes change in the window
        /// </summary>
        /// <param name="sender">Sender object</param>
        /// <param name="e">Arguments of type SelectionChangedEventArgs</param>
        private void FgBrushes_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            // Copies the chosen foreground into ForegroundBrush, which makes the selection visible
            // to the caller.
            this.ForegroundBrush = ((BrushModel)this.FgBrushes.SelectedItem).Brush;
        }
        /// <summary>
        /// Keeps MetroBorderBrush in step with the border list, in the same way as the other three
        /// selection handlers.
        /// </summary>
        private void BorderBrushes_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.MetroBorderBrush = ((BrushModel)this.BorderBrushes.SelectedItem).Brush;
        }
        #endregion
        #endregion
    }
}
