/*
 * Fills a Word template for the annual GSTR-4 form with the taxpayer's header details, invoice
 * tables, summary figures and tax-payment totals. It then either saves the result as a .docx at a
 * path the user picks, or turns it into a PDF that is opened and may be sent on by WhatsApp.
 * Header values and single figures go to named bookmarks through one BookmarksNavigator, while
 * list data is written cell by cell into tables picked by their position in the first section. The
 * data comes from members of the partial class shared with the rest of the control, mainly
 * DataSource, Table5_CmpSmry and one database record read at the start. The progress flag is
 * raised before the work and cleared at the end, and any exception inside the try block goes to
 * the logger instead of the caller.
 */
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.API;
using EvviTo.Core;
using HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace EvviTo.Controls.GSTR
{
public partial class GSTR4AnnualUpload : ApiUCBase
    {
        /// <summary>
        /// Builds the form. With ExportToWord false (the default) it produces a PDF; with true it
        /// offers a .docx save dialog. Being async void, callers cannot await it or observe its
        /// exceptions, and it hands control back to them at its first await, which only the PDF
        /// path reaches.
        /// </summary>
        private async void PreviewPrintForm(bool ExportToWord = false)
        {
            // A session marked as an existing license holder whose LicenseVersion is false gets a
            // renewal message and nothing is built. This check runs before the progress flag is
            // set, so there is nothing to reset. A null GstSession makes the comparison false, so
            // the build goes ahead.
            if (GstSession?.AlreadyLicenseUser == true && LicenseVersion == false)
            {
                MessageBox.Show($"Your Renewal is due for F.Y.{FY}. Contact Sample Soft Solutions - 0000-0000000");
                return;
            }
            // Raised here and lowered again at the very end of the method, after the catch block,
            // so it comes down whether the build succeeds or fails.
            ProgressPanel.inProgress = true;
            try
            {
                // A relative path, so it is resolved against the process's current directory, not
                // the application base directory used for the PDF further down.
                string TemplateFile = @"Templates\GSTR4Annual.docx";

                // Reads the stored annual record for the current client, filing period and view
                // mode; only its GSTIN is used, for the GSTIN bookmark. If no record matches,
                // Prefilled is null and reading its GSTIN below throws, which lands in the catch
                // block with nothing saved or shown.
                var Prefilled = DatabaseContext.dbGstr4Annual.FirstOrDefault(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode);

                // The template is opened fresh on each call, so every table starts with its
                // template rows and rows added by an earlier call never carry over.
                WordDocument Doc = new WordDocument(TemplateFile, FormatType.Docx);

                // One navigator serves every bookmark in the method; each MoveToBookmark sets the
                // position that the following InsertText writes at.
                BookmarksNavigator bookmarksNavigator = new BookmarksNavigator(Doc);

                bookmarksNavigator.MoveToBookmark("FY");
                // Drops the first five characters of FY, so a value such as "2019-2020" prints as
                // "2020". An FY shorter than five characters makes Substring throw, and that goes
                // to the catch block.
                bookmarksNavigator.InsertText(FY.Substring(5));

                bookmarksNavigator.MoveToBookmark("GSTIN");
                bookmarksNavigator.InsertText(Prefilled.GSTIN);

                bookmarksNavigator.MoveToBookmark("LegalName");
                bookmarksNavigator.InsertText(TaxPayerName);

                // For optional fields the navigator still moves to the bookmark, but nothing is
                // inserted when the value is null or empty, so the template's own content at that
                // bookmark stays as it is.
                bookmarksNavigator.MoveToBookmark("TradeName");
                if (!string.IsNullOrEmpty(TradeName))
                    bookmarksNavigator.InsertText(TradeName);

                bookmarksNavigator.MoveToBookmark("Arn");
                if (!string.IsNullOrEmpty(ReturnAckNo))
                    bookmarksNavigator.InsertText(ReturnAckNo);

                bookmarksNavigator.MoveToBookmark("ArnDate");
                if (!string.IsNullOrEmpty(ReturnDate))
                    bookmarksNavigator.InsertText(ReturnDate);

                // The form date uses ReturnDate unchanged when it is present. Otherwise it falls
                // back to today's date in dd/MM/yyyy, so the fifth day of March prints as "05/03/"
                // followed by the four-digit year.
                bookmarksNavigator.MoveToBookmark("FormDate");
                if (!string.IsNullOrEmpty(ReturnDate))
                    bookmarksNavigator.InsertText(ReturnDate);
                else
                    bookmarksNavigator.InsertText(DateTime.Now.ToString(format: "dd/MM/yyyy"));

                bookmarksNavigator.MoveToBookmark("AuthorizeName");
                // Takes whatever text the signatory combo box currently shows, which may be an
                // empty string.
                bookmarksNavigator.InsertText(cboSignName.Text);

                bookmarksNavigator.MoveToBookmark("Designation");
                if (!string.IsNullOrEmpty(AuthDesignation))
                    bookmarksNavigator.InsertText(AuthDesignation);

                // The place falls back to the city or district from TPInformation, and to an empty
                // string when TPInformation or its CityDist is null.
                bookmarksNavigator.MoveToBookmark("FormPlace");
                if (!string.IsNullOrEmpty(AuthCityDistrict))
                    bookmarksNavigator.InsertText(AuthCityDistrict);
                else
                    bookmarksNavigator.InsertText(TPInformation?.CityDist ?? "");

                bookmarksNavigator.MoveToBookmark("AggregateTurnover");
                bookmarksNavigator.InsertText(Convert.ToDouble(DataSource?.AggregateTurnover ?? 0).ToString("N2", new CultureInfo("en-IN")));


                // The empty list is replaced at once by the query result, which keeps only entries
                // with a positive Id. If DataSource or B2BOR is null, the result is null and the
                // foreach below throws into the catch block.
                var b2borlist = new List<Core.GSTR4Annual.B2borInvoices>();
                b2borlist = DataSource?.B2BOR?.Where(x => x.Id > 0).ToList();
                // Tables are picked by their position in the first section, so the template's
                // table order must not change. Each such table must have its first data row at
                // index 3 as its last row: AddRow appends at the end, and j has to point at the
                // row just appended.
                var b2borTable = Doc.Sections[0].Tables[2];
                int j = 3;
                foreach (Core.GSTR4Annual.B2borInvoices inv in b2borlist)
                {
                    if (inv != null)
                    {
                        // The first item fills the existing row 3. Each later item first appends a
                        // row that copies the last row's format, then writes to it through j,
                        // which has already moved on. Three invoices therefore fill rows 3, 4 and
                        // 5, adding two rows. IndexOf returns the first equal element, so an item
                        // counts as first only when it equals the list's first element.
                        if (b2borlist.IndexOf(inv) > 0)
                        {
                            b2borTable.AddRow(isCopyFormat: true);
                        }
                        // AddParagraph appends a new paragraph to the cell, and AppendText returns
                        // a text range whose OwnerParagraph is that paragraph. This is how the
                        // numeric cells below are right-aligned in a single statement.
                        b2borTable[j, 0].AddParagraph().AppendText(inv?.Ctin ?? "");
                        // Rate and tax amounts use the en-IN N2 format; a null value prints as
                        // 0.00.
                        b2borTable[j, 1].AddParagraph().AppendText((inv.Rate ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        // The taxable value uses plain ToString, so unlike the columns beside it,
                        // it gets neither Indian digit grouping nor the fixed two-decimal N2 form,
                        // and it follows the thread's current culture.
                        b2borTable[j, 2].AddParagraph().AppendText((inv.TaxableValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2borTable[j, 3].AddParagraph().AppendText((inv.IgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2borTable[j, 4].AddParagraph().AppendText((inv.CgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2borTable[j, 5].AddParagraph().AppendText((inv.SgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2borTable[j, 6].AddParagraph().AppendText((inv.CessAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        // The place-of-supply code becomes a state name by matching it against
                        // SharedLists.StateCodeList. An unknown or missing code, or a null list,
                        // leaves an empty string in the cell.
                        var state = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == (inv?.PlaceOfSupply ?? ""))?.Name ?? "";
                        b2borTable[j, 7].AddParagraph().AppendText(state);
                        // j advances only for non-null items, so a null entry neither adds a row
                        // nor leaves a gap.
                        j++;

                    }

                }

                // Same pattern as the table above, filling the fourth table from B2BR with the
                // same eight columns in the same order.
                var b2brlist = new List<Core.GSTR4Annual.B2brInvoices>();
                b2brlist = DataSource?.B2BR?.Where(x => x.Id > 0).ToList();
                var b2brTable = Doc.Sections[0].Tables[3];
                j = 3;
                foreach (Core.GSTR4Annual.B2brInvoices inv in b2brlist)
                {
                    if (inv != null)
                    {
                        if (b2brlist.IndexOf(inv) > 0)
                        {
                            b2brTable.AddRow(isCopyFormat: true);
                        }
                        b2brTable[j, 0].AddParagraph().AppendText(inv?.Ctin ?? "");
                        b2brTable[j, 1].AddParagraph().AppendText((inv.Rate ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2brTable[j, 2].AddParagraph().AppendText((inv.TaxableValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2brTable[j, 3].AddParagraph().AppendText((inv.IgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2brTable[j, 4].AddParagraph().AppendText((inv.CgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2brTable[j, 5].AddParagraph().AppendText((inv.SgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2brTable[j, 6].AddParagraph().AppendText((inv.CessAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        var state = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == (inv?.PlaceOfSupply ?? ""))?.Name ?? "";
                        b2brTable[j, 7].AddParagraph().AppendText(state);

                        j++;

                    }

                }

                // The fifth table has ten columns. Counterparty PAN, supply type and
                // reverse-charge flag are written as text ahead of the rate, and the state name
                // moves to the last column.
                var b2burlist = new List<Core.GSTR4Annual.B2burInvoices>();
                b2burlist = DataSource?.B2BUR?.Where(x => x.Id > 0).ToList();
                var b2burTable = Doc.Sections[0].Tables[4];
                j = 3;
                foreach (Core.GSTR4Annual.B2burInvoices inv in b2burlist)
                {
                    if (inv != null)
                    {
                        if (b2burlist.IndexOf(inv) > 0)
                        {
                            b2burTable.AddRow(isCopyFormat: true);
                        }
                        b2burTable[j, 0].AddParagraph().AppendText(inv?.CounterpartyPAN ?? "");
                        b2burTable[j, 1].AddParagraph().AppendText(inv?.SupplyType ?? "");
                        b2burTable[j, 2].AddParagraph().AppendText(inv?.ReverseCharge ?? "");
                        b2burTable[j, 3].AddParagraph().AppendText((inv.Rate ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2burTable[j, 4].AddParagraph().AppendText((inv.TaxableValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2burTable[j, 5].AddParagraph().AppendText((inv.IgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2burTable[j, 6].AddParagraph().AppendText((inv.CgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2burTable[j, 7].AddParagraph().AppendText((inv.SgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        b2burTable[j, 8].AddParagraph().AppendText((inv.CessAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        var state = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == (inv?.PlaceOfSupply ?? ""))?.Name ?? "";
                        b2burTable[j, 9].AddParagraph().AppendText(state);

                        j++;

                    }

                }

                // In the sixth table the state name comes first, then rate, taxable value, IGST
                // and cess; this table gets no CGST or SGST columns.
                var impsInvoices = new List<Core.GSTR4Annual.ImpsInvoices>();
                impsInvoices = DataSource?.Imps?.Where(x => x.Id > 0).ToList();
                var impsTable = Doc.Sections[0].Tables[5];
                j = 3;
                foreach (Core.GSTR4Annual.ImpsInvoices inv in impsInvoices)
                {
                    if (inv != null)
                    {
                        if (impsInvoices.IndexOf(inv) > 0)
                        {
                            impsTable.AddRow(isCopyFormat: true);
                        }
                        var state = SharedLists.StateCodeList?.FirstOrDefault(x => x.Code == (inv?.PlaceOfSupply ?? ""))?.Name ?? "";
                        impsTable[j, 0].AddParagraph().AppendText(state);
                        impsTable[j, 1].AddParagraph().AppendText((inv.Rate ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        impsTable[j, 2].AddParagraph().AppendText((inv.TaxableValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        impsTable[j, 3].AddParagraph().AppendText((inv.IgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        impsTable[j, 4].AddParagraph().AppendText((inv.CessAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;

                        j++;

                    }

                }
                // These figures go to bookmarks rather than table cells. When Table5_CmpSmry is
                // null the whole block is skipped and those bookmarks keep their template content;
                // inside the block, a null property prints as 0.00.
                if (Table5_CmpSmry != null)
                {
                    bookmarksNavigator.MoveToBookmark("OutSupplyTaxableValue");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.OutSupplyTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("OutSupplyIgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.OutSupplyIgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("OutSupplyCgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.OutSupplyCgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("OutSupplySgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.OutSupplySgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("OutSupplyCessAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.OutSupplyCessAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));


                    bookmarksNavigator.MoveToBookmark("InwardSupplyTaxableValue");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.InwardSupplyTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("InwardSupplyIgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.InwardSupplyIgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("InwardSupplyCgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.InwardSupplyCgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("InwardSupplySgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.InwardSupplySgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("InwardSupplyCessAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.InwardSupplyCessAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));


                    bookmarksNavigator.MoveToBookmark("InterestIgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.InterestIgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));


                    bookmarksNavigator.MoveToBookmark("InterestCgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.InterestCgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("InterestSgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.InterestSgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("InterestCessAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.InterestCessAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));


                    bookmarksNavigator.MoveToBookmark("TaxPaymentTaxableValue");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.TaxPaymentTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("TaxPaymentIgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.TaxPaymentIgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("TaxPaymentCgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.TaxPaymentCgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("TaxPaymentSgstAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.TaxPaymentSgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("TaxPaymentCessAmount");
                    bookmarksNavigator.InsertText((Table5_CmpSmry?.TaxPaymentCessAmount ?? 0).ToString("N2", new CultureInfo("en-IN")));
                }

                var Ims = new List<Core.GSTR4Annual.InwardSupply>();
                // Unlike the earlier queries, this one reads DataSource and InSupply without null
                // checks, so a null there throws into the catch block. Entries without a rate are
                // left out, as well as those without a positive Id.
                Ims = DataSource.InSupply.Where(x => x.Rate != null && x.Id > 0).ToList();

                // Inward and outward supplies share this table. Inward rows come first, and the
                // outward loop below carries on from the j and Si values this loop leaves behind.
                var imsTable = Doc.Sections[0].Tables[7];
                j = 3;
                // Si is the serial number printed in the first column, starting at 1. It is kept
                // apart from the row index j, which starts at 3.
                int Si = 1;
                foreach (Core.GSTR4Annual.InwardSupply ims in Ims)
                {
                    if (ims != null)
                    {
                        if (Ims.IndexOf(ims) > 0)
                        {
                            imsTable.AddRow(isCopyFormat: true);
                        }
                        imsTable[j, 0].AddParagraph().AppendText(Si.ToString());
                        // The second column names the direction as a literal, "Inward" here and
                        // "Outward" in the next loop, because both kinds share one table.
                        imsTable[j, 1].AddParagraph().AppendText("Inward");
                        imsTable[j, 2].AddParagraph().AppendText((ims.Rate ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        imsTable[j, 3].AddParagraph().AppendText((ims.TaxableValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        imsTable[j, 4].AddParagraph().AppendText((ims.IgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        imsTable[j, 5].AddParagraph().AppendText((ims.CgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        imsTable[j, 6].AddParagraph().AppendText((ims.SgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        imsTable[j, 7].AddParagraph().AppendText((ims.CessAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        j++;
                        Si++;

                    }

                }

                var OutInvoices = new List<Core.GSTR4Annual.OutwardSupply>();
                // Same filter as for inward supplies: the rate must be present and the Id
                // positive.
                OutInvoices = DataSource.OutSupply.Where(x => x.Rate != null && x.Id > 0).ToList();

                foreach (Core.GSTR4Annual.OutwardSupply inv in OutInvoices)
                {
                    if (inv != null)
                    {
                        // IndexOf of an item taken from the same list is never negative, so a row
                        // is appended for every outward entry. Each entry is then written at the
                        // current j, below the rows the inward loop used.
                        if (OutInvoices.IndexOf(inv) >= 0)
                        {
                            imsTable.AddRow(isCopyFormat: true);
                        }
                        // Si is printed with the value the inward loop left it at.
                        imsTable[j, 0].AddParagraph().AppendText(Si.ToString());
                        imsTable[j, 1].AddParagraph().AppendText("Outward");
                        imsTable[j, 2].AddParagraph().AppendText((inv.Rate ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        imsTable[j, 3].AddParagraph().AppendText((inv.TaxableValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        imsTable[j, 4].AddParagraph().AppendText((inv.IgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        imsTable[j, 5].AddParagraph().AppendText((inv.CgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        imsTable[j, 6].AddParagraph().AppendText((inv.SgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        imsTable[j, 7].AddParagraph().AppendText((inv.CessAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        j++;
                    }

                }



                var tds = new List<Core.GSTR4Annual.TDSTCSSummary>();
                // Every TDS/TCS summary entry is printed; unlike the other tables, there is no Id
                // filter here.
                tds = DataSource.TdsTcsSummaryData.ToList();
                var tdsTable = Doc.Sections[0].Tables[8];
                j = 3;
                foreach (Core.GSTR4Annual.TDSTCSSummary inv in tds)
                {
                    if (inv != null)
                    {
                        if (tds.IndexOf(inv) > 0)
                        {
                            tdsTable.AddRow(isCopyFormat: true);
                        }
                        tdsTable[j, 0].AddParagraph().AppendText(inv?.Ctin ?? "");
                        // Gross value is printed with plain ToString, like the taxable values
                        // above. Only CGST and SGST follow it, so this table gets no IGST or cess
                        // columns.
                        tdsTable[j, 1].AddParagraph().AppendText((inv.GrossValue ?? 0).ToString()).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        tdsTable[j, 2].AddParagraph().AppendText((inv.CgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        tdsTable[j, 3].AddParagraph().AppendText((inv.SgstAmount ?? 0).ToString("N2", new CultureInfo("en-IN"))).OwnerParagraph.ParagraphFormat.HorizontalAlignment = Syncfusion.DocIO.DLS.HorizontalAlignment.Right;
                        j++;
                    }

                }

                // Only the first summary entry is used. A null or empty Gstr4Summary skips the
                // whole payment block and leaves those bookmarks as they are in the template.
                var Smry = DataSource.Gstr4Summary?.FirstOrDefault();
                if (Smry != null)
                {
                    bookmarksNavigator.MoveToBookmark("IgstPayable");
                    // Each payment figure is the sum of one column over a sub-list of the summary.
                    // A null sub-list gives 0 through ?? 0, and an empty one sums to 0. For
                    // example, two TaxPaymentSummary rows with Igst 100 and 250.5 print "350.50".
                    var IgstPayable = Smry?.TaxPaymentSummary?.Sum(x => x.Igst) ?? 0;
                    bookmarksNavigator.InsertText(IgstPayable.ToString("N2", new CultureInfo("en-IN")));

                    // Every tax head follows one mapping: payable comes from TaxPaymentSummary,
                    // already paid from CmpPaymentSummary, negative liability from
                    // NegativeLiabilitySummary, balance payable from BalancePayableSummary and
                    // paid from BalancePaidSummary.
                    bookmarksNavigator.MoveToBookmark("IgstAlreadyPaid");
                    var IgstAlreadyPaid = Smry?.CmpPaymentSummary?.Sum(x => x.Igst) ?? 0;
                    bookmarksNavigator.InsertText(IgstAlreadyPaid.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("IgstNegativeLiability");
                    var IgstNegativeLiability = Smry?.NegativeLiabilitySummary?.Sum(x => x.Igst) ?? 0;
                    bookmarksNavigator.InsertText(IgstNegativeLiability.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("IgstBalancePayable");
                    var IgstBalancePayable = Smry?.BalancePayableSummary?.Sum(x => x.Igst) ?? 0;
                    bookmarksNavigator.InsertText(IgstBalancePayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("IgstPaid");
                    var IgstPaid = Smry?.BalancePaidSummary?.Sum(x => x.Igst) ?? 0;
                    bookmarksNavigator.InsertText(IgstPaid.ToString("N2", new CultureInfo("en-IN")));


                    bookmarksNavigator.MoveToBookmark("IgstInterestPayable");
                    // Interest payable is read from OffsetDetails, while interest paid comes from
                    // BalancePaidSummary, so the two interest figures for one tax head come from
                    // different lists.
                    var IgstInterestPayable = Smry?.OffsetDetails?.Sum(x => x.IgstInterestPayable) ?? 0;
                    bookmarksNavigator.InsertText(IgstInterestPayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("IgstInterestPaid");
                    var IgstInterestPaid= Smry?.BalancePaidSummary?.Sum(x => x.IgstInterest) ?? 0;
                    bookmarksNavigator.InsertText(IgstInterestPaid.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CgstPayable");
                    var CgstPayable = Smry?.TaxPaymentSummary?.Sum(x => x.Cgst) ?? 0;
                    bookmarksNavigator.InsertText(CgstPayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CgstAlreadyPaid");
                    var CgstAlreadyPaid = Smry?.CmpPaymentSummary?.Sum(x => x.Cgst) ?? 0;
                    bookmarksNavigator.InsertText(CgstAlreadyPaid.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CgstNegativeLiability");
                    var CgstNegativeLiability = Smry?.NegativeLiabilitySummary?.Sum(x => x.Cgst) ?? 0;
                    bookmarksNavigator.InsertText(CgstNegativeLiability.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CgstBalancePayable");
                    var CgstBalancePayable = Smry?.BalancePayableSummary?.Sum(x => x.Cgst) ?? 0;
                    bookmarksNavigator.InsertText(CgstBalancePayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CgstPaid");
                    var CgstPaid = Smry?.BalancePaidSummary?.Sum(x => x.Cgst) ?? 0;
                    bookmarksNavigator.InsertText(CgstPaid.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CgstInterestPayable");
                    var CgstInterestPayable = Smry?.OffsetDetails?.Sum(x => x.CgstInterestPayable) ?? 0;
                    bookmarksNavigator.InsertText(CgstInterestPayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CgstInterestPaid");
                    var CgstInterestPaid = Smry?.BalancePaidSummary?.Sum(x => x.CgstInterest) ?? 0;
                    bookmarksNavigator.InsertText(CgstInterestPaid.ToString("N2", new CultureInfo("en-IN")));

                    // Late fees appear only for CGST and SGST. Payable is taken from
                    // BalancePayableSummary and paid from BalancePaidSummary.
                    bookmarksNavigator.MoveToBookmark("CgstLateFeePayable");
                    var CgstLateFeePayable = Smry?.BalancePayableSummary?.Sum(x => x.CgstLateFee) ?? 0;
                    bookmarksNavigator.InsertText(CgstLateFeePayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CgstLateFeePaid");
                    var CgstLateFeePaid = Smry?.BalancePaidSummary?.Sum(x => x.CgstLateFee) ?? 0;
                    bookmarksNavigator.InsertText(CgstLateFeePaid.ToString("N2", new CultureInfo("en-IN")));


                    bookmarksNavigator.MoveToBookmark("SgstPayable");
                    var SgatPayable = Smry?.TaxPaymentSummary?.Sum(x => x.Sgst) ?? 0;
                    bookmarksNavigator.InsertText(SgatPayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("SgstAlreadyPaid");
                    var SgstAlreadyPaid = Smry?.CmpPaymentSummary?.Sum(x => x.Sgst) ?? 0;
                    bookmarksNavigator.InsertText(SgstAlreadyPaid.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("SgstNegativeLiability");
                    var SgstNegativeLiability = Smry?.NegativeLiabilitySummary?.Sum(x => x.Sgst) ?? 0;
                    bookmarksNavigator.InsertText(SgstNegativeLiability.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("SgstBalancePayable");
                    var SgstBalancePayable = Smry?.BalancePayableSummary?.Sum(x => x.Sgst) ?? 0;
                    bookmarksNavigator.InsertText(SgstBalancePayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("SgstPaid");
                    var SgstPaid = Smry?.BalancePaidSummary?.Sum(x => x.Sgst) ?? 0;
                    bookmarksNavigator.InsertText(SgstPaid.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("SgstInterestPayable");
                    var SgstInterestPayable = Smry?.OffsetDetails?.Sum(x => x.SgstInterestPayable) ?? 0;
                    bookmarksNavigator.InsertText(SgstInterestPayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("SgstInterestPaid");
                    var SgstInterestPaid = Smry?.BalancePaidSummary?.Sum(x => x.SgstInterest) ?? 0;
                    bookmarksNavigator.InsertText(SgstInterestPaid.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("SgstLateFeePayable");
                    var SgstLateFeePayable = Smry?.BalancePayableSummary?.Sum(x => x.SgstLateFee) ?? 0;
                    bookmarksNavigator.InsertText(SgstLateFeePayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("SgstLateFeePaid");
                    var SgstLateFeePaid = Smry?.BalancePaidSummary?.Sum(x => x.SgstLateFee) ?? 0;
                    bookmarksNavigator.InsertText(SgstLateFeePaid.ToString("N2", new CultureInfo("en-IN")));


                    // Cess has no late-fee bookmarks; otherwise it follows the same
                    // list-to-bookmark mapping as IGST.
                    bookmarksNavigator.MoveToBookmark("CessPayable");
                    var CessPayable = Smry?.TaxPaymentSummary?.Sum(x => x.Cess) ?? 0;
                    bookmarksNavigator.InsertText(CessPayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CessAlreadyPaid");
                    var CessAlreadyPaid = Smry?.CmpPaymentSummary?.Sum(x => x.Cess) ?? 0;
                    bookmarksNavigator.InsertText(CessAlreadyPaid.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CessNegativeLiability");
                    var CessNegativeLiability = Smry?.NegativeLiabilitySummary?.Sum(x => x.Cess) ?? 0;
                    bookmarksNavigator.InsertText(CessNegativeLiability.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CessBalancePayable");
                    var CessBalancePayable = Smry?.BalancePayableSummary?.Sum(x => x.Cess) ?? 0;
                    bookmarksNavigator.InsertText(CessBalancePayable.ToString("N2", new CultureInfo("en-IN")));


                    bookmarksNavigator.MoveToBookmark("CessPaid");
                    var CessPaid = Smry?.BalancePaidSummary?.Sum(x => x.Cess) ?? 0;
                    bookmarksNavigator.InsertText(CessPaid.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CessInterestPayable");
                    var CessInterestPayable = Smry?.OffsetDetails?.Sum(x => x.CessInterestPayable) ?? 0;
                    bookmarksNavigator.InsertText(CessInterestPayable.ToString("N2", new CultureInfo("en-IN")));

                    bookmarksNavigator.MoveToBookmark("CessInterestPaid");
                    var CessInterestPaid = Smry?.BalancePaidSummary?.Sum(x => x.CessInterest) ?? 0;
                    bookmarksNavigator.InsertText(CessInterestPaid.ToString("N2", new CultureInfo("en-IN")));
                }

                // Both outputs start from the same filled document: the Word path saves it as it
                // stands, and the other path converts it to PDF.
                if (ExportToWord)
                {
                    SaveFileDialog fileDialog = new SaveFileDialog();
                    fileDialog.Filter = "Export File Name (*.docx)|*.docx";
                    fileDialog.FilterIndex = 1;
                    // The suggested file name uses the control's GSTIN and FY, while the document
                    // itself shows the GSTIN taken from the database record read at the start.
                    fileDialog.FileName = $"{GSTIN}-{FY}-GSTR4.docx";
                    // The document is written only when the user picks a file rather than
                    // cancelling the dialog.
                    if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.Cancel)
                    {
                        ProgressPanel.apiLastAction = $"GSTR-4 Exported to Word.";
                    }
                    else
                    {
                        Doc.Save(fileDialog.FileName, FormatType.Docx);
                    }
                }
                else
                {
                    // The converter turns the filled Word document into a PDF object. Both the PDF
                    // object and the converter are closed or disposed once the file is written,
                    // before the file is opened.
                    DocToPDFConverter converter = new DocToPDFConverter();
                    Syncfusion.Pdf.PdfDocument pdfDocument = converter.ConvertToPDF(Doc);
                    // The PDF goes to the application's base directory under a name built from
                    // GSTIN and FY, so building again for the same GSTIN and year writes to the
                    // same path.
                    string pdfFileName = $@"{AppDomain.CurrentDomain.BaseDirectory.ToString()}\{GSTIN}-{FY}-GSTR4.pdf";
                    pdfDocument.Save(pdfFileName);
                    pdfDocument.Close();
                    converter.Dispose();
                    // Starts a process for the written PDF path and does not wait for it to
                    // finish.
                    Process.Start(new ProcessStartInfo(pdfFileName));

                    // The flag is lowered before the wait so the panel does not show as busy while
                    // the PDF opens and the WhatsApp question is asked. It is lowered again after
                    // the catch block in any case.
                    ProgressPanel.inProgress = false;
                    // The five-second wait comes before the WhatsApp question. At this await the
                    // method returns to its caller, and the rest runs later on the captured
                    // context.
                    await Task.Delay(5000);
                    // The question is asked only when IsWhatsAppEnabled is true; otherwise the
                    // method ends after the wait.
                    if (IsWhatsAppEnabled && MessageBox.Show("Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp With DataSource", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        string WhatsAppMsgText = $"Dear {TaxPayerName} ({GSTIN}) , Your GSTR-4 Annual for F.Y. {FY} is as attach";
                        // The saved PDF is read back from disk and Base64-encoded, so it travels
                        // in the event arguments as text alongside the message and the bare file
                        // name.
                        string base64data = Convert.ToBase64String(File.ReadAllBytes(pdfFileName));
                        string FileName = Path.GetFileName(pdfFileName);
                        // The event is raised with a null sender; when there is no subscriber, the
                        // null-conditional Invoke does nothing.
                        SendWhatsApp?.Invoke(null, new Core.CiEntitySendWhatsAppMsgEventArgs() { base64data = base64data, WhatsAppMsgText = WhatsAppMsgText, FileName = FileName });
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception from filling, saving, converting or the WhatsApp step is logged
                // through Logger.DBError together with the progress panel and is not rethrown, so
                // the caller never sees a failure.
                Logger.DBError(ex, ProgressPanel);
            }
            ProgressPanel.inProgress = false;
        }
    }
}
