/*
 * Supports a GSTR-9C upload screen by padding its reconciliation and document grids with blank
 * rows for data entry, and by marking those blank rows for deletion in the database context before
 * they could be saved. It also reloads the taxpayer's document-upload master list and routes grid
 * edit events to dirty-flag and total recalculations. It fetches the cash ledger balance from the
 * GST API into the shared ItcCashBalDetails object and raises an event to send a filing message
 * over WhatsApp. The methods share the instance state DataSource, DatabaseContext, ProgressPanel
 * and InProgress. AddBlankRows runs on DataSource's collections first, and RemoveBlankRows later
 * removes the rows that are still empty.
 */
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data.Entity;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.Gstr9C;
using static EvviTo.Core.SharedModel;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9CUploadNew.xaml
    /// </summary>
    public partial class GSTR9CUploadNew : ApiUCBase
    {
        #region----------------Bind Value On Page Load----------------

        /// <summary>
        /// Reloads the document-upload master rows for the current TaxPayerID from the master
        /// database into a new collection. Any database error is logged through the progress panel
        /// and leaves the previous list in place.
        /// </summary>
        private void btnUpdateDocumentUploadMaster_Click(object sender, RoutedEventArgs e)
        {
            // A null list means the master list was never loaded, so the button does nothing until
            // it has been.
            if (DocUploadMasterList == null)
            {
                return;
            }
            try
            {
                // ToList runs the query once here, so the new ObservableCollection holds a fixed
                // snapshot and not a live query.
                DocUploadMasterList = new ObservableCollection<Core.SharedModel.DocumentUpload>(MasterDBContext.dbDocumentUploadMaster.Where(x => x.TPClientId == TaxPayerID).ToList());
            }
            catch (Exception ei)
            { Logger.DBError(ei, ProgressPanel); }
        }
        #endregion

        #region ----------------Session management, Data Populate--------------

        /// <summary>
        /// Any row that passes grid validation flags the form as changed, whether or not a value
        /// actually differs.
        /// </summary>
        private void Schedule_RowValidated(object sender, RowValidatedEventArgs e)
        {
            IsFormDataChanged = true;
        }
        private void AddNewRowInChildGrid(object sender, AddNewRowInitiatingEventArgs e)
        {

        }

        /// <summary>
        /// Static, and works on the instance passed in. It applies one rule to each of the six
        /// collections, in the order 6, 8, 10, 13, 15, documents. A null collection is created and
        /// gets 10 rows, an empty one gets 10, and one that already has rows gets 5 more. For
        /// example, Table 8 with 3 rows ends with 8, and a null Table 13 ends with 10. Each blank
        /// row carries DataSource.Gstr9CId so it stays linked to the parent return.
        /// </summary>
        static void AddBlankRows(GSTR9CUploadNew GSTR9CUploadNew)
        {
            try
            {
                // One counter serves all six tables, and each table's branch sets it again before
                // that table's loop.
                var RowCount = 0;
                //Table 6
                if (GSTR9CUploadNew.DataSource.Table6_ReasonsForReconciled == null)
                {
                    GSTR9CUploadNew.DataSource.Table6_ReasonsForReconciled = new ObservableCollection<Table6ReasonsForReconcile>();
                    RowCount = 10;
                }
                else
                {
                    // Only an empty or non-empty check decides the count; the existing row total
                    // makes no other difference (1 row or 50 rows both add 5).
                    RowCount = GSTR9CUploadNew.DataSource.Table6_ReasonsForReconciled.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < RowCount; i++)
                {
                    var Table6ReasonsForReconcile = new Table6ReasonsForReconcile();
                    // Set before the row is added, so the grid never shows a blank row without its
                    // parent id.
                    Table6ReasonsForReconcile.Gstr9CId = GSTR9CUploadNew.DataSource.Gstr9CId;
                    GSTR9CUploadNew.DataSource.Table6_ReasonsForReconciled.Add(Table6ReasonsForReconcile);
                }
                //Table 8
                if (GSTR9CUploadNew.DataSource.Table8_ReasonsForReconciled == null)
                {
                    GSTR9CUploadNew.DataSource.Table8_ReasonsForReconciled = new ObservableCollection<Table8ReasonsForReconcile>();
                    RowCount = 10;
                }
                else
                {
                    RowCount = GSTR9CUploadNew.DataSource.Table8_ReasonsForReconciled.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < RowCount; i++)
                {
                    var Table8ReasonsForReconcile = new Table8ReasonsForReconcile();
                    Table8ReasonsForReconcile.Gstr9CId = GSTR9CUploadNew.DataSource.Gstr9CId;
                    GSTR9CUploadNew.DataSource.Table8_ReasonsForReconciled.Add(Table8ReasonsForReconcile);
                }

                //Table 10
                if (GSTR9CUploadNew.DataSource.Table10_ReasonsForReconciled == null)
                {
                    GSTR9CUploadNew.DataSource.Table10_ReasonsForReconciled = new ObservableCollection<Table10ReasonsForReconcile>();
                    RowCount = 10;
                }
                else
                {
                    RowCount = GSTR9CUploadNew.DataSource.Table10_ReasonsForReconciled.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < RowCount; i++)
                {
                    var Table10ReasonsForReconcile = new Table10ReasonsForReconcile();
                    Table10ReasonsForReconcile.Gstr9CId = GSTR9CUploadNew.DataSource.Gstr9CId;
                    GSTR9CUploadNew.DataSource.Table10_ReasonsForReconciled.Add(Table10ReasonsForReconcile);
                }
                //Table 13
                if (GSTR9CUploadNew.DataSource.Table13_ReasonsForReconciled == null)
                {
                    GSTR9CUploadNew.DataSource.Table13_ReasonsForReconciled = new ObservableCollection<Table13ReasonsForReconcile>();
                    RowCount = 10;
                }
                else
                {
                    RowCount = GSTR9CUploadNew.DataSource.Table13_ReasonsForReconciled.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < RowCount; i++)
                {
                    var Table13ReasonsForReconcile = new Table13ReasonsForReconcile();
                    Table13ReasonsForReconcile.Gstr9CId = GSTR9CUploadNew.DataSource.Gstr9CId;
                    GSTR9CUploadNew.DataSource.Table13_ReasonsForReconciled.Add(Table13ReasonsForReconcile);
                }

                //Table 15
                if (GSTR9CUploadNew.DataSource.Table15_ReasonsForReconciled == null)
                {
                    GSTR9CUploadNew.DataSource.Table15_ReasonsForReconciled = new ObservableCollection<Table15ReasonsForReconcile>();
                    RowCount = 10;
                }
                else
                {
                    RowCount = GSTR9CUploadNew.DataSource.Table15_ReasonsForReconciled.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < RowCount; i++)
                {
                    var Table15ReasonsForReconcile = new Table15ReasonsForReconcile();
                    Table15ReasonsForReconcile.Gstr9CId = GSTR9CUploadNew.DataSource.Gstr9CId;
                    GSTR9CUploadNew.DataSource.Table15_ReasonsForReconciled.Add(Table15ReasonsForReconcile);
                }

                //Table Document Upload
                if (GSTR9CUploadNew.DataSource.DocumentUploadDetails == null)
                {
                    // Fully qualified because both statically imported containers declare a
                    // DocumentUpload type, and this grid uses the Gstr9C one.
                    GSTR9CUploadNew.DataSource.DocumentUploadDetails = new ObservableCollection<Core.Gstr9C.DocumentUpload>();
                    RowCount = 10;
                }
                else
                {
                    RowCount = GSTR9CUploadNew.DataSource.DocumentUploadDetails.Count > 0 ? 5 : 10;
                }
                for (int i = 0; i < RowCount; i++)
                {
                    var DocumentUpload = new Core.Gstr9C.DocumentUpload();
                    DocumentUpload.Gstr9CId = GSTR9CUploadNew.DataSource.Gstr9CId;
                    GSTR9CUploadNew.DataSource.DocumentUploadDetails.Add(DocumentUpload);
                }
            }
            catch (Exception)
            {
            }

        }

        /// <summary>
        /// Finds rows in each DataSource collection whose two identifying text fields are both null
        /// or empty, and passes them to the matching DbSet in DatabaseContext for removal. It does
        /// not take them out of the DataSource collections themselves. Table 6 is the only
        /// collection checked for null. A null collection in any later table throws from Where, and
        /// the catch logs it and skips the tables after it.
        /// </summary>
        private void RemoveBlankRows()
        {
            try
            {
                //Table 6
                if (DataSource.Table6_ReasonsForReconciled != null)
                {
                    List<Table6ReasonsForReconcile> Table6ReasonsForReconcileDeleteRow = new List<Table6ReasonsForReconcile>();
                    // Both fields must be empty for a row to count as blank, so a row with only a
                    // description is kept. A value of a single space counts as filled.
                    Table6ReasonsForReconcileDeleteRow = DataSource.Table6_ReasonsForReconciled
                     .Where(x => (x.ReasonNo == "" || x.ReasonNo == null) && (x.ReasonsDescription == "" || x.ReasonsDescription == null))
                     .ToList();
                    if (Table6ReasonsForReconcileDeleteRow != null)
                    {
                        // One match goes through Remove, several go through RemoveRange, and zero
                        // matches change nothing in the context.
                        if (Table6ReasonsForReconcileDeleteRow.Count == 1)
                        {
                            DatabaseContext.dbGstr9cTable6ReasonsForReconcile.Remove(Table6ReasonsForReconcileDeleteRow.FirstOrDefault());
                        }
                        else if (Table6ReasonsForReconcileDeleteRow.Count > 0)
                        {
                            DatabaseContext.dbGstr9cTable6ReasonsForReconcile.RemoveRange(Table6ReasonsForReconcileDeleteRow);
                        }
                    }
                }

                //Table 8
                List<Table8ReasonsForReconcile> Table8ReasonsForReconcileDeleteRow = new List<Table8ReasonsForReconcile>();
                Table8ReasonsForReconcileDeleteRow = DataSource.Table8_ReasonsForReconciled
                    .Where(x => (x.ReasonNo == "" || x.ReasonNo == null) && (x.ReasonsDescription == "" || x.ReasonsDescription == null))
                    .ToList();
                if (Table8ReasonsForReconcileDeleteRow != null)
                {
                    if (Table8ReasonsForReconcileDeleteRow.Count == 1)
                    {
                        DatabaseContext.dbGstr9cTable8ReasonsForReconcile.Remove(Table8ReasonsForReconcileDeleteRow.FirstOrDefault());
                    }
                    else if (Table8ReasonsForReconcileDeleteRow.Count > 0)
                    {
                        DatabaseContext.dbGstr9cTable8ReasonsForReconcile.RemoveRange(Table8ReasonsForReconcileDeleteRow);
                    }
                }

                //Table 10
                List<Table10ReasonsForReconcile> Table10ReasonsForReconcileDeleteRow = new List<Table10ReasonsForReconcile>();
                Table10ReasonsForReconcileDeleteRow = DataSource.Table10_ReasonsForReconciled
                    .Where(x => (x.ReasonNo == "" || x.ReasonNo == null) && (x.ReasonsDescription == "" || x.ReasonsDescription == null))
                    .ToList();
                if (Table10ReasonsForReconcileDeleteRow != null)
                {
                    if (Table10ReasonsForReconcileDeleteRow.Count == 1)
                    {
                        DatabaseContext.dbGstr9cTable10ReasonsForReconcile.Remove(Table10ReasonsForReconcileDeleteRow.FirstOrDefault());
                    }
                    else if (Table10ReasonsForReconcileDeleteRow.Count > 0)
                    {
                        DatabaseContext.dbGstr9cTable10ReasonsForReconcile.RemoveRange(Table10ReasonsForReconcileDeleteRow);
                    }
                }

                //Table 13
                List<Table13ReasonsForReconcile> Table13ReasonsForReconcileDeleteRow = new List<Table13ReasonsForReconcile>();
                Table13ReasonsForReconcileDeleteRow = DataSource.Table13_ReasonsForReconciled
                    .Where(x => (x.ReasonNo == "" || x.ReasonNo == null) && (x.ReasonsDescription == "" || x.ReasonsDescription == null))
                    .ToList();
                if (Table13ReasonsForReconcileDeleteRow != null)
                {
                    if (Table13ReasonsForReconcileDeleteRow.Count == 1)
                    {
                        DatabaseContext.dbGstr9cTable13ReasonsForReconcile.Remove(Table13ReasonsForReconcileDeleteRow.FirstOrDefault());
                    }
                    else if (Table13ReasonsForReconcileDeleteRow.Count > 0)
                    {
                        DatabaseContext.dbGstr9cTable13ReasonsForReconcile.RemoveRange(Table13ReasonsForReconcileDeleteRow);
                    }
                }

                //Table 15
                List<Table15ReasonsForReconcile> Table15ReasonsForReconcileDeleteRow = new List<Table15ReasonsForReconcile>();
                Table15ReasonsForReconcileDeleteRow = DataSource.Table15_ReasonsForReconciled
                    .Where(x => (x.ReasonNo == "" || x.ReasonNo == null) && (x.ReasonsDescription == "" || x.ReasonsDescription == null))
                    .ToList();
                if (Table15ReasonsForReconcileDeleteRow != null)
                {
                    if (Table15ReasonsForReconcileDeleteRow.Count == 1)
                    {
                        DatabaseContext.dbGstr9cTable15ReasonsForReconcile.Remove(Table15ReasonsForReconcileDeleteRow.FirstOrDefault());
                    }
                    else if (Table15ReasonsForReconcileDeleteRow.Count > 0)
                    {
                        DatabaseContext.dbGstr9cTable15ReasonsForReconcile.RemoveRange(Table15ReasonsForReconcileDeleteRow);
                    }
                }

                //DocumentUploadDetails
                List<Core.Gstr9C.DocumentUpload> DocumentUploadDetailsDeleteRow = new List<Core.Gstr9C.DocumentUpload>();
                // Document rows use DocumentName and DocumentType as their blank test, not the
                // reason fields used by the reconciliation tables.
                DocumentUploadDetailsDeleteRow = DataSource.DocumentUploadDetails
                    .Where(x => (x.DocumentName == "" || x.DocumentName == null) && (x.DocumentType == "" || x.DocumentType == null))
                    .ToList();
                if (DocumentUploadDetailsDeleteRow != null)
                {
                    if (DocumentUploadDetailsDeleteRow.Count == 1)
                    {
                        DatabaseContext.dbGstr9cDocumentUploadDetails.Remove(DocumentUploadDetailsDeleteRow.FirstOrDefault());
                    }
                    else if (DocumentUploadDetailsDeleteRow.Count > 0)
                    {
                        DatabaseContext.dbGstr9cDocumentUploadDetails.RemoveRange(DocumentUploadDetailsDeleteRow);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors are only logged, so the caller continues as if the blank rows had been
                // removed.
                Logger.Error(ex);
            }
        }
        #endregion
        #region---------------- Button Click Event---------------------------------------
        /// <summary>
        /// Builds a text-only filing confirmation and hands it to whoever subscribes to
        /// SendWhatsApp. With no subscriber, nothing is sent.
        /// </summary>
        private void btnSendWhatsApp_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The acknowledgement number serves as the sign that the return was filed, and the
                // message quotes it as the ARN.
                if (string.IsNullOrEmpty(ReturnAckNo))
                {
                    MessageBox.Show("Return Not Filed");
                    return;
                }
                // The placeholders take, in order, taxpayer name, GSTIN, financial year, return
                // date and acknowledgement number.
                string message = string.Format("Dear {0} ({1}) , Your GSTR-9C for F.Y.{2} has been filed on {3} with ARN {4} ", TaxPayerName, GSTIN, FY, ReturnDate, ReturnAckNo);
                // An empty base64data means no attachment travels with the message.
                SendWhatsApp?.Invoke(sender, new CiEntitySendWhatsAppMsgEventArgs()
                {
                    base64data = "",
                    WhatsAppMsgText = message,
                });

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        #endregion
        private void CurrencyTextBox_TextChanged(object sender, TextChangedEventArgs e)
        {

        }

        /// <summary>
        /// Each CalculateTotalTableN handler lets a grid or control event start the matching
        /// CalculateTotalForTableN. It passes null for both arguments, so that method must not rely
        /// on its sender or event args. Errors are logged to the progress panel instead of reaching
        /// the UI event loop.
        /// </summary>
        private void CalculateTotalTable5(object sender, EventArgs e)
        {
            try
            {
                CalculateTotalForTable5(null, null);
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
        }

        private void CalculateTotalTable7(object sender, EventArgs e)
        {
            try
            {
                CalculateTotalForTable7(null, null);
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
        }

        private void CalculateTotalTable9(object sender, EventArgs e)
        {
            try
            {
                CalculateTotalForTable9(null, null);
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
        }

        private void CalculateTotalTable12(object sender, EventArgs e)
        {
            try
            {
                CalculateTotalForTable12(null, null);
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
        }

        private void CalculateTotalTable14(object sender, EventArgs e)
        {
            try
            {
                CalculateTotalForTable14(null, null);
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }
        }

        /// <summary>
        /// Fetches the cash ledger balance for FilingPeriod through the current GstSession and
        /// copies it into ItcCashBalDetails. In an unlicensed build it shows a message and returns
        /// before any API call or progress state.
        /// </summary>
        private async void btnGetBalance_Click(object sender, RoutedEventArgs e)
        {
            if (!LicenseVersion)
            {
                MessageBox.Show("Facility available only in License Version of Software.");
                return;
            }
            try
            {
                // Clears the previous outcome text so a stale result is not shown while the new
                // request runs.
                ProgressPanel.apiLastAction = "";
                InProgress = true;

                // The await returns to the UI thread, so the field updates below run on the UI
                // thread.
                var Retval = await GetItcCashBalanceDataAsync(GstSession, FilingPeriod);
                // The outcome text is shown whether the call succeeded or failed.
                ProgressPanel.apiLastAction = Retval.TxnOutcome;
                if (Retval.IsSuccess)
                {
                    // Subscribers are notified before ItcCashBalDetails is updated, so during the
                    // event they still see the previous balances.
                    GetITCCashBalanceCompleted?.Invoke(this, Retval);

                    ProgressPanel.apiLastAction = Retval.TxnOutcome;
                    // A successful response with no object leaves the existing balance fields
                    // untouched.
                    if (Retval.RespObj != null)
                    {
                        // The existing ItcCashBalDetails instance is updated field by field
                        // instead of being replaced. For each tax head (cess, CGST, IGST, SGST)
                        // the tax, interest, penalty, fee, other and total balance values are
                        // copied as received, with no recalculation.
                        ItcCashBalDetails.BalanceAsOnDate = Retval.RespObj.BalanceAsOnDate;
                        ItcCashBalDetails.Cash_CessFee = Retval.RespObj.Cash_CessFee;
                        ItcCashBalDetails.Cash_CessInterest = Retval.RespObj.Cash_CessInterest;
                        ItcCashBalDetails.Cash_CessOther = Retval.RespObj.Cash_CessOther;
                        ItcCashBalDetails.Cash_CessPenality = Retval.RespObj.Cash_CessPenality;
                        ItcCashBalDetails.Cash_CessTax = Retval.RespObj.Cash_CessTax;
                        ItcCashBalDetails.Cash_CessTotalBalance = Retval.RespObj.Cash_CessTotalBalance;

                        ItcCashBalDetails.Cash_CgstFee = Retval.RespObj.Cash_CgstFee;
                        ItcCashBalDetails.Cash_CgstInterest = Retval.RespObj.Cash_CgstInterest;
                        ItcCashBalDetails.Cash_CgstOther = Retval.RespObj.Cash_CgstOther;
                        ItcCashBalDetails.Cash_CgstPenality = Retval.RespObj.Cash_CgstPenality;
                        ItcCashBalDetails.Cash_CgstTax = Retval.RespObj.Cash_CgstTax;
                        ItcCashBalDetails.Cash_CgstTotalBalance = Retval.RespObj.Cash_CgstTotalBalance;

                        ItcCashBalDetails.Cash_IgstFee = Retval.RespObj.Cash_IgstFee;
                        ItcCashBalDetails.Cash_IgstInterest = Retval.RespObj.Cash_IgstInterest;
                        ItcCashBalDetails.Cash_IgstOther = Retval.RespObj.Cash_IgstOther;
                        ItcCashBalDetails.Cash_IgstPenality = Retval.RespObj.Cash_IgstPenality;
                        ItcCashBalDetails.Cash_IgstTax = Retval.RespObj.Cash_IgstTax;
                        ItcCashBalDetails.Cash_IgstTotalBalance = Retval.RespObj.Cash_IgstTotalBalance;

                        ItcCashBalDetails.Cash_SgstFee = Retval.RespObj.Cash_SgstFee;
                        ItcCashBalDetails.Cash_SgstInterest = Retval.RespObj.Cash_SgstInterest;
                        ItcCashBalDetails.Cash_SgstOther = Retval.RespObj.Cash_SgstOther;
                        ItcCashBalDetails.Cash_SgstPenality = Retval.RespObj.Cash_SgstPenality;
                        ItcCashBalDetails.Cash_SgstTax = Retval.RespObj.Cash_SgstTax;
                        ItcCashBalDetails.Cash_SgstTotalBalance = Retval.RespObj.Cash_SgstTotalBalance;

                        // GSTIN and Gstr9CId are also taken from the response, overwriting
                        // whatever the local object held.
                        ItcCashBalDetails.GSTIN = Retval.RespObj.GSTIN;
                        ItcCashBalDetails.Gstr9CId = Retval.RespObj.Gstr9CId;

                    }
                }
            }
            catch (Exception ex)
            { Logger.DBError(ex, ProgressPanel); }

            // Sits outside the try, so the busy state is cleared after both success and a logged
            // exception.
            InProgress = false;
        }
        //OnlyGetItcCashBalance
        public async Task<TxnRespWithObj<Core.Gstr9C.ItcCashBalanceDetails>> GetItcCashBalanceDataAsync(APISession ApiSession, string ReturnPeriod)
        {
            // The ledger call is awaited on the UI thread, as it reads the screen's data and progress panel.
            TxnRespWithObj<Core.Gstr9C.ItcCashBalanceDetails> retObj = await RequestItcCashBalanceAsync(ApiSession);
            // Returns the ledger response unchanged. Success, outcome text and the response object
            // are all left for the caller to inspect.
            return retObj;
        }

        private void btnAutoSetOffWithAPI_Click(object sender, RoutedEventArgs e)
        {

        }
    }
}
