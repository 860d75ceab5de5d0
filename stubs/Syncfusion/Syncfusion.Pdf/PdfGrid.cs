// Stand-in for Syncfusion.Pdf.Grid.PdfGrid and its layout settings: a table of header cells and rows
// of text, drawn on a page with PDFsharp; with the paginate layout, rows that do not fit go on new pages.
using System.Collections.Generic;
using System.Drawing;
using PdfSharp.Drawing;
using Syncfusion.Pdf.Graphics;

namespace Syncfusion.Pdf.Graphics
{
    public enum PdfLayoutType
    {
        Paginate,
        OnePage
    }

    public enum PdfLayoutBreakType
    {
        FitPage,
        FitElement,
        FitColumnsToPage
    }

    public class PdfLayoutFormat
    {
        public PdfLayoutType Layout { get; set; }
        public PdfLayoutBreakType Break { get; set; }
    }
}

namespace Syncfusion.Pdf.Grid
{
    public class PdfGridLayoutFormat : PdfLayoutFormat
    {
    }

    public class PdfGrid
    {
        private const double RowHeight = 14;
        private const double Margin = 20;

        /// <summary>The header rows (each a list of cell texts).</summary>
        public List<List<string>> HeaderRows { get; } = new List<List<string>>();

        /// <summary>The data rows (each a list of cell texts).</summary>
        public List<List<string>> Rows { get; } = new List<List<string>>();

        /// <summary>Draws the grid on the page from the point on; with Paginate, further pages are added to the page's document.</summary>
        public void Draw(PdfPage page, PointF location, PdfGridLayoutFormat format)
        {
            int columns = 0;
            foreach (var row in HeaderRows) columns = System.Math.Max(columns, row.Count);
            foreach (var row in Rows) columns = System.Math.Max(columns, row.Count);
            if (columns == 0)
                return;

            var font = new XFont("Arial", 7);
            var bold = new XFont("Arial", 7, XFontStyleEx.Bold);
            var gfx = XGraphics.FromPdfPage(page.Page);
            double left = Margin + location.X, top = Margin + location.Y;
            double width = page.Page.Width.Point - left - Margin;
            double cellWidth = width / columns;
            double y = top;
            bool paginate = format == null || format.Layout == PdfLayoutType.Paginate;

            void DrawRow(List<string> cells, XFont rowFont)
            {
                for (int c = 0; c < columns; c++)
                {
                    var rect = new XRect(left + c * cellWidth, y, cellWidth, RowHeight);
                    gfx.DrawRectangle(XPens.Black, rect);
                    string text = c < cells.Count ? cells[c] ?? string.Empty : string.Empty;
                    gfx.DrawString(text, rowFont, XBrushes.Black, new XRect(rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 4), XStringFormats.TopLeft);
                }
                y += RowHeight;
            }

            foreach (var header in HeaderRows)
                DrawRow(header, bold);
            foreach (var row in Rows)
            {
                if (y + RowHeight > page.Page.Height.Point - Margin)
                {
                    if (!paginate)
                        break;
                    gfx.Dispose();
                    page = page.Document.Pages.Add();
                    gfx = XGraphics.FromPdfPage(page.Page);
                    y = Margin;
                    foreach (var header in HeaderRows)
                        DrawRow(header, bold);
                }
                DrawRow(row, font);
            }
            gfx.Dispose();
        }
    }
}
