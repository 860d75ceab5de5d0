/*
 * Turns records from the offset-liability panel model, the registered and unregistered
 * credit/debit note types, and the advance-received and advance-adjusted tax types into plain
 * booleans and numbers for the reconciliation report. Each selector takes one record and does one
 * of two things: it tests which bucket the record belongs to, or it reads one amount and turns a
 * missing value into 0.0. A bucket test first requires the record to carry at least one
 * identifying field. It then splits records by an exact, case-sensitive string compare on the note
 * type and on an "Export" marker. The class has no fields, so the selectors share no state and may
 * be called in any order, any number of times.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.GSTR;
using static EvviTo.Controls.ViewModel;
using EvviTo.Core;
using static EvviTo.Core.Gstr1;
using static EvviTo.Core.GSTR3B;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        private sealed partial class ReportSelectors
        {
            /// <summary>
            /// Reads IgstUtilizeItcCgst and returns 0.0 when it has no value, otherwise the stored
            /// number; for example null gives 0.0 and 1250.5 gives 1250.5. The panel model is
            /// dereferenced with no null check, so passing null throws NullReferenceException
            /// instead of yielding 0.0.
            /// </summary>
            internal double IgstUtilizeItcCgstOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? igstUtilizeItcCgst = x.IgstUtilizeItcCgst;
                // Missing amounts count as zero so that callers can add results without a null
                // spreading into the total. A stored NaN or negative value still has HasValue true
                // and passes through unchanged.
                if (!igstUtilizeItcCgst.HasValue)
                {
                    return 0.0;
                }

                // By this point the empty case has already returned, so GetValueOrDefault always
                // yields the stored value here.
                return igstUtilizeItcCgst.GetValueOrDefault();
            }

            /// <summary>
            /// Applies the same null-to-zero rule to IgstUtilizeItcSgst: 300 stays 300, a missing
            /// value becomes 0.0, and a null panel model throws.
            /// </summary>
            internal double IgstUtilizeItcSgstOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? igstUtilizeItcSgst = x.IgstUtilizeItcSgst;
                if (!igstUtilizeItcSgst.HasValue)
                {
                    return 0.0;
                }

                return igstUtilizeItcSgst.GetValueOrDefault();
            }

            /// <summary>
            /// Returns IgstUtilizeCashIgst, or 0.0 when it is unset; the model itself must not be
            /// null.
            /// </summary>
            internal double IgstUtilizeCashIgstOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? igstUtilizeCashIgst = x.IgstUtilizeCashIgst;
                if (!igstUtilizeCashIgst.HasValue)
                {
                    return 0.0;
                }

                return igstUtilizeCashIgst.GetValueOrDefault();
            }

            /// <summary>
            /// Returns IgstUtilizeCashInterest, or 0.0 when unset. For example 12.75 gives 12.75
            /// and null gives 0.0.
            /// </summary>
            internal double IgstUtilizeCashInterestOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? igstUtilizeCashInterest = x.IgstUtilizeCashInterest;
                if (!igstUtilizeCashInterest.HasValue)
                {
                    return 0.0;
                }

                return igstUtilizeCashInterest.GetValueOrDefault();
            }

            /// <summary>
            /// Reads the same IgstUtilizeCashIgst property as IgstUtilizeCashIgstOrZero with the
            /// same null-to-zero rule, so both return equal results for any panel model.
            /// </summary>
            internal double IgstUtilizeCashIgstOrZero2(Form3BOffsetLiabilityPanelModel x)
            {
                double? igstUtilizeCashIgst = x.IgstUtilizeCashIgst;
                if (!igstUtilizeCashIgst.HasValue)
                {
                    return 0.0;
                }

                return igstUtilizeCashIgst.GetValueOrDefault();
            }

            /// <summary>
            /// Another reader of IgstUtilizeCashIgst with the identical rule; for any model it
            /// returns the same number as the two selectors above.
            /// </summary>
            internal double IgstUtilizeCashIgstOrZero3(Form3BOffsetLiabilityPanelModel x)
            {
                double? igstUtilizeCashIgst = x.IgstUtilizeCashIgst;
                if (!igstUtilizeCashIgst.HasValue)
                {
                    return 0.0;
                }

                return igstUtilizeCashIgst.GetValueOrDefault();
            }

            /// <summary>
            /// Returns CgstUtilizeItcIgst, or 0.0 when unset; a null model throws because x is
            /// dereferenced directly.
            /// </summary>
            internal double CgstUtilizeItcIgstOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? cgstUtilizeItcIgst = x.CgstUtilizeItcIgst;
                if (!cgstUtilizeItcIgst.HasValue)
                {
                    return 0.0;
                }

                return cgstUtilizeItcIgst.GetValueOrDefault();
            }

            /// <summary>
            /// Returns CgstUtilizeItcCgst with a missing value mapped to 0.0, so an empty field
            /// adds nothing to a sum.
            /// </summary>
            internal double CgstUtilizeItcCgstOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? cgstUtilizeItcCgst = x.CgstUtilizeItcCgst;
                if (!cgstUtilizeItcCgst.HasValue)
                {
                    return 0.0;
                }

                return cgstUtilizeItcCgst.GetValueOrDefault();
            }

            /// <summary>
            /// Returns CgstUtilizeCashCgst, or 0.0 when unset; for example 40 gives 40.
            /// </summary>
            internal double CgstUtilizeCashCgstOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? cgstUtilizeCashCgst = x.CgstUtilizeCashCgst;
                if (!cgstUtilizeCashCgst.HasValue)
                {
                    return 0.0;
                }

                return cgstUtilizeCashCgst.GetValueOrDefault();
            }

            /// <summary>
            /// Reads CgstUtilizeItcIgst exactly as CgstUtilizeItcIgstOrZero does and yields the
            /// same result for any model.
            /// </summary>
            internal double CgstUtilizeItcIgstOrZero2(Form3BOffsetLiabilityPanelModel x)
            {
                double? cgstUtilizeItcIgst = x.CgstUtilizeItcIgst;
                if (!cgstUtilizeItcIgst.HasValue)
                {
                    return 0.0;
                }

                return cgstUtilizeItcIgst.GetValueOrDefault();
            }

            /// <summary>
            /// Same property and rule as CgstUtilizeItcCgstOrZero, so both give one result for a
            /// given model.
            /// </summary>
            internal double CgstUtilizeItcCgstOrZero2(Form3BOffsetLiabilityPanelModel x)
            {
                double? cgstUtilizeItcCgst = x.CgstUtilizeItcCgst;
                if (!cgstUtilizeItcCgst.HasValue)
                {
                    return 0.0;
                }

                return cgstUtilizeItcCgst.GetValueOrDefault();
            }

            /// <summary>
            /// Reads CgstUtilizeCashCgst with the null-to-zero rule, matching
            /// CgstUtilizeCashCgstOrZero.
            /// </summary>
            internal double CgstUtilizeCashCgstOrZero2(Form3BOffsetLiabilityPanelModel x)
            {
                double? cgstUtilizeCashCgst = x.CgstUtilizeCashCgst;
                if (!cgstUtilizeCashCgst.HasValue)
                {
                    return 0.0;
                }

                return cgstUtilizeCashCgst.GetValueOrDefault();
            }

            /// <summary>
            /// Returns CgstUtilizeCashInterest, or 0.0 when unset.
            /// </summary>
            internal double CgstUtilizeCashInterestOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? cgstUtilizeCashInterest = x.CgstUtilizeCashInterest;
                if (!cgstUtilizeCashInterest.HasValue)
                {
                    return 0.0;
                }

                return cgstUtilizeCashInterest.GetValueOrDefault();
            }

            /// <summary>
            /// Returns CgstUtilizeCashFee, or 0.0 when unset; a value of 0 and a missing value both
            /// come out as 0.0, so callers cannot tell them apart.
            /// </summary>
            internal double CgstUtilizeCashFeeOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? cgstUtilizeCashFee = x.CgstUtilizeCashFee;
                if (!cgstUtilizeCashFee.HasValue)
                {
                    return 0.0;
                }

                return cgstUtilizeCashFee.GetValueOrDefault();
            }

            /// <summary>
            /// A third reader of CgstUtilizeCashCgst with the same rule and the same result.
            /// </summary>
            internal double CgstUtilizeCashCgstOrZero3(Form3BOffsetLiabilityPanelModel x)
            {
                double? cgstUtilizeCashCgst = x.CgstUtilizeCashCgst;
                if (!cgstUtilizeCashCgst.HasValue)
                {
                    return 0.0;
                }

                return cgstUtilizeCashCgst.GetValueOrDefault();
            }

            /// <summary>
            /// A fourth reader of CgstUtilizeCashCgst; the result is identical to the other three
            /// for any model.
            /// </summary>
            internal double CgstUtilizeCashCgstOrZero4(Form3BOffsetLiabilityPanelModel x)
            {
                double? cgstUtilizeCashCgst = x.CgstUtilizeCashCgst;
                if (!cgstUtilizeCashCgst.HasValue)
                {
                    return 0.0;
                }

                return cgstUtilizeCashCgst.GetValueOrDefault();
            }

            /// <summary>
            /// Returns SgstUtilizeItcIgst, or 0.0 when unset; x must not be null.
            /// </summary>
            internal double SgstUtilizeItcIgstOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? sgstUtilizeItcIgst = x.SgstUtilizeItcIgst;
                if (!sgstUtilizeItcIgst.HasValue)
                {
                    return 0.0;
                }

                return sgstUtilizeItcIgst.GetValueOrDefault();
            }

            /// <summary>
            /// Returns SgstUtilizeItcSgst with a missing value treated as 0.0.
            /// </summary>
            internal double SgstUtilizeItcSgstOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? sgstUtilizeItcSgst = x.SgstUtilizeItcSgst;
                if (!sgstUtilizeItcSgst.HasValue)
                {
                    return 0.0;
                }

                return sgstUtilizeItcSgst.GetValueOrDefault();
            }

            /// <summary>
            /// Returns SgstUtilizeCashSgst, or 0.0 when unset; for example 55.5 gives 55.5.
            /// </summary>
            internal double SgstUtilizeCashSgstOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? sgstUtilizeCashSgst = x.SgstUtilizeCashSgst;
                if (!sgstUtilizeCashSgst.HasValue)
                {
                    return 0.0;
                }

                return sgstUtilizeCashSgst.GetValueOrDefault();
            }

            /// <summary>
            /// Reads SgstUtilizeItcIgst exactly as SgstUtilizeItcIgstOrZero does.
            /// </summary>
            internal double SgstUtilizeItcIgstOrZero2(Form3BOffsetLiabilityPanelModel x)
            {
                double? sgstUtilizeItcIgst = x.SgstUtilizeItcIgst;
                if (!sgstUtilizeItcIgst.HasValue)
                {
                    return 0.0;
                }

                return sgstUtilizeItcIgst.GetValueOrDefault();
            }

            /// <summary>
            /// Same property and rule as SgstUtilizeItcSgstOrZero.
            /// </summary>
            internal double SgstUtilizeItcSgstOrZero2(Form3BOffsetLiabilityPanelModel x)
            {
                double? sgstUtilizeItcSgst = x.SgstUtilizeItcSgst;
                if (!sgstUtilizeItcSgst.HasValue)
                {
                    return 0.0;
                }

                return sgstUtilizeItcSgst.GetValueOrDefault();
            }

            /// <summary>
            /// Reads SgstUtilizeCashSgst with the null-to-zero rule, matching
            /// SgstUtilizeCashSgstOrZero.
            /// </summary>
            internal double SgstUtilizeCashSgstOrZero2(Form3BOffsetLiabilityPanelModel x)
            {
                double? sgstUtilizeCashSgst = x.SgstUtilizeCashSgst;
                if (!sgstUtilizeCashSgst.HasValue)
                {
                    return 0.0;
                }

                return sgstUtilizeCashSgst.GetValueOrDefault();
            }

            /// <summary>
            /// Returns SgstUtilizeCashInterest, or 0.0 when unset.
            /// </summary>
            internal double SgstUtilizeCashInterestOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? sgstUtilizeCashInterest = x.SgstUtilizeCashInterest;
                if (!sgstUtilizeCashInterest.HasValue)
                {
                    return 0.0;
                }

                return sgstUtilizeCashInterest.GetValueOrDefault();
            }

            /// <summary>
            /// Returns SgstUtilizeCashFee, or 0.0 when unset. The parameter here is named X in
            /// upper case, but it is used the same way as x in the other selectors.
            /// </summary>
            internal double SgstUtilizeCashFeeOrZero(Form3BOffsetLiabilityPanelModel X)
            {
                double? sgstUtilizeCashFee = X.SgstUtilizeCashFee;
                if (!sgstUtilizeCashFee.HasValue)
                {
                    return 0.0;
                }

                return sgstUtilizeCashFee.GetValueOrDefault();
            }

            /// <summary>
            /// A third reader of SgstUtilizeCashSgst, with the same result as the others.
            /// </summary>
            internal double SgstUtilizeCashSgstOrZero3(Form3BOffsetLiabilityPanelModel x)
            {
                double? sgstUtilizeCashSgst = x.SgstUtilizeCashSgst;
                if (!sgstUtilizeCashSgst.HasValue)
                {
                    return 0.0;
                }

                return sgstUtilizeCashSgst.GetValueOrDefault();
            }

            /// <summary>
            /// A fourth reader of SgstUtilizeCashSgst; for any model it returns the same value as
            /// the three before it.
            /// </summary>
            internal double SgstUtilizeCashSgstOrZero4(Form3BOffsetLiabilityPanelModel x)
            {
                double? sgstUtilizeCashSgst = x.SgstUtilizeCashSgst;
                if (!sgstUtilizeCashSgst.HasValue)
                {
                    return 0.0;
                }

                return sgstUtilizeCashSgst.GetValueOrDefault();
            }

            /// <summary>
            /// Returns CessUtilizeItcCess, or 0.0 when unset; a null model throws.
            /// </summary>
            internal double CessUtilizeItcCessOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? cessUtilizeItcCess = x.CessUtilizeItcCess;
                if (!cessUtilizeItcCess.HasValue)
                {
                    return 0.0;
                }

                return cessUtilizeItcCess.GetValueOrDefault();
            }

            /// <summary>
            /// Returns CessUtilizeCashCess with a missing value mapped to 0.0.
            /// </summary>
            internal double CessUtilizeCashCessOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? cessUtilizeCashCess = x.CessUtilizeCashCess;
                if (!cessUtilizeCashCess.HasValue)
                {
                    return 0.0;
                }

                return cessUtilizeCashCess.GetValueOrDefault();
            }

            /// <summary>
            /// Reads CessUtilizeItcCess exactly as CessUtilizeItcCessOrZero does.
            /// </summary>
            internal double CessUtilizeItcCessOrZero2(Form3BOffsetLiabilityPanelModel x)
            {
                double? cessUtilizeItcCess = x.CessUtilizeItcCess;
                if (!cessUtilizeItcCess.HasValue)
                {
                    return 0.0;
                }

                return cessUtilizeItcCess.GetValueOrDefault();
            }

            /// <summary>
            /// Same property and rule as CessUtilizeCashCessOrZero.
            /// </summary>
            internal double CessUtilizeCashCessOrZero2(Form3BOffsetLiabilityPanelModel x)
            {
                double? cessUtilizeCashCess = x.CessUtilizeCashCess;
                if (!cessUtilizeCashCess.HasValue)
                {
                    return 0.0;
                }

                return cessUtilizeCashCess.GetValueOrDefault();
            }

            /// <summary>
            /// Returns CessUtilizeCashInterest, or 0.0 when unset.
            /// </summary>
            internal double CessUtilizeCashInterestOrZero(Form3BOffsetLiabilityPanelModel x)
            {
                double? cessUtilizeCashInterest = x.CessUtilizeCashInterest;
                if (!cessUtilizeCashInterest.HasValue)
                {
                    return 0.0;
                }

                return cessUtilizeCashInterest.GetValueOrDefault();
            }

            /// <summary>
            /// A third reader of CessUtilizeCashCess, with the same result.
            /// </summary>
            internal double CessUtilizeCashCessOrZero3(Form3BOffsetLiabilityPanelModel x)
            {
                double? cessUtilizeCashCess = x.CessUtilizeCashCess;
                if (!cessUtilizeCashCess.HasValue)
                {
                    return 0.0;
                }

                return cessUtilizeCashCess.GetValueOrDefault();
            }

            /// <summary>
            /// A fourth reader of CessUtilizeCashCess; its output equals the other three for any
            /// model.
            /// </summary>
            internal double CessUtilizeCashCessOrZero4(Form3BOffsetLiabilityPanelModel x)
            {
                double? cessUtilizeCashCess = x.CessUtilizeCashCess;
                if (!cessUtilizeCashCess.HasValue)
                {
                    return 0.0;
                }

                return cessUtilizeCashCess.GetValueOrDefault();
            }

            /// <summary>
            /// A registered-dealer note qualifies only when at least one of CGSTIN, NoteNum,
            /// InvoiceValue or Rate is present and NoteType equals exactly "D". It is then domestic
            /// unless CDNApplicableTo equals exactly "Export". For example, NoteNum "N1" with
            /// NoteType "D" and CDNApplicableTo null gives true, the same note with "Export" gives
            /// false, and NoteType "d" gives false because string == is ordinal and case-sensitive.
            /// A null note throws.
            /// </summary>
            internal bool IsDomesticDebitNote(CreditDebitRegistredDealer x)
            {
                // The four presence checks are joined by OR, so any single one is enough. A record
                // with none of them set falls out of every bucket, even when its NoteType is "D".
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "D")
                    return x.CDNApplicableTo != "Export";
                // Reached when no identifying field is set or NoteType is not "D". Such a record
                // is neither a domestic nor an export debit note.
                return false;
            }

            /// <summary>
            /// Returns TaxableValue as stored and keeps null as null, unlike the tax-amount
            /// selectors that map it to 0.0. It does not check the domestic condition itself, and a
            /// null note throws because t is dereferenced directly.
            /// </summary>
            internal double? DomesticDebitNoteTaxableValue(CreditDebitRegistredDealer t)
            {
                return t.TaxableValue;
            }

            /// <summary>
            /// Applies the same test as IsDomesticDebitNote, so the two agree for every note.
            /// </summary>
            internal bool IsDomesticDebitNote2(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "D")
                    return x.CDNApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Uses t?., so both a null note and a note with no IGSTAmt yield 0.0; for example
            /// IGSTAmt 18 gives 18.
            /// </summary>
            internal double DomesticDebitNoteIgstOrZero(CreditDebitRegistredDealer t)
            {
                // The null-conditional access gives a null double? when t is null, which falls
                // into the zero branch below rather than throwing.
                var iGSTAmt = t?.IGSTAmt;
                if (!iGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return iGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic debit-note test as IsDomesticDebitNote.
            /// </summary>
            internal bool IsDomesticDebitNote3(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "D")
                    return x.CDNApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns CGSTAmt, or 0.0 when the note is null or the amount is unset.
            /// </summary>
            internal double DomesticDebitNoteCgstOrZero(CreditDebitRegistredDealer t)
            {
                var cGSTAmt = t?.CGSTAmt;
                if (!cGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return cGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic debit-note test again; CDNApplicableTo values such as null, empty or
            /// "export" in lower case all count as domestic.
            /// </summary>
            internal bool IsDomesticDebitNote4(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "D")
                    return x.CDNApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns SGSTAmt, or 0.0 for a null note or a missing amount; for example 9 gives 9.
            /// </summary>
            internal double DomesticDebitNoteSgstOrZero(CreditDebitRegistredDealer t)
            {
                double? sGSTAmt = t?.SGSTAmt;
                if (!sGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return sGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic debit-note test as the four before it.
            /// </summary>
            internal bool IsDomesticDebitNote5(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "D")
                    return x.CDNApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns InvCessAmt, or 0.0 when the note is null or has no cess.
            /// </summary>
            internal double DomesticDebitNoteCessOrZero(CreditDebitRegistredDealer t)
            {
                double? invCessAmt = t?.InvCessAmt;
                if (!invCessAmt.HasValue)
                {
                    return 0.0;
                }

                return invCessAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Uses the same qualifying test but requires CDNApplicableTo to equal exactly
            /// "Export". For a qualifying debit note, exactly one of IsDomesticDebitNote and
            /// IsExportDebitNote is true, while a non-qualifying note fails both; "EXPORT" in
            /// capitals lands in the domestic bucket.
            /// </summary>
            internal bool IsExportDebitNote(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "D")
                    return x.CDNApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns TaxableValue unchanged, null included; the note must not be null.
            /// </summary>
            internal double? ExportDebitNoteTaxableValue(CreditDebitRegistredDealer t)
            {
                return t.TaxableValue;
            }

            /// <summary>
            /// Same export debit-note test as IsExportDebitNote.
            /// </summary>
            internal bool IsExportDebitNote2(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "D")
                    return x.CDNApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns IGSTAmt, or 0.0 for a null note or a missing amount.
            /// </summary>
            internal double ExportDebitNoteIgstOrZero(CreditDebitRegistredDealer t)
            {
                var iGSTAmt = t?.IGSTAmt;
                if (!iGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return iGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same export debit-note test again.
            /// </summary>
            internal bool IsExportDebitNote3(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "D")
                    return x.CDNApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns CGSTAmt, or 0.0 when it is missing or the note is null.
            /// </summary>
            internal double ExportDebitNoteCgstOrZero(CreditDebitRegistredDealer t)
            {
                var cGSTAmt = t?.CGSTAmt;
                if (!cGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return cGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same export debit-note test as the ones above.
            /// </summary>
            internal bool IsExportDebitNote4(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "D")
                    return x.CDNApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns SGSTAmt with a null note or a missing value mapped to 0.0.
            /// </summary>
            internal double ExportDebitNoteSgstOrZero(CreditDebitRegistredDealer t)
            {
                double? sGSTAmt = t?.SGSTAmt;
                if (!sGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return sGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same export debit-note test again.
            /// </summary>
            internal bool IsExportDebitNote5(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "D")
                    return x.CDNApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns InvCessAmt, or 0.0 when the note is null or the cess is unset.
            /// </summary>
            internal double ExportDebitNoteCessOrZero(CreditDebitRegistredDealer t)
            {
                double? invCessAmt = t?.InvCessAmt;
                if (!invCessAmt.HasValue)
                {
                    return 0.0;
                }

                return invCessAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same qualifying fields as the debit-note tests, but NoteType must equal exactly "C".
            /// The note is domestic unless CDNApplicableTo is exactly "Export". For example, Rate
            /// 18 with NoteType "C" and CDNApplicableTo "Domestic" gives true, while NoteType "D"
            /// gives false.
            /// </summary>
            internal bool IsDomesticCreditNote(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "C")
                    return x.CDNApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns TaxableValue with null kept as null; a null note throws.
            /// </summary>
            internal double? DomesticCreditNoteTaxableValue(CreditDebitRegistredDealer t)
            {
                return t.TaxableValue;
            }

            /// <summary>
            /// Same domestic credit-note test as IsDomesticCreditNote.
            /// </summary>
            internal bool IsDomesticCreditNote2(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "C")
                    return x.CDNApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns IGSTAmt, or 0.0 for a null note or a missing amount.
            /// </summary>
            internal double DomesticCreditNoteIgstOrZero(CreditDebitRegistredDealer t)
            {
                var iGSTAmt = t?.IGSTAmt;
                if (!iGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return iGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic credit-note test again.
            /// </summary>
            internal bool IsDomesticCreditNote3(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "C")
                    return x.CDNApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns CGSTAmt, or 0.0 when unset or when the note is null.
            /// </summary>
            internal double DomesticCreditNoteCgstOrZero(CreditDebitRegistredDealer t)
            {
                var cGSTAmt = t?.CGSTAmt;
                if (!cGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return cGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic credit-note test as those above.
            /// </summary>
            internal bool IsDomesticCreditNote4(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "C")
                    return x.CDNApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns SGSTAmt with a missing value or a null note mapped to 0.0.
            /// </summary>
            internal double DomesticCreditNoteSgstOrZero(CreditDebitRegistredDealer t)
            {
                double? sGSTAmt = t?.SGSTAmt;
                if (!sGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return sGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic credit-note test again.
            /// </summary>
            internal bool IsDomesticCreditNote5(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "C")
                    return x.CDNApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns InvCessAmt, or 0.0 when the note is null or has no cess.
            /// </summary>
            internal double DomesticCreditNoteCessOrZero(CreditDebitRegistredDealer t)
            {
                double? invCessAmt = t?.InvCessAmt;
                if (!invCessAmt.HasValue)
                {
                    return 0.0;
                }

                return invCessAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Needs the credit-note qualifying test and CDNApplicableTo exactly "Export". For a
            /// qualifying "C" note it is the complement of IsDomesticCreditNote.
            /// </summary>
            internal bool IsExportCreditNote(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "C")
                    return x.CDNApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns TaxableValue unchanged, null included; the note must be non-null.
            /// </summary>
            internal double? ExportCreditNoteTaxableValue(CreditDebitRegistredDealer t)
            {
                return t.TaxableValue;
            }

            /// <summary>
            /// Same export credit-note test as IsExportCreditNote.
            /// </summary>
            internal bool IsExportCreditNote2(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "C")
                    return x.CDNApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns IGSTAmt, or 0.0 for a null note or a missing amount.
            /// </summary>
            internal double ExportCreditNoteIgstOrZero(CreditDebitRegistredDealer t)
            {
                var iGSTAmt = t?.IGSTAmt;
                if (!iGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return iGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same export credit-note test again.
            /// </summary>
            internal bool IsExportCreditNote3(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "C")
                    return x.CDNApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns CGSTAmt, or 0.0 when unset or when the note is null.
            /// </summary>
            internal double ExportCreditNoteCgstOrZero(CreditDebitRegistredDealer t)
            {
                var cGSTAmt = t?.CGSTAmt;
                if (!cGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return cGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same export credit-note test as those above.
            /// </summary>
            internal bool IsExportCreditNote4(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "C")
                    return x.CDNApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns SGSTAmt with a missing value or a null note treated as 0.0.
            /// </summary>
            internal double ExportCreditNoteSgstOrZero(CreditDebitRegistredDealer t)
            {
                double? sGSTAmt = t?.SGSTAmt;
                if (!sGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return sGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same export credit-note test again.
            /// </summary>
            internal bool IsExportCreditNote5(CreditDebitRegistredDealer x)
            {
                if ((x.CGSTIN != null || x.NoteNum != null || (x.InvoiceValue.HasValue || x.Rate.HasValue)) &&
                    x.NoteType == "C")
                    return x.CDNApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns InvCessAmt, or 0.0 when the note is null or has no cess.
            /// </summary>
            internal double ExportCreditNoteCessOrZero(CreditDebitRegistredDealer t)
            {
                double? invCessAmt = t?.InvCessAmt;
                if (!invCessAmt.HasValue)
                {
                    return 0.0;
                }

                return invCessAmt.GetValueOrDefault();
            }

            /// <summary>
            /// An unregistered-dealer note qualifies when NoteNum or Rate is present, and it counts
            /// as a credit note only when NoteType is exactly "C". There is no export split here.
            /// For example, NoteNum null with Rate 5 and NoteType "C" gives true, while NoteType
            /// null gives false; a null note throws.
            /// </summary>
            internal bool IsUnregisteredCreditNote(CreditDebitUnRegistredDealer x)
            {
                if (x.NoteNum != null || x.Rate.HasValue)
                    return x.NoteType == "C";
                return false;
            }

            /// <summary>
            /// Returns TaxableValue as stored, keeping null; t must not be null.
            /// </summary>
            internal double? UnregisteredCreditNoteTaxableValue(CreditDebitUnRegistredDealer t)
            {
                return t.TaxableValue;
            }

            /// <summary>
            /// Same unregistered credit-note test as IsUnregisteredCreditNote.
            /// </summary>
            internal bool IsUnregisteredCreditNote2(CreditDebitUnRegistredDealer x)
            {
                if (x.NoteNum != null || x.Rate.HasValue)
                    return x.NoteType == "C";
                return false;
            }

            /// <summary>
            /// Returns IGSTAmt, or 0.0 for a null note or a missing amount.
            /// </summary>
            internal double UnregisteredCreditNoteIgstOrZero(CreditDebitUnRegistredDealer t)
            {
                var iGSTAmt = t?.IGSTAmt;
                if (!iGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return iGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same unregistered credit-note test again.
            /// </summary>
            internal bool IsUnregisteredCreditNote3(CreditDebitUnRegistredDealer x)
            {
                if (x.NoteNum != null || x.Rate.HasValue)
                    return x.NoteType == "C";
                return false;
            }

            /// <summary>
            /// Returns InvCessAmt, or 0.0 when the note is null or has no cess.
            /// </summary>
            internal double UnregisteredCreditNoteCessOrZero(CreditDebitUnRegistredDealer t)
            {
                double? invCessAmt = t?.InvCessAmt;
                if (!invCessAmt.HasValue)
                {
                    return 0.0;
                }

                return invCessAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same presence rule on NoteNum or Rate, but NoteType must be exactly "D". A
            /// qualifying note whose type is neither "C" nor "D" fails both unregistered tests.
            /// </summary>
            internal bool IsUnregisteredDebitNote(CreditDebitUnRegistredDealer x)
            {
                if (x.NoteNum != null || x.Rate.HasValue)
                    return x.NoteType == "D";
                return false;
            }

            /// <summary>
            /// Returns TaxableValue unchanged, null included.
            /// </summary>
            internal double? UnregisteredDebitNoteTaxableValue(CreditDebitUnRegistredDealer t)
            {
                return t.TaxableValue;
            }

            /// <summary>
            /// Same unregistered debit-note test as IsUnregisteredDebitNote.
            /// </summary>
            internal bool IsUnregisteredDebitNote2(CreditDebitUnRegistredDealer x)
            {
                if (x.NoteNum != null || x.Rate.HasValue)
                    return x.NoteType == "D";
                return false;
            }

            /// <summary>
            /// Returns IGSTAmt, or 0.0 for a null note or a missing amount.
            /// </summary>
            internal double UnregisteredDebitNoteIgstOrZero(CreditDebitUnRegistredDealer t)
            {
                var iGSTAmt = t?.IGSTAmt;
                if (!iGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return iGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same unregistered debit-note test again.
            /// </summary>
            internal bool IsUnregisteredDebitNote3(CreditDebitUnRegistredDealer x)
            {
                if (x.NoteNum != null || x.Rate.HasValue)
                    return x.NoteType == "D";
                return false;
            }

            /// <summary>
            /// Returns InvCessAmt, or 0.0 when unset or when the note is null.
            /// </summary>
            internal double UnregisteredDebitNoteCessOrZero(CreditDebitUnRegistredDealer t)
            {
                double? invCessAmt = t?.InvCessAmt;
                if (!invCessAmt.HasValue)
                {
                    return 0.0;
                }

                return invCessAmt.GetValueOrDefault();
            }

            /// <summary>
            /// An advance-received record qualifies if any of Rate, SupplyType, POS or
            /// AdvanceReceivedAmt is set; there is no type field to check. It is domestic unless
            /// AdvReceiveApplicableTo equals exactly "Export". For example, a record with only POS
            /// set and AdvReceiveApplicableTo null gives true, and a record with all four fields
            /// empty gives false.
            /// </summary>
            internal bool IsDomesticAdvanceReceived(TaxLiability x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt.HasValue)
                    return x.AdvReceiveApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns AdvanceReceivedAmt, or 0.0 when it is unset or the record is null. Unlike
            /// the TaxableValue selectors, this one never returns null.
            /// </summary>
            internal double DomesticAdvanceReceivedAmtOrZero(TaxLiability t)
            {
                double? advanceReceivedAmt = t?.AdvanceReceivedAmt;
                if (!advanceReceivedAmt.HasValue)
                {
                    return 0.0;
                }

                return advanceReceivedAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic advance-received test as IsDomesticAdvanceReceived.
            /// </summary>
            internal bool IsDomesticAdvanceReceived2(TaxLiability x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt.HasValue)
                    return x.AdvReceiveApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns IGSTAmt, or 0.0 for a null record or a missing amount.
            /// </summary>
            internal double DomesticAdvanceReceivedIgstOrZero(TaxLiability t)
            {
                double? iGSTAmt = t?.IGSTAmt;
                if (!iGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return iGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic advance-received test again.
            /// </summary>
            internal bool IsDomesticAdvanceReceived3(TaxLiability x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt.HasValue)
                    return x.AdvReceiveApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns CGSTAmt, or 0.0 when unset or when the record is null.
            /// </summary>
            internal double DomesticAdvanceReceivedCgstOrZero(TaxLiability t)
            {
                double? cGSTAmt = t?.CGSTAmt;
                if (!cGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return cGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic advance-received test as those above.
            /// </summary>
            internal bool IsDomesticAdvanceReceived4(TaxLiability x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt.HasValue)
                    return x.AdvReceiveApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns SGSTAmt with a missing value or a null record mapped to 0.0.
            /// </summary>
            internal double DomesticAdvanceReceivedSgstOrZero(TaxLiability t)
            {
                double? sGSTAmt = t?.SGSTAmt;
                if (!sGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return sGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic advance-received test again.
            /// </summary>
            internal bool IsDomesticAdvanceReceived5(TaxLiability x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt.HasValue)
                    return x.AdvReceiveApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns InvCessAmt, or 0.0 when the record is null or has no cess.
            /// </summary>
            internal double DomesticAdvanceReceivedCessOrZero(TaxLiability t)
            {
                double? invCessAmt = t?.InvCessAmt;
                if (!invCessAmt.HasValue)
                {
                    return 0.0;
                }

                return invCessAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Uses the same presence rule but requires AdvReceiveApplicableTo to be exactly
            /// "Export". For any qualifying record it is the complement of
            /// IsDomesticAdvanceReceived.
            /// </summary>
            internal bool IsExportAdvanceReceived(TaxLiability x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt.HasValue)
                    return x.AdvReceiveApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns AdvanceReceivedAmt, or 0.0 when unset or when the record is null; for
            /// example 10000 gives 10000.
            /// </summary>
            internal double ExportAdvanceReceivedAmtOrZero(TaxLiability t)
            {
                double? advanceReceivedAmt = t?.AdvanceReceivedAmt;
                if (!advanceReceivedAmt.HasValue)
                {
                    return 0.0;
                }

                return advanceReceivedAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same export advance-received test as IsExportAdvanceReceived.
            /// </summary>
            internal bool IsExportAdvanceReceived2(TaxLiability x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt.HasValue)
                    return x.AdvReceiveApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns IGSTAmt, or 0.0 for a null record or a missing amount.
            /// </summary>
            internal double ExportAdvanceReceivedIgstOrZero(TaxLiability t)
            {
                double? iGSTAmt = t?.IGSTAmt;
                if (!iGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return iGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same export advance-received test again.
            /// </summary>
            internal bool IsExportAdvanceReceived3(TaxLiability x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt.HasValue)
                    return x.AdvReceiveApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns CGSTAmt, or 0.0 when unset or when the record is null.
            /// </summary>
            internal double ExportAdvanceReceivedCgstOrZero(TaxLiability t)
            {
                double? cGSTAmt = t?.CGSTAmt;
                if (!cGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return cGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same export advance-received test as those above.
            /// </summary>
            internal bool IsExportAdvanceReceived4(TaxLiability x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt.HasValue)
                    return x.AdvReceiveApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns SGSTAmt with a missing value or a null record treated as 0.0.
            /// </summary>
            internal double ExportAdvanceReceivedSgstOrZero(TaxLiability t)
            {
                double? sGSTAmt = t?.SGSTAmt;
                if (!sGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return sGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same export advance-received test again.
            /// </summary>
            internal bool IsExportAdvanceReceived5(TaxLiability x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null || x.AdvanceReceivedAmt.HasValue)
                    return x.AdvReceiveApplicableTo == "Export";
                return false;
            }

            /// <summary>
            /// Returns InvCessAmt, or 0.0 when the record is null or has no cess.
            /// </summary>
            internal double ExportAdvanceReceivedCessOrZero(TaxLiability t)
            {
                double? invCessAmt = t?.InvCessAmt;
                if (!invCessAmt.HasValue)
                {
                    return 0.0;
                }

                return invCessAmt.GetValueOrDefault();
            }

            /// <summary>
            /// An advance-adjusted record qualifies if any of Rate, SupplyType, POS or
            /// AdvanceAdjustedAmount is set. It is domestic unless AdvAdjustApplicableTo equals
            /// exactly "Export", so null or any other text counts as domestic. A null record
            /// throws.
            /// </summary>
            internal bool IsDomesticAdvanceAdjusted(TaxPaid x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null ||
                    x.AdvanceAdjustedAmount.HasValue)
                    return x.AdvAdjustApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns AdvanceAdjustedAmount, or 0.0 when unset or when the record is null; for
            /// example 2500 gives 2500.
            /// </summary>
            internal double DomesticAdvanceAdjustedAmountOrZero(TaxPaid t)
            {
                double? advanceAdjustedAmount = t?.AdvanceAdjustedAmount;
                if (!advanceAdjustedAmount.HasValue)
                {
                    return 0.0;
                }

                return advanceAdjustedAmount.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic advance-adjusted test as IsDomesticAdvanceAdjusted.
            /// </summary>
            internal bool IsDomesticAdvanceAdjusted2(TaxPaid x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null ||
                    x.AdvanceAdjustedAmount.HasValue)
                    return x.AdvAdjustApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns IGSTAmt, or 0.0 for a null record or a missing amount.
            /// </summary>
            internal double DomesticAdvanceAdjustedIgstOrZero(TaxPaid t)
            {
                double? iGSTAmt = t?.IGSTAmt;
                if (!iGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return iGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic advance-adjusted test again.
            /// </summary>
            internal bool IsDomesticAdvanceAdjusted3(TaxPaid x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null ||
                    x.AdvanceAdjustedAmount.HasValue)
                    return x.AdvAdjustApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns CGSTAmt, or 0.0 when unset or when the record is null.
            /// </summary>
            internal double DomesticAdvanceAdjustedCgstOrZero(TaxPaid t)
            {
                double? cGSTAmt = t?.CGSTAmt;
                if (!cGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return cGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic advance-adjusted test as those above.
            /// </summary>
            internal bool IsDomesticAdvanceAdjusted4(TaxPaid x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null ||
                    x.AdvanceAdjustedAmount.HasValue)
                    return x.AdvAdjustApplicableTo != "Export";
                return false;
            }

            /// <summary>
            /// Returns SGSTAmt with a missing value or a null record mapped to 0.0.
            /// </summary>
            internal double DomesticAdvanceAdjustedSgstOrZero(TaxPaid t)
            {
                double? sGSTAmt = t?.SGSTAmt;
                if (!sGSTAmt.HasValue)
                {
                    return 0.0;
                }

                return sGSTAmt.GetValueOrDefault();
            }

            /// <summary>
            /// Same domestic advance-adjusted test again. A record that only has
            /// AdvanceAdjustedAmount set and AdvAdjustApplicableTo "Export" gives false here.
            /// </summary>
            internal bool IsDomesticAdvanceAdjusted5(TaxPaid x)
            {
                if (x.Rate.HasValue || x.SupplyType != null || x.POS != null ||
                    x.AdvanceAdjustedAmount.HasValue)
                    return x.AdvAdjustApplicableTo != "Export";
                return false;
            }
        }
    }
}
