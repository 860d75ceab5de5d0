/*
 * Saves the GSTR4 upload screen's data and recalculates its row totals. A save click first saves
 * the return status data and then the GSTR4 data, raising a begin and a completed event around
 * each stage. It then recomputes TotalAmount across the DataSource collections and adds blank
 * rows. A static change handler locks or unlocks the turnover input and nine editable controls,
 * depending on whether ReturnStatus reports a filed or submitted return. On load, the filing
 * period and financial year are copied into the shared GstSession.
 */
using Newtonsoft.Json;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR4 Upload UC
    /// </summary>

    public partial class GSTR4Upload : ApiUCBase
    {
        #region Properties

        /// <summary>
        /// Static handler with the shape of a dependency property change callback; d is cast to
        /// this control to reach its instance fields. The test uses string.Contains, which is
        /// case-sensitive, so "Return Filed" or "Submitted" anywhere in the status locks editing,
        /// while "return filed" in lower case does not. A null status fails both tests through ??
        /// false and falls to the unlock branch.
        /// </summary>
        private static void ReturnStatusCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var rtrn = (GSTR4Upload)d;
            if ((rtrn?.ReturnStatus?.Contains("Return Filed") ?? false) || (rtrn?.ReturnStatus?.Contains("Submitted") ?? false))
            {
                // For a filed or submitted return, the turnover input is disabled and every listed
                // control becomes read-only.
                rtrn.docTurnover.IsEnabled = false;
                rtrn.sfb2binv.AllowEditing = false;
                rtrn.sfb2bur.AllowEditing = false;
                rtrn.sfimps.AllowEditing = false;
                rtrn.sfcdninv.AllowEditing = false;
                rtrn.sfcdnurinv.AllowEditing = false;
                rtrn.sftxos.AllowEditing = false;
                rtrn.sfAT.AllowEditing = false;
                rtrn.sfAdadj.AllowEditing = false;
                rtrn.sfTDS.AllowEditing = false;

            }
            else
            {
                // Any other status, including null, re-enables the same set of controls. Both
                // branches must list the same controls, or one control would stay stuck after the
                // status changes.
                rtrn.docTurnover.IsEnabled = true;
                rtrn.sfb2binv.AllowEditing = true;
                rtrn.sfb2bur.AllowEditing = true;
                rtrn.sfimps.AllowEditing = true;
                rtrn.sfcdninv.AllowEditing = true;
                rtrn.sfcdnurinv.AllowEditing = true;
                rtrn.sftxos.AllowEditing = true;
                rtrn.sfAT.AllowEditing = true;
                rtrn.sfAdadj.AllowEditing = true;
                rtrn.sfTDS.AllowEditing = true;
            }

        }



        #endregion

        #region DependencyProperty

        /// <summary>
        /// Private CLR wrapper over signIDDescProperty. Reads and writes go through the dependency
        /// property store, so bindings on that property see them.
        /// </summary>
        private string signIDDesc
        {
            get { return (string)GetValue(signIDDescProperty); }
            set { SetValue(signIDDescProperty, value); }
        }

        #endregion

        #region Events

        /// <summary>
        /// Plain EventHandler events that hosts can hook before and after each stage. In this file
        /// only the four save events are raised, all by btnSave_Click.
        /// </summary>
        public event EventHandler SaveDataBegin,
            SaveDataCompleted,
            LoadDataBegin,
            LoadDataCompleted,
            FYChanged,
            CheckReturnStatusCompleted,
            SaveReturnStatusDataBegin,
            SaveReturnStatusDataCompleted,
            LoadReturnStatusDataBegin,
            LoadReturnStatusDataCompleted,
            UploadDataCompleted,
            DownloadDataCompleted,
            GetITCCashBalanceCompleted,
            SubmitGSTR4Completed,
            LoadReturnAckNo;

        /// <summary>
        /// Declared async void so it can serve as a click handler. Every exception must therefore
        /// be caught here, because none can reach a caller.
        /// </summary>
        private async void btnSave_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // The return status is saved before the GSTR4 data, and each await finishes before
                // the next stage starts. An exception in SaveReturnStatusData skips its completed
                // event, the GSTR4 save, the totals and the blank rows, and is only logged.
                SaveReturnStatusDataBegin?.Invoke(sender, e);
                await SaveReturnStatusData();
                SaveReturnStatusDataCompleted?.Invoke(sender, e);

                SaveDataBegin?.Invoke(sender, e);
                await SaveGSTR4Data();
                SaveDataCompleted?.Invoke(sender, e);
                // Totals are recomputed after the save, so rows with an Id above zero get fresh
                // TotalAmount values before blank rows are added.
                LoadTotal(this);
                AddBlankRows(this);

            }
            catch (Exception ex)
            {
                // Errors are logged and swallowed. The user sees no failure, and completed events
                // for unfinished stages are not raised.
                Logger.Error(ex);
            }
        }
        #endregion

        /// <summary>
        /// Copies this control's FilingPeriod and FY into the shared session on load, so later
        /// session-based calls use this screen's period. Nothing happens when there is no session.
        /// </summary>
        private void ApiUCBase_Loaded(object sender, RoutedEventArgs e)
        {
            if (GstSession != null)
            {
                GstSession.ReturnPeriod = FilingPeriod;
                GstSession.ReturnFilingFY = FY;
            }
        }

        /// <summary>
        /// Recomputes TotalAmount for each row of every non-null DataSource collection, skipping
        /// rows whose Id is zero or negative. Missing amounts count as 0: a B2B invoice with
        /// taxable 1000, IGST 180, no SGST or CGST and cess 10 gets 1000 + 180 + 0 + 0 + 10 = 1190.
        /// A null collection is skipped; a null DataSource throws, and the error is logged.
        /// </summary>
        private void LoadTotal(GSTR4Upload gstr4upload)
        {
            try
            {
                // B2B invoices and their amendments, and the unregistered purchases below with
                // theirs, add the taxable value, all three tax heads and cess.
                if (gstr4upload.DataSource.B2BInvs != null)
                {
                    foreach (var item in gstr4upload.DataSource.B2BInvs)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }

                    }
                }
                if (gstr4upload.DataSource.B2BAInvs != null)
                {
                    foreach (var item in gstr4upload.DataSource.B2BAInvs)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }
                if (gstr4upload.DataSource.B2burs != null)
                {
                    foreach (var item in gstr4upload.DataSource.B2burs)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }

                    }
                }
                if (gstr4upload.DataSource.B2burAs != null)
                {
                    foreach (var item in gstr4upload.DataSource.B2burAs)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }

                    }
                }

                // Import of services adds only the taxable value, cess and IGST, leaving out SGST
                // and CGST. For example, 500 + 5 + 90 = 595.
                if (gstr4upload.DataSource.ImportServices != null)
                {
                    foreach (var item in gstr4upload.DataSource.ImportServices)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0) + (item?.IGSTAmt ?? 0);
                        }

                    }
                }


                if (gstr4upload.DataSource.ImportServiceAmedments != null)
                {
                    foreach (var item in gstr4upload.DataSource.ImportServiceAmedments)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0) + (item?.IGSTAmt ?? 0);
                        }

                    }
                }
                // Credit and debit notes, registered and unregistered and their amendments, use
                // the same five-part sum as B2B.
                if (gstr4upload.DataSource.CreditDebits != null)
                {
                    foreach (var item in gstr4upload.DataSource.CreditDebits)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }

                    }
                }
                if (gstr4upload.DataSource.CreditDebitAmedments != null)
                {
                    foreach (var item in gstr4upload.DataSource.CreditDebitAmedments)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }

                    }
                }

                if (gstr4upload.DataSource.CreditDebitsUnregister != null)
                {
                    foreach (var item in gstr4upload.DataSource.CreditDebitsUnregister)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }

                    }
                }
                if (gstr4upload.DataSource.CDNURA != null)
                {
                    foreach (var item in gstr4upload.DataSource.CDNURA)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }

                    }
                }
                // Tax on outward supply totals Turnover with SGST and CGST only, with no IGST or
                // cess. For example, 20000 + 100 + 100 = 20200.
                if (gstr4upload.DataSource.TaxOnOutwardSupply != null)
                {
                    foreach (var item in gstr4upload.DataSource.TaxOnOutwardSupply)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.Turnover ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0);
                        }

                    }
                }

                if (gstr4upload.DataSource.TaxOnOutwardSupplyAmedment != null)
                {
                    foreach (var item in gstr4upload.DataSource.TaxOnOutwardSupplyAmedment)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.Turnover ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0);
                        }

                    }
                }
                // Advances use the advance amount in place of the taxable value: the received
                // amount here and the adjusted amount below, plus all taxes and cess.
                if (gstr4upload.DataSource.AdvTaxPaidForReverseCharge != null)
                {
                    foreach (var item in gstr4upload.DataSource.AdvTaxPaidForReverseCharge)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.AdvanceReceivedAmt ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }

                    }
                }
                if (gstr4upload.DataSource.AdvTaxPaidForReverseChargeAmedment != null)
                {
                    foreach (var item in gstr4upload.DataSource.AdvTaxPaidForReverseChargeAmedment)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.AdvanceReceivedAmt ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }

                    }
                }
                if (gstr4upload.DataSource.AdvanceAdjusted != null)
                {
                    foreach (var item in gstr4upload.DataSource.AdvanceAdjusted)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.AdvanceAdjustedAmt ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }

                    }
                }
                if (gstr4upload.DataSource.AdvanceAdjustedAmedment != null)
                {
                    foreach (var item in gstr4upload.DataSource.AdvanceAdjustedAmedment)
                    {
                        if (item.Id > 0)
                        {
                            item.TotalAmount = (item?.AdvanceAdjustedAmt ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }

                    }
                }
            }
            catch (Exception ex)
            {
                // An exception stops the remaining collections. Collections already processed keep
                // their new totals, while later ones keep their old values. The error is passed to
                // DBError with ProgressPanel.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }

}
