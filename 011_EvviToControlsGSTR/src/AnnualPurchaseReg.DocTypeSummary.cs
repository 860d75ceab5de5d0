/*
 * Summarises the annual purchase register by document type into TotalSummary, a collection of
 * ReconciliationSmryModel rows. BuildDocTypeSummary reads DataSource.AnnualPurchaseRegisterDetails
 * and groups the entries by the codes "I", "C" and "D". For each code it counts the entries and
 * totals taxable value, IGST, CGST, SGST, cess and total tax. The Invoice row is always present,
 * while the other two appear only when they have entries. Any exception is logged through
 * Logger.DBError with ProgressPanel instead of being thrown.
 */
using System;
using System.Data;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using Newtonsoft.Json;
using EvviTo.Core;
using System.IO.Compression;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using Syncfusion.Windows.Shared;
using EvviTo.Controls.Common;
using System.Collections.ObjectModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for AnnualPurchaseReg.xaml
    /// </summary>
    public partial class AnnualPurchaseReg : ApiUCBase
    {
        #region Declaration

        #endregion

        #region Validation

        #endregion

        #region DropDown Event

        #endregion

        #region ComboBox Event

        #endregion

        #region Constructor

        #endregion

        #region Button Event

        #endregion

        #region Api/Json/Excel Functions

        #region BuildDocTypeSummary
        /// <summary>
        /// Each call rebuilds the summary from scratch, so calling it again after DataSource
        /// changes replaces the previous rows rather than adding to them.
        /// </summary>
        public async Task BuildDocTypeSummary()
        {
            try
            {
                // A fresh collection is assigned before any row is added, so rows from an earlier
                // call never remain. If a later step throws, TotalSummary keeps only the rows
                // added before the failure.
                TotalSummary = new ObservableCollection<ReconciliationSmryModel>();
                ReconciliationSmryModel TaxableInv = new ReconciliationSmryModel();
                TaxableInv.NoteType = "Invoice";
                // The null-conditional chain with ?? 0 turns a missing DataSource or details list
                // into a count of 0 and zero totals rather than an exception, so an empty register
                // still yields one Invoice row of zeros.
                TaxableInv.RecCount = DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "I")?.Count() ?? 0;
                // Totals are rounded to two decimals only after summing, so fractions accumulate
                // first. For example, invoice values 100.004 and 200.004 sum to 300.008 and are
                // stored as 300.01, whereas rounding each value first would give 300.00.
                TaxableInv.TaxableValue = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "I")?.Sum(x => x.TaxableValue) ?? 0,2);
                TaxableInv.Igst = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "I")?.Sum(x => x.Igst) ?? 0,2);
                TaxableInv.Cgst = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "I")?.Sum(x => x.Cgst) ?? 0,2);
                TaxableInv.Sgst = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "I")?.Sum(x => x.Sgst) ?? 0,2);
                TaxableInv.Cess = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "I")?.Sum(x => x.Cess) ?? 0, 2);
                TaxableInv.TotalTax = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "I")?.Sum(x => x.TotalTax) ?? 0,2);
                // The Invoice row is added unconditionally and is always the first item in the
                // collection.
                TotalSummary.Add(TaxableInv);

                ReconciliationSmryModel MisedInv = new ReconciliationSmryModel();
                MisedInv.NoteType = "Credit Notes";
                MisedInv.RecCount = DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "C")?.Count() ?? 0;
                MisedInv.TaxableValue = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "C")?.Sum(x => x.TaxableValue) ?? 0,2);
                MisedInv.Igst = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "C")?.Sum(x => x.Igst) ?? 0,2);
                MisedInv.Cgst = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "C")?.Sum(x => x.Cgst) ?? 0,2);
                MisedInv.Sgst = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "C")?.Sum(x => x.Sgst) ?? 0,2);
                MisedInv.Cess = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "C")?.Sum(x => x.Cess) ?? 0, 2);
                MisedInv.TotalTax = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "C")?.Sum(x => x.TotalTax) ?? 0,2);
                // Credit rows are added only when at least one "C" entry exists, so an all-zero
                // credit row is never shown.
                if (MisedInv.RecCount > 0) TotalSummary.Add(MisedInv);

                ReconciliationSmryModel ExcessInv = new ReconciliationSmryModel();
                ExcessInv.NoteType = "Dredit Notes";
                ExcessInv.RecCount = DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "D")?.Count() ?? 0;
                ExcessInv.Igst = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "D")?.Sum(x => x.Igst) ?? 0,2);
                ExcessInv.Cgst = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "D")?.Sum(x => x.Cgst) ?? 0,2);
                ExcessInv.Sgst = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "D")?.Sum(x => x.Sgst) ?? 0,2);
                ExcessInv.Cess = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "D")?.Sum(x => x.Cess) ?? 0,2);
                ExcessInv.TaxableValue = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "D")?.Sum(x => x.TaxableValue) ?? 0,2);
                ExcessInv.TotalTax = Math.Round(DataSource?.AnnualPurchaseRegisterDetails?.Where(x => x.DocumentType == "D")?.Sum(x => x.TotalTax) ?? 0,2);
                // Like the credit row, the "D" row appears only when its count is positive, and it
                // always follows the credit row when both exist.
                if (ExcessInv.RecCount > 0) TotalSummary.Add(ExcessInv);
            }
            catch (Exception ex)
            {
                // Errors are logged rather than rethrown, so the awaiting caller sees a completed
                // task and cannot tell that the summary may be partial.
                Logger.DBError(ex, ProgressPanel);
            }
        }
        #endregion
        #endregion
    }
}
