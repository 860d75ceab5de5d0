/*
 * Fills a Word template for the GSTR-9C reconciliation statement and turns it into either a saved
 * .docx or an opened PDF, all inside one async void method of the GSTR9CUpload control. Header
 * text comes from DataSource, with fallbacks to other members such as TaxPayerName, TradeName,
 * ReturnAckNo and ReturnDate. Amounts come from per-section objects such as
 * Table5_ReconciliationOfGrossTurnover and AuditorRecomOnAdditionalLiability, and each is written
 * into a named bookmark as en-IN "N2" text. Variable-length reason lists and the uploaded-document
 * list are written straight into template tables chosen by index, and after the PDF is saved the
 * method can raise SendWhatsApp with the file as Base64. With #nullable disable, reference types
 * carry no nullability annotations, so null handling rests entirely on the ?. and ?? used at each
 * read.
 */
#nullable disable
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Syncfusion.DocIO.DLS;
using EvviTo.Core;
using static EvviTo.Core.Gstr9C;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9CUpload : ApiUCBase
    {
        /// <summary>
        /// Fills the GSTR-9C Word template from the loaded return and then either saves it as .docx
        /// or converts it to PDF, saves it under the application folder and opens it. async void
        /// means callers cannot await it or observe its failures, so every error after the licence
        /// check is caught and logged here.
        /// </summary>
        private async void PreviewPrintForm(bool ExportToWord = false)
        {
            // Licence gate: an existing licence user whose licence does not cover this year is
            // stopped here. This happens before the progress flag is set, so returning early
            // leaves ProgressPanel untouched.
            if (GstSession?.AlreadyLicenseUser == true && LicenseVersion == false)
            {
                // The financial year is formatted straight into the renewal message. Nothing has
                // been awaited yet, so the caller waits on this modal box until the user closes
                // it, and only then does the method return.
                MessageBox.Show(string.Format("Your Renewal is due for F.Y.{0}. Contact Sample Tax Software Services - 0000-0000000", FY));
                // On this path no template is opened, nothing is logged and no file is written.
                return;
            }
            // Yields to the dispatcher once before the long synchronous build. The click that
            // triggered it returns first, and the rest of the method resumes on the UI thread.
            await Task.Delay(10);
            // Busy flag. It is cleared at the end of the method whether the build succeeded or an
            // exception was caught.
            ProgressPanel.inProgress = true;
            // A SendWhatsApp subscriber that throws is caught here as well. By then the PDF has
            // already been saved and opened, so the user still has the file even though the catch
            // block logs an error.
            try
            {
                // The relative path is resolved against the process working directory, not the
                // executable folder. Every bookmark name and table index below must match this
                // template.
                WordDocument document = new WordDocument(@"Templates\GSTR9C.docx", Syncfusion.DocIO.FormatType.Docx);
                // The navigator works only on this loaded document. The reason and upload tables
                // further down are edited through document.Sections directly. The MoveToBookmark
                // calls placed before those tables only reposition the navigator, and the loops do
                // not use that position.
                BookmarksNavigator navigator = new BookmarksNavigator(document);
                // The order of the MoveToBookmark/InsertText pairs does not matter. Each insert
                // goes only into the bookmark just moved to, so a misspelled or missing bookmark
                // name affects only its own field.
                navigator.MoveToBookmark("FY");
                // FY is inserted as it stands. The same value also appears in both export file
                // names and in the WhatsApp message text, so changing its format changes those as
                // well.
                navigator.InsertText(FY);
                navigator.MoveToBookmark("GSTIN");
                // This header takes GSTIN from DataSource, while the export file names and the
                // WhatsApp text use the unqualified GSTIN member. The printed GSTIN and the file
                // name therefore differ whenever the two hold different values.
                navigator.InsertText(DataSource?.GSTIN ?? "");
                navigator.MoveToBookmark("LegalName");
                // Legal name from the return data wins; TaxPayerName is used only when it is null
                // or empty. If both are empty, the bookmark stays blank.
                if (!String.IsNullOrEmpty(DataSource?.LegalName ?? ""))
                {
                    // The check above has already shown this value is non-empty, so the ?? "" here
                    // never takes effect and the legal name itself is written.
                    navigator.InsertText(DataSource?.LegalName ?? "");
                }
                else
                {
                    // TaxPayerName is an unqualified member of this class, its base or the
                    // statically imported Gstr9C. It is also the name used in the WhatsApp
                    // greeting, even when the legal name from DataSource was printed here.
                    if (!String.IsNullOrEmpty(TaxPayerName))
                    {
                        // Example: LegalName null and TaxPayerName "ABC Traders" prints "ABC
                        // Traders". LegalName "XYZ Ltd" prints "XYZ Ltd" whatever TaxPayerName
                        // holds.
                        navigator.InsertText(TaxPayerName);
                    }
                }

                // The trade name bookmark is filled by the same two-level rule, so a blank field
                // here means both sources were null or empty.
                navigator.MoveToBookmark("trd_name");
                // Same fallback as the legal name: DataSource.trd_name first, then TradeName, else
                // nothing.
                if (!String.IsNullOrEmpty(DataSource?.trd_name ?? ""))
                {
                    navigator.InsertText(DataSource?.trd_name ?? "");
                }
                else
                {
                    // TradeName is checked only when DataSource has no trade name of its own.
                    if (!String.IsNullOrEmpty(TradeName))
                    {
                        navigator.InsertText(TradeName);
                    }
                }

                // ActName has no fallback source. A null DataSource or a null ActName prints an
                // empty string.
                navigator.MoveToBookmark("ActName");
                navigator.InsertText(DataSource?.ActName ?? "");
                navigator.MoveToBookmark("Arn");
                // The ARN from the return data wins, with ReturnAckNo as the fallback.
                if (!String.IsNullOrEmpty(DataSource?.Arn ?? ""))
                {
                    navigator.InsertText(DataSource?.Arn ?? "");
                }
                else
                {
                    // Example: Arn empty and ReturnAckNo "<ack>" prints "<ack>". Arn "<arn>"
                    // prints "<arn>", and ReturnAckNo is never read.
                    if (!String.IsNullOrEmpty(ReturnAckNo))
                    {
                        navigator.InsertText(ReturnAckNo);
                    }
                }

                navigator.MoveToBookmark("ArnDate");
                // ReturnDate replaces the ARN date only when the return's own date is empty and
                // ReturnDate has a value. In every other case DataSource.ArnDate is written, which
                // may itself be empty.
                if (String.IsNullOrEmpty(DataSource?.ArnDate ?? "") && !String.IsNullOrEmpty(ReturnDate))
                {
                    navigator.InsertText(ReturnDate);
                }
                else
                {
                    // Trace: ArnDate "A" with ReturnDate "B" prints "A". ArnDate empty with
                    // ReturnDate empty also lands here and prints an empty string. Dates are
                    // copied as text, so their format is whatever the sources hold.
                    navigator.InsertText(DataSource?.ArnDate ?? "");
                }

                // IsAuditor is read from DataSource only, and there is no fallback member for this
                // field.
                navigator.MoveToBookmark("IsAuditor");
                // Only "Y" and "N" are mapped. Any other value, including null, leaves the field
                // blank. The two checks cannot both match.
                if ((DataSource?.IsAuditor ?? "") == "Y")
                {
                    navigator.InsertText("Yes");
                }
                // The comparison is ordinal and case-sensitive, so "y", "n" or a value with
                // surrounding spaces leaves the field empty.
                if ((DataSource?.IsAuditor ?? "") == "N")
                {
                    navigator.InsertText("No");
                }
                // The signatory name is read from the cboSignName control. This works because the
                // method resumed on the UI thread after the await above; reading a WPF control's
                // property from another thread throws.
                navigator.MoveToBookmark("AuthPersonName");
                // Takes whatever text the signatory combo box shows at the moment of printing, not
                // a stored value.
                navigator.InsertText(cboSignName.Text);
                // AuthDesignation has no fallback. When it is null or empty, the bookmark keeps
                // its template content.
                navigator.MoveToBookmark("AuthPersonDesignation");
                if (!String.IsNullOrEmpty(AuthDesignation))
                {
                    navigator.InsertText(AuthDesignation);
                }
                // Example: AuthCityDistrict "Pune" prints "Pune". AuthCityDistrict empty with
                // TPInformation.CityDist "Nashik" prints "Nashik". Both missing prints an empty
                // string.
                navigator.MoveToBookmark("TaxpayerPlace");
                // A non-empty AuthCityDistrict overrides the taxpayer's city/district from
                // TPInformation.
                if (!String.IsNullOrEmpty(AuthCityDistrict))
                {
                    navigator.InsertText(AuthCityDistrict);
                }
                else
                {
                    navigator.InsertText(TPInformation?.CityDist ?? "");
                }


                // The taxpayer verification date reuses the auditor's sign date. The same value is
                // written again at T17SignDate.
                navigator.MoveToBookmark("TaxpayerVerificationDate");
                // SignDate is copied as text with no date parsing, so its format is exactly what
                // the auditor object holds.
                navigator.InsertText(AuditorRecomOnAdditionalLiability?.SignDate ?? "");


                // Section 5 figures are read from Table5_ReconciliationOfGrossTurnover, a member
                // separate from DataSource, so they print even when DataSource is null. The ?? 0
                // replaces a null result of the ?. chain with zero before formatting.
                navigator.MoveToBookmark("T5Turnover");
                // All amounts below use "N2" with Indian grouping, for example 1234567.5 becomes
                // "12,34,567.50". A missing section object prints as "0.00" rather than failing.
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.Turnover ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                // Bookmark names in the amount tables are the property name with the table prefix,
                // such as T5 plus UnbilledRevAtBegFY. The bookmark string is a literal separate
                // from the property, so renaming the property leaves it untouched, while renaming
                // the bookmark in the template needs this string changed too.
                navigator.MoveToBookmark("T5UnbilledRevAtBegFY");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.UnbilledRevAtBegFY ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5UnadjustedAdvancesAtEndFY");
                // Example with Indian grouping: 250000 prints "2,50,000.00" and 10000000 prints
                // "1,00,00,000.00". After the last three digits, commas fall every two digits.
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.UnadjustedAdvancesAtEndFY ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5DeemedSupply");
                // Example: 999 prints "999.00" with no separator. Zero prints "0.00", the same
                // text a missing section object gives.
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.DeemedSupply ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5CreditNotesIssuedAfterEndOfFY");
                // Each call builds its own CultureInfo for en-IN. All of them describe the same
                // culture, so every amount uses the same separators whatever the regional settings
                // of the machine.
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.CreditNotesIssuedAfterEndOfFY ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5TradeDiscountsAccounted");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.TradeDiscountsAccounted ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5TurnoverAprToJun2017");
                // Every Table 5 bookmark gets a value on each run, so zero amounts appear as
                // "0.00" instead of leaving template text in place.
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.TurnoverAprToJun2017 ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5UnbilledRevAtEndFY");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.UnbilledRevAtEndFY ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5UnadjustedAdvancesAtBegFY");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.UnadjustedAdvancesAtBegFY ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5CreditNotesAccounted");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.CreditNotesAccounted ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5AdjustmentOnSupplySezToDtaUnit");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AdjustmentOnSupplySezToDtaUnit ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5TurnoverForCompositionSchemePeriod");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.TurnoverForCompositionSchemePeriod ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5AdjustmentInTurnoverSec15");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverSec15 ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5AdjustmentInTurnoverDueToForeignExchan");
                // This bookmark name stops at 40 characters, the longest name Word allows for a
                // bookmark, so it is shorter than the property it shows. The literal must keep
                // this exact truncated form to match the template.
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverDueToForeignExchangeFluctuation ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5AdjustmentInTurnoverDueToOtherReason");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AdjustmentInTurnoverDueToOtherReason ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5AnnualTurnoverAfterAdjustment");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AnnualTurnoverAfterAdjustment ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5AnnualTurnoverDeclaredInGstr9");
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.AnnualTurnoverDeclaredInGstr9 ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T5UnReconciledTurnover");
                // The adjusted turnover, the GSTR-9 figure and the unreconciled figure are printed
                // as stored. Nothing in this method subtracts one from another, so the printed
                // difference is only as consistent as the source object.
                navigator.InsertText((Table5_ReconciliationOfGrossTurnover?.UnReconciledTurnover ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));
                // Reason rows for section 6. Tables[2] is the third table in the first section, so
                // adding or removing an earlier table in the template shifts this and every later
                // index (4, 6, 9, 11, 14).
                if (DataSource.Table6_ReasonsForReconciled != null)
                {
                    // DataSource is read without ?. in the check above, so this step needs a
                    // non-null DataSource. If it is null, the exception is caught and logged
                    // below, and no file is saved or opened. Count() comes from System.Linq, and
                    // an empty list skips the table entirely.
                    if (DataSource.Table6_ReasonsForReconciled.Count() > 0)
                    {
                        // Positions the navigator at the T6 bookmark. The loop then writes through
                        // the table object, so this position plays no part in filling the rows.
                        navigator.MoveToBookmark("T6");
                        IWTable table = document.Sections[0].Tables[2];
                        // Row 0 is the header, and row 1 already exists empty in the template. A
                        // row is appended only from the second non-null reason on. With no reasons
                        // at all, the blank template row stays as is.
                        int row = 1;
                        // Rows follow the enumeration order of the collection. Nothing here sorts
                        // by ReasonNo.
                        foreach (Table6ReasonsForReconcile table6ReasonsForReconcile in DataSource.Table6_ReasonsForReconciled)
                        {
                            // Null entries are skipped without consuming a row, so the table never
                            // gets empty gaps.
                            if (table6ReasonsForReconcile != null)
                            {
                                // AddRow appends a new last row with its cells, so the row at
                                // index row exists before its cells are read. This relies on the
                                // most recently filled row being the table's last row.
                                if (row > 1)
                                    table.AddRow(true, true);
                                // AddParagraph adds a new paragraph to the cell instead of
                                // replacing its content, so any paragraph the template cell
                                // already holds stays before the new text. Column 0 is not written
                                // by this loop.
                                IWParagraph paragraph = table[row, 1].AddParagraph();
                                // Only the label prefix is rewritten, e.g. "RSN3" prints as
                                // "Reason3". A missing ReasonNo gives an empty cell.
                                paragraph.AppendText((table6ReasonsForReconcile?.ReasonNo ?? "").Replace("RSN", "Reason"));
                                // Column 2 takes the free-text description. A null description
                                // writes an empty paragraph, so the row still lines up.
                                IWParagraph paragraph1 = table[row, 2].AddParagraph();
                                paragraph1.AppendText(table6ReasonsForReconcile?.ReasonsDescription ?? "");
                                // The counter moves only for entries that produced a row, so after
                                // the loop row equals the number of non-null reasons plus one.
                                row++;
                            }
                        }
                    }
                }
                navigator.MoveToBookmark("T7AnnualTurnoverAfterAdjustments");
                // Section 7 starts from AnnualTurnoverAfterAdjustments of its own object, a
                // different member from the Table 5 AnnualTurnoverAfterAdjustment printed above.
                // Neither is copied from the other here.
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.AnnualTurnoverAfterAdjustments ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T7OtherTurnoverExemptedNilRatedNonGstNoS");
                // The same 40-character bookmark limit as in section 5 applies: the literal ends
                // in "NoS" while the property continues to "NoSupply".
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.OtherTurnoverExemptedNilRatedNonGstNoSupply ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T7ZeroRatedSuppliesWithoutPaymentOfTax");
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.ZeroRatedSuppliesWithoutPaymentOfTax ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T7ReverseChargeSupply");
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.ReverseChargeSupply ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T7TaxableTurnoverAsPerAdjustment");
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.TaxableTurnoverAsPerAdjustment ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T7TaxableTurnoverDeclaredInGstr9");
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.TaxableTurnoverDeclaredInGstr9 ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T7UnreconciledTaxableTurnover");
                // As in section 5, the unreconciled figure is printed as stored and not derived
                // from the two declared turnovers.
                navigator.InsertText((Table7_ReconciliationOfTaxableTurnover?.UnreconciledTaxableTurnover ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));
                // Section 8 reasons, in Tables[4]. The row rules are the same as for section 6:
                // the first reason fills template row 1, and later ones append.
                if (DataSource.Table8_ReasonsForReconciled != null)
                {
                    // Same guard as section 6: a null or empty list leaves Tables[4] exactly as in
                    // the template, including its single blank row.
                    if (DataSource.Table8_ReasonsForReconciled.Count() > 0)
                    {
                        navigator.MoveToBookmark("T8");
                        IWTable table = document.Sections[0].Tables[4];
                        int row = 1;
                        // Trace for reasons [A, null, B]: A fills template row 1 and row becomes
                        // 2. The null entry is skipped. B triggers AddRow and fills row 2. Row
                        // ends at 3, with two reason rows shown.
                        foreach (Table8ReasonsForReconcile table8Reasons in DataSource.Table8_ReasonsForReconciled)
                        {
                            if (table8Reasons != null)
                            {
                                if (row > 1)
                                    table.AddRow(true, true);
                                IWParagraph paragraph = table[row, 1].AddParagraph();
                                // String.Replace rewrites every "RSN" in the value, not only a
                                // leading one. It is case-sensitive, so "rsn2" prints unchanged.
                                paragraph.AppendText((table8Reasons?.ReasonNo ?? "").Replace("RSN", "Reason"));
                                IWParagraph paragraph1 = table[row, 2].AddParagraph();
                                paragraph1.AppendText(table8Reasons?.ReasonsDescription ?? "");
                                row++;
                            }
                        }
                    }
                }
                // Table 9 amounts, grouped by rate slab with forward charge and reverse charge
                // (RC) pairs, followed by interest, late fee, penalty, others, totals and
                // unreconciled differences.
                navigator.MoveToBookmark("T9TaxableValue5Percent");
                // Example: TaxableValue5Percent 100000 prints "1,00,000.00". The CGST, SGST and
                // IGST amounts beside it are not derived from the taxable value here; each is
                // printed as stored.
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst5Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst5Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst5Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess5Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TaxableValue5PercentRC");
                // The RC set repeats the same five fields for the same slab. Forward-charge and RC
                // amounts go to separate bookmarks and are never added together in this method.
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue5PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst5PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst5PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst5PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst5PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst5PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst5PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess5PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess5PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TaxableValue12Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst12Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst12Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst12Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess12Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TaxableValue12PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue12PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst12PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst12PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst12PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst12PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst12PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst12PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess12PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess12PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TaxableValue18Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst18Percent");
                // Example: Cgst18Percent 9000 and Sgst18Percent 9000 print "9,000.00" each. The
                // method does not check that the two match.
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst18Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst18Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess18Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TaxableValue18PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue18PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst18PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst18PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst18PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst18PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst18PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst18PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess18PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess18PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TaxableValue28Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst28Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst28Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst28Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess28Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TaxableValue28PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue28PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst28PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst28PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst28PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst28PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst28PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst28PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess28PercentRC");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess28PercentRC ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TaxableValue3Percent");
                // Only the 5, 12, 18 and 28 slabs have RC bookmarks in this table. The 3, Pt25 and
                // Pt10 slabs each have just the five forward fields.
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValue3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cgst3Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cgst3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Sgst3Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Sgst3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Igst3Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Igst3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9Cess3Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.Cess3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TaxableValuePt25Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValuePt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9CgstPt25Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9SgstPt25Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9IgstPt25Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9CessPt25Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TaxableValuePt10Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TaxableValuePt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9CgstPt10Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CgstPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9SgstPt10Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.SgstPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9IgstPt10Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.IgstPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9CessPt10Percent");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.CessPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9InterestCgst");
                // Interest, late fee, penalty and others each have four heads, CGST, SGST, IGST
                // and cess, with no taxable-value column.
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9InterestSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9InterestIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9InterestCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.InterestCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9LateFeeCgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9LateFeeSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9LateFeeIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9LateFeeCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.LateFeeCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9PenaltyCgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9PenaltySgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltySgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9PenaltyIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9PenaltyCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.PenaltyCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9OthersCgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9OthersSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9OthersIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9OthersCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.OthersCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtTobePaidCgst");
                // Totals are read from the model as stored. Nothing here adds up the slab rows, so
                // the printed total matches the parts only if the source object does.
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtTobePaidSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtTobePaidIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtTobePaidCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtTobePaidCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtPaidCgst");
                // The paid totals come from properties separate from the payable totals above, and
                // the two are not compared here.
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtPaidSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtPaidIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9TotalAmtPaidCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.TotalAmtPaidCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9UnReconciledPaymentCgst");
                // The unreconciled payment amounts are printed as stored rather than computed as
                // payable minus paid.
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9UnReconciledPaymentSgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9UnReconciledPaymentIgst");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T9UnReconciledPaymentCess");
                navigator.InsertText((Table9_ReconciliationOfRateWiseLiabilityAndAmtPayable?.UnReconciledPaymentCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));
                // Section 10 reasons, in Tables[6], with the same row rules as section 6.
                if (DataSource.Table10_ReasonsForReconciled != null)
                {
                    // Same guard as section 6: Tables[6] stays as in the template when the list is
                    // null or empty.
                    if (DataSource.Table10_ReasonsForReconciled.Count() > 0)
                    {
                        navigator.MoveToBookmark("T10");
                        IWTable table = document.Sections[0].Tables[6];
                        int row = 1;
                        foreach (Table10ReasonsForReconcile Table10Reasons in DataSource.Table10_ReasonsForReconciled)
                        {
                            if (Table10Reasons != null)
                            {
                                if (row > 1)
                                    table.AddRow(true, true);
                                IWParagraph paragraph = table[row, 1].AddParagraph();
                                // ReasonNo goes through the same RSN-to-Reason replacement as the
                                // other reason tables, so their labels read alike.
                                paragraph.AppendText((Table10Reasons?.ReasonNo ?? "").Replace("RSN", "Reason"));
                                IWParagraph paragraph1 = table[row, 2].AddParagraph();
                                paragraph1.AppendText(Table10Reasons?.ReasonsDescription ?? "");
                                row++;
                            }
                        }
                    }
                }
                // Table 11 rate slabs and charges follow the same bookmark naming pattern as Table
                // 9, but without RC rows.
                navigator.MoveToBookmark("T11TaxableValue5Percent");
                // Section 11 reads Table11_AdditionalAmtPayableButNotPaid. Each slab has five
                // bookmarks in the order taxable value, CGST, SGST, IGST, cess, for the 5, 12, 18,
                // 28, 3, Pt25 and Pt10 slabs.
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cgst5Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cgst5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Sgst5Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Sgst5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Igst5Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Igst5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cess5Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cess5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValue12Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cgst12Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cgst12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Sgst12Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Sgst12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Igst12Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Igst12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cess12Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cess12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValue18Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cgst18Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cgst18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Sgst18Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Sgst18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Igst18Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Igst18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cess18Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cess18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValue28Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cgst28Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cgst28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Sgst28Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Sgst28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Igst28Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Igst28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cess28Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cess28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValue3Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValue3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cgst3Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cgst3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Sgst3Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Sgst3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Igst3Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Igst3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11Cess3Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.Cess3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValuePt25Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValuePt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11CgstPt25Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.CgstPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11SgstPt25Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.SgstPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11IgstPt25Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.IgstPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11CessPt25Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.CessPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11TaxableValuePt10Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.TaxableValuePt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11CgstPt10Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.CgstPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11SgstPt10Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.SgstPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11IgstPt10Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.IgstPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11CessPt10Percent");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.CessPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11InterestCgst");
                // The four charge rows in section 11 use the same CGST, SGST, IGST and cess heads
                // as section 9, but read from the Table 11 object.
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.InterestCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11InterestSgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.InterestSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11InterestIgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.InterestIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11InterestCess");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.InterestCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11LateFeeCgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.LateFeeCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11LateFeeSgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.LateFeeSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11LateFeeIgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.LateFeeIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11LateFeeCess");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.LateFeeCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11PenaltyCgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.PenaltyCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11PenaltySgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.PenaltySgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11PenaltyIgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.PenaltyIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11PenaltyCess");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.PenaltyCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11OthersCgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.OthersCgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11OthersSgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.OthersSgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11OthersIgst");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.OthersIgst ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T11OthersCess");
                navigator.InsertText((Table11_AdditionalAmtPayableButNotPaid?.OthersCess ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));




                // Table 12 ITC figures. Each field defaults to "0.00" when the section object is
                // null.
                navigator.MoveToBookmark("T12ItcAvailAsPerAnnualFinStatement");
                // Section 12 has six single amounts with no tax heads.
                navigator.InsertText((Table12_ReconciliationOfNetItc?.ItcAvailAsPerAnnualFinStatement ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T12ItcBookedInEarlierFYsClaimedInCurrFY");
                // ITC booked in earlier years and ITC booked in the current year are separate
                // properties. Any adding or subtracting against the annual statement figure is
                // left to the source object.
                navigator.InsertText((Table12_ReconciliationOfNetItc?.ItcBookedInEarlierFYsClaimedInCurrFY ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T12ItcBookedInCurrFY");
                navigator.InsertText((Table12_ReconciliationOfNetItc?.ItcBookedInCurrFY ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T12ItcAvailAsPerAuditedFinStatement");
                navigator.InsertText((Table12_ReconciliationOfNetItc?.ItcAvailAsPerAuditedFinStatement ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T12ItcClaimInGstr9");
                navigator.InsertText((Table12_ReconciliationOfNetItc?.ItcClaimInGstr9 ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T12UnReconciledItc");
                // The unreconciled ITC is printed as stored. This method does not compute it from
                // the audited figure and the GSTR-9 claim.
                navigator.InsertText((Table12_ReconciliationOfNetItc?.UnReconciledItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));


                // Section 13 reasons, in Tables[9], with the same row rules as section 6.
                if (DataSource.Table13_ReasonsForReconciled != null)
                {
                    // Same guard as section 6: Tables[9] stays as in the template when the list is
                    // null or empty.
                    if (DataSource.Table13_ReasonsForReconciled.Count() > 0)
                    {
                        navigator.MoveToBookmark("T13");
                        IWTable table = document.Sections[0].Tables[9];
                        int row = 1;
                        foreach (Table13ReasonsForReconcile table13Reasons in DataSource.Table13_ReasonsForReconciled)
                        {
                            if (table13Reasons != null)
                            {
                                if (row > 1)
                                    table.AddRow(true, true);
                                IWParagraph paragraph = table[row, 1].AddParagraph();
                                paragraph.AppendText((table13Reasons?.ReasonNo ?? "").Replace("RSN", "Reason"));
                                IWParagraph paragraph1 = table[row, 2].AddParagraph();
                                paragraph1.AppendText(table13Reasons?.ReasonsDescription ?? "");
                                row++;
                            }
                        }
                    }
                }

                // Table 14 expense heads, each written as three bookmarks: Value, TotalItc and
                // ElgItcAvailed.
                navigator.MoveToBookmark("T14PurchasesValue");
                // Example: PurchasesValue 500000 prints "5,00,000.00". The TotalItc and
                // ElgItcAvailed figures beside it are separate properties and are not derived from
                // this value.
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PurchasesValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14PurchasesTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PurchasesTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14PurchasesElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PurchasesElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14FreightValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.FreightValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14FreightTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.FreightTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14FreightElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.FreightElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14PowerFuelValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PowerFuelValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14PowerFuelTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PowerFuelTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14PowerFuelElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.PowerFuelElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14ImportedGoodsValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ImportedGoodsValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14ImportedGoodsTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ImportedGoodsTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14ImportedGoodsElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ImportedGoodsElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RentValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RentValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RentTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RentTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RentElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RentElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14GoodsLostValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.GoodsLostValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14GoodsLostTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.GoodsLostTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14GoodsLostElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.GoodsLostElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RoyaltiesValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RoyaltiesValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RoyaltiesTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RoyaltiesTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RoyaltiesElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RoyaltiesElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14EmployeesCostValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EmployeesCostValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14EmployeesCostTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EmployeesCostTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14EmployeesCostElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EmployeesCostElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14ConveyanceValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ConveyanceValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14ConveyanceTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ConveyanceTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14ConveyanceElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ConveyanceElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14BankChargesValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.BankChargesValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14BankChargesTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.BankChargesTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14BankChargesElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.BankChargesElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14EntChargesValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EntChargesValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14EntChargesTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EntChargesTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14EntChargesElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.EntChargesElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14StationeryExpValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.StationeryExpValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14StationeryExpTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.StationeryExpTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14StationeryExpElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.StationeryExpElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RepairMaintainanceValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RepairMaintainanceValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RepairMaintainanceTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RepairMaintainanceTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14RepairMaintainanceElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.RepairMaintainanceElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14OthMiscExpValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.OthMiscExpValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14OthMiscExpTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.OthMiscExpTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14OthMiscExpElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.OthMiscExpElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14CapitalGoodsValue");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.CapitalGoodsValue ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14CapitalGoodsTotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.CapitalGoodsTotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14CapitalGoodsElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.CapitalGoodsElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14AnyOthExp1Value");
                // AnyOthExp1 and AnyOthExp2 are two fixed extra expense heads with three bookmarks
                // each. The table does not grow to hold more heads.
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp1Value ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14AnyOthExp1TotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp1TotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14AnyOthExp1ElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp1ElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14AnyOthExp2Value");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp2Value ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14AnyOthExp2TotalItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp2TotalItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14AnyOthExp2ElgItcAvailed");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.AnyOthExp2ElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14TotalAmtElgItcAvailed");
                // The total eligible ITC, the GSTR-9 claim and the unreconciled ITC are printed as
                // stored, not summed or subtracted here.
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.TotalAmtElgItcAvailed ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14ItcClaimedInGstr9");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.ItcClaimedInGstr9 ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T14UnReconciledItc");
                navigator.InsertText((Table14_ReconciliationOfItcDeclInGstr9WithItcAvail?.UnReconciledItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));




                // Section 15 reasons, in Tables[11], with the same row rules as section 6.
                if (DataSource.Table15_ReasonsForReconciled != null)
                {
                    // Same guard as section 6: Tables[11] stays as in the template when the list
                    // is null or empty.
                    if (DataSource.Table15_ReasonsForReconciled.Count() > 0)
                    {
                        navigator.MoveToBookmark("T15");
                        IWTable table = document.Sections[0].Tables[11];
                        int row = 1;
                        foreach (Table15ReasonsForReconcile Table15Reasons in DataSource.Table15_ReasonsForReconciled)
                        {
                            if (Table15Reasons != null)
                            {
                                if (row > 1)
                                    table.AddRow(true, true);
                                IWParagraph paragraph = table[row, 1].AddParagraph();
                                paragraph.AppendText((Table15Reasons?.ReasonNo ?? "").Replace("RSN", "Reason"));
                                IWParagraph paragraph1 = table[row, 2].AddParagraph();
                                paragraph1.AppendText(Table15Reasons?.ReasonsDescription ?? "");
                                row++;
                            }
                        }
                    }
                }
                // Section 16 reads Table16_TaxPayableOnUnReconciledDifferenceInItc and prints six
                // single payable amounts, one per head.
                navigator.MoveToBookmark("T16CgstPayable");
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.CgstPayable ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T16SgstPayable");
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.SgstPayable ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T16IgstPayable");
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.IgstPayable ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T16CessPayable");
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.CessPayable ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T16InterestPayable");
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.InterestPayable ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T16PenaltyPayable");
                navigator.InsertText((Table16_TaxPayableOnUnReconciledDifferenceInItc?.PenaltyPayable ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                // Table 17 figures come from AuditorRecomOnAdditionalLiability, the same object
                // that supplies the auditor identity and address below.
                navigator.MoveToBookmark("T17Value5Percent");
                // Each Table 17 row has a value plus four amounts paid by cash, for CGST, SGST,
                // IGST and cess. The rate slabs come first, followed by rows such as Itc,
                // Interest, LateFee, Penalty, AnyOherAmtPaid, ErrRefund, Demand and Other.
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.Value5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCash5Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCash5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCash5Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCash5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCash5Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCash5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCash5Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCash5Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17Value12Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.Value12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCash12Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCash12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCash12Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCash12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCash12Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCash12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCash12Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCash12Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17Value18Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.Value18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCash18Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCash18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCash18Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCash18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCash18Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCash18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCash18Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCash18Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17Value28Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.Value28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCash28Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCash28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCash28Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCash28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCash28Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCash28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCash28Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCash28Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17Value3Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.Value3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCash3Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCash3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCash3Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCash3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCash3Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCash3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCash3Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCash3Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17ValuePt25Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValuePt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashPt25Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashPt25Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashPt25Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashPt25Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashPt25Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17ValuePt10Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValuePt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashPt10Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashPt10Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashPt10Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashPt10Percent");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashPt10Percent ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17ValueItc");
                // Rows from here on are named by kind rather than by rate, but each keeps the same
                // five bookmarks.
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashItc");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashItc");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashItc");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashItc");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashItc ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17ValueInterest");
                // Interest, late fee and penalty rows here carry a Value column as well, unlike
                // the four-head charge rows of sections 9 and 11.
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueInterest ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashInterest");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashInterest ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashInterest");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashInterest ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashInterest");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashInterest ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashInterest");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashInterest ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17ValueLateFee");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueLateFee ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashLateFee");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashLateFee ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashLateFee");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashLateFee ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashLateFee");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashLateFee ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashLateFee");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashLateFee ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17ValuePenalty");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValuePenalty ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashPenalty");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashPenalty ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashPenalty");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashPenalty ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashPenalty");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashPenalty ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashPenalty");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashPenalty ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17ValueAnyOherAmtPaid");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueAnyOherAmtPaid ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashAnyOherAmtPaid");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashAnyOherAmtPaid ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashAnyOherAmtPaid");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashAnyOherAmtPaid ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashAnyOherAmtPaid");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashAnyOherAmtPaid ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashAnyOherAmtPaid");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashAnyOherAmtPaid ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17ValueErrRefund");
                // The ErrRefund and Demand rows follow the same five bookmarks, with values taken
                // straight from the auditor object.
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueErrRefund ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashErrRefund");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashErrRefund ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashErrRefund");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashErrRefund ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashErrRefund");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashErrRefund ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashErrRefund");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashErrRefund ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17ValueDemand");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueDemand ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashDemand");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashDemand ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashDemand");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashDemand ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashDemand");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashDemand ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashDemand");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashDemand ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17ValueOther");
                // Other is the last amount row of Table 17. The text fields after it are not
                // amounts and default to empty strings.
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.ValueOther ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CgstPaidByCashOther");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CgstPaidByCashOther ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17SgstPaidByCashOther");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.SgstPaidByCashOther ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17IgstPaidByCashOther");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.IgstPaidByCashOther ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));

                navigator.MoveToBookmark("T17CessPaidByCashOther");
                navigator.InsertText((AuditorRecomOnAdditionalLiability?.CessPaidByCashOther ?? 0).ToString("N2", new System.Globalization.CultureInfo("en-IN")));


                // Auditor identity text fields print as empty strings, not "0.00", when absent.
                navigator.MoveToBookmark("T17Place");
                // Place is printed as text exactly as stored, with no fallback to the taxpayer
                // place written earlier.
                navigator.InsertText(AuditorRecomOnAdditionalLiability?.Place ?? "");

                navigator.MoveToBookmark("T17Signatory");
                navigator.InsertText(AuditorRecomOnAdditionalLiability?.Signatory ?? "");

                navigator.MoveToBookmark("T17MembershipNo");
                // The membership number is treated as text and not formatted, so leading zeros in
                // the stored value are kept.
                navigator.InsertText(AuditorRecomOnAdditionalLiability?.MembershipNo ?? "");

                navigator.MoveToBookmark("UDIN");
                // This bookmark has no T17 prefix, although its value comes from the same auditor
                // object.
                navigator.InsertText(AuditorRecomOnAdditionalLiability?.UDIN ?? "");

                navigator.MoveToBookmark("T17SignDate");
                navigator.InsertText(AuditorRecomOnAdditionalLiability?.SignDate ?? "");

                navigator.MoveToBookmark("T17AuditorPAN");
                // The auditor PAN is copied as text with no validation.
                navigator.InsertText(AuditorRecomOnAdditionalLiability?.AuditorPAN ?? "");

                // Joins only the non-empty address parts, each followed by ", ". State is appended
                // last and without a separator, e.g. "12, MG Road, Pune, Pincode: 411001,
                // Maharashtra". When State is empty, the text ends with ", ".
                StringBuilder Address = new StringBuilder();

                // A non-empty result from the ?. read proves AuditorRecomOnAdditionalLiability is
                // non-null, so the plain member access in this branch and in the ones below cannot
                // hit a null object.
                if (!String.IsNullOrEmpty(AuditorRecomOnAdditionalLiability?.AuditorBuildingNo))
                {
                    Address.Append(AuditorRecomOnAdditionalLiability.AuditorBuildingNo).Append(", ");
                }
                if (!String.IsNullOrEmpty(AuditorRecomOnAdditionalLiability?.AuditorFlatNo))
                {
                    Address.Append(AuditorRecomOnAdditionalLiability.AuditorFlatNo).Append(", ");
                }
                if (!String.IsNullOrEmpty(AuditorRecomOnAdditionalLiability?.AuditorBuildingName))
                {
                    Address.Append(AuditorRecomOnAdditionalLiability.AuditorBuildingName).Append(", ");
                }
                if (!String.IsNullOrEmpty(AuditorRecomOnAdditionalLiability?.AuditorRoadStreet))
                {
                    Address.Append(AuditorRecomOnAdditionalLiability.AuditorRoadStreet).Append(", ");
                }
                if (!String.IsNullOrEmpty(AuditorRecomOnAdditionalLiability?.AuditorCity))
                {
                    Address.Append(AuditorRecomOnAdditionalLiability.AuditorCity).Append(", ");
                }
                if (!String.IsNullOrEmpty(AuditorRecomOnAdditionalLiability?.AuditorDistrict))
                {
                    Address.Append(AuditorRecomOnAdditionalLiability.AuditorDistrict).Append(", ");
                }
                if (!String.IsNullOrEmpty(AuditorRecomOnAdditionalLiability?.AuditorPincode))
                {
                    // Example: AuditorPincode "411001" appends "Pincode: 411001, ".
                    Address.Append("Pincode: " + AuditorRecomOnAdditionalLiability.AuditorPincode).Append(", ");
                }
                if (!String.IsNullOrEmpty(AuditorRecomOnAdditionalLiability?.AuditorState))
                {
                    // State has no trailing separator, so a full address ends with the state name
                    // itself.
                    Address.Append(AuditorRecomOnAdditionalLiability.AuditorState);
                }
                // With every part empty, the builder stays empty and the bookmark receives an
                // empty string.
                navigator.MoveToBookmark("T17FullAddress");
                navigator.InsertText(Address.ToString());

                // Uploaded-document list, in Tables[14]. This table has two header rows, so
                // filling starts at row 2.
                if (DataSource.DocumentUploadDetails != null)
                {
                    // A null or empty list leaves Tables[14] as in the template, including its
                    // blank row 2 with no serial number.
                    if (DataSource.DocumentUploadDetails.Count() > 0)
                    {
                        navigator.MoveToBookmark("DocUpload");
                        // Index 14 counts all tables in the first section, so a table inserted
                        // earlier in the template shifts this index as well.
                        IWTable table = document.Sections[0].Tables[14];
                        // The template already provides row 2. New rows are added only for the
                        // second and later non-null documents.
                        int row = 2;
                        // Documents are listed in enumeration order, and null entries are skipped.
                        foreach (DocumentUpload DocUploadDetails in DataSource.DocumentUploadDetails)
                        {
                            if (DocUploadDetails != null)
                            {
                                // Same growth rule as the reason tables, shifted by one because
                                // filling starts at row 2.
                                if (row > 2)
                                    table.AddRow(true, true);
                                // Column 0 holds the serial number, and columns 1 to 3 hold the
                                // type, name and ID.
                                IWParagraph paragraph = table[row, 0].AddParagraph();
                                // The serial number is derived from the row, so the first document
                                // is 1 (row 2 minus 1). Skipped null entries do not leave gaps in
                                // the numbering.
                                int temp = row - 1;
                                // Trace: the third non-null document is written at row 4, so temp
                                // is 3 and "3" is printed.
                                paragraph.AppendText(temp.ToString());
                                IWParagraph paragraph1 = table[row, 1].AddParagraph();
                                // DocumentType is written to column 1 as text. A null type leaves
                                // that cell with an empty paragraph.
                                paragraph1.AppendText(DocUploadDetails?.DocumentType ?? "");

                                IWParagraph paragraph2 = table[row, 2].AddParagraph();
                                paragraph2.AppendText(DocUploadDetails?.DocumentName ?? "");

                                IWParagraph paragraph3 = table[row, 3].AddParagraph();
                                // DocumentID is printed as text, and a null ID writes an empty
                                // paragraph.
                                paragraph3.AppendText(DocUploadDetails?.DocumentID ?? "");
                                row++;
                            }
                        }
                    }
                }

                // Word export path. Cancelling the dialog saves nothing and leaves the last-action
                // text unchanged, and no PDF is produced either way.
                if (ExportToWord)
                {
                    // A Windows Forms SaveFileDialog is used from this WPF control. ShowDialog
                    // blocks the UI thread until the user closes it.
                    var dialog = new System.Windows.Forms.SaveFileDialog();
                    dialog.Filter = "Export File Name (*.docx)|*.docx";
                    dialog.FilterIndex = 1;
                    // RestoreDirectory puts the process working directory back after the dialog
                    // closes. The template path above is relative to that directory, so without it
                    // a later print could look for Templates\GSTR9C.docx inside the folder the
                    // user last saved to.
                    dialog.RestoreDirectory = true;
                    // The suggested name uses the GSTIN property, not DataSource.GSTIN, e.g.
                    // "<GSTIN>-<FY>-GSTR9C.docx".
                    dialog.FileName = String.Format("{0}-{1}-GSTR9C.docx", GSTIN, FY);
                    // Any result other than Cancel leads to a save. The user may have edited the
                    // suggested name, and the chosen path is used as is.
                    if (dialog.ShowDialog() != System.Windows.Forms.DialogResult.Cancel)
                    {
                        // The document is saved only to the chosen path. The template file it was
                        // loaded from is never written by this method.
                        document.Save(dialog.FileName, Syncfusion.DocIO.FormatType.Docx);
                        // Only the Word path sets apiLastAction; the PDF path leaves the previous
                        // text in place.
                        ProgressPanel.apiLastAction = "GSTR-9C Exported to Word.";
                    }
                }
                else
                {
                    // PDF path: converts the filled document in memory, then writes it to disk.
                    Syncfusion.DocToPDFConverter.DocToPDFConverter pdfConverter = new Syncfusion.DocToPDFConverter.DocToPDFConverter();
                    Syncfusion.Pdf.PdfDocument PDFDocument = pdfConverter.ConvertToPDF(document);
                    // The output folder lives under the application base directory and is created
                    // on first use.
                    if (!Directory.Exists(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files"))
                    {
                        // The folder is created before the path is built, so Save below does not
                        // fail for a missing directory on the first run.
                        Directory.CreateDirectory(AppDomain.CurrentDomain.BaseDirectory.ToString() + "\\PDF Files");
                    }
                    // The file name depends only on GSTIN and FY, so printing the same return
                    // again overwrites the earlier PDF.
                    string pdfPath = String.Format(@"{0}\PDF Files\{1}-{2}-GSTR9C.pdf", AppDomain.CurrentDomain.BaseDirectory.ToString(), GSTIN, FY);
                    // The PDF is saved and closed before it is opened or read back below, so the
                    // viewer and the byte read see the complete file.
                    PDFDocument.Save(pdfPath);
                    PDFDocument.Close();
                    pdfConverter.Dispose();
                    // Example: GSTIN "<GSTIN>" and FY "<FY>" give "<base>\PDF
                    // Files\<GSTIN>-<FY>-GSTR9C.pdf". A null GSTIN gives a file name that starts
                    // with "-".
                    var processStartInfo = new ProcessStartInfo(pdfPath);
                    // Opens the PDF with whatever program the shell associates with .pdf.
                    Process.Start(processStartInfo);

                    // Offered only when IsWhatsAppEnabled is true, and only after the PDF has been
                    // opened.
                    if (IsWhatsAppEnabled == true)
                    {
                        // The question is asked after the viewer has been launched, so the user
                        // can see the PDF while deciding. Answering No ends the method with
                        // nothing sent.
                        if (MessageBox.Show("Do you want to WhatsApp this PDF to TaxPayer", "Send WhatsApp With DataSource", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            // String.Format treats a null argument as empty, so a null
                            // TaxPayerName, GSTIN or FY leaves a gap in the text rather than
                            // failing.
                            string WhatsAppMsgText = String.Format("Dear {0} ({1}) , Your GSTR-9C for F.Y. {2} is as attach", TaxPayerName, GSTIN, FY);
                            // The whole file is read back from disk and Base64-encoded for the
                            // event payload, so the payload is about four thirds of the file size.
                            string EnCodeBase64Data = Convert.ToBase64String(File.ReadAllBytes(pdfPath));
                            // Only the file name part is sent, for example
                            // "<GSTIN>-<FY>-GSTR9C.pdf", without the folder.
                            string FileName = Path.GetFileName(pdfPath);
                            // The event is copied to a local before the null check, so a
                            // subscriber removed in between cannot cause a null call. With no
                            // subscriber, nothing is sent and no message is shown.
                            var handler = SendWhatsApp;
                            // With several subscribers, each is called in subscription order and
                            // receives the same args object.
                            if (handler != null)
                            {
                                // A new args object is built for each send. Its three fields carry
                                // the file content, the message and the file name.
                                CiEntitySendWhatsAppMsgEventArgs eventArgs = new CiEntitySendWhatsAppMsgEventArgs();
                                eventArgs.base64data = EnCodeBase64Data;
                                eventArgs.WhatsAppMsgText = WhatsAppMsgText;
                                // All fields are set before the handler call, so subscribers see a
                                // fully filled args object.
                                eventArgs.FileName = FileName;
                                // Raised with a null sender. Handlers must rely only on the event
                                // args.
                                handler(null, eventArgs);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Failures are logged to both the database log and the error log. No message box
                // is shown here, so the user sees only what the progress panel reports.
                Logger.DBError(ex, ProgressPanel);
                // If DBError throws, the exception leaves this catch block, Error is not called
                // and the inProgress reset below does not run.
                Logger.Error(ex);
            }
            // Runs after both success and a caught exception, so the busy flag is not left set.
            ProgressPanel.inProgress = false;
        }
    }
}
