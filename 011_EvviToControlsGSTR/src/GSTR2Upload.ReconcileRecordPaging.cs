/*
 * Drives the page-by-page reconciliation of GSTR-2 B2B invoices and credit/debit notes in the
 * upload control. Each pager click first saves the record on screen: SaveB2BAction for invoices,
 * SaveCDNAction for notes. It then moves the pager position and rebuilds two models for the new
 * position: the ...AP model from DataSource rows, and the ...PR model from
 * DataSourcePurchaseRegister rows with the same number, CTIN and type. The save methods compare
 * the two models through the Mark...MismatchFlag methods and write the edited lines back to
 * DataSource rows through DatabaseContext. The models, mismatched lists and pager positions are
 * shared fields, so a page's models must be loaded before its save runs, and errors are shown in
 * MsgStatusBar rather than thrown.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Microsoft.Win32;
using GenerateUDIN;
using System.Threading.Tasks;
using EvviTo.Core;
using static EvviTo.Core.Gstr2;
using Syncfusion.UI.Xaml.Grid;
using EvviTo.Controls.Common;
using Syncfusion.XlsIO;
using Syncfusion.UI.Xaml.Grid.Converter;
using Syncfusion.Windows.Shared;
using System.Windows.Media.Animation;
using Newtonsoft.Json;
using System.IO.Compression;
using System.Data;
using System.Data.Entity;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {

        /// <summary>
        /// Storyboard started on InvoiceView or CdnView only after a Next click has saved the old
        /// record and loaded the new one, so the animation plays over the record already shown.
        /// </summary>
        private Storyboard sbPageNext;
        /// <summary>
        /// Counterpart of sbPageNext, started on CdnView after a Prev click has loaded the earlier
        /// note.
        /// </summary>
        private Storyboard sbPagePrev;
        #region Properties
        #endregion
        /// <summary>
        /// Saves the invoice shown in RecB2BInvAP back to DataSource. For Accept ("A") or Modify
        /// ("M") it first rebuilds RecB2BInvPR from the purchase register. It then marks the record
        /// Matched when MarkB2BMismatchFlag returns true, and finally copies every edited line onto
        /// its DataSource row.
        /// </summary>
        private async Task SaveRenconcilationB2BRecord()
        {
            MsgStatusBar.Text = "";

            try
            {
                // Stays at the enum's default value unless the comparison matches; only a Matched
                // result is written to the rows' ReconcilationFlag, so any other outcome leaves
                // the stored flag as it was.
                ReconcilationFlag RecFlag = default(ReconcilationFlag);

                // To save record which in GST JSON and not in Purchase Register and User select Accept or Modify 
                if (RecB2BInvAP.ActionFlag == "A" || RecB2BInvAP.ActionFlag == "M")
                {
                    // Number and CTIN are compared after upper-casing and trimming, so "inv-01 "
                    // and "INV-01" select the same purchase register rows; the invoice type must
                    // match exactly.
                    List<B2BInv> lstB2Bitems = DataSourcePurchaseRegister.B2BInvs.Where(p =>
                        p.InvoiceNum.ToUpper().Trim() == RecB2BInvAP.InvoiceNum.ToUpper().Trim()
                        && p.CTIN.ToUpper().Trim() == RecB2BInvAP.CTIN.ToUpper().Trim()
                        && p.InvoiceType == RecB2BInvAP.InvoiceType).ToList();

                    GSTR2B2BReconciliation rec = new GSTR2B2BReconciliation();
                    // When no purchase register row matches, RecB2BInvPR keeps the model loaded
                    // for this page, and the comparison below runs against that.
                    if (lstB2Bitems != null && lstB2Bitems != null && lstB2Bitems.Count() > 0)
                    {
                        rec.InvoiceNum = lstB2Bitems[0]?.InvoiceNum ?? "";
                        rec.CTIN = lstB2Bitems[0]?.CTIN ?? "";
                        rec.InvoiceType = lstB2Bitems[0]?.InvoiceType ?? "";

                        rec.b2bReconsile = new ObservableCollection<GSTR2B2BReconcile>();
                        foreach (B2BInv item in lstB2Bitems)
                        {
                            rec.b2bReconsile.Add(new GSTR2B2BReconcile
                            {
                                Id = item.Id,
                                ActionFlag = item.ActionFlag,
                                InvoiceDate = item.InvoiceDate,
                                InvoiceValue = item.InvoiceValue,
                                POS = item.POS,
                                ReverseCharge = item.ReverseCharge,
                                Rate = item.Rate,
                                TaxableValue = item.TaxableValue,
                                IGSTAmt = item.IGSTAmt,
                                CGSTAmt = item.CGSTAmt,
                                SGSTAmt = item.SGSTAmt,
                                InvCessAmt = item.InvCessAmt,
                                ITCEligibilityType = item.ITCEligibilityType,
                                TotalITCAvailableIGST = item.TotalITCAvailableIGST,
                                TotalITCAvailableCGST = item.TotalITCAvailableCGST,
                                TotalITCAvailableSGST = item.TotalITCAvailableSGST,
                                TotalITCAvailableCess = item.TotalITCAvailableCess
                            });
                        }

                        // Each matching purchase register row becomes one line of the rebuilt
                        // model, with the header values taken from the first row.
                        RecB2BInvPR = null;
                        RecB2BInvPR = rec;
                    }

                }

                // Only a true result changes anything here; a false result keeps the status text
                // that AssignB2bInvToRecModel derived from the stored flag.
                if (MarkB2BMismatchFlag(RecB2BInvAP, RecB2BInvPR))
                {
                    RecB2BInvAP.ReconcilationStatus = "Matched";
                    RecFlag = ReconcilationFlag.Matched;
                }


                //Save Reconciliation Information to Database
                List<B2BInv> lstB2bItems = DataSource.B2BInvs.Where(x => x.InvoiceNum.ToUpper().Trim() == RecB2BInvAP.InvoiceNum.ToUpper().Trim()
                && x.CTIN.ToUpper().Trim() == RecB2BInvAP.CTIN.ToUpper().Trim() && x.InvoiceType == RecB2BInvAP.InvoiceType).ToList();

                // Each line of the on-screen model is matched to a DataSource row by Id. A line
                // whose Id has no row leaves obj null, so the next assignment throws and the catch
                // reports it, while earlier lines stay saved.
                if (lstB2bItems != null)
                {
                    foreach (var item in RecB2BInvAP.b2bReconsile)
                    {
                        B2BInv obj = lstB2bItems.Where(x => x.Id == item.Id).FirstOrDefault();

                        if (RecFlag == ReconcilationFlag.Matched) { obj.ReconcilationFlag = Convert.ToByte(RecFlag); }
                        // The header's action flag replaces each line's own flag, so every row of
                        // the invoice ends up with the same action.
                        obj.ActionFlag = RecB2BInvAP.ActionFlag;
                        obj.CGSTAmt = item.CGSTAmt;
                        obj.IGSTAmt = item.IGSTAmt;
                        obj.InvCessAmt = item.InvCessAmt;
                        obj.InvoiceDate = item.InvoiceDate;
                        obj.InvoiceValue = item.InvoiceValue;
                        obj.ITCEligibilityType = item.ITCEligibilityType;
                        obj.POS = item.POS;
                        obj.Rate = item.Rate;
                        obj.ReverseCharge = item.ReverseCharge;
                        obj.SGSTAmt = item.SGSTAmt;
                        obj.TaxableValue = item.TaxableValue;
                        obj.TotalITCAvailableCess = item.TotalITCAvailableCess;
                        obj.TotalITCAvailableCGST = item.TotalITCAvailableCGST;
                        obj.TotalITCAvailableIGST = item.TotalITCAvailableIGST;
                        obj.TotalITCAvailableSGST = item.TotalITCAvailableSGST;

                        // Marking the entry Modified makes Entity Framework update all of its
                        // mapped columns. Saving inside the loop commits the rows one at a time
                        // rather than as one batch.
                        this.DatabaseContext.Entry(obj).State = EntityState.Modified;
                        await this.DatabaseContext.SaveChangesAsync();
                    }

                }

            }
            catch (Exception ex)
            {
                // Failures are shown in the status bar and not rethrown, so a caller cannot tell
                // from this call whether the rows were written.
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Ignores clicks when the pager is empty. Otherwise it saves the current invoice and, only
        /// when that step returns true, advances the pager and loads the invoice for the new
        /// position. The position is changed before loading because AssignB2bInvToRecModel reads
        /// the record at that 1-based position.
        /// </summary>
        private async void B2BPager_NextClick(object sender, EventArgs e)
        {
            MsgStatusBar.Text = "";

            try
            {
                if (B2BPager.Count == 0) { return; }

                // A false result keeps the user on the current page, and the edits stay unsaved.
                if (!await SaveB2BAction()) return;

                // Increment page No.
                B2BPager.Position = B2BPager.Position + 1;

                // With Page No., get record from list (lstMismatchedInvs), Query data from Database old invoice. 
                // Assign it to RecInvAP which (RecInvPR).

                AssignB2bInvToRecModel(B2BPager.Position);

                // Started after the new models are assigned, so the animation shows the next
                // invoice.
                sbPageNext.Begin(this.InvoiceView);

            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Does the same steps as SaveRenconcilationB2BRecord for the credit/debit note in
        /// RecCdnInvAP, keyed on note number, CTIN and note type. It writes the note fields back to
        /// DataSource.CreditDebits: reason, pre-GST regime, original invoice number and date, and
        /// note value.
        /// </summary>
        private async Task SaveRenconcilationCDNRecord()
        {
            try
            {
                MsgStatusBar.Text = "";

                // Stays at the enum default unless the comparison matches, so only a Matched
                // outcome is stored on the rows.
                ReconcilationFlag RecFlag = default(ReconcilationFlag);

                // To save record which in GST JSON and not in Purchase Register and User select Accept or Modify 
                if (RecCdnInvAP.ActionFlag == "A" || RecCdnInvAP.ActionFlag == "M")
                {
                    // Rebuilt here for A/M so the comparison sees DataSourcePurchaseRegister as it
                    // is now, including any change made by the purchase register call that
                    // SaveCDNAction can make just before this method. Keys are matched
                    // case-insensitively after trimming.
                    List<CreditDebit> lstCdnItems = DataSourcePurchaseRegister.CreditDebits.Where(p =>
                        p.NoteNum.ToUpper().Trim() == RecCdnInvAP.NoteNum.ToUpper().Trim()
                        && p.CTIN.ToUpper().Trim() == RecCdnInvAP.CTIN.ToUpper().Trim()
                        && p.NoteType == RecCdnInvAP.NoteType).ToList();

                    GSTR2CDNReconciliation rec = new GSTR2CDNReconciliation();
                    if (lstCdnItems != null && lstCdnItems != null && lstCdnItems.Count() > 0)
                    {
                        rec.NoteNum = lstCdnItems[0]?.NoteNum ?? "";
                        rec.CTIN = lstCdnItems[0]?.CTIN ?? "";
                        rec.NoteType = lstCdnItems[0]?.NoteType ?? "";

                        rec.cdnReconsile = new ObservableCollection<GSTR2CDNReconcile>();
                        foreach (CreditDebit item in lstCdnItems)
                        {
                            rec.cdnReconsile.Add(new GSTR2CDNReconcile
                            {
                                Id = item.Id,
                                ActionFlag = item.ActionFlag,
                                NoteDate = item.NoteDate,
                                Reason = item.Reason,
                                PreGSTRegime = item.PreGSTRegime,
                                InvoiceNum = item.InvoiceNum,
                                InvoiceDate = item.InvoiceDate,
                                NoteValue = item.NoteValue,
                                Rate = item.Rate,
                                TaxableValue = item.TaxableValue,
                                IGSTAmt = item.IGSTAmt,
                                CGSTAmt = item.CGSTAmt,
                                SGSTAmt = item.SGSTAmt,
                                InvCessAmt = item.InvCessAmt,
                                ITCEligibilityType = item.ITCEligibilityType,
                                TotalITCAvailableIGST = item.TotalITCAvailableIGST,
                                TotalITCAvailableCGST = item.TotalITCAvailableCGST,
                                TotalITCAvailableSGST = item.TotalITCAvailableSGST,
                                TotalITCAvailableCess = item.TotalITCAvailableCess
                            });
                        }
                        // Replaced only when rows were found; with none, the comparison uses the
                        // model loaded by AssignCdnInvToRecModel.
                        RecCdnInvPR = null;
                        RecCdnInvPR = rec;
                    }
                }


                // A true result marks the on-screen note Matched and lets the Matched flag reach
                // the database; false leaves the status as loaded.
                if (MarkCDNMismatchFlag(RecCdnInvAP, RecCdnInvPR))
                {
                    RecCdnInvAP.ReconcilationStatus = "Matched";
                    RecFlag = ReconcilationFlag.Matched;
                }

                //Save Reconciliation Information to Database
                List<CreditDebit> lstCdnItem = DataSource.CreditDebits.Where(x => x.NoteNum.ToUpper().Trim() == RecCdnInvAP.NoteNum.ToUpper().Trim()
                && x.CTIN.ToUpper().Trim() == RecCdnInvAP.CTIN.ToUpper().Trim() && x.NoteType == RecCdnInvAP.NoteType).ToList();

                // Lines are matched to DataSource rows by Id. A missing Id throws on the first
                // assignment, and the catch reports it after earlier lines were already saved.
                if (lstCdnItem != null)
                {
                    foreach (var item in RecCdnInvAP.cdnReconsile)
                    {
                        CreditDebit obj = lstCdnItem.Where(x => x.Id == item.Id).FirstOrDefault();

                        if (RecFlag == ReconcilationFlag.Matched) { obj.ReconcilationFlag = Convert.ToByte(RecFlag); }
                        // The header's action flag overwrites every line's flag, so all rows of
                        // the note carry the same action.
                        obj.ActionFlag = RecCdnInvAP.ActionFlag;
                        obj.CGSTAmt = item.CGSTAmt;
                        obj.IGSTAmt = item.IGSTAmt;
                        obj.InvCessAmt = item.InvCessAmt;
                        obj.InvoiceDate = item.InvoiceDate;
                        obj.InvoiceNum = item.InvoiceNum;
                        obj.ITCEligibilityType = item.ITCEligibilityType;
                        obj.NoteDate = item.NoteDate;
                        obj.NoteValue = item.NoteValue;
                        obj.PreGSTRegime = item.PreGSTRegime;
                        obj.Rate = item.Rate;
                        obj.Reason = item.Reason;
                        obj.SGSTAmt = item.SGSTAmt;
                        obj.TaxableValue = item.TaxableValue;
                        obj.TotalITCAvailableCess = item.TotalITCAvailableCess;
                        obj.TotalITCAvailableCGST = item.TotalITCAvailableCGST;
                        obj.TotalITCAvailableIGST = item.TotalITCAvailableIGST;
                        obj.TotalITCAvailableSGST = item.TotalITCAvailableSGST;

                        // Each row is updated in full and committed on its own before the next
                        // line is handled.
                        this.DatabaseContext.Entry(obj).State = EntityState.Modified;
                        await this.DatabaseContext.SaveChangesAsync();
                    }

                }

            }
            catch (Exception ex)
            {
                // Errors are reported here and swallowed, so SaveCDNAction still continues and
                // returns true.
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Saves the note on screen, then steps back one position and loads that note. No lower
        /// bound is checked here, but AssignCdnInvToRecModel returns without change for positions
        /// at or below zero. If the position reaches 0, the previous models stay on screen.
        /// </summary>
        private async void CDNPager_PrevClick(object sender, EventArgs e)
        {
            MsgStatusBar.Text = "";

            try
            {
                // A validation failure returns before the position changes, so the user stays on
                // the same note.
                if (!await SaveCDNAction()) return;

                // Decrement page No.
                CDNPager.Position = CDNPager.Position - 1;

                // With Page No., get record from list (lstMismatchedInvoice), Query data from Database old invoice. 
                // Assign it to RecInvAP which (RecInvPR).
                AssignCdnInvToRecModel(CDNPager.Position);

                // Started after loading, so the backward animation shows the earlier note.
                sbPagePrev.Begin(this.CdnView);

            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Saves the current note, advances one position and loads that note, unless the pager
        /// already stands at its last position.
        /// </summary>
        private async void CDNPager_NextClick(object sender, EventArgs e)
        {
            MsgStatusBar.Text = "";

            try
            {
                // With Count 5, a click at position 5 returns at once without saving. At position
                // 4, the note is saved and position 5 loads lstMismatchedCdnInvs[4].
                if (CDNPager.Position == CDNPager.Count) { return; }

                // Returns without moving when a line lacks an ITC eligibility type.
                if (!await SaveCDNAction()) return;

                // Increment page No.
                CDNPager.Position = CDNPager.Position + 1;

                // With Page No., get record from list (lstMismatchedInvs), Query data from Database old invoice. 
                // Assign it to RecInvAP which (RecInvPR).
                AssignCdnInvToRecModel(CDNPager.Position);

                // Started only after the new note is assigned to RecCdnInvAP and RecCdnInvPR.
                sbPageNext.Begin(this.CdnView);

            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Runs before every page change. If any line of the current note has no ITC eligibility
        /// type, it shows a message and returns without saving, and the pager handlers then keep the
        /// page. The check is skipped when RecCdnInvAP is null, yet the ActionFlag test below still
        /// reads it.
        /// </summary>
        private async Task<bool> SaveCDNAction()
        {
            try
            {
                if (RecCdnInvAP != null)
                {
                    // Validation if ITC Eligibility Type Not Select
                    if (RecCdnInvAP.cdnReconsile.Where(x => string.IsNullOrEmpty(x.ITCEligibilityType)).Count() > 0)
                    {
                        MessageBox.Show("ITC Eligibility Type Not Selected. It is mandatory.");
                        return false;
                    }
                }

                // The prompt appears only for Accept or Modify on notes not already Matched.
                // Answering No skips the purchase register update but still saves the
                // reconciliation below.
                if (RecCdnInvAP.ActionFlag == "A" || RecCdnInvAP.ActionFlag == "M")
                {
                    if (RecCdnInvAP.ReconcilationStatus != "Matched")
                    {
                        // To save record which in GST JSON and not in Purchase Register and User select Accept or Modify
                        if (MessageBox.Show("Do you want to update Accepted / Modified record in Saved Data (i.e. Purchase Register)?", "Update in Saved Data (i.e. Purchase Register)?", MessageBoxButton.YesNo, MessageBoxImage.Question) == MessageBoxResult.Yes)
                        {
                            await ReconcilationSaveCDNRecInPurchaseRegister();
                        }
                    }
                }


                // Runs after the optional purchase register update, so its rebuild of RecCdnInvPR
                // reads DataSourcePurchaseRegister after that update.
                await SaveRenconcilationCDNRecord();
            }
            catch (Exception ex)
            {
                // Reports errors from the prompt and the purchase register call; the method still
                // returns true afterwards.
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
            // Also reached after an exception has been reported, so an error while saving still
            // lets the pager move on.
            return true;
        }

        /// <summary>
        /// Loads the note at a 1-based pager position into RecCdnInvAP from DataSource and into
        /// RecCdnInvPR from the purchase register, then runs MarkCDNMismatchFlag over the pair.
        /// Both models are built fresh, so edits from the previous page survive only through the
        /// save that ran before this call.
        /// </summary>
        private void AssignCdnInvToRecModel(int Pos)
        {
            MsgStatusBar.Text = "";
            try
            {
                // Positions at or below zero and an empty mismatch list leave the current models
                // unchanged.
                if (Pos <= 0 || lstMismatchedCdnInvs.Count == 0) { return; }

                // Pager positions start at 1 and the list at 0, so position 3 reads
                // lstMismatchedCdnInvs[2].
                Pos = Pos - 1;
                ReconcilationListItem recListItem = lstMismatchedCdnInvs[Pos];

                // Each matching row becomes one line of the model. An empty result makes
                // lstCdnItem[0] throw, and the catch reports it without replacing either model.
                List<CreditDebit> lstCdnItem = DataSource.CreditDebits.Where(p =>
                    p.NoteNum.ToUpper().Trim() == recListItem.InvOrNoteNo.ToUpper().Trim()
                    && p.CTIN.ToUpper().Trim() == recListItem.CTIN.ToUpper().Trim()
                    && p.NoteType == recListItem.InvOrNoteType).ToList();

                GSTR2CDNReconciliation rec = new GSTR2CDNReconciliation();
                GSTR2CDNReconciliation recPR = new GSTR2CDNReconciliation();
                if (lstCdnItem != null)
                {


                    // The status text comes from the first row's stored flag alone, and a null
                    // flag is treated as 0. The flags of the other rows are not consulted.
                    switch (lstCdnItem[0]?.ReconcilationFlag ?? 0)
                    {
                        case (byte)ReconcilationFlag.Matched:
                            rec.ReconcilationStatus = "Matched";
                            break;
                        case (byte)ReconcilationFlag.Mismatch:
                            rec.ReconcilationStatus = "Mismatch";
                            break;
                        case (byte)ReconcilationFlag.NotInSavedData:
                            rec.ReconcilationStatus = "Not In Saved Data";
                            break;
                        case (byte)ReconcilationFlag.NotInGSTAutoFill:
                            rec.ReconcilationStatus = "NotInGST (Copied Saved Data)";
                            break;
                        default:
                            rec.ReconcilationStatus = "";
                            break;
                    }

                    rec.NoteNum = lstCdnItem[0]?.NoteNum ?? "";
                    rec.CTIN = lstCdnItem[0]?.CTIN ?? "";
                    rec.NoteType = lstCdnItem[0]?.NoteType ?? "";

                    rec.cdnReconsile = new ObservableCollection<GSTR2CDNReconcile>();
                    // The header's action flag comes from the first row. Each line keeps its own,
                    // but saving later writes the header flag to all rows.
                    rec.ActionFlag = lstCdnItem[0]?.ActionFlag ?? "";
                    foreach (CreditDebit item in lstCdnItem)
                    {
                        rec.cdnReconsile.Add(new GSTR2CDNReconcile
                        {
                            Id = item.Id,
                            CheckSum = item.CheckSum,
                            ActionFlag = item.ActionFlag,
                            NoteDate = item.NoteDate,
                            Reason = item.Reason,
                            PreGSTRegime = item.PreGSTRegime,
                            InvoiceNum = item.InvoiceNum,
                            InvoiceDate = item.InvoiceDate,
                            NoteValue = item.NoteValue,
                            Rate = item.Rate,
                            TaxableValue = item.TaxableValue,
                            IGSTAmt = item.IGSTAmt,
                            CGSTAmt = item.CGSTAmt,
                            SGSTAmt = item.SGSTAmt,
                            InvCessAmt = item.InvCessAmt,
                            ITCEligibilityType = item.ITCEligibilityType,
                            TotalITCAvailableIGST = item.TotalITCAvailableIGST,
                            TotalITCAvailableCGST = item.TotalITCAvailableCGST,
                            TotalITCAvailableSGST = item.TotalITCAvailableSGST,
                            TotalITCAvailableCess = item.TotalITCAvailableCess
                        });
                    }


                    // When the stored flag says the note is not in saved data, or
                    // DataSourcePurchaseRegister is null, no lookup is made and recPR stays the
                    // freshly constructed model.
                    if (lstCdnItem[0].ReconcilationFlag != Convert.ToByte(ReconcilationFlag.NotInSavedData)
                        && DataSourcePurchaseRegister != null)
                    {
                        List<CreditDebit> lstCdnItem2 = DataSourcePurchaseRegister.CreditDebits.Where(p =>
                     p.NoteNum.ToUpper().Trim() == recListItem.InvOrNoteNo.ToUpper().Trim()
                     && p.CTIN.ToUpper().Trim() == recListItem.CTIN.ToUpper().Trim()
                     && p.NoteType == recListItem.InvOrNoteType).ToList();

                        // An empty purchase register result makes lstCdnItem2[0] throw. The catch
                        // reports it, and neither model is replaced.
                        if (lstCdnItem2 != null)
                        {
                            recPR.NoteNum = lstCdnItem2[0]?.NoteNum ?? "";
                            recPR.CTIN = lstCdnItem2[0]?.CTIN ?? "";
                            recPR.NoteType = lstCdnItem2[0]?.NoteType ?? "";

                            recPR.cdnReconsile = new ObservableCollection<GSTR2CDNReconcile>();
                            foreach (CreditDebit item in lstCdnItem2)
                            {
                                recPR.cdnReconsile.Add(new GSTR2CDNReconcile
                                {
                                    Id = item.Id,
                                    CheckSum = item.CheckSum,
                                    ActionFlag = item.ActionFlag,
                                    NoteDate = item.NoteDate,
                                    Reason = item.Reason,
                                    PreGSTRegime = item.PreGSTRegime,
                                    InvoiceNum = item.InvoiceNum,
                                    InvoiceDate = item.InvoiceDate,
                                    NoteValue = item.NoteValue,
                                    Rate = item.Rate,
                                    TaxableValue = item.TaxableValue,
                                    IGSTAmt = item.IGSTAmt,
                                    CGSTAmt = item.CGSTAmt,
                                    SGSTAmt = item.SGSTAmt,
                                    InvCessAmt = item.InvCessAmt,
                                    ITCEligibilityType = item.ITCEligibilityType,
                                    TotalITCAvailableIGST = item.TotalITCAvailableIGST,
                                    TotalITCAvailableCGST = item.TotalITCAvailableCGST,
                                    TotalITCAvailableSGST = item.TotalITCAvailableSGST,
                                    TotalITCAvailableCess = item.TotalITCAvailableCess
                                });
                            }
                        }
                    }

                    // Called with the two fresh models before they are assigned; its boolean
                    // result is not used here.
                    MarkCDNMismatchFlag(rec, recPR);

                    // Assigned only after both models are complete, so a failure above keeps the
                    // previous page's models on screen.
                    RecCdnInvAP = null;
                    RecCdnInvAP = rec;

                    RecCdnInvPR = null;
                    RecCdnInvPR = recPR;

                }
            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Invoice counterpart of AssignCdnInvToRecModel. It loads the invoice at a 1-based pager
        /// position into RecB2BInvAP from DataSource and into RecB2BInvPR from the purchase
        /// register, keyed on invoice number, CTIN and invoice type.
        /// </summary>
        private void AssignB2bInvToRecModel(int Pos)
        {
            MsgStatusBar.Text = "";
            try
            {
                // Positions at or below zero and an empty mismatch list return without touching
                // the current models.
                if (Pos <= 0 || lstMismatchedB2bInvs.Count == 0) { return; }

                // Converts the 1-based pager position to a list index, so position 1 reads
                // lstMismatchedB2bInvs[0].
                Pos = Pos - 1;
                ReconcilationListItem recListItem = lstMismatchedB2bInvs[Pos];

                // Each matching row becomes one invoice line. With no match, lstB2Bitems[0] throws
                // and the catch reports it, leaving the models unchanged.
                List<B2BInv> lstB2Bitems = DataSource.B2BInvs.Where(p =>
                    p.InvoiceNum.ToUpper().Trim() == recListItem.InvOrNoteNo.ToUpper().Trim()
                    && p.CTIN.ToUpper().Trim() == recListItem.CTIN.ToUpper().Trim()
                    && p.InvoiceType == recListItem.InvOrNoteType).ToList();

                GSTR2B2BReconciliation rec = new GSTR2B2BReconciliation();
                GSTR2B2BReconciliation recPR = new GSTR2B2BReconciliation();
                if (lstB2Bitems != null)
                {


                    // The status text depends on the first row's stored flag only, with null
                    // treated as 0.
                    switch (lstB2Bitems[0]?.ReconcilationFlag ?? 0)
                    {
                        case (byte)ReconcilationFlag.Matched:
                            rec.ReconcilationStatus = "Matched";
                            break;
                        case (byte)ReconcilationFlag.Mismatch:
                            rec.ReconcilationStatus = "Mismatch";
                            break;
                        case (byte)ReconcilationFlag.NotInSavedData:
                            rec.ReconcilationStatus = "Not In Saved Data";
                            break;
                        case (byte)ReconcilationFlag.NotInGSTAutoFill:
                            rec.ReconcilationStatus = "NotInGST (Copied Saved Data)";
                            break;
                        default:
                            rec.ReconcilationStatus = "";
                            break;
                    }

                    rec.InvoiceNum = lstB2Bitems[0]?.InvoiceNum ?? "";
                    rec.CTIN = lstB2Bitems[0]?.CTIN ?? "";
                    rec.InvoiceType = lstB2Bitems[0]?.InvoiceType?.ToString() ?? "";

                    // The header's action flag is taken from the first row;
                    // SaveRenconcilationB2BRecord later writes it back to every row.
                    rec.ActionFlag = lstB2Bitems[0]?.ActionFlag?.ToString() ?? "";
                    rec.b2bReconsile = new ObservableCollection<GSTR2B2BReconcile>();
                    foreach (B2BInv item in lstB2Bitems)
                    {
                        rec.b2bReconsile.Add(new GSTR2B2BReconcile
                        {
                            Id = item.Id,
                            CheckSum = item.CheckSum,
                            ActionFlag = item.ActionFlag,
                            InvoiceDate = item.InvoiceDate,
                            InvoiceValue = item.InvoiceValue,
                            POS = item.POS,
                            ReverseCharge = item.ReverseCharge,
                            Rate = item.Rate,
                            TaxableValue = item.TaxableValue,
                            IGSTAmt = item.IGSTAmt,
                            CGSTAmt = item.CGSTAmt,
                            SGSTAmt = item.SGSTAmt,
                            InvCessAmt = item.InvCessAmt,
                            ITCEligibilityType = item.ITCEligibilityType,
                            TotalITCAvailableIGST = item.TotalITCAvailableIGST,
                            TotalITCAvailableCGST = item.TotalITCAvailableCGST,
                            TotalITCAvailableSGST = item.TotalITCAvailableSGST,
                            TotalITCAvailableCess = item.TotalITCAvailableCess
                        });
                    }


                    // The purchase register is searched only when the stored flag is not
                    // NotInSavedData and a purchase register source exists. Otherwise recPR stays
                    // freshly constructed.
                    if (lstB2Bitems[0].ReconcilationFlag != Convert.ToByte(ReconcilationFlag.NotInSavedData)
                        && DataSourcePurchaseRegister != null)
                    {
                        List<B2BInv> lstB2Bitems2 = DataSourcePurchaseRegister.B2BInvs.Where(p =>
                        p.InvoiceNum.ToUpper().Trim() == recListItem.InvOrNoteNo.ToUpper().Trim()
                        && p.CTIN.ToUpper().Trim() == recListItem.CTIN.ToUpper().Trim()
                        && p.InvoiceType == recListItem.InvOrNoteType).ToList();

                        // An empty purchase register result throws here. The catch reports it, and
                        // neither model is replaced.
                        recPR.InvoiceNum = lstB2Bitems2[0]?.InvoiceNum ?? "";
                        recPR.CTIN = lstB2Bitems2[0]?.CTIN ?? "";
                        recPR.InvoiceType = lstB2Bitems2[0]?.InvoiceType?.ToString() ?? "";

                        recPR.b2bReconsile = new ObservableCollection<GSTR2B2BReconcile>();
                        foreach (B2BInv item in lstB2Bitems2)
                        {
                            recPR.b2bReconsile.Add(new GSTR2B2BReconcile
                            {
                                Id = item.Id,
                                CheckSum = item.CheckSum,
                                ActionFlag = item.ActionFlag,
                                InvoiceDate = item.InvoiceDate,
                                InvoiceValue = item.InvoiceValue,
                                POS = item.POS,
                                ReverseCharge = item.ReverseCharge,
                                Rate = item.Rate,
                                TaxableValue = item.TaxableValue,
                                IGSTAmt = item.IGSTAmt,
                                CGSTAmt = item.CGSTAmt,
                                SGSTAmt = item.SGSTAmt,
                                InvCessAmt = item.InvCessAmt,
                                ITCEligibilityType = item.ITCEligibilityType,
                                TotalITCAvailableIGST = item.TotalITCAvailableIGST,
                                TotalITCAvailableCGST = item.TotalITCAvailableCGST,
                                TotalITCAvailableSGST = item.TotalITCAvailableSGST,
                                TotalITCAvailableCess = item.TotalITCAvailableCess
                            });
                        }
                    }

                    // Runs over the two new models before they are published; its boolean result
                    // is ignored here.
                    MarkB2BMismatchFlag(rec, recPR);

                    // Both models are replaced together at the end, so a failure earlier in the
                    // method leaves the previous invoice on screen.
                    RecB2BInvAP = null;
                    RecB2BInvAP = rec;

                    RecB2BInvPR = null;
                    RecB2BInvPR = recPR;

                }
            }
            catch (Exception ex)
            {
                MsgStatusBar.Text = Logger.ErrorMsg(ex);
            }
        }
    }
}
