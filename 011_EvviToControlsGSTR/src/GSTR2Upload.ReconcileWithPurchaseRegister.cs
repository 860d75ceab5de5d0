/*
 * Reconciles dsRD against dsPR for B2B invoices and credit/debit notes, setting ReconcilationFlag
 * on each dsRD row: 1 for a full match, 2 for a partial or key-only match, 3 when dsPR has no row
 * with that CTIN and invoice or note number, and 4 for dsPR rows copied into dsRD because dsRD
 * lacks them. The B2B section and the note section each run two passes in order. The first pass
 * flags the existing dsRD rows and, on a full match, pulls ITC eligibility and ITC amounts from
 * dsPR. The second pass appends the dsPR rows that have no dsRD counterpart. Only dsRD is written;
 * dsPR is only read.
 */
using System;
using System.Threading.Tasks;
using System.Runtime.CompilerServices;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Data;
using Newtonsoft.Json;
using System.Windows.Documents;
using static EvviTo.Core.Gstr2;
using System.Windows.Media.Animation;
using System.Linq;
using System.Windows;
using System.Media;
using EvviTo.API;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR2Upload.xaml
    /// </summary>
    public partial class GSTR2Upload : ApiUCBase
    {
        public async Task ReconcileWithPurchaseRegister(EvviTo.Core.Gstr2 dsPR, EvviTo.Core.Gstr2 dsRD)
        {
            try
            {
                // The caller gets an unfinished task back at once. The rest of the method then
                // resumes after about 10 ms on the captured context, if there is one, so the work
                // is not moved to a background thread.
                await Task.Delay(10);

                // Only rows whose ITCEligibilityType is still null are examined, so rows already
                // filled by an earlier call keep their flag and amounts.
                foreach (var rdB2b in dsRD?.B2BInvs?.Where(s => s.ITCEligibilityType == null))
                {
                    // The first tier needs the same CTIN, invoice number and rate, plus at least
                    // one tax head above zero on both sides. Example: a dsPR row with CTIN X,
                    // invoice 101, rate 18 and IGST 180, and a dsRD row with the same key and IGST
                    // 170, pass this test because both IGST values are above zero. The full-match
                    // test below then fails on 170 versus 180, which gives flag 2. A row whose
                    // four ITC heads are all zero on either side can never pass this tier.
                    if (dsPR.B2BInvs.Where(pr => pr.CTIN == rdB2b.CTIN && pr.InvoiceNum == rdB2b.InvoiceNum && pr.Rate == rdB2b.Rate && ((pr.TotalITCAvailableIGST > 0 && rdB2b.TotalITCAvailableIGST > 0) || (pr.TotalITCAvailableCGST > 0 && rdB2b.TotalITCAvailableCGST > 0) || (pr.TotalITCAvailableSGST > 0 && rdB2b.TotalITCAvailableSGST > 0) || (pr.TotalITCAvailableCess > 0 && rdB2b.TotalITCAvailableCess > 0))).Count() > 0)
                    {

                        // v is not changed anywhere in this method, so the flag chosen below
                        // depends only on f.
                        bool v = true;
                        bool f;
                        // For a full match, the taxable value and every tax head must also be
                        // equal.
                        if (dsPR.B2BInvs.Where(pr => pr.CTIN == rdB2b.CTIN && pr.InvoiceNum == rdB2b.InvoiceNum && pr.Rate == rdB2b.Rate && pr.TaxableValue == rdB2b.TaxableValue && (pr.TotalITCAvailableIGST == rdB2b.TotalITCAvailableIGST) && (pr.TotalITCAvailableCGST == rdB2b.TotalITCAvailableCGST) && (pr.TotalITCAvailableSGST == rdB2b.TotalITCAvailableSGST) && (pr.TotalITCAvailableCess == rdB2b.TotalITCAvailableCess)).Count() > 0)
                        {
                            f = true;
                            // This filter does not repeat the tax-head equality, so it can also
                            // pick dsPR rows with the same key and taxable value but different ITC
                            // amounts. When several rows match, the values of the last one are the
                            // ones that remain.
                            foreach (var prdata in dsPR.B2BInvs.Where(pr => pr.CTIN == rdB2b.CTIN && pr.InvoiceNum == rdB2b.InvoiceNum && pr.Rate == rdB2b.Rate && pr.TaxableValue == rdB2b.TaxableValue).ToList())
                            {
                                rdB2b.ITCEligibilityType = prdata.ITCEligibilityType;
                                rdB2b.TotalITCAvailableCess = prdata.TotalITCAvailableCess;
                                rdB2b.TotalITCAvailableIGST = prdata.TotalITCAvailableIGST;
                                rdB2b.TotalITCAvailableCGST = prdata.TotalITCAvailableCGST;
                                rdB2b.TotalITCAvailableSGST = prdata.TotalITCAvailableSGST;

                            }

                        }
                        else
                        {
                            f = false;
                        }
                        if (f == true && v == true)
                        {
                            rdB2b.ReconcilationFlag = 1;
                        }
                        else
                        {
                            rdB2b.ReconcilationFlag = 2;
                        }
                    }
                    else if (dsPR.B2BInvs.Where(pr => pr.CTIN == rdB2b.CTIN && pr.InvoiceNum == rdB2b.InvoiceNum).Count() > 0)
                    {
                        rdB2b.ReconcilationFlag = 2;
                    }
                    else
                    {
                        // No dsPR row has this CTIN and invoice number at all.
                        rdB2b.ReconcilationFlag = 3;

                    }
                }
                // Register rows that carry an eligibility type and have no supplier row with the
                // same CTIN, invoice number and rate are copied as new supplier-side rows with
                // flag 4. ToList snapshots the register first.
                foreach (var moveb2b in dsPR.B2BInvs.Where(s => s.ITCEligibilityType != null && !dsRD.B2BInvs.Any(r => r.CTIN == s.CTIN && r.InvoiceNum == s.InvoiceNum && r.Rate == s.Rate)).ToList())
                {
                    // The filter, including the Any check against dsRD, is fully evaluated before
                    // the first Add. Two dsPR rows sharing a CTIN, invoice number and rate
                    // therefore each produce their own new row.
                    B2BInv newb2b = new B2BInv();
                    newb2b.ActionFlag = moveb2b.ActionFlag;
                    newb2b.CGSTAmt = moveb2b.CGSTAmt;
                    newb2b.CheckSum = moveb2b.CheckSum;
                    newb2b.CounterPartyFilingStatus = moveb2b.CounterPartyFilingStatus;
                    newb2b.CounterPartyFlag = moveb2b.CounterPartyFlag;
                    newb2b.CTIN = moveb2b.CTIN;
                    newb2b.ctlUploadFlag = moveb2b.ctlUploadFlag;
                    // Gstr2Id comes from dsRD so that the copy belongs to that set. Every other
                    // field is taken from the dsPR row.
                    newb2b.Gstr2Id = dsRD.Gstr2Id;
                    newb2b.IGSTAmt = moveb2b.IGSTAmt;
                    newb2b.InvCessAmt = moveb2b.InvCessAmt;
                    newb2b.InvoiceDate = moveb2b.InvoiceDate;
                    newb2b.InvoiceNum = moveb2b.InvoiceNum;
                    newb2b.InvoiceType = moveb2b.InvoiceType;
                    newb2b.InvoiceValue = moveb2b.InvoiceValue;
                    newb2b.ITCEligibilityType = moveb2b.ITCEligibilityType;
                    newb2b.LineNo = moveb2b.LineNo;
                    newb2b.OriginalPeriod = moveb2b.OriginalPeriod;
                    newb2b.POS = moveb2b.POS;
                    newb2b.Rate = moveb2b.Rate;
                    newb2b.ReverseCharge = moveb2b.ReverseCharge;
                    newb2b.SGSTAmt = moveb2b.SGSTAmt;
                    newb2b.TaxableValue = moveb2b.TaxableValue;
                    newb2b.TotalITCAvailableCess = moveb2b.TotalITCAvailableCess;
                    newb2b.TotalITCAvailableCGST = moveb2b.TotalITCAvailableCGST;
                    newb2b.TotalITCAvailableIGST = moveb2b.TotalITCAvailableIGST;
                    newb2b.TotalITCAvailableSGST = moveb2b.TotalITCAvailableSGST;
                    newb2b.UploadedBy = moveb2b.UploadedBy;
                    newb2b.ReconcilationFlag = 4;
                    // The upload flag copied a few lines earlier is replaced with an empty string.
                    // The note section below keeps the copied value.
                    newb2b.ctlUploadFlag = "";
                    dsRD.B2BInvs.Add(newb2b);
                }
                //CDNR
                foreach (var rd in dsRD.CreditDebits)
                {
                    // Notes are keyed on NoteNum instead of InvoiceNum. They use the same rule of
                    // at least one tax head above zero on both sides.
                    if (dsPR.CreditDebits.Where(pr => pr.CTIN == rd.CTIN && pr.NoteNum == rd.NoteNum && pr.Rate == rd.Rate && ((pr.TotalITCAvailableIGST > 0 && rd.TotalITCAvailableIGST > 0) || (pr.TotalITCAvailableCGST > 0 && rd.TotalITCAvailableCGST > 0) || (pr.TotalITCAvailableSGST > 0 && rd.TotalITCAvailableSGST > 0) || (pr.TotalITCAvailableCess > 0 && rd.TotalITCAvailableCess > 0))).Count() > 0)
                    {
                        // The full-match rule is the same as for B2B: equal taxable value and every
                        // tax head equal. The flag is set before the amounts are copied.
                        if (dsPR.CreditDebits.Where(pr => pr.CTIN == rd.CTIN && pr.NoteNum == rd.NoteNum && pr.Rate == rd.Rate && pr.TaxableValue == rd.TaxableValue && (pr.TotalITCAvailableIGST == rd.TotalITCAvailableIGST) && (pr.TotalITCAvailableCGST == rd.TotalITCAvailableCGST) && (pr.TotalITCAvailableSGST == rd.TotalITCAvailableSGST) && (pr.TotalITCAvailableCess == rd.TotalITCAvailableCess)).Count() > 0)
                        {
                            rd.ReconcilationFlag = 1;
                            // As in the B2B pass, this filter omits the tax-head equality. If
                            // several dsPR notes match, the last one's eligibility and amounts
                            // win.
                            foreach (var prdata in dsPR.CreditDebits.Where(pr => pr.CTIN == rd.CTIN && pr.NoteNum == rd.NoteNum && pr.Rate == rd.Rate && pr.TaxableValue == rd.TaxableValue).ToList())
                            {
                                rd.ITCEligibilityType = prdata.ITCEligibilityType;
                                rd.TotalITCAvailableCess = prdata.TotalITCAvailableCess;
                                rd.TotalITCAvailableIGST = prdata.TotalITCAvailableIGST;
                                rd.TotalITCAvailableCGST = prdata.TotalITCAvailableCGST;
                                rd.TotalITCAvailableSGST = prdata.TotalITCAvailableSGST;
                            }

                        }
                        else
                        {
                            rd.ReconcilationFlag = 2;
                        }
                    }
                    else if (dsPR.CreditDebits.Where(pr => pr.CTIN == rd.CTIN && pr.NoteNum == rd.NoteNum).Count() > 0)
                    {
                        rd.ReconcilationFlag = 2;
                    }
                    else
                    {
                        rd.ReconcilationFlag = 3;

                    }
                }
                // ToList evaluates the Any check against dsRD before any note is added, so
                // duplicate dsPR notes with the same CTIN, note number and rate are each copied.
                foreach (var moveCDN in dsPR.CreditDebits.Where(s => s.ITCEligibilityType != null && !dsRD.CreditDebits.Any(r => r.CTIN == s.CTIN && r.NoteNum == s.NoteNum && r.Rate == s.Rate)).ToList())
                {
                    CreditDebit newCDN = new CreditDebit();
                    newCDN.ActionFlag = moveCDN.ActionFlag;
                    newCDN.CDNApplicableTo = moveCDN.CDNApplicableTo;
                    newCDN.CGSTAmt = moveCDN.CGSTAmt;
                    newCDN.CheckSum = moveCDN.CheckSum;
                    newCDN.CounterPartyFilingStatus = moveCDN.CounterPartyFilingStatus;
                    newCDN.CounterPartyFlag = moveCDN.CounterPartyFlag;
                    newCDN.CTIN = moveCDN.CTIN;
                    newCDN.ctlUploadFlag = moveCDN.ctlUploadFlag;
                    // The copy takes Gstr2Id from dsRD. All remaining fields are taken from the
                    // dsPR note, including ctlUploadFlag.
                    newCDN.Gstr2Id = dsRD.Gstr2Id;
                    newCDN.IGSTAmt = moveCDN.IGSTAmt;
                    newCDN.InvCessAmt = moveCDN.InvCessAmt;
                    newCDN.InvoiceDate = moveCDN.InvoiceDate;
                    newCDN.InvoiceNum = moveCDN.InvoiceNum;
                    newCDN.ITCEligibilityType = moveCDN.ITCEligibilityType;
                    newCDN.LineNo = moveCDN.LineNo;
                    newCDN.NoteDate = moveCDN.NoteDate;
                    newCDN.NoteNum = moveCDN.NoteNum;
                    newCDN.NoteType = moveCDN.NoteType;
                    newCDN.NoteValue = moveCDN.NoteValue;
                    newCDN.OriginalPeriod = moveCDN.OriginalPeriod;
                    newCDN.PreGSTRegime = moveCDN.PreGSTRegime;
                    newCDN.Rate = moveCDN.Rate;
                    newCDN.Reason = moveCDN.Reason;
                    newCDN.SGSTAmt = moveCDN.SGSTAmt;
                    newCDN.TaxableValue = moveCDN.TaxableValue;
                    newCDN.TotalITCAvailableCess = moveCDN.TotalITCAvailableCess;
                    newCDN.TotalITCAvailableCGST = moveCDN.TotalITCAvailableCGST;
                    newCDN.TotalITCAvailableIGST = moveCDN.TotalITCAvailableIGST;
                    newCDN.TotalITCAvailableSGST = moveCDN.TotalITCAvailableSGST;
                    newCDN.UploadedBy = moveCDN.UploadedBy;
                    newCDN.ReconcilationFlag = 4;

                    dsRD.CreditDebits.Add(newCDN);
                }
            }
            catch (Exception ez)
            {
                // Any exception, including one from a null collection in either set, is logged
                // with ProgressPanel and not rethrown. The returned task still completes normally,
                // and rows flagged or copied before the failure keep their changes.
                Logger.DBError(ez, ProgressPanel);
            }
        }

    }
}
