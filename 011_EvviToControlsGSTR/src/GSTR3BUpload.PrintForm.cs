/*
 * Builds a printable GSTR-3B return for the chosen taxpayer and period, saves it as a PDF and can
 * pass it on for WhatsApp delivery. The stored 3B record is read first and decides nothing about
 * layout; the financial year and month alone choose one of three Word templates. Named bookmarks
 * in the template are filled from that record, and table rows are filled from the inter-state
 * detail rows. Offset-liability sums come from the offset rows, summed one way for the newest
 * template and another for the older ones. The document is then converted to PDF, written under
 * the application folder and opened, and the optional WhatsApp step reads that file back. The
 * period, month, taxpayer and return id all come from state held elsewhere on this control, and so
 * does DataSource.Gstr3BId, which keys every detail query.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Windows;
using Newtonsoft.Json;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using Syncfusion.Pdf;
using Syncfusion.XlsIO;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static System.Windows.MessageBoxButton;
using static System.Windows.MessageBoxImage;
using System.Data.Entity;
using System.Threading.Tasks;
using GenerateUDIN;
using static System.Windows.MessageBoxResult;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR3BUpload.xaml
    /// </summary>
    public partial class GSTR3BUpload : ApiUCBase
    {
        /// <summary>
        /// Click handler that runs the whole print in one pass. Because it is async void, the
        /// awaits inside hand the UI thread back to the dispatcher while queries and the delay run.
        /// Everything after the guards sits inside the outer try.
        /// </summary>
        private async void btnPrintForm_Click(object sender, RoutedEventArgs e)
        {
            // Any exception from here on, whether from a query, a bookmark, a table cell, the
            // conversion or the file system, stops the print and is shown only as its message.
            try
            {
                // The gate needs both parts to hold: the session must mark a licensed user and
                // LicenseVersion must be false. A null session counts as not licensed, so the
                // print goes ahead.
                if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
                {
                    MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Sample Vendor Co. - 0100-5550100", FY));
                    return;
                }
                // "00" is the All entry of the month list. The form needs one return month because
                // the record is looked up by a single FilingPeriod and the month name is printed
                // on it.
                if (Month == "00")
                {
                    MessageBox.Show("Select the Return Month other than All");
                    return;
                }
                // The record is matched on taxpayer id, filing period and view mode together. If
                // nothing matches, model is null and the first property read (model.GSTIN) throws,
                // which the outer catch reports.
                var model = DatabaseContext.dbGstr3B.FirstOrDefault(s =>
                                     s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.ViewMode == ViewMode);

                // Each of the three branches below assigns the document, so it is definitely set
                // before the bookmark writes.
                WordDocument document;
                // This condition must match the one guarding the offset liability section below,
                // because the newer template carries bookmarks (payable breakdown and reversal
                // rows) that the older ones lack. By C# precedence it reads as (FY 2024-2025 and
                // month not April to August) or start year after 2024. So 2024-2025 month "09"
                // and 2025-2026 both pick this template.
                if (FY == "2024-2025" && !(Month == "04" || Month == "05" || Month == "06" || Month == "07" || Month == "08") || Convert.ToInt16(FY.Substring(0, 4)) > 2024)
                {
                    document = new WordDocument("Templates\\GSTR3B-Sep-2024.docx", Syncfusion.DocIO.FormatType.Docx);
                }
                else if (FY == "2022-2023" && !(Month == "04" || Month == "05" || Month == "06" || Month == "07") || Convert.ToInt16(FY.Substring(0, 4)) > 2022)
                {
                    document = new WordDocument("Templates\\GSTR3B-22-Aug.docx", Syncfusion.DocIO.FormatType.Docx);
                }
                else
                {
                    // Left for start years before 2022 and for 2022-2023 April to July.
                    // Convert.ToInt16 on the first four characters of FY throws a FormatException
                    // for a non-numeric year, and that ends in the catch.
                    document = new WordDocument("Templates\\GSTR3B-22.docx", Syncfusion.DocIO.FormatType.Docx);
                }

                // The navigator keeps a current position. Each MoveToBookmark sets it, and the
                // following InsertText writes at that spot, so every pair below must stay together
                // in that order.
                BookmarksNavigator bookmarkNavigator = new BookmarksNavigator(document);

                bookmarkNavigator.MoveToBookmark("Year");
                // Drops the first two characters of FilingPeriod. For a six-character
                // month-then-year period such as "092024", this leaves "2024". The same slice is
                // used again in the WhatsApp text.
                bookmarkNavigator.InsertText(FilingPeriod.Substring(2));
                bookmarkNavigator.MoveToBookmark("Month");
                // The month printed is the display name of the combo box item, not the Month code
                // used in the checks above. The selected item must be a ListCodeItem or the cast
                // throws.
                bookmarkNavigator.InsertText(((ListCodeItem)cboMonth.SelectedItem).Name);
                bookmarkNavigator.MoveToBookmark("GSTIN");
                // GSTIN here comes from the stored record, while the PDF file name further down
                // uses the control's own GSTIN property.
                bookmarkNavigator.InsertText(model.GSTIN);
                bookmarkNavigator.MoveToBookmark("LegalName");
                bookmarkNavigator.InsertText(TaxPayerName);
                bookmarkNavigator.MoveToBookmark("OutTaxableValue");
                // Amounts are written with plain ToString(), so the number format follows the
                // current culture of the machine and no rounding or padding is applied.
                bookmarkNavigator.InsertText(model.OutTaxableValue.ToString());
                bookmarkNavigator.MoveToBookmark("OutIGSTAmt");
                bookmarkNavigator.InsertText(model.OutIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("OutCGSTAmt");
                bookmarkNavigator.InsertText(model.OutCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("OutSGSTAmt");
                bookmarkNavigator.InsertText(model.OutSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("OutInvCessAmt");
                bookmarkNavigator.InsertText(model.OutInvCessAmt.ToString());
                bookmarkNavigator.MoveToBookmark("ZeroTaxableValue");
                bookmarkNavigator.InsertText(model.ZeroTaxableValue.ToString());
                bookmarkNavigator.MoveToBookmark("ZeroIGSTAmt");
                bookmarkNavigator.InsertText(model.ZeroIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("ZeroInvCessAmt");
                bookmarkNavigator.InsertText(model.ZeroInvCessAmt.ToString());
                bookmarkNavigator.MoveToBookmark("NilTaxableValue");
                bookmarkNavigator.InsertText(model.NilTaxableValue.ToString());
                bookmarkNavigator.MoveToBookmark("InTaxableValue");
                bookmarkNavigator.InsertText(model.InTaxableValue.ToString());
                bookmarkNavigator.MoveToBookmark("InIGSTAmt");
                bookmarkNavigator.InsertText(model.InIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("InCGSTAmt");
                bookmarkNavigator.InsertText(model.InCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("InSGSTAmt");
                bookmarkNavigator.InsertText(model.InSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("InInvCessAmt");
                bookmarkNavigator.InsertText(model.InInvCessAmt.ToString());
                bookmarkNavigator.MoveToBookmark("NonGstOutTaxableValue");
                bookmarkNavigator.InsertText(model.NonGstOutTaxableValue.ToString());
                // The six e-commerce writes are wrapped on their own, and any exception in them is
                // dropped. The writes that came before the failure stay in the document, the rest
                // are skipped, and printing carries on with the next section.
                try
                {
                    bookmarkNavigator.MoveToBookmark("EcomSuppliesTaxableValue");
                    bookmarkNavigator.InsertText(model.EcomSuppliesTaxableValue.ToString());
                    bookmarkNavigator.MoveToBookmark("EcomSuppliesIgstAmt");
                    bookmarkNavigator.InsertText(model.EcomSuppliesIgstAmt.ToString());
                    bookmarkNavigator.MoveToBookmark("EcomSuppliesCgstAmt");
                    bookmarkNavigator.InsertText(model.EcomSuppliesCgstAmt.ToString());
                    bookmarkNavigator.MoveToBookmark("EcomSuppliesSgstAmt");
                    bookmarkNavigator.InsertText(model.EcomSuppliesSgstAmt.ToString());
                    bookmarkNavigator.MoveToBookmark("EcomSuppliesCessAmt");
                    bookmarkNavigator.InsertText(model.EcomSuppliesCessAmt.ToString());
                    bookmarkNavigator.MoveToBookmark("EcomSuppliesMadeByRegPersonTaxableValue");
                    bookmarkNavigator.InsertText(model.EcomSuppliesMadeByRegPersonTaxableValue.ToString());
                }
                catch { }

                // The empty list is only a placeholder; the awaited query replaces it on the next
                // line.
                var rec = new List<Core.GSTR3B.InterUnregisteredDetail>();
                // Detail rows are keyed by DataSource.Gstr3BId, not by the model read above, so
                // DataSource must already point at the same return for the table to match the
                // header figures.
                rec = await DatabaseContext.dbGstr3BInterUnregisteredDetail.Where(s => s.Gstr3BId == DataSource.Gstr3BId).ToListAsync();
                // The bookmark is only visited here and nothing is inserted at it. The rows go
                // straight into table cells below.
                bookmarkNavigator.MoveToBookmark("UINHolder");
                // The table is picked by position: the fifth table of the first section. A
                // template that adds or removes a table before it would send these rows into the
                // wrong grid.
                var table = document.Sections[0].Tables[4];
                // Row 3 is the first data row. The template has to supply that one blank row after
                // its heading rows, because the loop fills it before any row is added.
                int i = 3;
                // The index of the last record, used so that the loop adds one row fewer than the
                // number of records.
                int lstId = rec.Count - 1;
                foreach (Core.GSTR3B.InterUnregisteredDetail itm in rec)
                {
                    // A row is appended for every record except the last, and AddRow adds it at
                    // the end of the table. With three records, rows are added on the first two
                    // passes, giving rows 3, 4 and 5 for the three records. With no records, the
                    // loop never runs and the blank template row stays empty.
                    if (rec.Count > 0 && lstId != rec.IndexOf(itm))
                        table.AddRow(true, true);
                    // The serial number is 1-based, taken from the record's position in the list
                    // through IndexOf.
                    table[i, 0].AddParagraph().AppendText((rec.IndexOf(itm) + 1).ToString());
                    // Only "UR" and "COM" are matched explicitly. Any other Type value, including
                    // null, is labelled as a supply to UIN holders.
                    if (itm.Type == "UR")
                        table[i, 1].AddParagraph().AppendText("Supply made to Unregistered Persons"); // UR - Supply made to Unregistered Persons,
                    else if (itm.Type == "COM")
                        table[i, 1].AddParagraph().AppendText("Supply made to Composition Taxable Persons"); // COM - Supply made to Composition Taxable Persons
                    else
                        table[i, 1].AddParagraph().AppendText("Supply made to UIN Holders"); // UIN - Supply made to UIN Holders
                    // The place-of-supply code is turned into a state name through the shared
                    // list. An unmatched code gives null.
                    var stateName = SharedLists.StateCodeList
                            .Where(x => x.Code == itm.POS)
                            .Select(x => x.Name).FirstOrDefault();
                    table[i, 2].AddParagraph().AppendText(stateName);
                    table[i, 3].AddParagraph().AppendText(itm.TaxableValue.ToString());
                    table[i, 4].AddParagraph().AppendText(itm.IGSTAmt.ToString());
                    // The cell row advances in step with the record, so row i always lines up with
                    // the row added for it above.
                    i++;
                }

                // The rest of the header figures follow. Each write is found by bookmark name, so
                // the order of these pairs does not affect the output, but every name must exist
                // in whichever template was loaded.
                bookmarkNavigator.MoveToBookmark("IMPGIGSTAmt");
                bookmarkNavigator.InsertText(model.IMPGIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("IMPGCGSTAmt");
                bookmarkNavigator.InsertText(model.IMPGCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("IMPGSGSTAmt");
                bookmarkNavigator.InsertText(model.IMPGSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("IMPGInvCessAmt");
                bookmarkNavigator.InsertText(model.IMPGInvCessAmt.ToString());
                bookmarkNavigator.MoveToBookmark("IMPSIGSTAmt");
                bookmarkNavigator.InsertText(model.IMPSIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("IMPSCGSTAmt");
                bookmarkNavigator.InsertText(model.IMPSCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("IMPSSGSTAmt");
                bookmarkNavigator.InsertText(model.IMPSSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("IMPSInvCessAmt");
                bookmarkNavigator.InsertText(model.IMPSInvCessAmt.ToString());
                bookmarkNavigator.MoveToBookmark("ISRCIGSTAmt");
                bookmarkNavigator.InsertText(model.ISRCIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("ISRCCGSTAmt");
                bookmarkNavigator.InsertText(model.ISRCCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("ISRCSGSTAmt");
                bookmarkNavigator.InsertText(model.ISRCSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("ISRCInvCessAmt");
                bookmarkNavigator.InsertText(model.ISRCInvCessAmt.ToString());
                bookmarkNavigator.MoveToBookmark("ISDIGSTAmt");
                bookmarkNavigator.InsertText(model.ISDIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("ISDCGSTAmt");
                bookmarkNavigator.InsertText(model.ISDCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("ISDSGSTAmt");
                bookmarkNavigator.InsertText(model.ISDSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("ISDInvCessAmt");
                bookmarkNavigator.InsertText(model.ISDInvCessAmt.ToString());
                bookmarkNavigator.MoveToBookmark("OtherIGSTAmt");
                bookmarkNavigator.InsertText(model.OtherIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("OtherCGSTAmt");
                bookmarkNavigator.InsertText(model.OtherCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("OtherSGSTAmt");
                bookmarkNavigator.InsertText(model.OtherSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("OtherInvCessAmt");
                bookmarkNavigator.InsertText(model.OtherInvCessAmt.ToString());
                // RuleSGSTAmt is written before RuleCGSTAmt here. Since bookmarks are found by
                // name, that order has no effect on where the values land.
                bookmarkNavigator.MoveToBookmark("RuleIGSTAmt");
                bookmarkNavigator.InsertText(model.RuleIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("RuleSGSTAmt");
                bookmarkNavigator.InsertText(model.RuleSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("RuleCGSTAmt");
                bookmarkNavigator.InsertText(model.RuleCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("RuleInvCessAmt");
                bookmarkNavigator.InsertText(model.RuleInvCessAmt.ToString());
                bookmarkNavigator.MoveToBookmark("OtherRevIGSTAmt");
                bookmarkNavigator.InsertText(model.OtherRevIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("OtherRevCGSTAmt");
                bookmarkNavigator.InsertText(model.OtherRevCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("OtherRevSGSTAmt");
                bookmarkNavigator.InsertText(model.OtherRevSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("OtherRevInvCessAmt");
                bookmarkNavigator.InsertText(model.OtherRevInvCessAmt.ToString());
                bookmarkNavigator.MoveToBookmark("NetIGSTAmt");
                bookmarkNavigator.InsertText(model.NetIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("NetCGSTAmt");
                bookmarkNavigator.InsertText(model.NetCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("NetSGSTAmt");
                bookmarkNavigator.InsertText(model.NetSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("NetInvCessAmt");
                bookmarkNavigator.InsertText(model.NetInvCessAmt.ToString());
                // The bookmark names are used exactly as spelled, so the template bookmarks must
                // carry this same spelling.
                bookmarkNavigator.MoveToBookmark("InelgibileIGSTAmt");
                bookmarkNavigator.InsertText(model.InelgibileIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("InelgibileCGSTAmt");
                bookmarkNavigator.InsertText(model.InelgibileCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("InelgibileSGSTAmt");
                bookmarkNavigator.InsertText(model.InelgibileSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("InelgibileInvCessAmt");
                bookmarkNavigator.InsertText(model.InelgibileInvCessAmt.ToString());
                bookmarkNavigator.MoveToBookmark("InelgOthIGSTAmt");
                bookmarkNavigator.InsertText(model.InelgOthIGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("InelgOthCGSTAmt");
                bookmarkNavigator.InsertText(model.InelgOthCGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("InelgOthSGSTAmt");
                bookmarkNavigator.InsertText(model.InelgOthSGSTAmt.ToString());
                bookmarkNavigator.MoveToBookmark("InelgOthInvCessAmt");
                bookmarkNavigator.InsertText(model.InelgOthInvCessAmt.ToString());
                // The four remaining amounts are the inter-state and intra-state GST and non-GST
                // figures, and they close the sections shared by all three templates.
                bookmarkNavigator.MoveToBookmark("GSTInter");
                bookmarkNavigator.InsertText(model.GSTInter.ToString());
                bookmarkNavigator.MoveToBookmark("NonGSTInter");
                bookmarkNavigator.InsertText(model.NonGSTInter.ToString());
                bookmarkNavigator.MoveToBookmark("GSTIntra");
                bookmarkNavigator.InsertText(model.GSTIntra.ToString());
                bookmarkNavigator.MoveToBookmark("NonGSTIntra");
                bookmarkNavigator.InsertText(model.NonGSTIntra.ToString());

                if (FY == "2024-2025" && !(Month == "04" || Month == "05" || Month == "06" || Month == "07" || Month == "08") || Convert.ToInt16(FY.Substring(0, 4)) > 2024)
                {
                    // The placeholder list is replaced by the query result on the next line. The
                    // query keeps only offset rows of transaction type 30002 for this return.
                    var payablerec = new List<Core.GSTR3B.Form3BOffsetLiabilityPanelModel>();
                    payablerec = await DatabaseContext.dbGstr3BOffsetLiabilityDetails.Where(s => s.Gstr3BId == DataSource.Gstr3BId && s.TransactionType == 30002).ToListAsync();//Payable Entry
                    bookmarkNavigator.MoveToBookmark("IgstPayable");
                    // Total IGST payable is the previous-period negative-liability adjustment plus
                    // the ITC used from IGST, CGST and SGST plus the cash used for IGST, with
                    // nulls counted as zero. For one row holding 100, 500, null, null and 200, the
                    // result is 800. Interest and fee are not included.
                    bookmarkNavigator.InsertText(payablerec.Sum(s => (s.IgstAdjNegativeLiabilityOfPrevPeriod ?? 0) + (s.IgstUtilizeItcIgst ?? 0) + (s.IgstUtilizeItcCgst ?? 0) + (s.IgstUtilizeItcSgst ?? 0) + (s.IgstUtilizeCashIgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstPayable");
                    // CGST adds ITC from IGST and CGST only. SGST, on the next pair, adds ITC from
                    // IGST and SGST only. Cess adds its own ITC and cash.
                    bookmarkNavigator.InsertText(payablerec.Sum(s => (s.CgstAdjNegativeLiabilityOfPrevPeriod ?? 0) + (s.CgstUtilizeItcIgst ?? 0) + (s.CgstUtilizeItcCgst ?? 0) + (s.CgstUtilizeCashCgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstPayable");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => (s.SgstAdjNegativeLiabilityOfPrevPeriod ?? 0) + (s.SgstUtilizeItcIgst ?? 0) + (s.SgstUtilizeItcSgst ?? 0) + (s.SgstUtilizeCashSgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("CessPayable");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => (s.CessAdjNegativeLiabilityOfPrevPeriod ?? 0) + (s.CessUtilizeItcCess ?? 0) + (s.CessUtilizeCashCess ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("AdjNegIgst");
                    // Summing a nullable field skips nulls and gives 0 for an empty list, so a
                    // return with no payable rows prints "0" here rather than a blank.
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.IgstAdjNegativeLiabilityOfPrevPeriod).ToString());
                    bookmarkNavigator.MoveToBookmark("AdjNegCgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.CgstAdjNegativeLiabilityOfPrevPeriod).ToString());
                    bookmarkNavigator.MoveToBookmark("AdjNegSgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.SgstAdjNegativeLiabilityOfPrevPeriod).ToString());
                    bookmarkNavigator.MoveToBookmark("AdjNegCess");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.CessAdjNegativeLiabilityOfPrevPeriod).ToString());
                    bookmarkNavigator.MoveToBookmark("NetIgstPayable");
                    // The net figures are the totals above without the negative-liability
                    // adjustment. In the 800 example, this gives 700.
                    bookmarkNavigator.InsertText(payablerec.Sum(s => (s.IgstUtilizeItcIgst ?? 0) + (s.IgstUtilizeItcCgst ?? 0) + (s.IgstUtilizeItcSgst ?? 0) + (s.IgstUtilizeCashIgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("NetCgstPayable");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => (s.CgstUtilizeItcIgst ?? 0) + (s.CgstUtilizeItcCgst ?? 0) + (s.CgstUtilizeCashCgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("NetSgstPayable");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => (s.SgstUtilizeItcIgst ?? 0) + (s.SgstUtilizeItcSgst ?? 0) + (s.SgstUtilizeCashSgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("NetCessPayable");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => (s.CessUtilizeItcCess ?? 0) + (s.CessUtilizeCashCess ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeItcIgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.IgstUtilizeItcIgst).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstUtilizeItcIgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.CgstUtilizeItcIgst).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstUtilizeItcIgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.SgstUtilizeItcIgst).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeItcCgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.IgstUtilizeItcCgst).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstUtilizeItcCgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.CgstUtilizeItcCgst).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeItcSgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.IgstUtilizeItcSgst).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstUtilizeItcSgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.SgstUtilizeItcSgst).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeCashIgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.IgstUtilizeCashIgst).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstUtilizeCashCgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.CgstUtilizeCashCgst).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstUtilizeCashSgst");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.SgstUtilizeCashSgst).ToString());
                    bookmarkNavigator.MoveToBookmark("CessUtilizeCashCess");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.CessUtilizeCashCess).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeCashInterest");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.IgstUtilizeCashInterest).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstUtilizeCashInterest");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.CgstUtilizeCashInterest).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstUtilizeCashInterest");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.SgstUtilizeCashInterest).ToString());
                    bookmarkNavigator.MoveToBookmark("CessUtilizeCashInterest");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.CessUtilizeCashInterest).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeCashFee");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.IgstUtilizeCashFee).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstUtilizeCashFee");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.CgstUtilizeCashFee).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstUtilizeCashFee");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.SgstUtilizeCashFee).ToString());
                    // The bookmark carries a "1" suffix but receives the plain CessUtilizeItcCess
                    // sum. The template name has to match it exactly.
                    bookmarkNavigator.MoveToBookmark("CessUtilizeItcCess1");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.CessUtilizeItcCess).ToString());
                    bookmarkNavigator.MoveToBookmark("CessUtilizeCashFee");
                    bookmarkNavigator.InsertText(payablerec.Sum(s => s.CessUtilizeCashFee).ToString());

                    //Reversal Entry
                    var revRec = new List<Core.GSTR3B.Form3BOffsetLiabilityPanelModel>();
                    // Reversal rows use type 30003 and are summed with the same formulas as the
                    // payable rows, so each reversal total equals the reversal adjustment plus the
                    // reversal net.
                    revRec = await DatabaseContext.dbGstr3BOffsetLiabilityDetails.Where(s => s.Gstr3BId == DataSource.Gstr3BId && s.TransactionType == 30003).ToListAsync();//Reversal Entry
                    bookmarkNavigator.MoveToBookmark("RevIgstPayable");
                    bookmarkNavigator.InsertText(revRec.Sum(s => (s.IgstAdjNegativeLiabilityOfPrevPeriod ?? 0) + (s.IgstUtilizeItcIgst ?? 0) + (s.IgstUtilizeItcCgst ?? 0) + (s.IgstUtilizeItcSgst ?? 0) + (s.IgstUtilizeCashIgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("RevCgstPayable");
                    bookmarkNavigator.InsertText(revRec.Sum(s => (s.CgstAdjNegativeLiabilityOfPrevPeriod ?? 0) + (s.CgstUtilizeItcIgst ?? 0) + (s.CgstUtilizeItcCgst ?? 0) + (s.CgstUtilizeCashCgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("RevSgstPayable");
                    bookmarkNavigator.InsertText(revRec.Sum(s => (s.SgstAdjNegativeLiabilityOfPrevPeriod ?? 0) + (s.SgstUtilizeItcIgst ?? 0) + (s.SgstUtilizeItcSgst ?? 0) + (s.SgstUtilizeCashSgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("RevCessPayable");
                    bookmarkNavigator.InsertText(revRec.Sum(s => (s.CessAdjNegativeLiabilityOfPrevPeriod ?? 0) + (s.CessUtilizeItcCess ?? 0) + (s.CessUtilizeCashCess ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("AdjNegRevIgst");
                    bookmarkNavigator.InsertText(revRec.Sum(s => s.IgstAdjNegativeLiabilityOfPrevPeriod).ToString());
                    bookmarkNavigator.MoveToBookmark("AdjNegRevCgst");
                    bookmarkNavigator.InsertText(revRec.Sum(s => s.CgstAdjNegativeLiabilityOfPrevPeriod).ToString());
                    bookmarkNavigator.MoveToBookmark("AdjNegRevSgst");
                    bookmarkNavigator.InsertText(revRec.Sum(s => s.SgstAdjNegativeLiabilityOfPrevPeriod).ToString());
                    bookmarkNavigator.MoveToBookmark("AdjNegRevCess");
                    bookmarkNavigator.InsertText(revRec.Sum(s => s.CessAdjNegativeLiabilityOfPrevPeriod).ToString());
                    bookmarkNavigator.MoveToBookmark("NetIgstRevPayable");
                    bookmarkNavigator.InsertText(revRec.Sum(s => (s.IgstUtilizeItcIgst ?? 0) + (s.IgstUtilizeItcCgst ?? 0) + (s.IgstUtilizeItcSgst ?? 0) + (s.IgstUtilizeCashIgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("NetCgstRevPayable");
                    bookmarkNavigator.InsertText(revRec.Sum(s => (s.CgstUtilizeItcIgst ?? 0) + (s.CgstUtilizeItcCgst ?? 0) + (s.CgstUtilizeCashCgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("NetSgstRevPayable");
                    bookmarkNavigator.InsertText(revRec.Sum(s => (s.SgstUtilizeItcIgst ?? 0) + (s.SgstUtilizeItcSgst ?? 0) + (s.SgstUtilizeCashSgst ?? 0)).ToString());
                    bookmarkNavigator.MoveToBookmark("NetCessRevPayable");
                    bookmarkNavigator.InsertText(revRec.Sum(s => (s.CessUtilizeItcCess ?? 0) + (s.CessUtilizeCashCess ?? 0)).ToString());
                    // Only the cash columns are printed as paid in cash for reversals. Interest
                    // and fee are not written for reversal rows.
                    bookmarkNavigator.MoveToBookmark("RevIgstPaidInCash");
                    bookmarkNavigator.InsertText(revRec.Sum(s => s.IgstUtilizeCashIgst).ToString());
                    bookmarkNavigator.MoveToBookmark("RevCgstPaidInCash");
                    bookmarkNavigator.InsertText(revRec.Sum(s => s.CgstUtilizeCashCgst).ToString());
                    bookmarkNavigator.MoveToBookmark("RevSgstPaidInCash");
                    bookmarkNavigator.InsertText(revRec.Sum(s => s.SgstUtilizeCashSgst).ToString());
                    bookmarkNavigator.MoveToBookmark("RevCessPaidInCash");
                    bookmarkNavigator.InsertText(revRec.Sum(s => s.CessUtilizeCashCess).ToString());
                }
                else
                {
                    // Older templates take every offset row for the return with no
                    // transaction-type filter, and print the stored payable columns directly
                    // instead of adding up adjustment, ITC and cash.
                    var rec1 = new List<Core.GSTR3B.Form3BOffsetLiabilityPanelModel>();
                    rec1 = await DatabaseContext.dbGstr3BOffsetLiabilityDetails.Where(s => s.Gstr3BId == DataSource.Gstr3BId).ToListAsync();//Payable
                    bookmarkNavigator.MoveToBookmark("IgstPayable");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.IgstPayable).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstPayable");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.CgstPayable).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstPayable");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.SgstPayable).ToString());
                    bookmarkNavigator.MoveToBookmark("CessPayable");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.CessPayable).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeItcIgst");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.IgstUtilizeItcIgst).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstUtilizeItcIgst");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.CgstUtilizeItcIgst).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstUtilizeItcIgst");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.SgstUtilizeItcIgst).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeItcCgst");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.IgstUtilizeItcCgst).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstUtilizeItcCgst");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.CgstUtilizeItcCgst).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeItcSgst");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.IgstUtilizeItcSgst).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstUtilizeItcSgst");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.SgstUtilizeItcSgst).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeCashIgst");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.IgstUtilizeCashIgst).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstUtilizeCashCgst");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.CgstUtilizeCashCgst).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstUtilizeCashSgst");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.SgstUtilizeCashSgst).ToString());
                    bookmarkNavigator.MoveToBookmark("CessUtilizeCashCess");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.CessUtilizeCashCess).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeCashInterest");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.IgstUtilizeCashInterest).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstUtilizeCashInterest");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.CgstUtilizeCashInterest).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstUtilizeCashInterest");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.SgstUtilizeCashInterest).ToString());
                    bookmarkNavigator.MoveToBookmark("CessUtilizeCashInterest");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.CessUtilizeCashInterest).ToString());
                    bookmarkNavigator.MoveToBookmark("IgstUtilizeCashFee");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.IgstUtilizeCashFee).ToString());
                    bookmarkNavigator.MoveToBookmark("CgstUtilizeCashFee");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.CgstUtilizeCashFee).ToString());
                    bookmarkNavigator.MoveToBookmark("SgstUtilizeCashFee");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.SgstUtilizeCashFee).ToString());
                    // The same suffixed bookmark as in the newer branch is used, so both template
                    // families must name it identically.
                    bookmarkNavigator.MoveToBookmark("CessUtilizeItcCess1");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.CessUtilizeItcCess).ToString());
                    bookmarkNavigator.MoveToBookmark("CessUtilizeCashFee");
                    bookmarkNavigator.InsertText(rec1.Sum(s => s.CessUtilizeCashFee).ToString());
                }

                // The whole filled document, including rows added to the table, is converted to a
                // PDF in memory before anything is written to disk.
                PdfDocument pdfDocument = new DocToPDFConverter().ConvertToPDF(document);
                // The output folder is created on first use under the application's base
                // directory.
                if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files"))
                    Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files");
                // The path depends only on GSTIN and period, so printing the same return again
                // writes to the same file name.
                string pdfFileName = $"{AppDomain.CurrentDomain.BaseDirectory.ToString()}\\PDF Files\\{GSTIN}-{FilingPeriod}-GSTR3B.pdf";
                pdfDocument.Save(pdfFileName);
                pdfDocument.Close();
                // Waits five seconds before launching the viewer. Because this is an await, the UI
                // thread stays responsive during the pause.
                await Task.Delay(5000);
                // With UseShellExecute set, the path is opened by whatever program is registered
                // for .pdf files rather than run as an executable.
                Process.Start(new ProcessStartInfo(pdfFileName)
                {
                    UseShellExecute = true
                });
                // The WhatsApp step runs only when the feature is enabled and the user answers
                // Yes. Answering No still leaves the saved and opened PDF in place.
                if (IsWhatsAppEnabled && MessageBox.Show("Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp With DataSource", YesNo, Question) == System.Windows.MessageBoxResult.Yes)
                {
                    // FirstOrDefault followed by .Name throws if Month is not in the list. The
                    // earlier "00" check does not prevent that, so such a failure would end in the
                    // catch.
                    var monthGet = SharedLists.MonthListWithAll.Where(x => x.Code == Month).FirstOrDefault().Name;
                    var waMsg = $"Dear {TaxPayerName} ({GSTIN}) , Your GSTR-3B for {monthGet}-{FilingPeriod.Substring(2)} is as attach";
                    // The saved file is read back in full and Base64-encoded, so the message
                    // payload grows with the PDF size, roughly four bytes for every three.
                    string base64Data = Convert.ToBase64String(File.ReadAllBytes(pdfFileName));
                    var fName = Path.GetFileName(pdfFileName);
                    // The event is raised with a null sender. If nothing is subscribed, the
                    // null-conditional call does nothing and no message is sent.
                    SendWhatsApp?.Invoke(null, new CiEntitySendWhatsAppMsgEventArgs() { base64data = base64Data, WhatsAppMsgText = waMsg, FileName = fName });
                }
            }
            catch (Exception ex)
            {
                // Only the exception message is shown. A PDF saved before the failure stays on
                // disk, and nothing written to the document is undone.
                MessageBox.Show(ex.Message);
            }

        }
    }
}
