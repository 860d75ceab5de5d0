/*
 * Walks every section of the return data held by the control passed in, rewrites each row's
 * TotalAmount from that row's own tax components, and, when a register context is attached, copies
 * counterparty names and a verified flag from the taxpayer's GSTIN register onto the row. The
 * sections are visited in a fixed order: invoice and amendment sections, exports, advances, HSN
 * summaries behind two date gates, credit and debit notes, and finally the e-commerce schedules
 * behind a version gate. FY, FilingPeriod, TaxPayerID, DataSource and the register context come
 * from the argument. Month, the session, IsCorporateVersion and IsEcomScheduleVisible are read
 * from this instance, so the result depends on both objects when the argument is not this
 * instance. Rows are changed in place and nothing is returned, so DataSource has to be populated
 * before the call.
 */
using System;
using System.Linq;
using System.Data.Entity;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using Microsoft.Win32;
using System.Threading.Tasks;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Window = System.Windows.Window;
using Newtonsoft.Json;
using System.Windows.Controls.Primitives;
using static EvviTo.Core.Gstr1;
using ComboBox = System.Windows.Controls.ComboBox;
using TextBox = System.Windows.Controls.TextBox;
using CheckBox = System.Windows.Controls.CheckBox;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls.GSTR;
using Syncfusion.SfSkinManager;
using GenerateUDIN;

namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        #region Methods
        /// <summary>
        /// Recomputes TotalAmount for every row with a positive id in each return section, and
        /// fills counterparty names and verification flags from the local party register when one
        /// is attached. It is async void, so callers cannot await it or see its exceptions;
        /// anything thrown inside is logged by the catch below and the rest of the pass is skipped.
        /// </summary>
        private async void LoadTotal(GSTR1Upload gstr1upload)
        {
            // When the pass starts on the UI thread, the default await below resumes on that
            // thread. Every register query in this block then runs synchronously there, with one
            // round trip for each tax ID that is looked up.
            try
            {
                // The short yield lets the caller finish its current work before the totals are
                // rewritten. Nothing here is cancelled if the collections change during the delay.
                await Task.Delay(20);
                // A month of "00" makes the whole pass a no-op: no totals and no register lookups
                // are touched.
                if (Month == "00")
                {
                    // Month is read from this instance, not from gstr1upload, so a different
                    // control passed in is skipped according to this control's month. Returning
                    // here does not reach the catch, so nothing is logged when the pass does
                    // nothing.
                    return;
                }
                // db stays null when no register context is attached. Every lookup below checks db
                // first, so totals are still recomputed without it and only names and flags stay
                // as they were.
                MasterContext db = null;
                // The register context is taken from the argument as it is at this moment. A
                // context attached to that control after this check is not used until the next
                // call.
                if (gstr1upload.SearchTaxPayerDBContext != null)
                {
                    // db is only a second reference to the control's context. This method neither
                    // creates nor disposes it, and every query below goes through that one context
                    // instance.
                    db = gstr1upload.SearchTaxPayerDBContext;
                }
                // A null section is skipped entirely, and an empty one iterates zero times. In
                // both cases the sections that follow are still processed.
                if (gstr1upload.DataSource.B2BInvs != null)
                {
                    // Each row is updated in place through its properties. Nothing is added to or
                    // removed from the collection here, and rows are handled one at a time in the
                    // collection's order.
                    foreach (var item in gstr1upload.DataSource.B2BInvs)
                    {
                        // Only rows with a positive InvId are recomputed, so rows whose id is zero
                        // or negative keep whatever TotalAmount they already hold. The same id
                        // rule guards every section below, using the id property each row type
                        // has.
                        if (item.InvId > 0)
                        {
                            // Each missing component counts as zero, so a row with only a taxable
                            // value of 1000 gets a total of 1000. Example: 1000 taxable + 90 CGST
                            // + 90 SGST + 0 IGST + 0 cess = 1180.
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                            // The lookup is keyed by both the current taxpayer and the
                            // counterparty tax ID, so an entry kept for another client is never
                            // used. Only the first match is taken when several rows share that
                            // pair.
                            if (db != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                // The filter combines two equalities: the taxpayer ID read from
                                // gstr1upload and the row's CTIN. FirstOrDefault runs the query at
                                // once. With an Entity Framework set, each row therefore costs its
                                // own query, so 300 invoice rows that all carry both a CTIN and an
                                // EcomCTIN mean 600 queries in this section alone.
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == item.CTIN)?.FirstOrDefault();
                                // When there is no match, the row's trade name and flag stay
                                // exactly as they were, including any name typed or loaded
                                // earlier.
                                if (gstinMasterList != null)
                                {
                                    // The trade name is preferred. The legal name is used only
                                    // when the trade name is null or empty, and it may itself be
                                    // empty.
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        // The assignment overwrites whatever name the row already
                                        // showed, so a name changed in the register replaces the
                                        // old one on the next pass.
                                        item.CTINTradeName = gstinMasterList?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        // This branch is reached when TraderName is null or empty.
                                        // A null LegalName becomes an empty string here, so a row
                                        // with TraderName "" and LegalName null shows an empty
                                        // name rather than null.
                                        item.CTINTradeName = gstinMasterList?.LegalName ?? "";
                                    }
                                    // The flag is only ever raised to 1 here, never cleared. A row
                                    // that was already flagged keeps its flag even if the register
                                    // now says it is not verified, and a missing register entry
                                    // leaves the flag untouched.
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        // The test is an exact, case-sensitive string comparison,
                                        // so "y", " Y" or "Yes" do not raise the flag.
                                        item.CtinValidationFlag = 1;
                                    }
                                }
                            }
                            // The e-commerce operator tax ID is resolved independently of the
                            // counterparty, against the same taxpayer-scoped register, so one row
                            // can issue two queries.
                            if (db != null && !string.IsNullOrEmpty(item.EcomCTIN))
                            {
                                // EcomCTIN is queried even when it equals CTIN. In that case the
                                // same register row is fetched a second time for the same invoice.
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == item.EcomCTIN)?.FirstOrDefault();
                                if (gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        // TraderName is known to be non-empty in this branch, so
                                        // it is stored as it is.
                                        item.EcomCTINTradeName = gstinMasterList.TraderName;
                                    }
                                    else
                                    {
                                        // Unlike the counterparty branch above, this assignment
                                        // has no empty-string fallback, so a null LegalName is
                                        // stored as null on EcomCTINTradeName.
                                        item.EcomCTINTradeName = gstinMasterList.LegalName;
                                    }
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        // Like the counterparty flag, this is raised only when
                                        // IsVerified is exactly "Y", and it is never reset to zero
                                        // by this pass.
                                        item.EcomCTINValidationFlag = 1;
                                    }
                                }
                            }
                        }
                    }
                }
                // The amendment section repeats the same total and lookup rules as the original
                // invoice section, so changes to one usually need mirroring here.
                if (gstr1upload.DataSource.B2BAInvs != null)
                {
                    // Amendment rows are handled only after all original invoice rows. A failure
                    // here therefore leaves the whole original invoice section already updated.
                    foreach (var item in gstr1upload.DataSource.B2BAInvs)
                    {
                        if (item.InvId > 0)
                        {
                            // Example: 5000 taxable + 900 IGST + 0 SGST + 0 CGST + 50 cess gives
                            // 5950. A row whose components are all null gets 0.
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                            if (db != null && !string.IsNullOrEmpty(item.CTIN))
                            {
                                // This uses the same taxpayer-and-CTIN filter as the invoice
                                // section. FirstOrDefault yields null when the register has no
                                // such entry, and the row is then left alone.
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == item.CTIN).FirstOrDefault();
                                if (gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        // As in the invoice section, the stored name replaces any
                                        // earlier one for this amended row.
                                        item.CTINTradeName = gstinMasterList?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        // A null LegalName is turned into an empty string, which
                                        // matches the counterparty name handling in the original
                                        // invoice section.
                                        item.CTINTradeName = gstinMasterList?.LegalName ?? "";
                                    }
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        item.CtinValidationFlag = 1;
                                    }
                                }
                            }
                            // The operator lookup runs whether or not the counterparty lookup
                            // above found anything.
                            if (db != null && !string.IsNullOrEmpty(item.EcomCTIN))
                            {
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == item.EcomCTIN).FirstOrDefault();
                                if (gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        // The amended operator name follows the same preference as
                                        // the counterparty name: the trade name when present,
                                        // otherwise the legal name.
                                        item.EcomCTINTradeName = gstinMasterList?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.EcomCTINTradeName = gstinMasterList?.LegalName ?? "";
                                    }
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        item.EcomCTINValidationFlag = 1;
                                    }
                                }
                            }
                        }
                    }
                }
                // This section is totalled from taxable value, cess and IGST only. Any SGST or
                // CGST on these rows is not part of TotalAmount.
                if (gstr1upload.DataSource.B2CLInvs != null)
                {
                    foreach (var item in gstr1upload.DataSource.B2CLInvs)
                    {
                        if (item.InvId > 0)
                        {
                            // Example: 10000 taxable + 1800 IGST + 100 cess gives 11900.
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0) + (item?.IGSTAmt ?? 0);
                            // These rows carry no counterparty tax ID, so only the e-commerce
                            // operator is looked up.
                            if (db != null && !string.IsNullOrEmpty(item.EcomCTIN))
                            {
                                // A row without an EcomCTIN, or with an empty one, skips the query
                                // and keeps any operator name it already has.
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == item.EcomCTIN).FirstOrDefault();
                                if (gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        item.EcomCTINTradeName = gstinMasterList?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        // Here a null LegalName becomes an empty string before it
                                        // is stored.
                                        item.EcomCTINTradeName = gstinMasterList?.LegalName ?? "";
                                    }
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        item.EcomCTINValidationFlag = 1;
                                    }
                                }
                            }
                        }
                    }
                }
                // This uses the same three-part total and operator-only lookup as the section
                // above.
                if (gstr1upload.DataSource.B2CLAInvs != null)
                {
                    // Amended rows in this section are handled after the original ones, and their
                    // totals are computed only from their own fields.
                    foreach (var item in gstr1upload.DataSource.B2CLAInvs)
                    {
                        if (item.InvId > 0)
                        {
                            // Example: 8000 taxable + 1440 IGST + 0 cess gives 9440.
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0) + (item?.IGSTAmt ?? 0);
                            if (db != null && !string.IsNullOrEmpty(item.EcomCTIN))
                            {
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == item.EcomCTIN).FirstOrDefault();
                                if (gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        item.EcomCTINTradeName = gstinMasterList?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.EcomCTINTradeName = gstinMasterList?.LegalName ?? "";
                                    }
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        item.EcomCTINValidationFlag = 1;
                                    }
                                }
                            }
                        }
                    }
                }
                // Only InvId-positive rows are totalled. The sum is written exactly as shown, five
                // nullable components with each missing one counted as zero.
                if (gstr1upload.DataSource.B2CS != null)
                {
                    // These summary rows use InvId as their id like the invoice sections, and the
                    // operator lookup below is the only register query in this section.
                    foreach (var item in gstr1upload.DataSource.B2CS)
                    {
                        if (item.InvId > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.SGSTAmt ?? 0);
                            // This is the same taxpayer-scoped EcomCTIN query used in the sections
                            // above.
                            if (db != null && !string.IsNullOrEmpty(item.EcomCTIN))
                            {
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == item.EcomCTIN).FirstOrDefault();
                                if (gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        // TraderName is non-empty in this branch and is kept as it
                                        // is.
                                        item.EcomCTINTradeName = gstinMasterList?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        // No empty-string fallback is applied here, so a null
                                        // LegalName is stored as null.
                                        item.EcomCTINTradeName = gstinMasterList.LegalName;
                                    }
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        // EcomCTINValidationFlag on these rows is set exactly as
                                        // in the invoice sections and is never lowered.
                                        item.EcomCTINValidationFlag = 1;
                                    }
                                }
                            }
                        }
                    }
                }
                // The amendment rows follow the same total expression and operator lookup as the
                // section above.
                if (gstr1upload.DataSource.B2CSA != null)
                {
                    // The amendment rows are visited only after every original summary row has
                    // been processed.
                    foreach (var item in gstr1upload.DataSource.B2CSA)
                    {
                        if (item.InvId > 0)
                        {
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.InvCessAmt ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.SGSTAmt ?? 0);
                            if (db != null && !string.IsNullOrEmpty(item.EcomCTIN))
                            {
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == item.EcomCTIN).FirstOrDefault();
                                if (gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        item.EcomCTINTradeName = gstinMasterList?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        // Here a null LegalName becomes an empty string, which
                                        // differs from the original summary section above.
                                        item.EcomCTINTradeName = gstinMasterList?.LegalName ?? "";
                                    }
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        item.EcomCTINValidationFlag = 1;
                                    }
                                }
                            }
                        }
                    }
                }
                // Export totals are taxable value plus IGST only. There are no name lookups for
                // these rows.
                if (gstr1upload.DataSource.Export != null)
                {
                    // Export rows are totalled whether or not a register context is attached,
                    // since no lookup is involved.
                    foreach (var item in gstr1upload.DataSource.Export)
                    {
                        if (item.InvId > 0)
                        {
                            // Example: 20000 taxable + 3600 IGST gives 23600. A row with a null
                            // IGST gets only its taxable value.
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0);
                        }
                    }
                }
                // Export amendments follow the export rule exactly: InvId must be positive and the
                // total is taxable value plus IGST.
                if (gstr1upload.DataSource.ExportAmedment != null)
                {
                    foreach (var item in gstr1upload.DataSource.ExportAmedment)
                    {
                        if (item.InvId > 0)
                        {
                            // Example: 15000 taxable with a null or zero IGST gives 15000.
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0);
                        }
                    }
                }
                // Advance-receipt rows total the advance amount rather than a taxable value. For
                // example, 5000 advance + 900 IGST = 5900.
                if (gstr1upload.DataSource.TaxLiabilities != null)
                {
                    foreach (var item in gstr1upload.DataSource.TaxLiabilities)
                    {
                        if (item.InvId > 0)
                        {
                            // All four tax heads count here, so 5000 advance + 0 IGST + 450 SGST +
                            // 450 CGST + 25 cess gives 5925.
                            item.TotalAmount = (item?.AdvanceReceivedAmt ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }
                // Amended advance rows use the same id check and the same advance-based total as
                // the section above.
                if (gstr1upload.DataSource.TaxLiabilitiesAmedment != null)
                {
                    foreach (var item in gstr1upload.DataSource.TaxLiabilitiesAmedment)
                    {
                        if (item.InvId > 0)
                        {
                            // Example: 1000 advance + 180 IGST with the other heads null gives
                            // 1180.
                            item.TotalAmount = (item?.AdvanceReceivedAmt ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }
                // Advance-adjustment rows use TaxPaidId as their id and total the adjusted amount
                // plus the tax heads.
                if (gstr1upload.DataSource.taxPaid != null)
                {
                    foreach (var item in gstr1upload.DataSource.taxPaid)
                    {
                        if (item.TaxPaidId > 0)
                        {
                            // Example: 3000 adjusted + 0 IGST + 270 SGST + 270 CGST + 0 cess gives
                            // 3540. Rows whose TaxPaidId is zero or negative keep their old total.
                            item.TotalAmount = (item?.AdvanceAdjustedAmount ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }
                // Amended adjustment rows are also keyed by TaxPaidId and are totalled with the
                // same expression.
                if (gstr1upload.DataSource.taxPaidAmedment != null)
                {
                    foreach (var item in gstr1upload.DataSource.taxPaidAmedment)
                    {
                        if (item.TaxPaidId > 0)
                        {
                            item.TotalAmount = (item?.AdvanceAdjustedAmount ?? 0) + (item?.IGSTAmt ?? 0) + (item?.SGSTAmt ?? 0) + (item?.CGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }
                // HSN summary rows use HsnSumId as their id and do not involve any register
                // lookup.
                if (gstr1upload.DataSource.HsnSac != null)
                {
                    // This combined HSN summary is totalled on every pass that gets past the Month
                    // check, with no date gate, unlike the split summaries below.
                    foreach (var inv in gstr1upload.DataSource.HsnSac)
                    {
                        if (inv.HsnSumId > 0)
                        {
                            // Example: 1000 taxable + 0 IGST + 90 SGST + 90 CGST + 10 cess gives
                            // 1190.
                            inv.TotalAmount = (inv?.TaxableValue ?? 0) + (inv?.IGSTAmt ?? 0) + (inv?.SGSTAmt ?? 0) + (inv?.CGSTAmt ?? 0) + (inv?.InvCessAmt ?? 0);
                        }
                    }
                }
                // The split B2B/B2C HSN summaries are totalled only when the financial year's
                // first four characters parse as a year after 2024, the period is not "042025",
                // and the feature switch is on. FY must start with four digits; otherwise
                // Convert.ToInt16 throws, the catch logs it, and every section after this point is
                // skipped.
                if (Convert.ToInt16(gstr1upload.FY.Substring(0, 4)) > 2024 && gstr1upload.FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction)
                {
                    // Example: FY "2025-2026" with FilingPeriod "062025" and the switch on passes
                    // the gate, while FY "2024-2025" fails because 2024 is not greater than 2024.
                    // Substring also throws for an FY shorter than four characters, and a null FY
                    // throws as well, so both end in the catch like a failed parse. Because the
                    // switch is tested last, a malformed FY throws here even when the switch is
                    // off. Four digits always fit in an Int16, so the parse can fail on format but
                    // not on overflow.
                    if (gstr1upload.DataSource.HsnB2BSummary != null)
                    {
                        foreach (var obj in gstr1upload.DataSource.HsnB2BSummary)
                        {
                            if (obj.HsnSumId > 0)
                            {
                                // Example: 50000 taxable + 9000 IGST + 0 SGST + 0 CGST + 500 cess
                                // gives 59500.
                                obj.TotalAmount = (obj?.TaxableValue ?? 0) + (obj?.IGSTAmt ?? 0) + (obj?.SGSTAmt ?? 0) + (obj?.CGSTAmt ?? 0) + (obj?.InvCessAmt ?? 0);
                            }
                        }
                    }
                    // The B2C summary is checked independently of the B2B one, so a null B2B
                    // collection does not stop the B2C rows from being totalled.
                    if (gstr1upload.DataSource.HsnB2CSummary != null)
                    {
                        foreach (var obj in gstr1upload.DataSource.HsnB2CSummary)
                        {
                            if (obj.HsnSumId > 0)
                            {
                                obj.TotalAmount = (obj?.TaxableValue ?? 0) + (obj?.IGSTAmt ?? 0) + (obj?.SGSTAmt ?? 0) + (obj?.CGSTAmt ?? 0) + (obj?.InvCessAmt ?? 0);
                            }
                        }
                    }
                }
                // A second gate totals the same split HSN summaries when the session's provider
                // name contains "SANDBOX". It uses this instance's FY and Month, not the ones on
                // gstr1upload. A row may be totalled by both gates; the result is the same because
                // the sum is recomputed rather than accumulated.
                if (this.GstSession != null)
                {
                    // A null setting, provider name or session cast counts as not sandbox.
                    if (((APISession)this.GstSession)?.ApiSetting?.ASPName?.ToUpper()?.Contains("SANDBOX") == true)
                    {
                        // This applies for 2023-2024 except months "04", "05" and "06", and for
                        // every financial year starting after 2023. FY must begin with a
                        // four-digit year for the parse to succeed.
                        if ((this.FY == "2023-2024" && this.Month != "04" && this.Month != "05" && this.Month != "06") || Convert.ToInt16(this.FY.Substring(0, 4)) > 2023)
                        {
                            // Example: FY "2023-2024" with Month "07" passes on the first clause
                            // without any parsing. With Month "05" the first clause fails, and
                            // 2023 is not greater than 2023, so the block is skipped. FY
                            // "2024-2025" passes through the second clause. Because ||
                            // short-circuits, the parse runs only when the first clause is false.
                            // ToUpper makes the provider test ignore case, so a name such as
                            // "MySandbox" matches.
                            if (gstr1upload.DataSource.HsnB2BSummary != null)
                            {
                                foreach (var obj in gstr1upload.DataSource.HsnB2BSummary)
                                {
                                    if (obj.HsnSumId > 0)
                                    {
                                        obj.TotalAmount = (obj?.TaxableValue ?? 0) + (obj?.IGSTAmt ?? 0) + (obj?.SGSTAmt ?? 0) + (obj?.CGSTAmt ?? 0) + (obj?.InvCessAmt ?? 0);
                                    }
                                }
                            }
                            if (gstr1upload.DataSource.HsnB2CSummary != null)
                            {
                                foreach (var obj in gstr1upload.DataSource.HsnB2CSummary)
                                {
                                    if (obj.HsnSumId > 0)
                                    {
                                        obj.TotalAmount = (obj?.TaxableValue ?? 0) + (obj?.IGSTAmt ?? 0) + (obj?.SGSTAmt ?? 0) + (obj?.CGSTAmt ?? 0) + (obj?.InvCessAmt ?? 0);
                                    }
                                }
                            }
                        }
                    }
                }
                // Credit/debit note rows use CdnId as their id and CGSTIN for the counterparty
                // lookup. The name and flag rules match the invoice sections.
                if (gstr1upload.DataSource.CreditDebitsRegDealer != null)
                {
                    // The total expression does not look at whether a row is a credit or a debit
                    // note, so two notes with the same components get the same TotalAmount.
                    foreach (var item in gstr1upload.DataSource.CreditDebitsRegDealer)
                    {
                        if (item.CdnId > 0)
                        {
                            // Example: 2000 taxable + 360 IGST + 0 SGST + 0 CGST + 0 cess gives
                            // 2360. The components are read without null-conditionals here, so a
                            // null row reference would throw into the catch rather than be
                            // skipped.
                            item.TotalAmount = (item.TaxableValue ?? 0) + (item.IGSTAmt ?? 0) + (item.SGSTAmt ?? 0) + (item.CGSTAmt ?? 0) + (item.InvCessAmt ?? 0);
                            if (db != null && !string.IsNullOrEmpty(item.CGSTIN))
                            {
                                // The query uses the row's CGSTIN in place of CTIN, with the same
                                // taxpayer scope as the invoice lookups.
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == item.CGSTIN)?.FirstOrDefault();
                                if (db != null && gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        // TraderName is non-empty here and is copied straight into
                                        // CGSTINTradeName.
                                        item.CGSTINTradeName = gstinMasterList.TraderName;
                                    }
                                    else
                                    {
                                        // A null LegalName becomes an empty string, as in the
                                        // invoice sections.
                                        item.CGSTINTradeName = gstinMasterList?.LegalName ?? "";
                                    }
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        // CGSTINValidationFlag is raised only on an exact "Y" and
                                        // is not cleared by this pass.
                                        item.CGSTINValidationFlag = 1;
                                    }
                                }
                            }
                        }
                    }
                }
                // Notes to unregistered recipients have no counterparty tax ID. They are totalled
                // from taxable value, IGST and cess only.
                if (gstr1upload.DataSource.CreditDebitsUnRegDealer != null)
                {
                    // No register query happens in this section, so it is processed the same way
                    // with or without a context.
                    foreach (var item in gstr1upload.DataSource.CreditDebitsUnRegDealer)
                    {
                        if (item.CdnId > 0)
                        {
                            // Example: 4000 taxable + 720 IGST + 0 cess gives 4720. Any CGST or
                            // SGST on the row is left out.
                            item.TotalAmount = (item.TaxableValue ?? 0) + (item.IGSTAmt ?? 0) + (item.InvCessAmt ?? 0);
                        }
                    }
                }
                // Amended notes to registered recipients repeat the total and the CGSTIN lookup of
                // the original note section.
                if (gstr1upload.DataSource.CreditDebitsRegDealerAmedment != null)
                {
                    foreach (var item in gstr1upload.DataSource.CreditDebitsRegDealerAmedment)
                    {
                        if (item.CdnId > 0)
                        {
                            item.TotalAmount = (item.TaxableValue ?? 0) + (item.IGSTAmt ?? 0) + (item.SGSTAmt ?? 0) + (item.CGSTAmt ?? 0) + (item.InvCessAmt ?? 0);
                            if (db != null && !string.IsNullOrEmpty(item.CGSTIN))
                            {
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == item.CGSTIN).FirstOrDefault();
                                // A missing register entry leaves the amended note's CGSTIN name
                                // and flag unchanged.
                                if (gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        item.CGSTINTradeName = gstinMasterList?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        item.CGSTINTradeName = gstinMasterList?.LegalName ?? "";
                                    }
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        item.CGSTINValidationFlag = 1;
                                    }
                                }
                            }
                        }
                    }
                }
                // Amended notes to unregistered recipients keep the three-part total and, like the
                // original section, have no lookup.
                if (gstr1upload.DataSource.CreditDebitsUnRegDealerAmedment != null)
                {
                    foreach (var item in gstr1upload.DataSource.CreditDebitsUnRegDealerAmedment)
                    {
                        if (item.CdnId > 0)
                        {
                            // Example: 1500 taxable + 270 IGST + 15 cess gives 1785.
                            item.TotalAmount = (item?.TaxableValue ?? 0) + (item?.IGSTAmt ?? 0) + (item?.InvCessAmt ?? 0);
                        }
                    }
                }
                // The e-commerce schedules are processed only in the corporate version and only
                // when the schedule is visible. Otherwise their totals and names keep their prior
                // values.
                if (this.IsCorporateVersion && IsEcomScheduleVisible)
                {
                    // Both flags are read from this instance, not from gstr1upload. Because &&
                    // short-circuits, IsEcomScheduleVisible is evaluated only when the version
                    // check is true.
                    if (gstr1upload.DataSource.SupEcoSec52Detail != null)
                    {
                        foreach (var itemSupEcoSec52 in gstr1upload.DataSource.SupEcoSec52Detail)
                        {
                            // These supplier-through-operator rows get no TotalAmount here, only
                            // the operator's name and flag. Rows without a positive Id, a
                            // register, or an ETIN are skipped.
                            if (itemSupEcoSec52.Id > 0 && db != null && !string.IsNullOrEmpty(itemSupEcoSec52.ETIN))
                            {
                                // ETIN is matched against the same taxpayer-scoped register as
                                // every other tax ID, and only the first matching entry is used.
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemSupEcoSec52.ETIN)?.FirstOrDefault();
                                if (gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        itemSupEcoSec52.ETINTradeName = gstinMasterList?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        // There is no empty-string fallback here, so a null
                                        // LegalName reaches ETINTradeName as null.
                                        itemSupEcoSec52.ETINTradeName = gstinMasterList.LegalName;
                                    }
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        // Once set to 1, ETINValidationFlag stays 1 on later
                                        // passes even if the register changes.
                                        itemSupEcoSec52.ETINValidationFlag = 1;
                                    }
                                }
                            }

                        }
                    }
                    // The second operator schedule uses the same condition and name rules as the
                    // one above, and it runs even when the first collection is null.
                    if (gstr1upload.DataSource.SupEcoSec9Of5Detail != null)
                    {
                        foreach (var itemSupEcoSec9Of5 in gstr1upload.DataSource.SupEcoSec9Of5Detail)
                        {
                            // All three conditions must hold before the query runs. A row with a
                            // positive Id but no ETIN keeps its existing name and flag.
                            if (itemSupEcoSec9Of5.Id > 0 && db != null && !string.IsNullOrEmpty(itemSupEcoSec9Of5.ETIN))
                            {
                                var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemSupEcoSec9Of5.ETIN)?.FirstOrDefault();
                                if (gstinMasterList != null)
                                {
                                    if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                    {
                                        itemSupEcoSec9Of5.ETINTradeName = gstinMasterList?.TraderName ?? "";
                                    }
                                    else
                                    {
                                        itemSupEcoSec9Of5.ETINTradeName = gstinMasterList.LegalName;
                                    }
                                    if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                    {
                                        itemSupEcoSec9Of5.ETINValidationFlag = 1;
                                    }
                                }
                            }
                        }
                    }
                    // Amended operator rows resolve both the current ETIN and the original one.
                    // Each lookup is independent, so either can succeed while the other finds
                    // nothing.
                    if (gstr1upload.DataSource.SupEcoASec52Detail != null)
                    {
                        // Each amended row checks its Id once, then makes up to two queries, one
                        // for each tax ID it carries.
                        foreach (var itemSupEcoASec52 in gstr1upload.DataSource.SupEcoASec52Detail)
                        {
                            if (itemSupEcoASec52.Id > 0)
                            {
                                // The current ETIN is resolved first, and its result has no effect
                                // on whether the original is looked up.
                                if (db != null && !string.IsNullOrEmpty(itemSupEcoASec52.ETIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemSupEcoASec52.ETIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemSupEcoASec52.ETINTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            itemSupEcoASec52.ETINTradeName = gstinMasterList.LegalName;
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemSupEcoASec52.ETINValidationFlag = 1;
                                        }
                                    }
                                }
                                // OrginalEtin is matched under the same taxpayer scope. If it
                                // equals ETIN, both names come from the same register entry,
                                // fetched twice.
                                if (db != null && !string.IsNullOrEmpty(itemSupEcoASec52.OrginalEtin))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemSupEcoASec52.OrginalEtin)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            // The original operator's name goes into its own
                                            // property, so the current and original names can
                                            // differ on one row.
                                            itemSupEcoASec52.OrginalEtinTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            itemSupEcoASec52.OrginalEtinTradeName = gstinMasterList.LegalName;
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            // The original-operator flag is separate from the
                                            // current one, and each is raised only by its own
                                            // lookup.
                                            itemSupEcoASec52.OrginalEtinValidationFlag = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The second amended operator schedule follows the same two-lookup pattern and
                    // runs after all rows of the one above.
                    if (gstr1upload.DataSource.SupEcoASec9Of5Detail != null)
                    {
                        foreach (var itemSupEcoaSec9Of5 in gstr1upload.DataSource.SupEcoASec9Of5Detail)
                        {
                            if (itemSupEcoaSec9Of5.Id > 0)
                            {
                                if (db != null && !string.IsNullOrEmpty(itemSupEcoaSec9Of5.ETIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemSupEcoaSec9Of5.ETIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemSupEcoaSec9Of5.ETINTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            itemSupEcoaSec9Of5.ETINTradeName = gstinMasterList.LegalName;
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemSupEcoaSec9Of5.ETINValidationFlag = 1;
                                        }
                                    }
                                }
                                // The original ETIN lookup runs even when the current ETIN is
                                // empty, so a row with only OrginalEtin still gets its original
                                // name.
                                if (db != null && !string.IsNullOrEmpty(itemSupEcoaSec9Of5.OrginalEtin))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemSupEcoaSec9Of5.OrginalEtin)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemSupEcoaSec9Of5.OrginalEtinTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            itemSupEcoaSec9Of5.OrginalEtinTradeName = gstinMasterList.LegalName;
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemSupEcoaSec9Of5.OrginalEtinValidationFlag = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // E-commerce B2B rows compute the total first, then resolve the recipient
                    // (RTIN) and the supplier (STIN) separately against the taxpayer-scoped
                    // register.
                    if (gstr1upload.DataSource.EcomB2bDetail != null)
                    {
                        // Unlike the operator schedules above, these rows get a TotalAmount as
                        // well as names.
                        foreach (var itemEcomB2b in gstr1upload.DataSource.EcomB2bDetail)
                        {
                            if (itemEcomB2b.Id > 0)
                            {
                                // The total is assigned before either lookup, so a query that
                                // throws still leaves this row's new total in place while its
                                // names stay as they were. Example: 12000 taxable + 0 IGST + 1080
                                // SGST + 1080 CGST + 0 cess gives 14160.
                                itemEcomB2b.TotalAmount = (itemEcomB2b?.TaxableValue ?? 0) + (itemEcomB2b?.IGSTAmt ?? 0) + (itemEcomB2b?.SGSTAmt ?? 0) + (itemEcomB2b?.CGSTAmt ?? 0) + (itemEcomB2b?.InvCessAmt ?? 0);
                                // The recipient lookup uses RTIN and fills only RTINTradeName and
                                // RTINValidationFlag.
                                if (db != null && !string.IsNullOrEmpty(itemEcomB2b.RTIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemEcomB2b.RTIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemEcomB2b.RTINTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            // A null LegalName for the recipient becomes an empty
                                            // string here.
                                            itemEcomB2b.RTINTradeName = gstinMasterList?.LegalName ?? "";
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemEcomB2b.RTINValidationFlag = 1;
                                        }
                                    }
                                }
                                // The supplier lookup runs regardless of the recipient result. If
                                // RTIN and STIN are equal, both names come from one register entry
                                // fetched twice.
                                if (db != null && !string.IsNullOrEmpty(itemEcomB2b.STIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemEcomB2b.STIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            // TraderName is copied as it is in this branch.
                                            itemEcomB2b.STINTradeName = gstinMasterList.TraderName;
                                        }
                                        else
                                        {
                                            // A null LegalName is stored as null on STINTradeName,
                                            // unlike the empty-string fallback used for RTIN
                                            // above.
                                            itemEcomB2b.STINTradeName = gstinMasterList.LegalName;
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemEcomB2b.STINValidationFlag = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // B2C rows have no recipient tax ID, so only the supplier is looked up after
                    // the total.
                    if (gstr1upload.DataSource.EcomB2cDetail != null)
                    {
                        // These rows are totalled with the full five-part expression, so CGST and
                        // SGST count here, unlike the B2CLInvs rows earlier in the pass.
                        foreach (var itemEcomB2c in gstr1upload.DataSource.EcomB2cDetail)
                        {
                            if (itemEcomB2c.Id > 0)
                            {
                                // Example: 700 taxable + 126 IGST with the other components null
                                // gives 826.
                                itemEcomB2c.TotalAmount = (itemEcomB2c?.TaxableValue ?? 0) + (itemEcomB2c?.IGSTAmt ?? 0) + (itemEcomB2c?.SGSTAmt ?? 0) + (itemEcomB2c?.CGSTAmt ?? 0) + (itemEcomB2c?.InvCessAmt ?? 0);
                                // Only STIN is resolved here, and no recipient field is touched.
                                if (db != null && !string.IsNullOrEmpty(itemEcomB2c.STIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemEcomB2c.STIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemEcomB2c.STINTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            itemEcomB2c.STINTradeName = gstinMasterList?.LegalName ?? "";
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemEcomB2c.STINValidationFlag = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Rows from unregistered suppliers to registered recipients resolve only the
                    // recipient.
                    if (gstr1upload.DataSource.EcomUrpToBDetail != null)
                    {
                        foreach (var itemEcomUrpToB in gstr1upload.DataSource.EcomUrpToBDetail)
                        {
                            if (itemEcomUrpToB.Id > 0)
                            {
                                // Example: 2500 taxable + 0 IGST + 225 SGST + 225 CGST gives 2950.
                                itemEcomUrpToB.TotalAmount = (itemEcomUrpToB?.TaxableValue ?? 0) + (itemEcomUrpToB?.IGSTAmt ?? 0) + (itemEcomUrpToB?.SGSTAmt ?? 0) + (itemEcomUrpToB?.CGSTAmt ?? 0) + (itemEcomUrpToB?.InvCessAmt ?? 0);
                                // The RTIN lookup fills only the recipient name and flag, and no
                                // supplier field is touched in this section.
                                if (db != null && !string.IsNullOrEmpty(itemEcomUrpToB.RTIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemEcomUrpToB.RTIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemEcomUrpToB.RTINTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            itemEcomUrpToB.RTINTradeName = gstinMasterList?.LegalName ?? "";
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemEcomUrpToB.RTINValidationFlag = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // Rows from unregistered suppliers to consumers have no tax ID to resolve, so
                    // only the total is computed.
                    if (gstr1upload.DataSource.EcomUrpToCDetail != null)
                    {
                        // These rows are totalled even when no register context is attached, since
                        // no lookup is made.
                        foreach (var itemEcomUrpToC in gstr1upload.DataSource.EcomUrpToCDetail)
                        {
                            if (itemEcomUrpToC.Id > 0)
                            {
                                // Example: 900 taxable + 162 IGST + 0 cess gives 1062.
                                itemEcomUrpToC.TotalAmount = (itemEcomUrpToC?.TaxableValue ?? 0) + (itemEcomUrpToC?.IGSTAmt ?? 0) + (itemEcomUrpToC?.SGSTAmt ?? 0) + (itemEcomUrpToC?.CGSTAmt ?? 0) + (itemEcomUrpToC?.InvCessAmt ?? 0);
                            }
                        }
                    }
                    // The amended B2B rows mirror the B2B rules: a five-part total plus separate
                    // recipient and supplier lookups.
                    if (gstr1upload.DataSource.EcomB2baDetail != null)
                    {
                        foreach (var itemEcomB2ba in gstr1upload.DataSource.EcomB2baDetail)
                        {
                            if (itemEcomB2ba.Id > 0)
                            {
                                // Example: 3000 taxable + 540 IGST with the other parts null gives
                                // 3540.
                                itemEcomB2ba.TotalAmount = (itemEcomB2ba?.TaxableValue ?? 0) + (itemEcomB2ba?.IGSTAmt ?? 0) + (itemEcomB2ba?.SGSTAmt ?? 0) + (itemEcomB2ba?.CGSTAmt ?? 0) + (itemEcomB2ba?.InvCessAmt ?? 0);
                                // RTIN is resolved before STIN. A query that throws here skips the
                                // STIN lookup and ends the whole pass in the catch.
                                if (db != null && !string.IsNullOrEmpty(itemEcomB2ba.RTIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemEcomB2ba.RTIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemEcomB2ba.RTINTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            itemEcomB2ba.RTINTradeName = gstinMasterList?.LegalName ?? "";
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemEcomB2ba.RTINValidationFlag = 1;
                                        }
                                    }
                                }
                                // As in the original B2B section, supplier names are stored
                                // without an empty-string fallback.
                                if (db != null && !string.IsNullOrEmpty(itemEcomB2ba.STIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemEcomB2ba.STIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemEcomB2ba.STINTradeName = gstinMasterList.TraderName;
                                        }
                                        else
                                        {
                                            itemEcomB2ba.STINTradeName = gstinMasterList.LegalName;
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemEcomB2ba.STINValidationFlag = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The amended B2C rows add a lookup of the original supplier alongside the
                    // current one.
                    if (gstr1upload.DataSource.EcomB2caDetail != null)
                    {
                        foreach (var itemEcomB2ca in gstr1upload.DataSource.EcomB2caDetail)
                        {
                            if (itemEcomB2ca.Id > 0)
                            {
                                // Example: 1200 taxable + 0 IGST + 108 SGST + 108 CGST + 12 cess
                                // gives 1428.
                                itemEcomB2ca.TotalAmount = (itemEcomB2ca?.TaxableValue ?? 0) + (itemEcomB2ca?.IGSTAmt ?? 0) + (itemEcomB2ca?.SGSTAmt ?? 0) + (itemEcomB2ca?.CGSTAmt ?? 0) + (itemEcomB2ca?.InvCessAmt ?? 0);
                                // The current supplier is resolved before the original, and
                                // neither lookup depends on the other's result.
                                if (db != null && !string.IsNullOrEmpty(itemEcomB2ca.STIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemEcomB2ca.STIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemEcomB2ca.STINTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            itemEcomB2ca.STINTradeName = gstinMasterList?.LegalName ?? "";
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemEcomB2ca.STINValidationFlag = 1;
                                        }
                                    }
                                }
                                // The OriginalSTIN lookup writes only the original name and flag,
                                // leaving the current supplier's values alone.
                                if (db != null && !string.IsNullOrEmpty(itemEcomB2ca.OriginalSTIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemEcomB2ca.OriginalSTIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemEcomB2ca.OriginalSTINTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            itemEcomB2ca.OriginalSTINTradeName = gstinMasterList?.LegalName ?? "";
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemEcomB2ca.OriginalSTINValidationFlag = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The amended unregistered-to-registered rows look up both the current and the
                    // original recipient.
                    if (gstr1upload.DataSource.EcomUrpToBaDetail != null)
                    {
                        foreach (var itemEcomUrpToBa in gstr1upload.DataSource.EcomUrpToBaDetail)
                        {
                            if (itemEcomUrpToBa.Id > 0)
                            {
                                // Example: 4500 taxable + 810 IGST + 45 cess gives 5355.
                                itemEcomUrpToBa.TotalAmount = (itemEcomUrpToBa?.TaxableValue ?? 0) + (itemEcomUrpToBa?.IGSTAmt ?? 0) + (itemEcomUrpToBa?.SGSTAmt ?? 0) + (itemEcomUrpToBa?.CGSTAmt ?? 0) + (itemEcomUrpToBa?.InvCessAmt ?? 0);
                                if (db != null && !string.IsNullOrEmpty(itemEcomUrpToBa.RTIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemEcomUrpToBa.RTIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemEcomUrpToBa.RTINTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            itemEcomUrpToBa.RTINTradeName = gstinMasterList?.LegalName ?? "";
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemEcomUrpToBa.RTINValidationFlag = 1;
                                        }
                                    }
                                }
                                // OriginalRTIN is looked up even when RTIN is empty, and its
                                // result goes only to the original-recipient fields.
                                if (db != null && !string.IsNullOrEmpty(itemEcomUrpToBa.OriginalRTIN))
                                {
                                    var gstinMasterList = db.dbGSTINMasterList.Where(x => x.TPClientId == gstr1upload.TaxPayerID && x.GSTIN == itemEcomUrpToBa.OriginalRTIN)?.FirstOrDefault();
                                    if (gstinMasterList != null)
                                    {
                                        if (!string.IsNullOrEmpty(gstinMasterList.TraderName))
                                        {
                                            itemEcomUrpToBa.OriginalRTINTradeName = gstinMasterList?.TraderName ?? "";
                                        }
                                        else
                                        {
                                            itemEcomUrpToBa.OriginalRTINTradeName = gstinMasterList?.LegalName ?? "";
                                        }
                                        if ((gstinMasterList?.IsVerified ?? "") == "Y")
                                        {
                                            itemEcomUrpToBa.OriginalRTINValidationFlag = 1;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    // The last amended schedule gets only a total. It has no tax ID lookup, so it
                    // behaves the same with or without a register context.
                    if (gstr1upload.DataSource.EcomUrpToCaDetail != null)
                    {
                        foreach (var itemEcomUrpToCA in gstr1upload.DataSource.EcomUrpToCaDetail)
                        {
                            if (itemEcomUrpToCA.Id > 0)
                            {
                                // Example: 600 taxable + 54 SGST + 54 CGST gives 708. This is the
                                // last step of the pass, so once it finishes every enabled section
                                // has been visited.
                                itemEcomUrpToCA.TotalAmount = (itemEcomUrpToCA?.TaxableValue ?? 0) + (itemEcomUrpToCA?.IGSTAmt ?? 0) + (itemEcomUrpToCA?.SGSTAmt ?? 0) + (itemEcomUrpToCA?.CGSTAmt ?? 0) + (itemEcomUrpToCA?.InvCessAmt ?? 0);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Every failure ends here and is only logged. Sections processed before the
                // failure keep their new values, and later sections keep their old ones.
                Logger.Error(ex);

            }
        }
        #endregion
    }
}
