/*
 * Fills a GSTR-9C Word template from this control's reconciliation data and gives it to the user
 * in one of two forms: a .docx saved through a file dialog, or a PDF written beside the
 * application and opened in the default viewer. PreviewPrintForm is the single entry point. It
 * checks the licence state, raises the shared progress flag and picks one of two templates by the
 * year in the first four characters of FY. It then moves one BookmarksNavigator through named
 * bookmarks in a fixed order, inserting text, and fills the reason and document tables by their
 * position in the first section. The year test that chooses the template also gates every bookmark
 * and table index used only with the newer template, so the two must change together. Any
 * exception inside the try block is logged and swallowed, and the progress flag is cleared after
 * it either way.
 */
using System;
using System.Linq;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.Threading.Tasks;
using Newtonsoft.Json;
using System.Net.NetworkInformation;

using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using System.Windows.Documents;
using Microsoft.Win32;
using Newtonsoft.Json.Converters;
using Syncfusion.Windows.Shared;
using Syncfusion.UI.Xaml.Grid.Converter;

using static EvviTo.Core.Gstr1;
using EvviTo.API;
using System.Windows.Media.Animation;

using EvviTo.Controls;
using Syncfusion.Data;
using static EvviTo.Core.GSTR3B;
using EvviTo.Controls.Common;
using Syncfusion.DocIO.DLS;
using System.Windows.Forms;
using Syncfusion.DocIO;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Grid;
using Syncfusion.DocToPDFConverter;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUploadNew.xaml
    /// </summary>
    public partial class GSTR9CUploadNew : ApiUCBase
    {

        /// <summary>
        /// Builds the filled document in memory. When ExportToWord is true it saves the result as
        /// .docx where the user chooses; when false, the default, it converts to PDF in the
        /// application's PDF Files folder and opens it. Because the method is async void, callers
        /// cannot await it or observe its exceptions, and failures surface only through the logger.
        /// It reads control state such as FY, GSTIN, DataSource, the table properties and the
        /// cboSignName combo box, and it shows dialogs. It must therefore run on the UI thread.
        /// </summary>
        private async void PreviewPrintForm(bool ExportToWord = false)
        {

            // Covers a session that is already a licensed user but whose LicenseVersion is false.
            // The user gets the renewal message naming FY, and the method returns before the
            // progress flag is raised, so no template is opened and nothing needs resetting. A
            // null GstSession counts as not licensed through the ?? false, so the check passes and
            // generation goes ahead. This check sits outside the try block, so anything it throws
            // is not caught by the handler at the end.
            if ((GstSession?.AlreadyLicenseUser ?? false) && !LicenseVersion)
            {
                System.Windows.MessageBox.Show(String.Format("Your Renewal is due for F.Y.{0}. Contact Northwind Software Support - 0000-0000000", FY));
                return;
            }

            // Raised before any slow work and lowered only by the last statement of the method,
            // which follows the try/catch. The early licence return above never touches it. There
            // is no finally block, so a return added anywhere inside the try would skip the reset
            // and leave the panel showing progress.
            ProgressPanel.inProgress = true;
            try
            {


                // The short await hands control back to the caller so the UI can pick up the
                // progress state before the long synchronous template work starts. The
                // continuation resumes on the captured context, so everything after this line
                // still runs on the UI thread and holds it until the method finishes.
                await Task.Delay(5);


                #region Table Data 9, 12 & and All Records

                #region Template Creation

                // Declared without a value and assigned in exactly one of the two branches below.
                // Which file is loaded decides which bookmarks and table positions the rest of the
                // method may rely on.
                WordDocument document;

                // The year is the integer value of FY's first four characters. For example,
                // '2024-25' gives 2024 and selects the newer template, while '2023-24' gives 2023
                // and selects the older one. A null or empty FY skips the parse and falls through
                // to the older template. If FY is shorter than four characters, Substring throws;
                // if those characters are not digits, Convert.ToInt32 throws. Either way the run
                // ends in the catch block with no file produced. This exact expression is repeated
                // at every year-gated step below and must stay identical to this one.
                if (!string.IsNullOrEmpty(FY) && System.Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                {
                    // The path is relative, so the file is looked up against the process's current
                    // directory rather than the executable's folder. If the template is not found
                    // there, the constructor throws and the catch block logs it.
                    document = new WordDocument(@"Templates\GSTR9CNew From 2024-2025.docx", FormatType.Docx);
                }
                else
                {
                    // Used for every FY before 2024 and for a null or empty FY. With this template
                    // the year-guarded blocks below skip the bookmarks they write, and the
                    // document table is read from index 14 instead of 15.
                    document = new WordDocument(@"Templates\GSTR9CNew.docx", FormatType.Docx);
                }




                //Gets the bookmark navigator instance
                BookmarksNavigator navigator = new BookmarksNavigator(document);


                //FY

                navigator.MoveToBookmark("FY");
                // FY is inserted as held, with no formatting. The same text also appears in the
                // suggested .docx name, the PDF file name and the WhatsApp message, so whatever it
                // contains shows up unchanged in all of them.
                navigator.InsertText(FY);

                //Basic Details

                navigator.MoveToBookmark("GSTIN");
                // Takes DataSource's GSTIN, or an empty string when DataSource or the value is
                // null. The output file names further down use this control's own GSTIN instead,
                // so the printed value and the file name can differ if the two sources disagree.
                navigator.InsertText(this.DataSource?.GSTIN ?? "");

                navigator.MoveToBookmark("LegalName");
                // Prefers DataSource.LegalName and falls back to TaxPayerName. When both are null
                // or empty, nothing is inserted and the bookmark keeps whatever the template has
                // there. The trade name and Arn bookmarks below follow the same first-non-empty
                // rule.
                if (!string.IsNullOrEmpty(this.DataSource?.LegalName ?? ""))
                    navigator.InsertText(this.DataSource?.LegalName ?? "");
                else if (!string.IsNullOrEmpty(this.TaxPayerName))
                    navigator.InsertText(this.TaxPayerName);

                // Same order as the legal name: the DataSource trd_name first, then TradeName,
                // otherwise no text at all.
                navigator.MoveToBookmark("trd_name");
                if (!string.IsNullOrEmpty(this.DataSource?.trd_name ?? ""))
                    navigator.InsertText(this.DataSource?.trd_name ?? "");
                else if (!string.IsNullOrEmpty(this.TradeName))
                    navigator.InsertText(this.TradeName);

                navigator.MoveToBookmark("ActName");
                // ActName has no fallback, so a null DataSource or a null ActName inserts an empty
                // string.
                navigator.InsertText(this.DataSource?.ActName ?? "");

                // Prefers the DataSource Arn and otherwise uses ReturnAckNo. With both empty, the
                // bookmark receives no text.
                navigator.MoveToBookmark("Arn");
                if (!string.IsNullOrEmpty(this.DataSource?.Arn ?? ""))
                    navigator.InsertText(this.DataSource?.Arn ?? "");
                else if (!string.IsNullOrEmpty(this.ReturnAckNo))
                    navigator.InsertText(this.ReturnAckNo);

                navigator.MoveToBookmark("ArnDate");
                // The test is written the other way round from the name fields but keeps the same
                // priority. ReturnDate is used only when DataSource.ArnDate is empty and
                // ReturnDate is not. In every other case DataSource.ArnDate is inserted, which is
                // an empty string when both are empty. The date goes in unformatted, in whatever
                // form the source string holds it.
                if (string.IsNullOrEmpty(this.DataSource?.ArnDate ?? "") && !string.IsNullOrEmpty(this.ReturnDate))
                    navigator.InsertText(this.ReturnDate);
                else
                    navigator.InsertText(this.DataSource?.ArnDate ?? "");

                navigator.MoveToBookmark("IsAuditor");
                // Only the exact uppercase codes are translated: 'Y' inserts Yes and 'N' inserts
                // No. Anything else, including lowercase codes or null, leaves the bookmark
                // without text. The two ifs are independent, but the codes exclude each other, so
                // at most one insert happens.
                if ((this.DataSource?.IsAuditor ?? "") == "Y")
                    navigator.InsertText("Yes");
                if ((this.DataSource?.IsAuditor ?? "") == "N")
                    navigator.InsertText("No");

                //Part B – Details of Verification

                navigator.MoveToBookmark("AuthPersonName");
                // The signatory comes from the text currently shown in the cboSignName combo box,
                // not from DataSource. Whatever the user has selected or typed at print time is
                // what appears on the form.
                navigator.InsertText(cboSignName.Text);


                navigator.MoveToBookmark("AuthPersonDesignation");
                // Inserted only when non-empty, and unlike the place below there is no fallback
                // source.
                if (!string.IsNullOrEmpty(AuthDesignation))
                    navigator.InsertText(AuthDesignation);


                navigator.MoveToBookmark("TaxpayerPlace");
                // Prefers AuthCityDistrict and otherwise uses TPInformation's CityDist, inserting
                // an empty string when TPInformation is null.
                if (!string.IsNullOrEmpty(this.AuthCityDistrict))
                    navigator.InsertText(this.AuthCityDistrict);
                else
                    navigator.InsertText(this.TPInformation?.CityDist ?? "");


                navigator.MoveToBookmark("TaxpayerVerificationDate");
                // Reads SignDate from the same auditor recommendation object that supplies the
                // Table 17 amounts. It is empty when that object or its SignDate is null.
                navigator.InsertText(this.AuditorRecomOnAdditionalLiability?.SignDate ?? "");



                //Table 5 – RECONCILIATION OF TURNOVER

                navigator.MoveToBookmark("T5Turnover");
                // Every amount in the form is written as (value ?? 0) formatted with N2 under the
                // en-IN culture. That gives two decimals with Indian digit grouping: 1234567.891
                // prints as 12,34,567.89. A null Table 5 object or a null field prints 0.00. The
                // explicit CultureInfo fixes the grouping to en-IN rather than taking it from the
                // thread's current culture.
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.Turnover ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Each value is written in two steps. MoveToBookmark positions the single shared
                // navigator at the named bookmark, and InsertText then places text at that
                // position. Swapping the pair, or dropping a move, would put the text at the
                // previous bookmark, so every insert must follow its own move.
                navigator.MoveToBookmark("T5UnbilledRevAtBegFY");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.UnbilledRevAtBegFY ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5UnadjustedAdvancesAtEndFY");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.UnadjustedAdvancesAtEndFY ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5DeemedSupply");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.DeemedSupply ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5CreditNotesIssuedAfterEndOfFY");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.CreditNotesIssuedAfterEndOfFY ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5TradeDiscountsAccounted");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.TradeDiscountsAccounted ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5TurnoverAprToJun2017");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.TurnoverAprToJun2017 ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5UnbilledRevAtEndFY");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.UnbilledRevAtEndFY ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5UnadjustedAdvancesAtBegFY");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.UnadjustedAdvancesAtBegFY ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5CreditNotesAccounted");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.CreditNotesAccounted ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5AdjustmentOnSupplySezToDtaUnit");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AdjustmentOnSupplySezToDtaUnit ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5TurnoverForCompositionSchemePeriod");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.TurnoverForCompositionSchemePeriod ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5AdjustmentInTurnoverSec15");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverSec15 ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // This bookmark name is shorter than the property it shows. At 40 characters it is
                // the longest name Word allows for a bookmark. Bookmark names therefore cannot be
                // derived from property names and must match the template exactly.
                navigator.MoveToBookmark("T5AdjustmentInTurnoverDueToForeignExchan");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverDueToForeignExchangeFluctuation ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5AdjustmentInTurnoverDueToOtherReason");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverDueToOtherReason ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5AnnualTurnoverAfterAdjustment");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AnnualTurnoverAfterAdjustment ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5AnnualTurnoverDeclaredInGstr9");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AnnualTurnoverDeclaredInGstr9 ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5UnReconciledTurnover");
                // Printed as stored, not computed here from the after-adjustment and declared
                // turnovers above. The printed table balances only if the source object already
                // holds consistent values.
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.UnReconciledTurnover ?? 0).ToString("N2", new CultureInfo("en-IN")));

                //Table 6 – REASONS/DETAILS FOR NET UNRECONCILED DIFFERENCE

                if (this.DataSource.Table6_ReasonsForReconciled != null && this.DataSource.Table6_ReasonsForReconciled.Count() > 0)
                {
                    // Table 6 is filled only when DataSource has at least one reason. DataSource
                    // is dereferenced directly in this test, without the ?. used in the reads
                    // above. A null DataSource therefore throws here, and the run ends in the
                    // catch block before any file is written.
                    navigator.MoveToBookmark("T6");
                    // The rows go into the third table of the first section, found by position
                    // rather than through the bookmark the navigator has just moved to. Inserting
                    // or removing a table before it in either template changes which table
                    // receives these rows.
                    IWTable table = document.Sections[0].Tables[2];
                    // Row 0 is left untouched, and the first reason fills the template's existing
                    // row 1. i holds the next row to write and advances only when a reason is
                    // actually written.
                    int i = 1;
                    var Table6Count = this.DataSource.Table6_ReasonsForReconciled.Count();
                    foreach (var reason in this.DataSource.Table6_ReasonsForReconciled)
                    {
                        // Null entries are skipped without advancing i. For reasons [A, null, B],
                        // A fills row 1 and B goes into a newly added row 2, with no blank row
                        // between them.
                        if (reason != null)
                        {

                            // Rows are added only from the second written reason on, because the
                            // template already supplies one body row. AddRow(true, true) appends a
                            // row that copies the previous row's formatting and creates its cells,
                            // so table[i, ...] exists for the new index.
                            if (i > 1)
                                table.AddRow(true, true);

                            // Only columns 1 and 2 are written. Column 0 is never touched by this
                            // loop. AddParagraph adds a new paragraph to each cell rather than
                            // assigning the cell's text.
                            var Para1 = table[i, 1].AddParagraph();
                            // Every 'RSN' in the reason code is replaced, case-sensitively, by
                            // 'Reason', so 'RSN01' prints as 'Reason01'. A null code prints as
                            // empty, and so does a null description in column 2.
                            Para1.AppendText((reason?.ReasonNo ?? "").Replace("RSN", "Reason"));
                            var Para2 = table[i, 2].AddParagraph();
                            Para2.AppendText(reason?.ReasonsDescription ?? "");

                            i++;
                        }
                    }
                }

                //Table 7 – RECONCILIATION OF RATE WISE LIABILITY

                navigator.MoveToBookmark("T7AnnualTurnoverAfterAdjustments");
                // Table 7 uses the same N2/en-IN pattern with values from
                // Table7_ReconciliationOfTaxableTurnover. A null object prints 0.00 in each of its
                // cells.
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.AnnualTurnoverAfterAdjustments ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Cut short like the Table 5 bookmark above, so this name is also 40 characters
                // and differs from its property name.
                navigator.MoveToBookmark("T7OtherTurnoverExemptedNilRatedNonGstNoS");
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.OtherTurnoverExemptedNilRatedNonGstNoSupply ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T7ZeroRatedSuppliesWithoutPaymentOfTax");
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.ZeroRatedSuppliesWithoutPaymentOfTax ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T7ReverseChargeSupply");
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.ReverseChargeSupply ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T7TaxableTurnoverAsPerAdjustment");
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.TaxableTurnoverAsPerAdjustment ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T7TaxableTurnoverDeclaredInGstr9");
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.TaxableTurnoverDeclaredInGstr9 ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T7UnreconciledTaxableTurnover");
                // UnreconciledTaxableTurnover is printed as held, not derived from the two taxable
                // turnover figures just above it.
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.UnreconciledTaxableTurnover ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // Rev_Sup_Ecom is written only when the newer template was loaded, by repeating
                // the exact year test used to choose it. If the test changes in one place and not
                // the other, the two would disagree about which template is in use.
                if (!string.IsNullOrEmpty(FY) && System.Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                {
                    navigator.MoveToBookmark("T7Rev_Sup_Ecom");
                    navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.Rev_Sup_Ecom ?? 0).ToString("N2", new CultureInfo("en-IN")));
                }



                //Table 8 – REASONS/DETAILS FOR NET UNRECONCILED DIFFERENCE

                if (this.DataSource.Table8_ReasonsForReconciled != null && this.DataSource.Table8_ReasonsForReconciled.Count() > 0)
                {
                    // Table 8 repeats the Table 6 row-filling loop for
                    // Table8_ReasonsForReconciled. It writes into the fifth table of the first
                    // section (index 4), with the same row 1 start, null skipping and 'RSN'
                    // replacement.
                    navigator.MoveToBookmark("T8");
                    IWTable table = document.Sections[0].Tables[4];
                    int i = 1;
                    var Table8Count = this.DataSource.Table8_ReasonsForReconciled.Count();
                    foreach (var reason in this.DataSource.Table8_ReasonsForReconciled)
                    {
                        if (reason != null)
                        {

                            if (i > 1)
                                table.AddRow(true, true);

                            var Para1 = table[i, 1].AddParagraph();
                            Para1.AppendText((reason?.ReasonNo ?? "").Replace("RSN", "Reason"));
                            var Para2 = table[i, 2].AddParagraph();
                            Para2.AppendText(reason?.ReasonsDescription ?? "");

                            i++;
                        }
                    }
                }


                //Table 9 RECONCILIATION OF RATE WISE LIABILITY

                navigator.MoveToBookmark("T9TaxableValue5Percent");
                // Table 9 is a grid of rate groups from
                // Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable. Each group is five
                // bookmarks in the order taxable value, Cgst, Sgst, Igst and Cess. The 5, 12, 18
                // and 28 percent groups are each followed by an RC group with the same five
                // fields. The 6, 3, Pt25, Pt10 and Other groups have no RC group.
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst5Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));


                navigator.MoveToBookmark("T9Sgst5Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst5Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess5Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // The RC group reads the RC-suffixed properties of the same Table 9 object.
                // Bookmark and property use the same RC suffix, so each pairing is visible on its
                // own line.
                navigator.MoveToBookmark("T9TaxableValue5PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue5PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst5PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst5PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst5PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst5PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst5PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst5PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess5PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess5PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));



                // The 6 percent group is written between the 5 percent RC group and the 12 percent
                // group. The order of these calls has no effect on where the values appear,
                // because each insert lands at its own named bookmark.
                navigator.MoveToBookmark("T9TaxableValue6Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst6Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst6Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst6Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess6Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));


                navigator.MoveToBookmark("T9TaxableValue12Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst12Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst12Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst12Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess12Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));



                navigator.MoveToBookmark("T9TaxableValue12PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue12PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst12PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst12PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst12PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst12PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst12PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst12PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess12PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess12PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));




                navigator.MoveToBookmark("T9TaxableValue18Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst18Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst18Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst18Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess18Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));



                navigator.MoveToBookmark("T9TaxableValue18PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue18PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst18PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst18PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst18PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst18PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst18PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst18PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess18PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess18PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));


                navigator.MoveToBookmark("T9TaxableValue28Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst28Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst28Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst28Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess28Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));



                navigator.MoveToBookmark("T9TaxableValue28PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue28PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst28PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst28PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst28PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst28PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst28PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst28PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess28PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess28PercentRC ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // The 3, Pt25, Pt10 and Other groups follow the 28 percent RC group. Each has the
                // same five-field layout, and none has an RC counterpart.
                navigator.MoveToBookmark("T9TaxableValue3Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst3Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst3Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst3Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess3Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));




                navigator.MoveToBookmark("T9TaxableValuePt25Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValuePt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9CgstPt25Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9SgstPt25Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9IgstPt25Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9CessPt25Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TaxableValuePt10Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValuePt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9CgstPt10Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9SgstPt10Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9IgstPt10Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9CessPt10Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));


                navigator.MoveToBookmark("T9TaxableValueOtherPercent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValueOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9CgstOtherPercent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9SgstOtherPercent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9IgstOtherPercent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9CessOtherPercent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));


                // After the rate groups come four rows that have tax-head columns but no taxable
                // value: Interest, LateFee, Penalty and Others. Each writes Cgst, Sgst, Igst and
                // Cess in that order.
                navigator.MoveToBookmark("T9InterestCgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9InterestSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9InterestIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9InterestCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestCess ?? 0).ToString("N2", new CultureInfo("en-IN")));


                navigator.MoveToBookmark("T9LateFeeCgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9LateFeeSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9LateFeeIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9LateFeeCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeCess ?? 0).ToString("N2", new CultureInfo("en-IN")));


                navigator.MoveToBookmark("T9PenaltyCgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9PenaltySgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltySgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9PenaltyIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9PenaltyCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9OthersCgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9OthersSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9OthersIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9OthersCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // The totals to be paid, totals paid and unreconciled payment rows are printed as
                // stored on the Table 9 object. Nothing here adds up the rate groups or subtracts
                // paid from payable, so any mismatch in the source appears unchanged on the form.
                navigator.MoveToBookmark("T9TotalAmtTobePaidCgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtTobePaidSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtTobePaidIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtTobePaidCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtPaidCgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtPaidSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtPaidIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtPaidCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9UnReconciledPaymentCgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9UnReconciledPaymentSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9UnReconciledPaymentIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9UnReconciledPaymentCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // The Oth_Ecom amounts for Table 9 are written only into the newer template,
                // behind the same year test as the template choice. For older years these
                // properties are never read.
                if (!string.IsNullOrEmpty(FY) && System.Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                {
                    navigator.MoveToBookmark("T9Oth_EcomCgst");
                    navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Oth_EcomCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    navigator.MoveToBookmark("T9Oth_EcomSgst");
                    navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Oth_EcomSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    navigator.MoveToBookmark("T9Oth_EcomIgst");
                    navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Oth_EcomIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    navigator.MoveToBookmark("T9Oth_EcomCess");
                    navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Oth_EcomCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                }




                //Table 10 – REASONS/DETAILS FOR NET UNRECONCILED DIFFERENCE

                if (this.DataSource.Table10_ReasonsForReconciled != null && this.DataSource.Table10_ReasonsForReconciled.Count() > 0)
                {
                    // Table 10 uses the same reason-row loop and writes into the seventh table of
                    // the first section (index 6).
                    navigator.MoveToBookmark("T10");
                    IWTable table = document.Sections[0].Tables[6];
                    int i = 1;
                    var Table10Count = this.DataSource.Table10_ReasonsForReconciled.Count();
                    foreach (var reason in this.DataSource.Table10_ReasonsForReconciled)
                    {
                        if (reason != null)
                        {

                            if (i > 1)
                                table.AddRow(true, true);

                            var Para1 = table[i, 1].AddParagraph();
                            Para1.AppendText((reason?.ReasonNo ?? "").Replace("RSN", "Reason"));
                            var Para2 = table[i, 2].AddParagraph();
                            Para2.AppendText(reason?.ReasonsDescription ?? "");

                            i++;
                        }
                    }
                }


                //Table 11 ADDITIONAL LIABILITY

                navigator.MoveToBookmark("T11TaxableValue5Percent");
                // Table 11 reads Table11_AdditionalAmtPayableButNotPaid using Table 9's five-field
                // rate groups but no RC groups. The groups come in the order 5, 6, 12, 18, 28, 3,
                // Pt25, Pt10 and Other, each formatted with N2 under en-IN, with 0.00 for null.
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cgst5Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cgst5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Sgst5Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Sgst5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Igst5Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Igst5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cess5Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cess5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValue6Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cgst6Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cgst6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Sgst6Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Sgst6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Igst6Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Igst6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cess6Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cess6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValue12Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cgst12Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cgst12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Sgst12Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Sgst12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Igst12Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Igst12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cess12Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cess12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValue18Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cgst18Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cgst18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Sgst18Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Sgst18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Igst18Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Igst18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cess18Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cess18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValue28Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cgst28Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cgst28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Sgst28Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Sgst28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Igst28Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Igst28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cess28Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cess28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValue3Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cgst3Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cgst3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Sgst3Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Sgst3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Igst3Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Igst3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cess3Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cess3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValuePt25Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValuePt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11CgstPt25Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.CgstPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11SgstPt25Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.SgstPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11IgstPt25Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.IgstPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11CessPt25Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.CessPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValuePt10Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValuePt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11CgstPt10Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.CgstPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11SgstPt10Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.SgstPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11IgstPt10Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.IgstPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11CessPt10Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.CessPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValueOtherPercent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValueOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11CgstOtherPercent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.CgstOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11SgstOtherPercent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.SgstOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11IgstOtherPercent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.IgstOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11CessOtherPercent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.CessOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // The Interest, LateFee, Penalty and Others rows of Table 11 again hold only Cgst,
                // Sgst, Igst and Cess amounts, with no taxable value.
                navigator.MoveToBookmark("T11InterestCgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.InterestCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11InterestSgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.InterestSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11InterestIgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.InterestIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11InterestCess");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.InterestCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11LateFeeCgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.LateFeeCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11LateFeeSgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.LateFeeSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11LateFeeIgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.LateFeeIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11LateFeeCess");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.LateFeeCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11PenaltyCgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.PenaltyCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11PenaltySgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.PenaltySgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11PenaltyIgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.PenaltyIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11PenaltyCess");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.PenaltyCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11OthersCgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.OthersCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11OthersSgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.OthersSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11OthersIgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.OthersIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11OthersCess");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.OthersCess ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // As in Table 9, the Oth_Ecom row of Table 11 is written only for the newer
                // template.
                if (!string.IsNullOrEmpty(FY) && System.Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                {
                    navigator.MoveToBookmark("T11Oth_EcomCgst");
                    navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Oth_EcomCgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    navigator.MoveToBookmark("T11Oth_EcomSgst");
                    navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Oth_EcomSgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    navigator.MoveToBookmark("T11Oth_EcomIgst");
                    navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Oth_EcomIgst ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    navigator.MoveToBookmark("T11Oth_EcomCess");
                    navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Oth_EcomCess ?? 0).ToString("N2", new CultureInfo("en-IN")));
                }


                //Table 12 ITC

                navigator.MoveToBookmark("T12ItcAvailAsPerAnnualFinStatement");
                // Table 12 writes six values from Table12_ReconciliationOfNetItc. As in the other
                // reconciliation tables, UnReconciledItc comes straight from the object rather
                // than being derived from the figures before it.
                navigator.InsertText((Table12_ReconciliationOfNetItc?.ItcAvailAsPerAnnualFinStatement ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T12ItcBookedInEarlierFYsClaimedInCurrFY");
                navigator.InsertText((Table12_ReconciliationOfNetItc?.ItcBookedInEarlierFYsClaimedInCurrFY ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T12ItcBookedInCurrFY");
                navigator.InsertText((Table12_ReconciliationOfNetItc?.ItcBookedInCurrFY ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T12ItcAvailAsPerAuditedFinStatement");
                navigator.InsertText((Table12_ReconciliationOfNetItc?.ItcAvailAsPerAuditedFinStatement ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T12ItcClaimInGstr9");
                navigator.InsertText((Table12_ReconciliationOfNetItc?.ItcClaimInGstr9 ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T12UnReconciledItc");
                navigator.InsertText((Table12_ReconciliationOfNetItc?.UnReconciledItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                //Table 13 – REASONS/DETAILS FOR NET UNRECONCILED DIFFERENCE

                if (this.DataSource.Table13_ReasonsForReconciled != null && this.DataSource.Table13_ReasonsForReconciled.Count() > 0)
                {
                    // Table 13 uses the same reason-row loop and writes into the table at index 9
                    // of the first section.
                    navigator.MoveToBookmark("T13");
                    IWTable table = document.Sections[0].Tables[9];
                    int i = 1;
                    var Table13Count = this.DataSource.Table13_ReasonsForReconciled.Count();
                    foreach (var reason in this.DataSource.Table13_ReasonsForReconciled)
                    {
                        if (reason != null)
                        {

                            if (i > 1)
                                table.AddRow(true, true);

                            var Para1 = table[i, 1].AddParagraph();
                            Para1.AppendText((reason?.ReasonNo ?? "").Replace("RSN", "Reason"));
                            var Para2 = table[i, 2].AddParagraph();
                            Para2.AppendText(reason?.ReasonsDescription ?? "");

                            i++;
                        }
                    }
                }

                //Table 14 RECONCILIATION OF ITC

                navigator.MoveToBookmark("T14PurchasesValue");
                // Table 14 covers 17 expense heads, from Purchases through AnyOthExp2, all read
                // from Table14_ReconciliationOfItcDeclInGstr9WithItcAvail. Each head is written as
                // a triple: Value, TotalItc and ElgItcAvailed. The triples are followed by
                // TotalAmtElgItcAvailed, ItcClaimedInGstr9 and UnReconciledItc.
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PurchasesValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14PurchasesTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PurchasesTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14PurchasesElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PurchasesElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));





                navigator.MoveToBookmark("T14FreightValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.FreightValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14FreightTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.FreightTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14FreightElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.FreightElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));





                navigator.MoveToBookmark("T14PowerFuelValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PowerFuelValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14PowerFuelTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PowerFuelTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14PowerFuelElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PowerFuelElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));





                navigator.MoveToBookmark("T14ImportedGoodsValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ImportedGoodsValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14ImportedGoodsTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ImportedGoodsTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14ImportedGoodsElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ImportedGoodsElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));





                navigator.MoveToBookmark("T14RentValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RentValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RentTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RentTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RentElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RentElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));






                navigator.MoveToBookmark("T14GoodsLostValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.GoodsLostValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14GoodsLostTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.GoodsLostTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14GoodsLostElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.GoodsLostElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));





                navigator.MoveToBookmark("T14RoyaltiesValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RoyaltiesValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RoyaltiesTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RoyaltiesTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RoyaltiesElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RoyaltiesElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));






                navigator.MoveToBookmark("T14EmployeesCostValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EmployeesCostValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14EmployeesCostTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EmployeesCostTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14EmployeesCostElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EmployeesCostElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));





                navigator.MoveToBookmark("T14ConveyanceValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ConveyanceValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14ConveyanceTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ConveyanceTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14ConveyanceElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ConveyanceElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));





                navigator.MoveToBookmark("T14BankChargesValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.BankChargesValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14BankChargesTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.BankChargesTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14BankChargesElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.BankChargesElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));






                navigator.MoveToBookmark("T14EntChargesValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EntChargesValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14EntChargesTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EntChargesTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14EntChargesElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EntChargesElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));





                navigator.MoveToBookmark("T14StationeryExpValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.StationeryExpValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14StationeryExpTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.StationeryExpTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14StationeryExpElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.StationeryExpElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));





                navigator.MoveToBookmark("T14RepairMaintainanceValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RepairMaintainanceValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RepairMaintainanceTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RepairMaintainanceTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RepairMaintainanceElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RepairMaintainanceElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));





                navigator.MoveToBookmark("T14OthMiscExpValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.OthMiscExpValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14OthMiscExpTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.OthMiscExpTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14OthMiscExpElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.OthMiscExpElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));






                navigator.MoveToBookmark("T14CapitalGoodsValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.CapitalGoodsValue ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14CapitalGoodsTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.CapitalGoodsTotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14CapitalGoodsElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.CapitalGoodsElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));






                // AnyOthExp1 and AnyOthExp2 are two fixed catch-all rows. There is no loop, so a
                // further head would need its own bookmarks in the template and its own three
                // calls here.
                navigator.MoveToBookmark("T14AnyOthExp1Value");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp1Value ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14AnyOthExp1TotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp1TotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14AnyOthExp1ElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp1ElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));






                navigator.MoveToBookmark("T14AnyOthExp2Value");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp2Value ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14AnyOthExp2TotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp2TotalItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14AnyOthExp2ElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp2ElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));




                // Taken from the object rather than summed from the 17 ElgItcAvailed values
                // written above. The printed total agrees with the rows only if the source keeps
                // them consistent.
                navigator.MoveToBookmark("T14TotalAmtElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.TotalAmtElgItcAvailed ?? 0).ToString("N2", new CultureInfo("en-IN")));




                navigator.MoveToBookmark("T14ItcClaimedInGstr9");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ItcClaimedInGstr9 ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14UnReconciledItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.UnReconciledItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                //Table 15 – REASONS/DETAILS FOR NET UNRECONCILED DIFFERENCE

                if (this.DataSource.Table15_ReasonsForReconciled != null && this.DataSource.Table15_ReasonsForReconciled.Count() > 0)
                {
                    // Table 15's reasons go into the table at index 11 using the same loop. The
                    // indices 2, 4, 6, 9 and 11 used for the reason tables are the same for both
                    // templates; only the document table index depends on the year.
                    navigator.MoveToBookmark("T15");
                    IWTable table = document.Sections[0].Tables[11];
                    int i = 1;
                    var Table15Count = this.DataSource.Table15_ReasonsForReconciled.Count();
                    foreach (var reason in this.DataSource.Table15_ReasonsForReconciled)
                    {
                        if (reason != null)
                        {

                            if (i > 1)
                                table.AddRow(true, true);

                            var Para1 = table[i, 1].AddParagraph();
                            Para1.AppendText((reason?.ReasonNo ?? "").Replace("RSN", "Reason"));
                            var Para2 = table[i, 2].AddParagraph();
                            Para2.AppendText(reason?.ReasonsDescription ?? "");

                            i++;
                        }
                    }
                }

                //Table 16 - Tax payable on this difference

                navigator.MoveToBookmark("T16CgstPayable");
                // Table 16 writes six amounts from
                // Table16_TaxPayableOnUnReconciledDifferenceInItc: the Cgst, Sgst, Igst and Cess
                // payables, then interest and penalty.
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.CgstPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T16SgstPayable");
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.SgstPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T16IgstPayable");
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.IgstPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T16CessPayable");
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.CessPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T16InterestPayable");
                // InterestPayable and PenaltyPayable are single values with no split by tax head,
                // unlike the interest and penalty rows of Tables 9 and 11.
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.InterestPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T16PenaltyPayable");
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.PenaltyPayable ?? 0).ToString("N2", new CultureInfo("en-IN")));


                //Table 17 - Auditor's recommendations on additional liability:

                navigator.MoveToBookmark("T17Value5Percent");
                // Table 17 reads AuditorRecomOnAdditionalLiability, written sometimes with this.
                // and sometimes without; both forms name the same member. Each row writes a Value,
                // then the Cgst, Sgst, Igst and Cess PaidByCash amounts. The rate groups 5, 6, 12,
                // 18, 28, 3, Pt25, Pt10 and Other come first. Then come Itc, Interest, LateFee,
                // Penalty, AnyOherAmtPaid, ErrRefund, Demand and Other.
                navigator.InsertText((this.AuditorRecomOnAdditionalLiability?.Value5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCash5Percent");
                navigator.InsertText((this.AuditorRecomOnAdditionalLiability?.CgstPaidByCash5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCash5Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCash5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCash5Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCash5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCash5Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCash5Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17Value6Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.Value6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCash6Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCash6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCash6Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCash6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCash6Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCash6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCash6Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCash6Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17Value12Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.Value12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCash12Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCash12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCash12Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCash12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCash12Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCash12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCash12Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCash12Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));


                navigator.MoveToBookmark("T17Value18Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.Value18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCash18Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCash18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCash18Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCash18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCash18Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCash18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCash18Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCash18Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17Value28Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.Value28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCash28Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCash28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCash28Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCash28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCash28Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCash28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCash28Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCash28Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17Value3Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.Value3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCash3Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCash3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCash3Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCash3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCash3Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCash3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCash3Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCash3Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));




                navigator.MoveToBookmark("T17ValuePt25Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValuePt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashPt25Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashPt25Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashPt25Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashPt25Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashPt25Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));



                navigator.MoveToBookmark("T17ValuePt10Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValuePt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashPt10Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashPt10Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashPt10Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashPt10Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashPt10Percent ?? 0).ToString("N2", new CultureInfo("en-IN")));



                // Here the bookmark names do not follow the property names.
                // T17TaxableValueOtherPercent receives ValueOtherPercent, and T17CgstOtherPercent
                // receives CgstPaidByCashOtherPercent. The pairing is fixed by hand, so any rename
                // must be checked against the template's bookmarks.
                navigator.MoveToBookmark("T17TaxableValueOtherPercent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstOtherPercent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstOtherPercent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstOtherPercent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessOtherPercent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashOtherPercent ?? 0).ToString("N2", new CultureInfo("en-IN")));





                // From here the Table 17 rows are no longer rate groups. ValueItc and the four Itc
                // cash amounts still follow the same five-bookmark layout, with Value first.
                navigator.MoveToBookmark("T17ValueItc");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashItc");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashItc");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashItc");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashItc ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashItc");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashItc ?? 0).ToString("N2", new CultureInfo("en-IN")));




                navigator.MoveToBookmark("T17ValueInterest");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueInterest ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashInterest");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashInterest ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashInterest");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashInterest ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashInterest");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashInterest ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashInterest");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashInterest ?? 0).ToString("N2", new CultureInfo("en-IN")));



                navigator.MoveToBookmark("T17ValueLateFee");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueLateFee ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashLateFee");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashLateFee ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashLateFee");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashLateFee ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashLateFee");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashLateFee ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashLateFee");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashLateFee ?? 0).ToString("N2", new CultureInfo("en-IN")));


                navigator.MoveToBookmark("T17ValuePenalty");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValuePenalty ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashPenalty");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashPenalty ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashPenalty");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashPenalty ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashPenalty");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashPenalty ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashPenalty");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashPenalty ?? 0).ToString("N2", new CultureInfo("en-IN")));


                // Bookmark and property share the AnyOherAmtPaid spelling. Renaming the property
                // alone would still compile but leave the template's bookmark name unchanged, so
                // the two must be edited together.
                navigator.MoveToBookmark("T17ValueAnyOherAmtPaid");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueAnyOherAmtPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashAnyOherAmtPaid");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashAnyOherAmtPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashAnyOherAmtPaid");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashAnyOherAmtPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashAnyOherAmtPaid");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashAnyOherAmtPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashAnyOherAmtPaid");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashAnyOherAmtPaid ?? 0).ToString("N2", new CultureInfo("en-IN")));


                // The ErrRefund and Demand rows use the same Value-then-four-heads layout. Each
                // bookmark is written independently, so a null value affects only its own cell,
                // which shows 0.00.
                navigator.MoveToBookmark("T17ValueErrRefund");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueErrRefund ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashErrRefund");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashErrRefund ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashErrRefund");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashErrRefund ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashErrRefund");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashErrRefund ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashErrRefund");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashErrRefund ?? 0).ToString("N2", new CultureInfo("en-IN")));



                navigator.MoveToBookmark("T17ValueDemand");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueDemand ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashDemand");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashDemand ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashDemand");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashDemand ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashDemand");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashDemand ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashDemand");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashDemand ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17ValueOther");
                navigator.InsertText((this.AuditorRecomOnAdditionalLiability?.ValueOther ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashOther");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashOther ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashOther");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashOther ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashOther");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashOther ?? 0).ToString("N2", new CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashOther");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashOther ?? 0).ToString("N2", new CultureInfo("en-IN")));

                // The OtherEcom row of Table 17 is the last year-gated set of N2 amounts. Like the
                // others, it is skipped when the older template is in use.
                if (!string.IsNullOrEmpty(FY) && System.Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                {
                    navigator.MoveToBookmark("T17ValueOtherEcom");
                    navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueOtherEcom ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    navigator.MoveToBookmark("T17CgstPaidByCashOtherEcom");
                    navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashOtherEcom ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    navigator.MoveToBookmark("T17SgstPaidByCashOtherEcom");
                    navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashOtherEcom ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    navigator.MoveToBookmark("T17IgstPaidByCashOtherEcom");
                    navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashOtherEcom ?? 0).ToString("N2", new CultureInfo("en-IN")));

                    navigator.MoveToBookmark("T17CessPaidByCashOtherEcom");
                    navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashOtherEcom ?? 0).ToString("N2", new CultureInfo("en-IN")));
                }

                //Document Upload

                if (this.DataSource.DocumentUploadDetails != null && this.DataSource.DocumentUploadDetails.Count() > 0)
                {
                    // The uploaded-document list fills a four-column table with one row per
                    // non-null entry. The block runs only when DataSource.DocumentUploadDetails
                    // holds at least one entry.
                    navigator.MoveToBookmark("DocUpload");

                    IWTable table;

                    // The document table is at index 15 in the newer template and 14 in the older
                    // one. The choice reuses the template year test, so it always matches the file
                    // that was loaded.
                    if (!string.IsNullOrEmpty(FY) && System.Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                    {
                        table = document.Sections[0].Tables[15];
                    }
                    else
                    {
                        table = document.Sections[0].Tables[14];
                    }

                    // Rows 0 and 1 are left as the template has them. The first document goes into
                    // the existing row 2, and later documents go into added rows.
                    int i = 2;

                    var documetsCount = this.DataSource.DocumentUploadDetails.Count();

                    foreach (var doc in this.DataSource.DocumentUploadDetails)
                    {
                        if (doc != null)
                        {

                            // A row is appended only from the second written document on. This
                            // mirrors the reason tables but is shifted down by one row.
                            if (i > 2)
                                table.AddRow(true, true);

                            var Para1 = table[i, 0].AddParagraph();
                            // The serial number shown is the row index minus one, so the first
                            // document, in row 2, is numbered 1. Skipped null entries do not
                            // advance i, so the numbers stay consecutive: [A, null, B] gives 1 and
                            // 2.
                            var id = i - 1;
                            Para1.AppendText(id.ToString());
                            var Para2 = table[i, 1].AddParagraph();
                            // Columns 1 to 3 receive DocumentType, DocumentName and DocumentID,
                            // each empty when null. Column 0 holds the serial number written
                            // above.
                            Para2.AppendText(doc?.DocumentType ?? "");
                            var Para3 = table[i, 2].AddParagraph();
                            Para3.AppendText(doc?.DocumentName ?? "");
                            var Para4 = table[i, 3].AddParagraph();
                            Para4.AppendText(doc?.DocumentID ?? "");

                            i++;
                        }
                    }
                }

                // Only for the newer template, four fee figures are written from the first
                // TaxPayableAndOffsetLiabilityDetails entry.
                if (!string.IsNullOrEmpty(FY) && System.Convert.ToInt32(FY.Substring(0, 4)) >= 2024)
                {
                    // Only the first entry is used. A null DataSource, a null list or an empty
                    // list leaves this null, and each fee below then prints from the ?? 0 default.
                    var TaxPayableAndOffsetLiability = DataSource?.TaxPayableAndOffsetLiabilityDetails?.FirstOrDefault();
                    var TaxPaidOffsetSummary = DataSource?.TaxPaidAndOffsetSummary?.FirstOrDefault();

                    navigator.MoveToBookmark("T17_CGSTLateFeePayable");
                    // These four use plain ToString() with no format string or culture. They
                    // follow the thread's current culture and the value's default form, not the
                    // N2/en-IN style of the other amounts.
                    navigator.InsertText((TaxPayableAndOffsetLiability?.CgstFeesPayable ?? 0).ToString());

                    navigator.MoveToBookmark("T17_SGSTLateFeePayable");
                    navigator.InsertText((TaxPayableAndOffsetLiability?.SgstFeesPayable ?? 0).ToString());

                    navigator.MoveToBookmark("T17_CGSTLateFeePaid");
                    navigator.InsertText((TaxPayableAndOffsetLiability?.CgstFeesPaid ?? 0).ToString());

                    navigator.MoveToBookmark("T17_SGSTLateFeePaid");
                    navigator.InsertText((TaxPayableAndOffsetLiability?.SgstFeesPaid ?? 0).ToString());
                }




                // This branch decides the output. True keeps the document as .docx through a save
                // dialog and never converts or opens it. False converts it to PDF, writes the PDF
                // under the application folder and opens it.
                if (ExportToWord)
                {
                    // A Windows Forms SaveFileDialog is used from this WPF control, and ShowDialog
                    // blocks until the user answers. On cancel nothing is saved, no status text is
                    // set and the in-memory document is dropped.
                    var saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
                    saveFileDialog2.Filter = "Export File Name (*.docx)|*.docx";
                    saveFileDialog2.FilterIndex = 1;
                    saveFileDialog2.RestoreDirectory = true;
                    // The suggested name is '{GSTIN}-{FY}-GSTR9C.docx', built from this control's
                    // GSTIN and FY; GSTIN G and FY '2024-25' suggest 'G-2024-25-GSTR9C.docx'.
                    // RestoreDirectory puts the process's current directory back after the dialog
                    // closes. That matters because the template paths above are resolved against
                    // it.
                    saveFileDialog2.FileName = string.Format("{0}-{1}-GSTR9C.docx", GSTIN, FY);

                    // A confirmed dialog saves the document and records the status text shown here.
                    if (saveFileDialog2.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        // The document is written as .docx to the name chosen in the dialog.
                        document.Save(saveFileDialog2.FileName, FormatType.Docx);
                        // Only this branch sets apiLastAction. The PDF branch leaves whatever
                        // status was there before.
                        ProgressPanel.apiLastAction = "GSTR-9C Exported to Word.";
                    }

                }
                else
                {
                    // Renders the filled Word document into a PdfDocument in memory. The converter
                    // is disposed and the PDF closed only after the file has been saved below.
                    DocToPDFConverter converter = new DocToPDFConverter();
                    PdfDocument pdfDocument = converter.ConvertToPDF(document);

                    // The PDF Files folder is created on first use. It is based on the
                    // application's base directory, not on the current directory used to find the
                    // templates.
                    if (!Directory.Exists(System.AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files"))
                    {
                        Directory.CreateDirectory(System.AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files");
                    }

                    // The file name depends only on GSTIN and FY, so generating again for the same
                    // pair writes to the same path. GSTIN G and FY '2024-25' give PDF
                    // Files\G-2024-25-GSTR9C.pdf.
                    var path = System.AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files\\" + string.Format("{0}-{1}-GSTR9C.pdf", GSTIN, FY);
                    // The file must be complete at this point. Both the viewer and the WhatsApp
                    // step below read it back from disk rather than from the PdfDocument object.
                    pdfDocument.Save(path);
                    pdfDocument.Close();
                    converter.Dispose();

                    //To open pdf in what is your default we are using ProcessStartInfo
                    ProcessStartInfo info = new ProcessStartInfo(path);

                    // If starting the viewer throws, the PDF stays on disk, the catch block logs
                    // the error and the WhatsApp prompt below is never reached.
                    Process.Start(info);

                    // The prompt appears only when IsWhatsAppEnabled is true, because && stops
                    // before the MessageBox otherwise. Answering No ends the branch with the PDF
                    // already saved and opened.
                    if (IsWhatsAppEnabled && System.Windows.MessageBox.Show("Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp With DataSource", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // The message combines TaxPayerName, GSTIN and FY as they stand, with no
                        // fallback when TaxPayerName is empty.
                        string msg = string.Format("Dear {0} ({1}) , Your GSTR-9C for F.Y. {2} is as attach", TaxPayerName, GSTIN, FY);
                        // The whole PDF is read back from the saved path and encoded as base64,
                        // about four characters for every three bytes. A 300 KB file becomes
                        // roughly 400 KB of text held in memory.
                        string base64String = System.Convert.ToBase64String(System.IO.File.ReadAllBytes(path));
                        var fileName = System.IO.Path.GetFileName(path);
                        // The payload goes out through the SendWhatsApp event with a null sender.
                        // Because of ?.Invoke, nothing happens when no handler is attached. An
                        // exception thrown by a handler lands in the catch block below.
                        SendWhatsApp?.Invoke(null, new EvviTo.Core.CiEntitySendWhatsAppMsgEventArgs() { base64data = base64String, WhatsAppMsgText = msg, FileName = fileName });

                    }

                }



                #endregion
                #endregion


            }
            catch (Exception ex)
            {
                // The error is logged twice: once through DBError along with the progress panel,
                // and once through Error. No message box is shown, and the partly filled document
                // is discarded.
                Logger.DBError(ex, ProgressPanel);
                Logger.Error(ex);

            }

            // Placed after the try/catch so it runs after both a normal finish and a caught
            // exception, clearing the flag raised before the work began.
            ProgressPanel.inProgress = false;

        }

    }
}
