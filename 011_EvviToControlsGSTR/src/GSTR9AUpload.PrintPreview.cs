/*
 * Fills a Word template with one taxpayer's annual return figures and then either saves it as a
 * .docx or converts it to PDF and opens it. Header values come from a database row and the
 * control's own properties, and each table's amounts come from section objects held on the
 * control. Every value goes in by moving a BookmarksNavigator to a named bookmark and inserting
 * text there. The PDF branch can also offer to pass the file to a WhatsApp sender through an
 * event. A shared progress flag is raised at the start and cleared on each exit path.
 */
using System.Data.Entity;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using static System.String;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9AUpload : ApiUCBase, System.Windows.Markup.IComponentConnector
    {
        /// <summary>
        /// Builds the filled GSTR9A document and then branches once: with ExportToWord true it asks
        /// for a .docx path and saves there; with the default false it writes a PDF next to the
        /// executable and opens it. Being async void, callers cannot await it or see its
        /// exceptions, so all failures after the first line are caught and logged inside.
        /// </summary>
        private async void PreviewPrintForm(bool ExportToWord = false)
        {
            ProgressPanel.inProgress = true;
            // Everything from the header query to the WhatsApp event runs inside this try, so a
            // failed query, a missing template, an invalid save path or a failed conversion ends
            // up in the logger rather than escaping the async void method.
            try
            {
                // Picks the first header row whose client, filing period and view mode all equal
                // the control's current values; if several rows match, the others are ignored.
                // With no match this is null, and the later reads of headerdetails throw, so the
                // catch logs the error and no file is produced.
                var headerdetails = DatabaseContext.dbGstr9a.FirstOrDefault(s => s.ClientId == this.TaxPayerID && s.FilingPeriod == this.FilingPeriod && s.ViewMode == this.ViewMode);

                var document = new WordDocument(@"Templates\GSTR9A.docx", Syncfusion.DocIO.FormatType.Docx);

                // A single navigator serves the whole document; each MoveToBookmark sets where the
                // following InsertText writes, so every move must stay directly before its own
                // insert.
                var bookMarksNavigatorInstance = new BookmarksNavigator(document);

                // FY comes from the control, not the header row; the same property is used later
                // in both output file names and in the WhatsApp message.
                bookMarksNavigatorInstance.MoveToBookmark("FY");
                bookMarksNavigatorInstance.InsertText(this.FY);

                bookMarksNavigatorInstance.MoveToBookmark("GSTIN");
                bookMarksNavigatorInstance.InsertText(headerdetails.GSTIN);

                bookMarksNavigatorInstance.MoveToBookmark("LegalName");
                // Legal and trade names are taken as they are from control properties; a null
                // value is passed straight to InsertText with no fallback.
                bookMarksNavigatorInstance.InsertText(this.TaxPayerName);

                bookMarksNavigatorInstance.MoveToBookmark("TradeName");
                bookMarksNavigatorInstance.InsertText(this.TradeName);

                bookMarksNavigatorInstance.MoveToBookmark("ARN");
                // The acknowledgement number goes in only when it has text; when it is null or
                // empty, the bookmark is left as it stands in the template rather than given a
                // placeholder.
                if (!IsNullOrEmpty(this.ReturnAckNo))
                    bookMarksNavigatorInstance.InsertText(this.ReturnAckNo);

                bookMarksNavigatorInstance.MoveToBookmark("DateOfARN");
                // Same rule as the ARN: the date is written only when the string is non-empty, so
                // an unfiled return shows both fields blank.
                if (!IsNullOrEmpty(this.ReturnDate))
                    bookMarksNavigatorInstance.InsertText(this.ReturnDate);

                bookMarksNavigatorInstance.MoveToBookmark("CompositionPeriod");
                // String.Format renders a null argument as an empty string, so a row without
                // composition dates prints " From :  To: " rather than failing.
                bookMarksNavigatorInstance.InsertText(Format(" From : {0} To: {1}", headerdetails.CompositionFromDate, headerdetails.CompositionToDate));

                bookMarksNavigatorInstance.MoveToBookmark("AggregateTurnover");
                // N2 with the en-IN culture gives two decimals and Indian digit grouping (groups
                // of three, then two): 1234567.5 prints as 12,34,567.50. A null turnover prints as
                // 0.00.
                bookMarksNavigatorInstance.InsertText((headerdetails.AggregateTurnover ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Table 6 starts the repeated pattern used through Table 16: each amount is read
                // with ?. on its section object and defaulted with ?? 0, so a section that was
                // never loaded prints as a column of 0.00 values instead of throwing.
                bookMarksNavigatorInstance.MoveToBookmark("Table6Turnover1Percent");
                // A new en-IN CultureInfo is created for each amount; the output is the same every
                // time, so a change to the format or culture has to be made on every line to keep
                // the tables consistent.
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.Turnover1Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6Cgst1Percent");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.Cgst1Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6Sgst1Percent");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.Sgst1Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6Turnover2Percent");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.Turnover2Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6Cgst2Percent");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.Cgst2Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6Sgst2Percent");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.Sgst2Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6Turnover5Percent");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.Turnover5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6Cgst5Percent");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.Cgst5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6Sgst5Percent");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.Sgst5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6ExemptedNilTurnover");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.ExemptedNilTurnover ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6ExemptedNilCgst");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.ExemptedNilCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6ExemptedNilSgst");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.ExemptedNilSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6TotalTurnover");
                // The Table 6 totals are printed from the section's own Total properties; nothing
                // here adds up the rate rows, so the printed totals match the rows only if the
                // section object keeps them in step.
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.TotalTurnover ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6TotalCgst");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.TotalCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table6TotalSgst");
                bookMarksNavigatorInstance.InsertText((this.Table6_DetailsOfTaxableOutwordSupplies?.TotalSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Table 7 amounts come from the reverse-charge inward supplies section, starting
                // with the B2b row, each value written to the bookmark of the same name.
                bookMarksNavigatorInstance.MoveToBookmark("Table7B2bTaxableValue");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7B2bCgst");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7B2bSgst");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7B2bIgst");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7B2bCess");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The B2bUr row has the same five columns as the B2b row above, ending with cess.
                bookMarksNavigatorInstance.MoveToBookmark("Table7B2bUrTaxableValue");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bUrTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7B2bUrCgst");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bUrCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7B2bUrSgst");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bUrSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7B2bUrIgst");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bUrIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7B2bUrCess");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.B2bUrCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The Imps row fills only the taxable value, IGST and cess bookmarks; no CGST or
                // SGST values are inserted for it.
                bookMarksNavigatorInstance.MoveToBookmark("Table7ImpsTaxableValue");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.ImpsTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7ImpsIgst");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.ImpsIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7ImpsCess");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.ImpsCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // As in Table 6, the Table 7 totals are copied from the section and not computed
                // from the rows above.
                bookMarksNavigatorInstance.MoveToBookmark("Table7TotalTaxableValue");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.TotalTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7TotalCgst");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.TotalCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7TotalSgst");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.TotalSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7TotalIgst");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.TotalIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table7TotalCess");
                bookMarksNavigatorInstance.InsertText((this.Table7_DetailsOfInwardSuppliesTaxWithReverseCharge?.TotalCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Table 8 has the same B2b columns as Table 7 but reads from a different section
                // object, so each table can be null on its own.
                bookMarksNavigatorInstance.MoveToBookmark("Table8B2bTaxableValue");
                bookMarksNavigatorInstance.InsertText((this.Table8_DetailsOfInwardSupplies?.B2bTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table8B2bCgst");
                bookMarksNavigatorInstance.InsertText((this.Table8_DetailsOfInwardSupplies?.B2bCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table8B2bSgst");
                bookMarksNavigatorInstance.InsertText((this.Table8_DetailsOfInwardSupplies?.B2bSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table8B2bIgst");
                bookMarksNavigatorInstance.InsertText((this.Table8_DetailsOfInwardSupplies?.B2bIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table8B2bCess");
                bookMarksNavigatorInstance.InsertText((this.Table8_DetailsOfInwardSupplies?.B2bCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // The Impg row, like Imps in Table 7, has only taxable value, IGST and cess
                // bookmarks.
                bookMarksNavigatorInstance.MoveToBookmark("Table8ImpgTaxableValue");
                bookMarksNavigatorInstance.InsertText((this.Table8_DetailsOfInwardSupplies?.ImpgTaxableValue ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table8ImpgIgst");
                bookMarksNavigatorInstance.InsertText((this.Table8_DetailsOfInwardSupplies?.ImpgIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table8ImpgCess");
                bookMarksNavigatorInstance.InsertText((this.Table8_DetailsOfInwardSupplies?.ImpgCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Table 9 pairs a payable amount with a paid amount for each tax head, and then
                // for interest and late fee.
                bookMarksNavigatorInstance.MoveToBookmark("Table9IgstPayable");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.IgstPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table9IgstPaid");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.IgstPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table9CgstPayable");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.CgstPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table9CgstPaid");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.CgstPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table9SgstPayable");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.SgstPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table9SgstPaid");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.SgstPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table9CessPayable");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.CessPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table9CessPaid");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.CessPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table9InterestPayable");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.InterestPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table9InterestPaid");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.InterestPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table9LateFeePayable");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.LateFeePayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table9LateFeePaid");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.LateFeePaid ?? 0).ToString("N2", new CultureInfo("en-IN")));
                // Penalty is the last Table 9 value inserted; only its payable bookmark is
                // written.
                bookMarksNavigatorInstance.MoveToBookmark("Table9PenaltyPayable");
                bookMarksNavigatorInstance.InsertText((this.Table9_DetailsOfTaxesPaid?.PenaltyPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Table 10 is split into four amendment groups; the TxOs groups fill turnover,
                // CGST and SGST only, while the B2b groups also fill IGST and cess.
                bookMarksNavigatorInstance.MoveToBookmark("Table10TxOsDebitNoteAmendmentTurnover");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentTurnover ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10TxOsDebitNoteAmendmentCgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10TxOsDebitNoteAmendmentSgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsDebitNoteAmendmentSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // The B2b debit-note group writes five bookmarks, one more column set than the
                // TxOs group above it.
                bookMarksNavigatorInstance.MoveToBookmark("Table10B2bDebitNoteAmendmentTurnover");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bDebitNoteAmendmentTurnover ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10B2bDebitNoteAmendmentCgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bDebitNoteAmendmentCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10B2bDebitNoteAmendmentSgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bDebitNoteAmendmentSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10B2bDebitNoteAmendmentIgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bDebitNoteAmendmentIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10B2bDebitNoteAmendmentCess");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bDebitNoteAmendmentCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Credit-note groups mirror the debit-note groups in columns and in the order they
                // are written.
                bookMarksNavigatorInstance.MoveToBookmark("Table10TxOsCreditNoteAmendmentTurnover");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentTurnover ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10TxOsCreditNoteAmendmentCgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10TxOsCreditNoteAmendmentSgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.TxOsCreditNoteAmendmentSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                bookMarksNavigatorInstance.MoveToBookmark("Table10B2bCreditNoteAmendmentTurnover");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bCreditNoteAmendmentTurnover ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10B2bCreditNoteAmendmentCgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bCreditNoteAmendmentCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10B2bCreditNoteAmendmentSgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bCreditNoteAmendmentSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10B2bCreditNoteAmendmentIgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bCreditNoteAmendmentIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10B2bCreditNoteAmendmentCess");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.B2bCreditNoteAmendmentCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // The Table 10 totals cover turnover, CGST and SGST only and, as elsewhere, are
                // read from the section rather than summed here.
                bookMarksNavigatorInstance.MoveToBookmark("Table10TotalTurnover");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.TotalTurnover ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10TotalCgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.TotalCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table10TotalSgst");
                bookMarksNavigatorInstance.InsertText((this.Table10_PrevYearTranDeclaredInCurrentFY?.TotalSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Table 14 again pairs payable with paid for each tax head and then for interest,
                // all from the differential tax section.
                bookMarksNavigatorInstance.MoveToBookmark("Table14IgstTaxPayable");
                bookMarksNavigatorInstance.InsertText((this.Table14_DifferentialTaxPaid?.IgstTaxPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table14IgstTaxPaid");
                bookMarksNavigatorInstance.InsertText((this.Table14_DifferentialTaxPaid?.IgstTaxPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table14CgstTaxPayable");
                bookMarksNavigatorInstance.InsertText((this.Table14_DifferentialTaxPaid?.CgstTaxPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table14CgstTaxPaid");
                bookMarksNavigatorInstance.InsertText((this.Table14_DifferentialTaxPaid?.CgstTaxPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table14SgstTaxPayable");
                bookMarksNavigatorInstance.InsertText((this.Table14_DifferentialTaxPaid?.SgstTaxPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table14SgstTaxPaid");
                bookMarksNavigatorInstance.InsertText((this.Table14_DifferentialTaxPaid?.SgstTaxPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table14CessTaxPayable");
                bookMarksNavigatorInstance.InsertText((this.Table14_DifferentialTaxPaid?.CessTaxPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table14CessTaxPaid");
                bookMarksNavigatorInstance.InsertText((this.Table14_DifferentialTaxPaid?.CessTaxPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table14InterestPayable");
                bookMarksNavigatorInstance.InsertText((this.Table14_DifferentialTaxPaid?.InterestPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table14InterestPaid");
                bookMarksNavigatorInstance.InsertText((this.Table14_DifferentialTaxPaid?.InterestPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Table 15 fills four refund rows (claimed, sanctioned, rejected, pending), each
                // with CGST, SGST, IGST and cess.
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundClaimedCgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundClaimedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundClaimedSgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundClaimedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundClaimedIgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundClaimedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundClaimedCess");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundClaimedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundSanctionedCgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundSanctionedSgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundSanctionedIgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundSanctionedCess");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundSanctionedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundRejectedCgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundRejectedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundRejectedSgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundRejectedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundRejectedIgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundRejectedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundRejectedCess");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundRejectedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundPendingCgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundPendingCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundPendingSgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundPendingSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundPendingIgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundPendingIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15RefundPendingCess");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.RefundPendingCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // The tax demand rows add interest, penalty and late fee columns to the four tax
                // heads, giving seven bookmarks each.
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandCgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandSgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandIgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandCess");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandInterest");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandInterest ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPenalty");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPenalty ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandLateFee");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandLateFee ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Paid and pending demand rows use the same seven columns as the demand row, under
                // the prefixes TaxDemandPaid and TaxDemandPending.
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPaidCgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPaidSgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPaidIgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPaidCess");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPaidInterest");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidInterest ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPaidPenalty");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidPenalty ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPaidLateFee");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPaidLateFee ?? 0).ToString("N2", new CultureInfo("en-IN")));

                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPendingCgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPendingSgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPendingIgst");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPendingCess");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPendingInterest");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingInterest ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPendingPenalty");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingPenalty ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table15TaxDemandPendingLateFee");
                bookMarksNavigatorInstance.InsertText((this.Table15_OtherInfoDemandsAndRefunds?.TaxDemandPendingLateFee ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Table 16 has a reversed row and an availed row, each with the four tax heads.
                bookMarksNavigatorInstance.MoveToBookmark("Table16CreditReversedCgst");
                bookMarksNavigatorInstance.InsertText((this.Table16_DetailsOfCreditReversedOrAvailed?.CreditReversedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table16CreditReversedSgst");
                bookMarksNavigatorInstance.InsertText((this.Table16_DetailsOfCreditReversedOrAvailed?.CreditReversedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table16CreditReversedIgst");
                bookMarksNavigatorInstance.InsertText((this.Table16_DetailsOfCreditReversedOrAvailed?.CreditReversedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table16CreditReversedCess");
                bookMarksNavigatorInstance.InsertText((this.Table16_DetailsOfCreditReversedOrAvailed?.CreditReversedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                bookMarksNavigatorInstance.MoveToBookmark("Table16CreditAvailedCgst");
                bookMarksNavigatorInstance.InsertText((this.Table16_DetailsOfCreditReversedOrAvailed?.CreditAvailedCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table16CreditAvailedSgst");
                bookMarksNavigatorInstance.InsertText((this.Table16_DetailsOfCreditReversedOrAvailed?.CreditAvailedSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table16CreditAvailedIgst");
                bookMarksNavigatorInstance.InsertText((this.Table16_DetailsOfCreditReversedOrAvailed?.CreditAvailedIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));
                bookMarksNavigatorInstance.MoveToBookmark("Table16CreditAvailedCess");
                bookMarksNavigatorInstance.InsertText((this.Table16_DetailsOfCreditReversedOrAvailed?.CreditAvailedCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Table 17 uses a different source from the earlier tables: the control's
                // DataSource collections, not the typed section properties.
                var data = this.DataSource;
                // Only the first row of the payable-and-offset collection is used; a null
                // DataSource, a null collection or an empty one all leave this null, and every
                // Table 17 value then prints as 0.
                var payableOffsetRow = data?.TaxPayableAndOffsetLiabilityDetails?.FirstOrDefault();
                var paidOffsetRow = data?.TaxPaidAndOffsetSummary?.FirstOrDefault();

                // Table 17 fills fee bookmarks for CGST and SGST only, payable first and then
                // paid.
                bookMarksNavigatorInstance.MoveToBookmark("Table17CgstFeesPayable");
                // These four values use the plain ToString under the current culture, not the N2
                // en-IN format of the earlier tables, so a missing row shows 0 rather than 0.00
                // and grouping follows the machine's settings.
                bookMarksNavigatorInstance.InsertText((payableOffsetRow?.CgstFeesPayable ?? 0).ToString());
                bookMarksNavigatorInstance.MoveToBookmark("Table17SgstFeesPayable");
                bookMarksNavigatorInstance.InsertText((payableOffsetRow?.SgstFeesPayable ?? 0).ToString());

                // The paid fees come from the same first row as the payable fees, not from a
                // separate summary collection.
                bookMarksNavigatorInstance.MoveToBookmark("Table17CgstFeesPaid");
                bookMarksNavigatorInstance.InsertText((payableOffsetRow?.CgstFeesPaid ?? 0).ToString());
                bookMarksNavigatorInstance.MoveToBookmark("Table17SgstFeesPaid");
                bookMarksNavigatorInstance.InsertText((payableOffsetRow?.SgstFeesPaid ?? 0).ToString());

                // The dialog is declared here and is assigned only in the Word branch; the PDF
                // branch never uses it.
                System.Windows.Forms.SaveFileDialog dlg;
                // All bookmarks are filled before this point, so both outputs carry identical
                // content; only the file type and where it is saved differ.
                if (ExportToWord)
                {
                    dlg = new System.Windows.Forms.SaveFileDialog();
                    // The filter limits the choice to .docx, the format the save call below
                    // writes.
                    dlg.Filter = "Export File Name (*.docx)|*.docx";
                    dlg.FilterIndex = 1;
                    dlg.RestoreDirectory = true;
                    // Suggests a name in the form GSTIN-FY-GSTR9A.docx built from the control's
                    // properties; the user can still change the folder and name.
                    dlg.FileName = Format("{0}-{1}-GSTR9A.docx", this.GSTIN, this.FY);
                    // Uses the Windows Forms dialog from this WPF control; it blocks until the
                    // user picks a path or cancels.
                    var result = dlg.ShowDialog();
                    // Any result other than Cancel counts as a choice; on Cancel nothing is saved
                    // and the status text is left unchanged.
                    if (result != System.Windows.Forms.DialogResult.Cancel)
                    {
                        // Writes the filled template to the chosen path as Docx; a failure here
                        // (for example, an access error) goes to the catch below.
                        document.Save(dlg.FileName, Syncfusion.DocIO.FormatType.Docx);
                        // Sets the panel's last-action text only after a successful save; the PDF
                        // branch sets no status text.
                        ProgressPanel.apiLastAction = "GSTR-9A Exported to Word.";
                    }
                }
                else
                {
                    // The PDF branch converts the in-memory Word document, so the template file on
                    // disk is never changed.
                    DocToPDFConverter converter = new DocToPDFConverter();
                    var pdfDocument = converter.ConvertToPDF(document);
                    // The PDF goes into the application's base directory with the name
                    // GSTIN-FY-GSTR9A.pdf, so every preview for the same GSTIN and FY writes to
                    // the same path.
                    string pdfFileName = Format(@"{0}\{1}-{2}-GSTR9A.pdf", System.AppDomain.CurrentDomain.BaseDirectory.ToString(), this.GSTIN, this.FY);
                    // The PDF is saved and closed before the converter is disposed and before the
                    // file is opened or read, so the viewer and the Base64 read both see the
                    // finished file.
                    pdfDocument.Save(pdfFileName);
                    pdfDocument.Close();
                    converter.Dispose();
                    // Asks the operating system to open the saved PDF with its associated program;
                    // the method does not wait for that program.
                    Process.Start(new ProcessStartInfo(pdfFileName));
                    ProgressPanel.inProgress = false;
                    // Waits 5000 ms (5 seconds) without blocking the UI thread; control returns to
                    // the caller here, and the remaining steps resume later, still inside the try.
                    await System.Threading.Tasks.Task.Delay(5000);
                    // The WhatsApp prompt is offered only when this flag is set, and only in the
                    // PDF branch; the Word export never reaches it.
                    if (IsWhatsAppEnabled)
                    {
                        // Only an explicit Yes sends the file; No or closing the box ends the
                        // method with the PDF still on disk.
                        if (System.Windows.MessageBox.Show("Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // The message text uses the control's TaxPayerName, GSTIN and FY, the
                            // same values used in the file name.
                            string whatsAppMsgText = Format("Dear {0} ({1}) , Your GSTR-9A for F.Y. {2} is as attach", TaxPayerName, GSTIN, FY);
                            // Reads the whole PDF back from disk and Base64-encodes it; the text
                            // is about four thirds the file size, so 300,000 bytes become 400,000
                            // characters.
                            string base64data = System.Convert.ToBase64String(File.ReadAllBytes(pdfFileName));
                            // Sends only the file name without its folder; the receiver gets the
                            // content through base64data, not through a path.
                            string FileName = System.IO.Path.GetFileName(pdfFileName);
                            // Raises the event with a null sender; if no handler is attached, the
                            // ?. skips the call and nothing is sent, with no message to the user.
                            SendWhatsApp?.Invoke(null,
                            new Core.CiEntitySendWhatsAppMsgEventArgs()
                            {
                                base64data = base64data,
                                WhatsAppMsgText = whatsAppMsgText,
                                FileName = FileName
                            });
                        }
                    }
                }
            }
            catch (System.Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
            // Clears the busy flag on every path that reaches the end: a Word save, a cancelled
            // dialog, the PDF branch and any logged exception.
            ProgressPanel.inProgress = false;
        }
    }
}
