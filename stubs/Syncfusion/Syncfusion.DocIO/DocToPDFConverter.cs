// Stand-in for Syncfusion.DocToPDFConverter: turns a Word document into a PDF document by drawing its
// paragraphs as lines of text and its tables as grids, page after page.
using System;
using System.Linq;
using PdfSharp.Drawing;
using Syncfusion.DocIO.DLS;
using Syncfusion.Pdf;
using W = DocumentFormat.OpenXml.Wordprocessing;

namespace Syncfusion.DocToPDFConverter
{
    public class DocToPDFConverter : IDisposable
    {
        private const double Margin = 36;
        private const double LineHeight = 12;

        public PdfDocument ConvertToPDF(WordDocument document)
        {
            var pdf = new PdfDocument();
            var page = pdf.Pages.Add();
            var gfx = XGraphics.FromPdfPage(page.Page);
            var font = new XFont("Arial", 8);
            double y = Margin;
            double width = page.Page.Width.Point - 2 * Margin;

            void NewLine(double height)
            {
                y += height;
                if (y + LineHeight > page.Page.Height.Point - Margin)
                {
                    gfx.Dispose();
                    page = pdf.Pages.Add();
                    gfx = XGraphics.FromPdfPage(page.Page);
                    y = Margin;
                }
            }

            foreach (var element in document.Body.Elements())
            {
                if (element is W.Paragraph paragraph)
                {
                    // Each paragraph becomes one 12-point line in 8-point Arial, and each table
                    // row one line, with no wrapping or formatting, so text wider than the page
                    // runs off it, whereas Syncfusion lays out the document's own fonts, wrapping,
                    // images and styles.
                    gfx.DrawString(paragraph.InnerText, font, XBrushes.Black, new XRect(Margin, y, width, LineHeight), XStringFormats.TopLeft);
                    NewLine(LineHeight);
                }
                else if (element is W.Table table)
                {
                    foreach (var row in table.Elements<W.TableRow>())
                    {
                        var cells = row.Elements<W.TableCell>().ToList();
                        if (cells.Count == 0)
                            continue;
                        double cellWidth = width / cells.Count;
                        for (int c = 0; c < cells.Count; c++)
                        {
                            var rect = new XRect(Margin + c * cellWidth, y, cellWidth, LineHeight);
                            gfx.DrawRectangle(XPens.Black, rect);
                            string text = string.Join(" ", cells[c].Elements<W.Paragraph>().Select(p => p.InnerText).Where(t => t.Length > 0));
                            gfx.DrawString(text, font, XBrushes.Black, new XRect(rect.X + 2, rect.Y + 2, rect.Width - 4, rect.Height - 4), XStringFormats.TopLeft);
                        }
                        NewLine(LineHeight);
                    }
                    NewLine(LineHeight / 2);
                }
            }
            gfx.Dispose();
            return pdf;
        }

        public void Dispose()
        {
        }
    }
}
