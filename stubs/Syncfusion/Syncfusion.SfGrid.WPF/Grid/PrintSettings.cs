// Stand-in for the Syncfusion grid's print settings and print manager. Printing is rendering: the
// stand-in sends the grid as it is shown to the printer the user picks, in the set orientation.
using System.Printing;
using System.Windows;
using System.Windows.Controls;

namespace Syncfusion.UI.Xaml.Grid
{
    public enum PrintOrientation
    {
        Portrait,
        Landscape
    }

    public enum PrintScaleOptions
    {
        FitAllColumnsonOnePage,
        FitAllColumnsInOnePage = FitAllColumnsonOnePage,
        AllColumnsInOnePage = FitAllColumnsonOnePage,
        FitAllRowsonOnePage,
        FitRowsAndColumns
    }

    public class PrintSettings
    {
        public PrintScaleOptions PrintScaleOption { get; set; }
        public PrintOrientation PrintPageOrientation { get; set; }
        public double PrintPageHeaderHeight { get; set; }
        public double PrintPageFooterHeight { get; set; }
        public Thickness PrintPageMargin { get; set; }
        public DataTemplate PrintPageHeaderTemplate { get; set; }
        public bool CanPrintStackedHeaders { get; set; }
        public bool AllowPrintByDrawing { get; set; }
        public bool AllowPrintStyles { get; set; }
        public bool AllowColumnWidthFitToPrintPage { get; set; }

        /// <summary>The print manager that prints the grid; null uses the default one.</summary>
        public GridPrintManager PrintManagerBase { get; set; }
    }

    public class GridPrintManager
    {
        public GridPrintManager(SfDataGrid grid)
        {
            Grid = grid;
        }

        protected SfDataGrid Grid { get; }

        /// <summary>
        /// Prints one page holding the grid as it is drawn on screen, so rows scrolled out of view
        /// are left out. PrintScaleOption, the footer height and the style and stacked-header
        /// switches are not read. Syncfusion instead lays out every record over as many pages as
        /// needed.
        /// </summary>
        internal void Print()
        {
            var settings = Grid.PrintSettings;
            var dialog = new PrintDialog();
            dialog.PrintTicket.PageOrientation = settings.PrintPageOrientation == PrintOrientation.Landscape
                ? PageOrientation.Landscape : PageOrientation.Portrait;
            if (dialog.ShowDialog() != true)
                return;

            var page = new DockPanel { Margin = settings.PrintPageMargin };
            if (settings.PrintPageHeaderTemplate != null)
            {
                var header = new ContentPresenter { ContentTemplate = settings.PrintPageHeaderTemplate, Height = settings.PrintPageHeaderHeight };
                DockPanel.SetDock(header, Dock.Top);
                page.Children.Add(header);
            }
            page.Children.Add(new GridImage(Grid));
            var size = new Size(dialog.PrintableAreaWidth, dialog.PrintableAreaHeight);
            page.Measure(size);
            page.Arrange(new Rect(size));
            dialog.PrintVisual(page, "SfDataGrid");
        }

        /// <summary>Paints the grid as it is shown on screen.</summary>
        private class GridImage : FrameworkElement
        {
            private readonly System.Windows.Media.VisualBrush brush;
            private readonly Size size;

            internal GridImage(FrameworkElement source)
            {
                brush = new System.Windows.Media.VisualBrush(source) { Stretch = System.Windows.Media.Stretch.Uniform, AlignmentY = System.Windows.Media.AlignmentY.Top };
                size = new Size(source.ActualWidth, source.ActualHeight);
            }

            protected override Size MeasureOverride(Size availableSize)
            {
                return size;
            }

            protected override void OnRender(System.Windows.Media.DrawingContext drawingContext)
            {
                drawingContext.DrawRectangle(brush, null, new Rect(RenderSize));
            }
        }
    }
}
