/*
 * Fills a Word summary template from the loaded return data, turns it into a PDF, opens that PDF
 * and can pass it to the SendWhatsApp event. The click handler works in a fixed order. First it
 * writes taxpayer header fields into named bookmarks. Next it copies the section lists of the
 * first entry of DataSource.Gstr4Summary into fixed tables of the template's first section. Then
 * it writes summed payment figures into further bookmarks. Only after all of that does it convert,
 * save and open the file, ask about WhatsApp, and log any exception.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Markup;
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;

using EvviTo.Controls.Common;
using EvviTo.Core;
using HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AnnualUpload.xaml
    /// </summary>
    public partial class GSTR4AnnualUpload : ApiUCBase
    {
       /// <summary>
       /// Because this handler is async void, the try/catch below is the only place its exceptions
       /// are handled. Everything before the await on Task.Delay runs synchronously on the thread
       /// that raised the click, including template filling and PDF conversion.
       /// </summary>
       private async void btnPreviewSummary_Click(object sender, RoutedEventArgs e)
       {
            // The indicator is cleared twice further down. The first time is before the
            // five-second wait, so it is off once the PDF has been opened. The second is after the
            // catch, so a failure also clears it.
            ProgressPanel.inProgress = true;            
            try
            {
                GSTR4AnnualReturnSummary objGstr = DatabaseContext.dbGstr4AnnualReturnSummary.FirstOrDefault(s => s.FilingPeriod == FilingPeriod);

                // A relative path is resolved against the process's current working directory, not
                // the executable's folder. The template must carry every bookmark named below and
                // a first section with at least nine tables. Tables[2] through Tables[8] are
                // indexed directly, with no count check.
                string filePath = @"Templates\GSTR4AnnualSummary.docx";
                WordDocument document = new WordDocument(filePath, FormatType.Docx);

                // One navigator serves every bookmark in the method. Each MoveToBookmark
                // repositions it, and the InsertText that follows writes at that spot, so each
                // insert must come right after its own move.
                BookmarksNavigator bookmarksNavigator = new BookmarksNavigator(document);

                bookmarksNavigator.MoveToBookmark("FY");
                bookmarksNavigator.InsertText(FY);
                bookmarksNavigator.MoveToBookmark("GSTIN");
                bookmarksNavigator.InsertText(GSTIN);
                bookmarksNavigator.MoveToBookmark("LegalName");
                bookmarksNavigator.InsertText(TaxPayerName);
                bookmarksNavigator.MoveToBookmark("TradeName");
                // Optional header values are written only when non-empty; otherwise the bookmark
                // keeps whatever the template has there. The same pattern is used for Arn, ArnDate
                // and Designation.
                if(!string.IsNullOrEmpty(TradeName)) bookmarksNavigator.InsertText(TradeName);
                bookmarksNavigator.MoveToBookmark("Arn");
                if (!string.IsNullOrEmpty(ReturnAckNo))  bookmarksNavigator.InsertText(ReturnAckNo);
                bookmarksNavigator.MoveToBookmark("ArnDate");
                if (!string.IsNullOrEmpty(ReturnDate)) bookmarksNavigator.InsertText(ReturnDate);
                bookmarksNavigator.MoveToBookmark("FormDate");

                // FormDate prefers ReturnDate. Without one it uses the current local date with a
                // two-digit day, two-digit month and four-digit year separated by slashes.
                if (!string.IsNullOrEmpty(ReturnDate)) bookmarksNavigator.InsertText(ReturnDate);
                else bookmarksNavigator.InsertText(DateTime.Now.ToString("dd/MM/yyyy"));
                bookmarksNavigator.MoveToBookmark("AuthorizeName");
                // The signatory name is taken straight from the combo box text and inserted even
                // when it is empty.
                bookmarksNavigator.InsertText(cboSignName.Text);
                bookmarksNavigator.MoveToBookmark("Designation");

                if (!string.IsNullOrEmpty(AuthDesignation)) bookmarksNavigator.InsertText(AuthDesignation);
                bookmarksNavigator.MoveToBookmark("FormPlace");
                // The place falls back to TPInformation.CityDist. It falls back to an empty string
                // when TPInformation or CityDist is null.
                if (!string.IsNullOrEmpty(AuthCityDistrict)) bookmarksNavigator.InsertText(AuthCityDistrict);
                else bookmarksNavigator.InsertText(TPInformation?.CityDist ?? "");

                bookmarksNavigator.MoveToBookmark("AggregateTurnover");
                // The turnover is converted to double and formatted with "N2" in the en-IN
                // culture. That culture groups the first three digits and then pairs, and keeps
                // two decimals, so 12345678.5 becomes "1,23,45,678.50". A null DataSource or
                // turnover prints "0.00". Most amounts below use the same format.
                bookmarksNavigator.InsertText(Convert.ToDouble(DataSource?.AggregateTurnover ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                List<GSTR4AnnualReturnSummary.ImpSupSmry> B2BorSupply = new List<GSTR4AnnualReturnSummary.ImpSupSmry>();                
                // Only the first entry of Gstr4Summary is used. When DataSource, the list or that
                // first entry is null, every table and total below is skipped. The PDF still
                // carries the header fields already filled.
                GSTR4AnnualReturnSummary objAnnual4Json = DataSource?.Gstr4Summary?.FirstOrDefault();
                if (objAnnual4Json != null)
                {
                    if (objAnnual4Json.ImpSupSummary != null)
                    {
                        // Each supply section is chosen by an exact, case-sensitive match on
                        // SectionName and goes to its own table. "b2bor" goes to Tables[2], "b2br"
                        // to Tables[3], "b2bur" to Tables[4] and "imps" to Tables[5].
                        B2BorSupply = objAnnual4Json.ImpSupSummary.Where(s => s.SectionName == "b2bor").ToList();
                        if(B2BorSupply != null)
                        {
                            var table = document.Sections[0].Tables[2];
                            // Data starts at row index 3, the fourth row, which the template must
                            // already contain. The first item fills that row. Each later item
                            // first calls AddRow, which appends at the end of the table, so
                            // appended rows line up with i only when row 3 is the template's last
                            // row.
                            int i = 3;
                            foreach (var item in B2BorSupply)
                            {
                                if (item != null)
                                {
                                    // IndexOf works on the filtered list, so index 0 is the first
                                    // matched item, which reuses the template row. Null entries
                                    // are skipped and leave i unchanged.
                                    if (B2BorSupply.IndexOf(item) > 0)
                                    {
                                        table.AddRow();
                                    }
                                    // Each cell gets a new right-aligned paragraph added after
                                    // whatever the template cell already holds. Columns run:
                                    // count, value, IGST, CGST, SGST, cess. The count is also
                                    // formatted with "N2", so a count of 5 shows as "5.00".
                                    table[i, 0].AddParagraph().AppendText((item?.TotalRecordCount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 1].AddParagraph().AppendText((item?.TotalRecordValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 2].AddParagraph().AppendText((item?.TotalIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 3].AddParagraph().AppendText((item?.TotalCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 4].AddParagraph().AppendText((item?.TotalSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 5].AddParagraph().AppendText((item?.TotalCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                                    i++;
                                }
                            }
                        }                        
                    }

                    // Each section re-checks ImpSupSummary and filters it again on its own. A
                    // missing section leaves its table exactly as the template has it.
                    if (objAnnual4Json.ImpSupSummary != null)
                    {
                        B2BorSupply = new List<GSTR4AnnualReturnSummary.ImpSupSmry>();
                        // B2BorSupply is reused for every section; the empty list created just
                        // above is replaced at once by this filter result.
                        B2BorSupply = objAnnual4Json.ImpSupSummary.Where(s => s.SectionName == "b2br").ToList();
                        if (B2BorSupply != null)
                        {
                            // The "b2br" rows go to Tables[3] with the same start row, row-adding
                            // rule and six-column layout as Tables[2].
                            var table = document.Sections[0].Tables[3];
                            int i = 3;
                            foreach (var item in B2BorSupply)
                            {
                                if (item != null)
                                {
                                    if (B2BorSupply.IndexOf(item) > 0)
                                    {
                                        table.AddRow();
                                    }
                                    // Same cell order as the first table: count, value, IGST,
                                    // CGST, SGST, cess, each as "N2" en-IN text.
                                    table[i, 0].AddParagraph().AppendText((item?.TotalRecordCount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 1].AddParagraph().AppendText((item?.TotalRecordValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 2].AddParagraph().AppendText((item?.TotalIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 3].AddParagraph().AppendText((item?.TotalCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 4].AddParagraph().AppendText((item?.TotalSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 5].AddParagraph().AppendText((item?.TotalCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;


                                    i++;
                                }
                            }
                        }
                    }

                    if (objAnnual4Json.ImpSupSummary != null)
                    {
                        B2BorSupply = new List<GSTR4AnnualReturnSummary.ImpSupSmry>();
                        B2BorSupply = objAnnual4Json.ImpSupSummary.Where(s => s.SectionName == "b2bur").ToList();
                        if (B2BorSupply != null)
                        {
                            // The "b2bur" rows go to Tables[4], again starting at row 3 and
                            // appending a row for each item after the first.
                            var table = document.Sections[0].Tables[4];
                            int i = 3;
                            foreach (var item in B2BorSupply)
                            {
                                if (item != null)
                                {
                                    if (B2BorSupply.IndexOf(item) > 0)
                                    {
                                        table.AddRow();
                                    }
                                    // Same six right-aligned cells as the two tables above.
                                    table[i, 0].AddParagraph().AppendText((item?.TotalRecordCount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 1].AddParagraph().AppendText((item?.TotalRecordValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 2].AddParagraph().AppendText((item?.TotalIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 3].AddParagraph().AppendText((item?.TotalCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 4].AddParagraph().AppendText((item?.TotalSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 5].AddParagraph().AppendText((item?.TotalCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                                    i++;
                                }
                            }
                        }
                    }

                    if (objAnnual4Json.ImpSupSummary != null)
                    {
                        B2BorSupply = new List<GSTR4AnnualReturnSummary.ImpSupSmry>();
                        B2BorSupply = objAnnual4Json.ImpSupSummary.Where(s => s.SectionName == "imps").ToList();
                        if (B2BorSupply != null)
                        {
                            // The "imps" table has only four columns: count, value, IGST and cess.
                            // It has no CGST or SGST cells.
                            var table = document.Sections[0].Tables[5];
                            int i = 3;
                            foreach (var item in B2BorSupply)
                            {
                                if (item != null)
                                {
                                    if (B2BorSupply.IndexOf(item) > 0)
                                    {
                                        table.AddRow();
                                    }
                                    table[i, 0].AddParagraph().AppendText((item?.TotalRecordCount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    // This value uses plain ToString(), so it follows the current
                                    // thread culture with no fixed decimals or Indian grouping.
                                    // Under a culture with a '.' decimal separator, 1234.5 shows
                                    // as "1234.5", not "1,234.50".
                                    table[i, 1].AddParagraph().AppendText((item?.TotalRecordValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 2].AddParagraph().AppendText((item?.TotalIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table[i, 3].AddParagraph().AppendText((item?.TotalCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    i++;
                                }
                            }
                        }
                    }

                    if (objAnnual4Json.CmpSummary != null)
                    {
                        List<GSTR4AnnualReturnSummary.CmpSmry> O_Sup = new List<GSTR4AnnualReturnSummary.CmpSmry>();                        
                        // All four composition sections share Tables[6] and one row counter, i2,
                        // so they stack in order: Outward Supply, Inward Supply, Interest Payment,
                        // Tax Payment. Only columns 2 to 6 are written (taxable value, IGST, CGST,
                        // SGST, cess); columns 0 and 1 stay as in the template.
                        var table2 = document.Sections[0].Tables[6];
                        int i2 = 3;
                        // Sections here are chosen by the exact text of SectionDescription, not by
                        // SectionName.
                        O_Sup = objAnnual4Json.CmpSummary.Where(s => s.SectionDescription == "Outward Supply").ToList();
                        if (O_Sup != null)
                        {
                            foreach (var item in O_Sup)
                            {
                                if (item != null)
                                {
                                    if (O_Sup.IndexOf(item) > 0)
                                    {
                                        table2.AddRow();
                                    }                                    
                                    table2[i2, 2].AddParagraph().AppendText((item?.TaxableValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 3].AddParagraph().AppendText((item?.IgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 4].AddParagraph().AppendText((item?.CgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 5].AddParagraph().AppendText((item?.SgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 6].AddParagraph().AppendText((item?.CessAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    i2++;
                                }
                            }
                        }
                        
                        // The first Inward Supply item writes into row i2 without adding a row, so
                        // that row must already be in the template. With one item per section,
                        // rows 3, 4, 5 and 6 are written in turn and all four must exist
                        // beforehand. A second Outward Supply item appends a row and shifts each
                        // later section one row down.
                        List<GSTR4AnnualReturnSummary.CmpSmry> I_Sup = new List<GSTR4AnnualReturnSummary.CmpSmry>();
                        I_Sup = objAnnual4Json.CmpSummary.Where(s => s.SectionDescription == "Inward Supply").ToList();
                        if (I_Sup != null)
                        {                            
                            foreach (var item in I_Sup)
                            {
                                if (item != null)
                                {
                                    if (I_Sup.IndexOf(item) > 0)
                                    {
                                        table2.AddRow();
                                    }
                                    table2[i2, 2].AddParagraph().AppendText((item?.TaxableValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 3].AddParagraph().AppendText((item?.IgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 4].AddParagraph().AppendText((item?.CgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 5].AddParagraph().AppendText((item?.SgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 6].AddParagraph().AppendText((item?.CessAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    i2++;
                                }
                            }
                        }

                        List<GSTR4AnnualReturnSummary.CmpSmry> IN_ERate = new List<GSTR4AnnualReturnSummary.CmpSmry>();
                        // Interest Payment entries continue in the same table from the row where
                        // i2 stopped.
                        IN_ERate = objAnnual4Json.CmpSummary.Where(s => s.SectionDescription == "Interest Payment").ToList();
                        if (IN_ERate != null)
                        {
                            foreach (var item in IN_ERate)
                            {
                                if (item != null)
                                {
                                    if (IN_ERate.IndexOf(item) > 0)
                                    {
                                        table2.AddRow();
                                    }
                                    table2[i2, 2].AddParagraph().AppendText((item?.TaxableValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 3].AddParagraph().AppendText((item?.IgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 4].AddParagraph().AppendText((item?.CgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 5].AddParagraph().AppendText((item?.SgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 6].AddParagraph().AppendText((item?.CessAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    i2++;
                                }
                            }
                        }
                        List<GSTR4AnnualReturnSummary.CmpSmry> TPayment = new List<GSTR4AnnualReturnSummary.CmpSmry>();
                        // Tax Payment entries fill the last rows of Tables[6], after the other
                        // three sections.
                        TPayment = objAnnual4Json.CmpSummary.Where(s => s.SectionDescription == "Tax Payment").ToList();
                        if (TPayment != null)
                        {                            
                            foreach (var item in TPayment)
                            {
                                if (item != null)
                                {
                                    if (TPayment.IndexOf(item) > 0)
                                    {
                                        table2.AddRow();
                                    }
                                    table2[i2, 2].AddParagraph().AppendText((item?.TaxableValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 3].AddParagraph().AppendText((item?.IgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 4].AddParagraph().AppendText((item?.CgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 5].AddParagraph().AppendText((item?.SgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table2[i2, 6].AddParagraph().AppendText((item?.CessAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    i2++;
                                }
                            }
                        }
                    }

                    if (objAnnual4Json.InwardOutwardSupplySummary != null)
                    {
                        List<GSTR4AnnualReturnSummary.InOutSupplySmry> IO_Sup = new List<GSTR4AnnualReturnSummary.InOutSupplySmry>();
                        IO_Sup = objAnnual4Json.InwardOutwardSupplySummary.Where(s => s.SectionDescription == "Outward Supply Summary").ToList();
                        // Outward and inward supply summaries share Tables[7] and counter j2 the
                        // same way Tables[6] is shared. They start at row 3 and fill columns 2 to
                        // 6.
                        var table3 = document.Sections[0].Tables[7];
                        int j2 = 3;
                        if (IO_Sup != null)
                        {
                            foreach (var item in IO_Sup)
                            {
                                if (item != null)
                                {
                                    if (IO_Sup.IndexOf(item) > 0)
                                    {
                                        table3.AddRow();
                                    }                                    
                                    table3[j2, 2].AddParagraph().AppendText((item?.TaxableValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table3[j2, 3].AddParagraph().AppendText((item?.IgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table3[j2, 4].AddParagraph().AppendText((item?.CgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table3[j2, 5].AddParagraph().AppendText((item?.SgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table3[j2, 6].AddParagraph().AppendText((item?.CessAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    j2++;
                                }
                            }
                        }
                        List<GSTR4AnnualReturnSummary.InOutSupplySmry> IIS_Sup = new List<GSTR4AnnualReturnSummary.InOutSupplySmry>();
                        // The filter text must equal SectionDescription exactly, including the two
                        // spaces between "Inward" and "Supply". A value written with one space
                        // selects nothing, and its rows stay empty.
                        IIS_Sup = objAnnual4Json.InwardOutwardSupplySummary.Where(s => s.SectionDescription == "Inward  Supply Summary").ToList();
                        if (IIS_Sup != null)
                        {
                            foreach (var item in IIS_Sup)
                            {
                                if (item != null)
                                {
                                    if (IIS_Sup.IndexOf(item) > 0)
                                    {
                                        table3.AddRow();
                                    }                                    
                                    // The taxable value here uses plain ToString() in the current
                                    // culture, unlike the "N2" en-IN cells beside it.
                                    table3[j2, 2].AddParagraph().AppendText((item?.TaxableValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table3[j2, 3].AddParagraph().AppendText((item?.IgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table3[j2, 4].AddParagraph().AppendText((item?.CgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table3[j2, 5].AddParagraph().AppendText((item?.SgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    table3[j2, 6].AddParagraph().AppendText((item?.CessAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                    j2++;
                                }
                            }
                        }
                    }
                    
                    if(objAnnual4Json != null)
                    {
                        // These totals add up every InwardOutwardSupplySummary entry, whatever its
                        // section, so outward and inward values are summed together. For example,
                        // taxable values 1000 and 400 give "1,400.00". A null list prints "0.00".
                        bookmarksNavigator.MoveToBookmark("TaxableValue");
                        double tl = objAnnual4Json?.InwardOutwardSupplySummary?.Sum(x => x.TaxableValue) ?? 0;
                        bookmarksNavigator.InsertText(tl.ToString("N2", new System.Globalization.CultureInfo("en-IN")));
                        bookmarksNavigator.MoveToBookmark("IgstAmount");
                        double ita = objAnnual4Json?.InwardOutwardSupplySummary?.Sum(x => x.IgstAmount) ?? 0;
                        bookmarksNavigator.InsertText(ita.ToString("N2", new System.Globalization.CultureInfo("en-IN")));
                        bookmarksNavigator.MoveToBookmark("CgstAmount");
                        double ca = objAnnual4Json?.InwardOutwardSupplySummary?.Sum(x => x.CgstAmount) ?? 0;
                        bookmarksNavigator.InsertText(ca.ToString("N2", new System.Globalization.CultureInfo("en-IN")));
                        bookmarksNavigator.MoveToBookmark("SgstAmount");
                        double sa = objAnnual4Json?.InwardOutwardSupplySummary?.Sum(x => x.SgstAmount) ?? 0;
                        bookmarksNavigator.InsertText(sa.ToString("N2", new System.Globalization.CultureInfo("en-IN")));
                        bookmarksNavigator.MoveToBookmark("CessAmount");
                        double csa = objAnnual4Json?.InwardOutwardSupplySummary?.Sum(x => x.CessAmount) ?? 0;
                        bookmarksNavigator.InsertText(csa.ToString("N2", new System.Globalization.CultureInfo("en-IN")));
                    }

                    List<GSTR4AnnualReturnSummary.TdsTcsSmry> tdstcs = new List<GSTR4AnnualReturnSummary.TdsTcsSmry>();
                    // Every TDS/TCS entry goes to Tables[8], with no section filter. A null list
                    // skips the table and leaves the template rows as they are.
                    tdstcs = objAnnual4Json.TdsTcsSummary?.ToList();
                    if(tdstcs != null)
                    {
                        var table4 = document.Sections[0].Tables[8];
                        int i = 3;
                        foreach (var item in tdstcs)
                        {
                            if (item != null)
                            {
                                if (tdstcs.IndexOf(item) > 0)
                                {
                                    table4.AddRow();
                                }
                                // The count and gross value use default ToString(), while CGST and
                                // SGST use "N2" en-IN. This table has no IGST or cess column.
                                table4[i, 0].AddParagraph().AppendText(item?.TotalRecordCount.ToString() ?? "0").OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                table4[i, 1].AddParagraph().AppendText((item?.GrossValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                table4[i, 2].AddParagraph().AppendText((item?.CgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                table4[i, 3].AddParagraph().AppendText((item?.SgstAmount ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                                i++;
                            }
                        }
                    }

                    if(objAnnual4Json != null)
                    {
                        // Each tax head gets five or six figures from four lists. Payable comes
                        // from TaxPaymentSummary, already paid from CmpPaymentSummary and negative
                        // liability from NegativeLiabilitySummary. Paid, interest and late fee
                        // come from BalancePaidSummary. Each figure is a sum over the whole list,
                        // and a null list gives 0.
                        bookmarksNavigator.MoveToBookmark("IgstPayable");
                       double tp = objAnnual4Json?.TaxPaymentSummary?.Sum(x => x.Igst) ?? 0;
                        bookmarksNavigator.InsertText(tp.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("IgstAlreadyPaid");
                        double cmp = objAnnual4Json?.CmpPaymentSummary?.Sum(x => x.Igst) ?? 0;
                        bookmarksNavigator.InsertText(cmp.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("IgstNegativeLiability");
                        double nst = objAnnual4Json?.NegativeLiabilitySummary?.Sum(x => x.Igst) ?? 0;
                        bookmarksNavigator.InsertText(nst.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("IgstPaid");
                        double il = objAnnual4Json?.BalancePaidSummary?.Sum(x => x.Igst) ?? 0;
                        bookmarksNavigator.InsertText(il.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("IgstInterestPaid");
                        double ii = objAnnual4Json?.BalancePaidSummary?.Sum(x => x.IgstInterest) ?? 0;
                        bookmarksNavigator.InsertText(ii.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("CgstPayable");
                        double cp = objAnnual4Json?.TaxPaymentSummary?.Sum(x => x.Cgst) ?? 0;
                        bookmarksNavigator.InsertText(cp.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("CgstAlreadyPaid");
                        double ccp = objAnnual4Json?.CmpPaymentSummary?.Sum(x => x.Cgst) ?? 0;
                        bookmarksNavigator.InsertText(ccp.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("CgstNegativeLiability");
                        double cnl = objAnnual4Json?.NegativeLiabilitySummary?.Sum(x => x.Cgst) ?? 0;
                        bookmarksNavigator.InsertText(cnl.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("CgstPaid");
                        double cpa = objAnnual4Json?.BalancePaidSummary?.Sum(x => x.Cgst) ?? 0;
                        bookmarksNavigator.InsertText(cpa.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("CgstInterestPaid");
                        double cip = objAnnual4Json?.BalancePaidSummary?.Sum(x => x.CgstInterest) ?? 0;
                        bookmarksNavigator.InsertText(cip.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        // Late-fee bookmarks are filled only for CGST and SGST. IGST and cess have
                        // none here, which is why they get five figures instead of six.
                        bookmarksNavigator.MoveToBookmark("CgstLateFeePaid");
                        double cpf = objAnnual4Json?.BalancePaidSummary?.Sum(x => x.CgstLateFee) ?? 0;
                        bookmarksNavigator.InsertText(cpf.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("SgstPayable");
                        double sp = objAnnual4Json?.TaxPaymentSummary?.Sum(x => x.Sgst) ?? 0;
                        bookmarksNavigator.InsertText(sp.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("SgstAlreadyPaid");
                        double scp = objAnnual4Json?.CmpPaymentSummary?.Sum(x => x.Sgst) ?? 0;
                        bookmarksNavigator.InsertText(scp.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("SgstNegativeLiability");
                        double snl = objAnnual4Json?.NegativeLiabilitySummary?.Sum(x => x.Sgst) ?? 0;
                        bookmarksNavigator.InsertText(snl.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("SgstPaid");
                        double spa = objAnnual4Json?.BalancePaidSummary?.Sum(x => x.Sgst) ?? 0;
                        bookmarksNavigator.InsertText(spa.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("SgstInterestPaid");
                        double sip = objAnnual4Json?.BalancePaidSummary?.Sum(x => x.SgstInterest) ?? 0;
                        bookmarksNavigator.InsertText(sip.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("SgstLateFeePaid");
                        double spf = objAnnual4Json?.BalancePaidSummary?.Sum(x => x.SgstLateFee) ?? 0;
                        bookmarksNavigator.InsertText(spf.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("CessPayable");
                        double csp = objAnnual4Json?.TaxPaymentSummary?.Sum(x => x.Cess) ?? 0;
                        bookmarksNavigator.InsertText(csp.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("CessAlreadyPaid");
                        double csc = objAnnual4Json?.CmpPaymentSummary?.Sum(x => x.Cess) ?? 0;
                        bookmarksNavigator.InsertText(csc.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("CessNegativeLiability");
                        double cns = objAnnual4Json?.NegativeLiabilitySummary?.Sum(x => x.Cess) ?? 0;
                        bookmarksNavigator.InsertText(cns.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("CessPaid");
                        double cscs = objAnnual4Json?.BalancePaidSummary?.Sum(x => x.Cess) ?? 0;
                        bookmarksNavigator.InsertText(cscs.ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                        bookmarksNavigator.MoveToBookmark("CessInterestPaid");
                        double csit = objAnnual4Json?.BalancePaidSummary?.Sum(x => x.CessInterest) ?? 0;
                        bookmarksNavigator.InsertText(csit.ToString("N2", new System.Globalization.CultureInfo("en-IN")));
                    }                    
                }
                // Conversion happens only after every bookmark and table is filled, because the
                // PDF reflects the Word document as it stands at this point.
                DocToPDFConverter converter = new DocToPDFConverter();
                Syncfusion.Pdf.PdfDocument pdfDocument = converter.ConvertToPDF(document);
                // The file goes to the application's base directory and is named from GSTIN and
                // FY; for GSTIN G and FY F the name ends in "G-F-GSTR4Annual.pdf". A later preview
                // for the same GSTIN and FY writes to the same path.
                string pdfFileName = string.Format(@"{0}\{1}-{2}-GSTR4Annual.pdf", System.AppDomain.CurrentDomain.BaseDirectory.ToString(), GSTIN, FY);
                pdfDocument.Save(pdfFileName);
                // Save has already written the file to disk, and the WhatsApp step below reads it
                // back from this same path instead of reusing the in-memory document.
                pdfDocument.Close();
                converter.Dispose();                
                // The file is started by its path, and the handler does not wait for whatever
                // program opens it.
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo(pdfFileName));
           
                ProgressPanel.inProgress = false;
                // The delay is awaited, so the thread is not blocked. The WhatsApp question
                // appears about five seconds after the PDF is started.
                await Task.Delay(5000);

                // When IsWhatsAppEnabled is false, nothing follows the preview except clearing the
                // progress indicator again.
                if (IsWhatsAppEnabled)
                {
                    // Only a Yes answer sends; No ends the handler with the PDF already saved and
                    // opened.
                    if (MessageBox.Show($"Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp With DataSource", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The message text carries the taxpayer name, GSTIN and FY that were also
                        // written into the header bookmarks.
                        var text = string.Format("Dear {0} ({1}) , Your GSTR-4 Annual Summary for F.Y. {2} is as attach", TaxPayerName, GSTIN, FY);
                        // The whole PDF is read back from disk and held both as bytes and as its
                        // base64 string, which is about a third longer than the file.
                        var strbase64 = System.Convert.ToBase64String(File.ReadAllBytes(pdfFileName)); ;
                        var fName = Path.GetFileName(pdfFileName);
                        // The event is raised with a null sender. The null-conditional call does
                        // nothing when no handler is attached, and the handler receives the data,
                        // text and bare file name.
                        SendWhatsApp?.Invoke(null, new CiEntitySendWhatsAppMsgEventArgs() { base64data = strbase64 , WhatsAppMsgText= text, FileName= fName});
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors from loading the template, indexing a table, converting, saving or
                // reading the file all end up here. The later steps are then skipped, and the
                // exception goes to Logger.DBError along with the progress panel.
                Logger.DBError(ex, ProgressPanel);
            }
            // This runs after both the normal path and the catch, so the indicator is cleared even
            // when a step has failed.
            ProgressPanel.inProgress = false;
       }
    }
}
