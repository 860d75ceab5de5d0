/*
 * Overwrites purchase-register rows in the CDNRA partial-match set with the values of the
 * auto-filled rows they pair with, then saves and reloads the data. The click handler walks the
 * auto-filled rows of CdnraPartialMatch in GSTIN, date and number order. For each one it looks for
 * the first purchase-register row still at ReconcilationFlag 2 with the same GSTIN and document
 * type that agrees with it on at least seven of eight fields, either exactly or under the looser
 * rounding rules chosen by chkMatchWithRounding. For each matched pair, the purchase-register row
 * takes the auto-filled values and both rows are set to flag 1, which is saved through
 * DatabaseContextSavedData. The dbCDNRA rows with the same GSTIN, note number and note date in
 * DatabaseContextAutoFill are also set to flag 1. ProgressPanel shows progress during the run and
 * is switched off at the end, whether the run finishes or an exception is logged.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;
using static EvviTo.Core.GSTR4A;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4AAnnualReconciliation.xaml
    /// </summary>
    public partial class GSTR4AAnnualReconciliation : ApiUCBase
    {
        /// <summary>
        /// Replace Purchase Register Data With Auto Fill Data For Partial Match Cdnra Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private async void btnReplaceAllPurchaseRegisterDataWithAutoFillDataForPartialMatchCdnra_Click(object sender, RoutedEventArgs e)
        {
            // With no partial-match collection the handler returns before the progress panel is
            // touched, so nothing is shown, changed or saved.
            if (CdnraPartialMatch == null)
                return;

            // Any exception thrown inside this block, from parsing, matching, saving or reloading,
            // is handed to Logger.DBError. Pairs saved before the failure stay saved, but the
            // reload and the success message are skipped.
            try
            {
                // The busy state is raised before the first await, so the panel is already showing
                // when the Task.Delay calls below hand control back to the UI.
                ProgressPanel.inProgress = true;

                // The three texts start empty so that messages left over from an earlier action
                // are cleared when this run begins.
                string progressText = "";
                string apiLastActionText = "";
                string dbLastActionText = "";

                // The panel's progress, database and API texts are reset together. Only
                // progressText and dbLastAction are written again later in this handler.
                ProgressPanel.progressText = progressText;
                ProgressPanel.dbLastAction = dbLastActionText;
                ProgressPanel.apiLastAction = apiLastActionText;

                // Tolerance is 0 when the amount-difference box is empty. Text that is not a whole
                // number, such as "1.5" or "abc", makes Convert.ToInt32 throw, and the catch below
                // ends the run before any row is processed.
                var tolerance = 0;
                if (!string.IsNullOrEmpty(txtAmountDifference.Text))
                    tolerance = Convert.ToInt32(txtAmountDifference.Text);

                // ToList takes a snapshot of the auto-filled rows, so changing their
                // ReconcilationFlag inside the loop does not disturb the enumeration. Auto-filled
                // rows are not filtered by flag here. The sort fixes which auto-filled row claims
                // a purchase-register row first when two could match the same one.
                var PRList = CdnraPartialMatch.Where(x => x.ViewMode == "Auto Filled Data").OrderBy(x => x.SupplierGstin).ThenBy(x => x.DocumentDate).ThenBy(x => x.DocumentNumber).ToList();

                if (PRList != null)
                {
                    // Each auto-filled row is tried once. A purchase-register row is used at most
                    // once, because a match moves it from flag 2 to flag 1 and the lookups below
                    // accept only flag 2.
                    foreach (var CdnraAutoFillItem in PRList)
                    {
                        // The current document number is shown so the user can follow the progress
                        // of a long list.
                        ProgressPanel.progressText = string.Format("Processing Autofill Document No. {0}", CdnraAutoFillItem.DocumentNumber);
                        // The short delay hands control back to the UI thread so the new progress
                        // text can be drawn. The continuation runs again on the UI context, where
                        // the controls are read.
                        await Task.Delay(20);

                        // This instance is always replaced by the FirstOrDefault result in one of
                        // the two branches. After the if/else, CdnraPRItem is therefore null
                        // whenever no candidate qualifies.
                        var CdnraPRItem = new AnnualPurchaseRegisterInfo();

                        // IsChecked is a nullable bool, so the cast throws if the checkbox is in
                        // its indeterminate state, and that error goes to the catch. When the box
                        // is unchecked, the else branch uses the same eight clauses but compares
                        // amounts with plain == on the nullable values. There, null equals only
                        // null, and 100.00 against 100.01 fails.
                        if ((bool)chkMatchWithRounding.IsChecked)
                        {
                            #region match with Rounding
                            // Every candidate must be a purchase-register row at flag 2 with the
                            // same GSTIN (ignoring case) and the same document type. After that,
                            // any one of eight OR-ed clauses is enough. Each clause leaves out one
                            // field, in this order: Sgst, Cgst, Cess, Igst, TotalTax,
                            // TaxableValue, DocumentDate, DocumentNumber. Document numbers are
                            // compared trimmed and upper-cased, and dates are compared exactly. An
                            // amount passes if the rounded values are equal, or the floors are
                            // equal, or the values are at most 1 apart, with null read as 0. For
                            // example, 100.4 and 101.3 pass only on the difference of 0.9.
                            // Math.Round here rounds midpoints to even, so 100.5 becomes 100.
                            CdnraPRItem = CdnraPartialMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnraAutoFillItem.DocumentType && (
                            //document number = , document date =, taxable value =, total tax =, igst =, cess =, cgst =
                            (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && ((Math.Round(x?.TaxableValue ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TaxableValue ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0)) || Math.Abs((x.TaxableValue ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TaxableValue ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.TotalTax ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TotalTax ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0)) || Math.Abs((x.TotalTax ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TotalTax ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Igst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Igst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0)) || Math.Abs((x.Igst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Igst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cess ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cess ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0)) || Math.Abs((x.Cess ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cess ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0)) || Math.Abs((x.Cgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cgst ?? Convert.ToDouble(0))) <= 1)))
                            //document number = , document date =, taxable value =, total tax =, igst =, cess =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && ((Math.Round(x?.TaxableValue ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TaxableValue ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0)) || Math.Abs((x.TaxableValue ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TaxableValue ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.TotalTax ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TotalTax ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0)) || Math.Abs((x.TotalTax ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TotalTax ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Igst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Igst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0)) || Math.Abs((x.Igst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Igst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cess ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cess ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0)) || Math.Abs((x.Cess ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cess ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Sgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Sgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0)) || Math.Abs((x.Sgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Sgst ?? Convert.ToDouble(0))) <= 1)))
                            //document number = , document date =, taxable value =, total tax =, igst =, cgst =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && ((Math.Round(x?.TaxableValue ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TaxableValue ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0)) || Math.Abs((x.TaxableValue ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TaxableValue ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.TotalTax ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TotalTax ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0)) || Math.Abs((x.TotalTax ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TotalTax ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Igst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Igst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0)) || Math.Abs((x.Igst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Igst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0)) || Math.Abs((x.Cgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cgst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Sgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Sgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0)) || Math.Abs((x.Sgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Sgst ?? Convert.ToDouble(0))) <= 1)))
                            //document number = , document date =, taxable value =, total tax =, cess =, cgst =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && ((Math.Round(x?.TaxableValue ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TaxableValue ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0)) || Math.Abs((x.TaxableValue ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TaxableValue ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.TotalTax ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TotalTax ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0)) || Math.Abs((x.TotalTax ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TotalTax ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cess ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cess ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0)) || Math.Abs((x.Cess ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cess ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0)) || Math.Abs((x.Cgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cgst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Sgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Sgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0)) || Math.Abs((x.Sgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Sgst ?? Convert.ToDouble(0))) <= 1)))
                            //document number = , document date =, taxable value =, igst =, cess =, cgst =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && ((Math.Round(x?.TaxableValue ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TaxableValue ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0)) || Math.Abs((x.TaxableValue ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TaxableValue ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Igst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Igst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0)) || Math.Abs((x.Igst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Igst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cess ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cess ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0)) || Math.Abs((x.Cess ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cess ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0)) || Math.Abs((x.Cgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cgst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Sgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Sgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0)) || Math.Abs((x.Sgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Sgst ?? Convert.ToDouble(0))) <= 1)))
                            //document number = , document date =, total tax =, igst =, cess =, cgst =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && ((Math.Round(x?.TotalTax ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TotalTax ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0)) || Math.Abs((x.TotalTax ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TotalTax ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Igst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Igst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0)) || Math.Abs((x.Igst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Igst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cess ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cess ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0)) || Math.Abs((x.Cess ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cess ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0)) || Math.Abs((x.Cgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cgst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Sgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Sgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0)) || Math.Abs((x.Sgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Sgst ?? Convert.ToDouble(0))) <= 1)))
                            //document number = , taxable value =, total tax =, igst =, cess =, cgst =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && ((Math.Round(x?.TaxableValue ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TaxableValue ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0)) || Math.Abs((x.TaxableValue ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TaxableValue ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.TotalTax ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TotalTax ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0)) || Math.Abs((x.TotalTax ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TotalTax ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Igst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Igst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0)) || Math.Abs((x.Igst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Igst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cess ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cess ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0)) || Math.Abs((x.Cess ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cess ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0)) || Math.Abs((x.Cgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cgst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Sgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Sgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0)) || Math.Abs((x.Sgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Sgst ?? Convert.ToDouble(0))) <= 1)))
                            //document date =, taxable value =, total tax =, igst =, cess =, cgst =, sgst =
                            || (x.DocumentDate == CdnraAutoFillItem.DocumentDate && ((Math.Round(x?.TaxableValue ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TaxableValue ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TaxableValue ?? Convert.ToDouble(0)) || Math.Abs((x.TaxableValue ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TaxableValue ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.TotalTax ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.TotalTax ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.TotalTax ?? Convert.ToDouble(0)) || Math.Abs((x.TotalTax ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.TotalTax ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Igst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Igst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Igst ?? Convert.ToDouble(0)) || Math.Abs((x.Igst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Igst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cess ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cess ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cess ?? Convert.ToDouble(0)) || Math.Abs((x.Cess ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cess ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Cgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Cgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Cgst ?? Convert.ToDouble(0)) || Math.Abs((x.Cgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Cgst ?? Convert.ToDouble(0))) <= 1) &&
                                (Math.Round(x?.Sgst ?? Convert.ToDouble(0), 0) == Math.Round(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0), default(int)) ||
                                Math.Floor(x?.Sgst ?? Convert.ToDouble(0)) == Math.Floor(CdnraAutoFillItem?.Sgst ?? Convert.ToDouble(0)) || Math.Abs((x.Sgst ?? Convert.ToDouble(0)) - (CdnraAutoFillItem.Sgst ?? Convert.ToDouble(0))) <= 1)))
                            ));
                            #endregion
                        }
                        else
                        {
                            #region match with no Rounding
                            //with 0 tolerance together
                            CdnraPRItem = CdnraPartialMatch.FirstOrDefault(x => x.ViewMode == "Purchase Register Data" && x.ReconcilationFlag == 2 && x.SupplierGstin.ToUpper() == CdnraAutoFillItem.SupplierGstin.ToUpper() && x.DocumentType == CdnraAutoFillItem.DocumentType && (
                            //document number = , document date =, taxable value =, total tax =, igst =, cess =, cgst =
                            (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && x.TaxableValue == CdnraAutoFillItem.TaxableValue && x.TotalTax == CdnraAutoFillItem.TotalTax && x.Igst == CdnraAutoFillItem.Igst && x.Cess == CdnraAutoFillItem.Cess && x.Cgst == CdnraAutoFillItem.Cgst)
                            //document number = , document date =, taxable value =, total tax =, igst =, cess =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && x.TaxableValue == CdnraAutoFillItem.TaxableValue && x.TotalTax == CdnraAutoFillItem.TotalTax && x.Igst == CdnraAutoFillItem.Igst && x.Cess == CdnraAutoFillItem.Cess && x.Sgst == CdnraAutoFillItem.Sgst)
                            //document number = , document date =, taxable value =, total tax =, igst =, cgst =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && x.TaxableValue == CdnraAutoFillItem.TaxableValue && x.TotalTax == CdnraAutoFillItem.TotalTax && x.Igst == CdnraAutoFillItem.Igst && x.Cgst == CdnraAutoFillItem.Cgst && x.Sgst == CdnraAutoFillItem.Sgst)
                            //document number = , document date =, taxable value =, total tax =, cess =, cgst =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && x.TaxableValue == CdnraAutoFillItem.TaxableValue && x.TotalTax == CdnraAutoFillItem.TotalTax && x.Cess == CdnraAutoFillItem.Cess && x.Cgst == CdnraAutoFillItem.Cgst && x.Sgst == CdnraAutoFillItem.Sgst)
                            //document number = , document date =, taxable value =, igst =, cess =, cgst =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && x.TaxableValue == CdnraAutoFillItem.TaxableValue && x.Igst == CdnraAutoFillItem.Igst && x.Cess == CdnraAutoFillItem.Cess && x.Cgst == CdnraAutoFillItem.Cgst && x.Sgst == CdnraAutoFillItem.Sgst)
                            //document number = , document date =, total tax =, igst =, cess =, cgst =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.DocumentDate == CdnraAutoFillItem.DocumentDate && x.TotalTax == CdnraAutoFillItem.TotalTax && x.Igst == CdnraAutoFillItem.Igst && x.Cess == CdnraAutoFillItem.Cess && x.Cgst == CdnraAutoFillItem.Cgst && x.Sgst == CdnraAutoFillItem.Sgst)
                            //document number = , taxable value =, total tax =, igst =, cess =, cgst =, sgst =
                            || (x.DocumentNumber.Trim().ToUpper() == CdnraAutoFillItem.DocumentNumber.Trim().ToUpper() && x.TaxableValue == CdnraAutoFillItem.TaxableValue && x.TotalTax == CdnraAutoFillItem.TotalTax && x.Igst == CdnraAutoFillItem.Igst && x.Cess == CdnraAutoFillItem.Cess && x.Cgst == CdnraAutoFillItem.Cgst && x.Sgst == CdnraAutoFillItem.Sgst)
                            //document date =, taxable value =, total tax =, igst =, cess =, cgst =, sgst =
                            || (x.DocumentDate == CdnraAutoFillItem.DocumentDate && x.TaxableValue == CdnraAutoFillItem.TaxableValue && x.TotalTax == CdnraAutoFillItem.TotalTax && x.Igst == CdnraAutoFillItem.Igst && x.Cess == CdnraAutoFillItem.Cess && x.Cgst == CdnraAutoFillItem.Cgst && x.Sgst == CdnraAutoFillItem.Sgst)
                            ));
                            #endregion
                        }

                        // A null result means no purchase-register row fit this auto-filled row.
                        // Neither side changes, and the auto-filled row keeps its current flag.
                        if (CdnraPRItem != null)
                        {
                            // From here on, the purchase-register row takes the auto-filled values
                            // field by field. A field not assigned below keeps its
                            // purchase-register value.
                            CdnraPRItem.ActionFlag = CdnraAutoFillItem.ActionFlag;
                            CdnraPRItem.Cess = CdnraAutoFillItem.Cess;
                            CdnraPRItem.Cgst = CdnraAutoFillItem.Cgst;
                            CdnraPRItem.CounterPartyFilingStatus = CdnraAutoFillItem.CounterPartyFilingStatus;
                            // Date and number are overwritten as well. After this, a row matched
                            // on the clause that ignores either field shows the auto-filled value
                            // rather than its own.
                            CdnraPRItem.DocumentDate = CdnraAutoFillItem.DocumentDate;
                            CdnraPRItem.DocumentNumber = CdnraAutoFillItem.DocumentNumber;
                            CdnraPRItem.DocumentType = CdnraAutoFillItem.DocumentType;
                            CdnraPRItem.Igst = CdnraAutoFillItem.Igst;
                            CdnraPRItem.ITCEntitlement = CdnraAutoFillItem.ITCEntitlement;
                            CdnraPRItem.Sgst = CdnraAutoFillItem.Sgst;
                            // The GSTIN is copied as written in the auto-filled row, so any
                            // difference in letter case that the match ignored disappears from the
                            // saved row.
                            CdnraPRItem.SupplierGstin = CdnraAutoFillItem.SupplierGstin;
                            // The amounts copied here are the exact auto-filled amounts, not the
                            // rounded values used for matching. A row matched within 1 therefore
                            // takes on the auto-filled figures.
                            CdnraPRItem.TaxableValue = CdnraAutoFillItem.TaxableValue;
                            CdnraPRItem.TotalAmount = CdnraAutoFillItem.TotalAmount;
                            CdnraPRItem.TotalTax = CdnraAutoFillItem.TotalTax;
                            CdnraPRItem.TradeName = CdnraAutoFillItem.TradeName;
                            // The supplier filing and ITC availability details are copied too, so
                            // the purchase-register row shows the same filing information as the
                            // auto-filled one.
                            CdnraPRItem.SupplierFilingDate = CdnraAutoFillItem.SupplierFilingDate;
                            CdnraPRItem.SupplierFilingPeriod = CdnraAutoFillItem.SupplierFilingPeriod;
                            CdnraPRItem.ITCAvailability = CdnraAutoFillItem.ITCAvailability;
                            CdnraPRItem.ReasonItcUnavailability = CdnraAutoFillItem.ReasonItcUnavailability;
                            // Setting both rows to 1 keeps this purchase-register row out of later
                            // lookups, since those require flag 2.
                            CdnraAutoFillItem.ReconcilationFlag = 1;
                            CdnraPRItem.ReconcilationFlag = 1;
                            // The auto-filled FilingPeriod is stored under a field with a
                            // different name, FilingPeriodInAnx2, on the purchase-register row.
                            CdnraPRItem.FilingPeriodInAnx2 = CdnraAutoFillItem.FilingPeriod;
                            // Saving after each pair means pairs handled earlier are already
                            // stored if a later iteration throws.
                            await DatabaseContextSavedData.SaveChangesAsync();
                            
                            //autofill saved data
                            var CdnraAutoFillItemInGSTR2A = DatabaseContextAutoFill.dbCDNRA.Where(x =>
                                x.Ctin.ToUpper().Trim() == CdnraAutoFillItem.SupplierGstin.ToUpper().Trim()
                                && x.NoteNumber == CdnraAutoFillItem.DocumentNumber
                                && x.NoteDate == CdnraAutoFillItem.DocumentDate).ToList();
                            
                            // The dbCDNRA query above matches the GSTIN ignoring case and
                            // surrounding spaces, but compares the note number and note date
                            // exactly. A number that differs only in case or spacing finds no rows
                            // here and is left unflagged.
                            if(CdnraAutoFillItemInGSTR2A != null) { 
                            // Every dbCDNRA row found for the pair gets flag 1, so the auto-fill
                            // store agrees with the in-memory auto-filled row.
                            foreach(var SaveFGSTR2Bccdnr in CdnraAutoFillItemInGSTR2A)
                            {
                                    // The flag is set on the tracked entity, and the
                                    // SaveChangesAsync call that follows writes it through
                                    // DatabaseContextAutoFill, once for each row.
                                    SaveFGSTR2Bccdnr.ReconcilationFlag = 1;
                                    await DatabaseContextAutoFill.SaveChangesAsync();
                                }
                            }
                        }
                    }

                    // Reloading starts only after every auto-filled row has been tried. It does
                    // not run if the loop throws.
                    ProgressPanel.progressText = "Refreshing Updated Data...";
                    // This gives the UI a moment to draw the refresh message before
                    // LoadReconcileData starts.
                    await Task.Delay(20);
                    // The reconciliation data is loaded again so that the views show the rows
                    // changed and saved above.
                    await LoadReconcileData(true, false);

                    // The success message is set only when the loop and the reload both finish
                    // without an exception.
                    ProgressPanel.dbLastAction = "Overwrite Saved Data with Autofill Data completed successfully";
                }
            }
            catch (Exception ex) { Logger.DBError(ex, ProgressPanel); }
            // This line sits outside the try block, so the busy state is cleared on both normal
            // completion and after a logged exception. It is not reached only on the early return
            // at the top.
            ProgressPanel.inProgress = false;
        }
    }
}
