/*
 * Base user control for screens: it holds the taxpayer context (session, id, names, GSTIN) and UI
 * flags as dependency properties so XAML can bind to them, and it offers virtual print and export
 * hooks. InProgress is the one property with logic. Its change callback keeps NotInProgress as its
 * inverse and copies the same flag into the ProgressPanel model, so a derived screen changes busy
 * state by writing InProgress alone. ProgressPanel must be assigned before InProgress changes,
 * because the callback reads through it. The other properties only store values with fixed
 * defaults.
 */
namespace EvviTo.Controls
{
    using System.Windows;
    using System.Windows.Controls;
    using Syncfusion.UI.Xaml.Grid;

    public class ApiUCBase : UserControl
    {
        /// <summary>
        /// The constructor does nothing, so every property starts from its registered default:
        /// InProgress false, NotInProgress true, TaxPayerID 0, the name strings empty, and
        /// GstSession and ProgressPanel null.
        /// </summary>
        public ApiUCBase()
        {
        }

        /// <summary>
        /// The errors the screen's own data validation found; screens fill and show it.
        /// </summary>
        public System.Collections.ObjectModel.ObservableCollection<EvviTo.Core.SharedModel.ErrorModel> ValidationErrorList { get; set; }

        /// <summary>
        /// The callback fires only when the effective value changes, so setting false on a fresh
        /// control leaves ProgressPanel untouched.
        /// </summary>
        public static readonly DependencyProperty InProgressProperty =
            DependencyProperty.Register("InProgress", typeof(bool), typeof(ApiUCBase), new PropertyMetadata(false, InProgressCallback));

        /// <summary>
        /// Runs on each change of InProgress; for example, setting true makes NotInProgress false
        /// and sets ProgressPanel.inProgress to true.
        /// </summary>
        private static void InProgressCallback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ApiUCBase uc = (ApiUCBase)d;
            uc.NotInProgress = !((bool)e.NewValue);
            uc.ProgressPanel.inProgress = ((bool)e.NewValue);
        }

        public bool InProgress
        {
            get { return (bool)GetValue(InProgressProperty); }
            set { SetValue(InProgressProperty, value); }
        }

        /// <summary>
        /// The default true matches InProgress's default false, so the pair is consistent before
        /// the callback has ever run.
        /// </summary>
        public static readonly DependencyProperty NotInProgressProperty =
            DependencyProperty.Register("NotInProgress", typeof(bool), typeof(ApiUCBase), new PropertyMetadata(true));

        /// <summary>
        /// The wrapper is private, so outside code cannot set it through the property;
        /// InProgressCallback writes it, which keeps it the inverse of InProgress.
        /// </summary>
        private bool NotInProgress
        {
            get { return (bool)GetValue(NotInProgressProperty); }
            set { SetValue(NotInProgressProperty, value); }
        }

        public static readonly DependencyProperty ProgressPanelProperty =
            DependencyProperty.Register("ProgressPanel", typeof(ProgressControlModel), typeof(ApiUCBase), new PropertyMetadata(null));

        public ProgressControlModel ProgressPanel
        {
            get { return (ProgressControlModel)GetValue(ProgressPanelProperty); }
            set { SetValue(ProgressPanelProperty, value); }
        }

        public static readonly DependencyProperty GstSessionProperty =
            DependencyProperty.Register("GstSession", typeof(GSTSession), typeof(ApiUCBase), new PropertyMetadata(null));

        public GSTSession GstSession
        {
            get { return (GSTSession)GetValue(GstSessionProperty); }
            set { SetValue(GstSessionProperty, value); }
        }

        public static readonly DependencyProperty TaxPayerIDProperty =
            DependencyProperty.Register("TaxPayerID", typeof(int), typeof(ApiUCBase), new PropertyMetadata(0));

        public int TaxPayerID
        {
            get { return (int)GetValue(TaxPayerIDProperty); }
            set { SetValue(TaxPayerIDProperty, value); }
        }

        public static readonly DependencyProperty LegalNameProperty =
            DependencyProperty.Register("LegalName", typeof(string), typeof(ApiUCBase), new PropertyMetadata(string.Empty));

        public string LegalName
        {
            get { return (string)GetValue(LegalNameProperty); }
            set { SetValue(LegalNameProperty, value); }
        }

        public static readonly DependencyProperty TradeNameProperty =
            DependencyProperty.Register("TradeName", typeof(string), typeof(ApiUCBase), new PropertyMetadata(string.Empty));

        public string TradeName
        {
            get { return (string)GetValue(TradeNameProperty); }
            set { SetValue(TradeNameProperty, value); }
        }

        public static readonly DependencyProperty TaxPayerNameProperty =
            DependencyProperty.Register("TaxPayerName", typeof(string), typeof(ApiUCBase), new PropertyMetadata(string.Empty));

        public string TaxPayerName
        {
            get { return (string)GetValue(TaxPayerNameProperty); }
            set { SetValue(TaxPayerNameProperty, value); }
        }

        public static readonly DependencyProperty GSTINProperty =
            DependencyProperty.Register("GSTIN", typeof(string), typeof(ApiUCBase), new PropertyMetadata(string.Empty));

        public string GSTIN
        {
            get { return (string)GetValue(GSTINProperty); }
            set { SetValue(GSTINProperty, value); }
        }

        public static readonly DependencyProperty ShowInstructionProperty =
        DependencyProperty.Register("ShowInstruction", typeof(bool), typeof(ApiUCBase), new PropertyMetadata(false));

        public bool ShowInstruction
        {
            get { return (bool)GetValue(ShowInstructionProperty); }
            set { SetValue(ShowInstructionProperty, value); }
        }

        /// <summary>
        /// Holds a Syncfusion GridSelectionUnit, defaulting to Row.
        /// </summary>
        public static readonly DependencyProperty SheetSelectionUnitProperty =
            DependencyProperty.Register("SheetSelectionUnit", typeof(GridSelectionUnit), typeof(ApiUCBase), new PropertyMetadata(GridSelectionUnit.Row));

        public GridSelectionUnit SheetSelectionUnit
        {
            get { return (GridSelectionUnit)GetValue(SheetSelectionUnitProperty); }
            set { SetValue(SheetSelectionUnitProperty, value); }
        }

        /// <summary>
        /// Print and export hooks a screen may override; the base prints and exports nothing.
        /// </summary>
        public virtual UCResult Print(bool grid = false, bool pageBreak = false, bool ShowPrintDialog = true, PrintOrientation printOrientation = PrintOrientation.Portrait, string ExportFileType = ".pdf")
        {
            // UCResult has no members, so an empty instance is all the base can return; an
            // override decides what to do with the grid, page-break, dialog, orientation and
            // file-type arguments.
            return new UCResult();
        }

        public virtual UCResult Export(string filePath, string ExportFileType, ExportItems export = ExportItems.TotalSummary, PrintOrientation printOrientation = PrintOrientation.Portrait)
        {
            // Ignores filePath and the other arguments, like Print; ExportItems has one member,
            // TotalSummary, which is also the default.
            return new UCResult();
        }
    }

    /// <summary>
    /// The outcome of a screen's print or export hook.
    /// </summary>
    public class UCResult
    {
    }

    /// <summary>
    /// What a screen's export hook writes.
    /// </summary>
    public enum ExportItems
    {
        TotalSummary
    }
}
