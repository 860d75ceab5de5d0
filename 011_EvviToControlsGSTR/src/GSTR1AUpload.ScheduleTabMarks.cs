/*
 * Marks which GSTR-1A schedule tabs hold data by making their headers bold. MarkSchedulesWithData
 * first sets every tab header back to regular weight. It then checks each schedule collection on
 * the Gstr1 object, keeping only rows that have at least one identifying field. When any such row
 * is left, it bolds the leaf tab and its parent group tab, and sets the matching sf control to
 * regular weight. The e-commerce tabs are reset and checked only while IsEcomScheduleVisible
 * holds, and the HSN B2B/B2C split tabs only for later financial years. Exceptions are logged
 * through Logger.DBError rather than passed to the caller.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using EvviTo.Controls;
using EvviTo.Core;
using System.Windows.Markup;


namespace EvviTo.Controls.GSTR
{
    using EvviTo.Controls.Common;

    public partial class GSTR1AUpload : ApiUCBase
    {
        /// <summary>
        /// Takes the loaded return data and changes only font weights, returning nothing. If
        /// dsGSTR1 is null, every condition below fails, so all tabs keep the regular weight set by
        /// the reset.
        /// </summary>
        private void MarkSchedulesWithData(Gstr1 dsGSTR1)
        {
            // This return comes before the reset, so for Month "00" any bold weights left by an
            // earlier call stay as they were.
            if (Month == "00")
            {
                return;
            }

            // Any exception from here on, including a bad FY value further down, is logged by the
            // catch at the end. Tabs bolded before the failure stay bold, and later schedules are
            // left unchecked.
            try
            {
                // The reset has to run first because the checks below only ever set Bold and never
                // clear it. Without it, a tab bolded for earlier data would stay bold after that
                // data is removed. The group tabs such as TabB2BOrB2BA are reset here too, because
                // either of their child schedules can bold them later.
                TabB2BOrB2BA.FontWeight = TabB2BA.FontWeight = TabB2B.FontWeight = TabB2CLOrB2CLA.FontWeight = TabB2CLA.FontWeight = TabB2CL.FontWeight =
                TabB2CSOrB2CSA.FontWeight = TabB2CS.FontWeight = TabB2CSA.FontWeight = TabCDNROrCDNRA.FontWeight = TabCDNR.FontWeight = TabCDNRA.FontWeight =
                TabCDNUROrCDNURA.FontWeight = TabCDNUR.FontWeight = TabCDNURA.FontWeight = TabDoc.FontWeight = TabExportOrExport_A.FontWeight = TabExport.FontWeight = TabExport_A.FontWeight =
                TabHSN.FontWeight = TabHSNB2B.FontWeight = TabHSNB2C.FontWeight = TabNIL.FontWeight =
                TabATorATA.FontWeight = TabAT.FontWeight = TabATA.FontWeight =
                TabTxpdOrTxpda.FontWeight = TabTxpd.FontWeight = TabTxpdA.FontWeight = FontWeights.Regular;

                // The e-commerce tabs are reset only while they are visible; when hidden, their
                // weights are left untouched by this method.
                if (IsEcomScheduleVisible)
                {
                    TabSUPECOorSUBECOA.FontWeight = TabSUPECO.FontWeight = tabSupecoCollectTaxSec52.FontWeight = tabSupecoPayTaxSec9Of5.FontWeight =
                    TabSUPECOA.FontWeight = tabSupecoaCollectTaxSec52.FontWeight = tabSupecoAPayTaxSec9Of5.FontWeight =
                    TabEcomOrEcomA.FontWeight = TabEcom.FontWeight = tabEcomB2b.FontWeight = tabEcomB2c.FontWeight = tabEcomUrp2b.FontWeight = tabEcomUrp2c.FontWeight =
                    TabEcomA.FontWeight = tabEcomB2ba.FontWeight = tabEcomB2ca.FontWeight = tabEcomUrp2ba.FontWeight = tabEcomUrp2ca.FontWeight = FontWeights.Regular;
                }

                // Each check follows one pattern. The ?. gives a null int? when the collection is
                // null, and null > 0 is false, so a missing collection leaves the tab regular.
                // Rows where CTIN, InvoiceNum and InvoiceValue are all null are dropped. Since
                // only > 0 is tested, the result is true as soon as one row passes the filter.
                // Example: rows {all null} and {CTIN set} leave one row, so the tab turns bold.
                if (dsGSTR1 != null && dsGSTR1.B2BAInvs?.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count() > 0)
                {
                    // The parent group is bolded together with the child. B2BA and B2B both only
                    // set the parent to Bold, so it stays bold if either schedule has data, in
                    // either order.
                    TabB2BOrB2BA.FontWeight = TabB2BA.FontWeight = FontWeights.Bold;
                    // The sf control tied to each schedule is set to regular only when that
                    // schedule has data; this method never changes it otherwise.
                    sfb2bainv.FontWeight = FontWeights.Regular;
                }

                if (dsGSTR1 != null && dsGSTR1.B2BInvs?.Where(x => x.CTIN != null || x.InvoiceNum != null || x.InvoiceValue != null).Select(x => new { x.CTIN, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue, x.POS }).Distinct().Count() > 0)
                {
                    TabB2BOrB2BA.FontWeight = TabB2B.FontWeight = FontWeights.Bold;
                    sfb2binv.FontWeight = FontWeights.Regular;
                }

                // Unlike B2B, the B2CL filter uses &&, so POS, InvoiceNum and InvoiceValue must
                // all be present. Example: a row with POS and InvoiceNum but a null InvoiceValue
                // does not count.
                if (dsGSTR1 != null && dsGSTR1.B2CLAInvs?.Where(x => x.POS != null && x.InvoiceNum != null && x.InvoiceValue != null).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count() > 0)
                {
                    TabB2CLOrB2CLA.FontWeight = TabB2CLA.FontWeight = FontWeights.Bold;
                    sfb2clainv.FontWeight = FontWeights.Regular;
                }

                if (dsGSTR1 != null && dsGSTR1.B2CLInvs?.Where(x => x.POS != null && x.InvoiceNum != null && x.InvoiceValue != null).Select(x => new { x.POS, x.InvoiceNum, x.InvoiceDate, x.InvoiceValue }).Distinct().Count() > 0)
                {
                    TabB2CLOrB2CLA.FontWeight = TabB2CL.FontWeight = FontWeights.Bold;
                    sfb2clinv.FontWeight = FontWeights.Regular;
                }

                // A B2CS row counts if POS and SupplyType are both set, or if Rate alone or
                // TaxableValue alone is set. Example: a row with only POS is ignored, while a row
                // with only Rate counts.
                if (dsGSTR1 != null && dsGSTR1.B2CS?.Where(x => (x.POS != null && x.SupplyType != null) || x.Rate != null || x.TaxableValue != null).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count() > 0)
                {
                    TabB2CSOrB2CSA.FontWeight = TabB2CS.FontWeight = FontWeights.Bold;
                    sfb2csinv.FontWeight = FontWeights.Regular;
                }

                if (dsGSTR1 != null && dsGSTR1.B2CSA?.Where(x => (x.POS != null && x.SupplyType != null) || x.Rate != null || x.TaxableValue != null).Select(x => new { x.POS, x.SupplyType, x.Rate, x.TaxableValue }).Distinct().Count() > 0)
                {
                    TabB2CSOrB2CSA.FontWeight = TabB2CSA.FontWeight = FontWeights.Bold;
                    sfb2csainv.FontWeight = FontWeights.Regular;
                }

                // A registered credit/debit note row counts if any one of CGSTIN, NoteNum or
                // InvoiceValue is set. The wider projection affects only the distinct step, not
                // the result.
                if (dsGSTR1 != null && dsGSTR1.CreditDebitsRegDealer?.Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count() > 0)
                {
                    TabCDNROrCDNRA.FontWeight = TabCDNR.FontWeight = FontWeights.Bold;
                    sfcdninv.FontWeight = FontWeights.Regular;
                }

                if (dsGSTR1 != null && dsGSTR1.CreditDebitsRegDealerAmedment?.Where(x => x.CGSTIN != null || x.NoteNum != null || x.InvoiceValue != null).Select(x => new { x.CGSTIN, x.NoteNum, x.NoteDate, x.Reason, x.PreGSTRegime, x.InvoiceNum, x.InvoiceDate, x.NoteType, x.InvoiceValue }).Distinct().Count() > 0)
                {
                    TabCDNROrCDNRA.FontWeight = TabCDNRA.FontWeight = FontWeights.Bold;
                    sfcdnainv.FontWeight = FontWeights.Regular;
                }

                // An unregistered-dealer note row counts if NoteNum or TotalNoteValue is set;
                // other fields alone do not mark the tab.
                if (dsGSTR1 != null && dsGSTR1.CreditDebitsUnRegDealer?.Where(x => x.NoteNum != null || x.TotalNoteValue != null).Select(x => new { x.NoteNum, x.NoteDate, x.ReasonCode, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate }).Distinct().Count() > 0)
                {
                    TabCDNUROrCDNURA.FontWeight = TabCDNUR.FontWeight = FontWeights.Bold;
                    sfcdnurinv.FontWeight = FontWeights.Regular;
                }

                if (dsGSTR1 != null && dsGSTR1.CreditDebitsUnRegDealerAmedment?.Where(x => x.NoteNum != null || x.TotalNoteValue != null).Select(x => new { x.NoteNum, x.NoteDate, x.ReasonCode, x.PreGSTRegime, x.NoteType, x.TotalNoteValue, x.OrginalInvoiceNum, x.OrginalInvoiceDate }).Distinct().Count() > 0)
                {
                    TabCDNUROrCDNURA.FontWeight = TabCDNURA.FontWeight = FontWeights.Bold;
                    sfcdnurainv.FontWeight = FontWeights.Regular;
                }

                // Documents issued has no group tab, so only TabDoc is bolded. A row needs a from
                // or to serial number to count.
                if (dsGSTR1 != null && dsGSTR1.DocIssued?.Where(x => x.FromSerailNo != null || x.ToSerialNo != null).Select(x => new { x.FromSerailNo, x.ToSerialNo, x.DocumentNo, x.TotalNo, x.Cancelled, x.NetIssue }).Distinct().Count() > 0)
                {
                    TabDoc.FontWeight = FontWeights.Bold;
                    sfDocIssue.FontWeight = FontWeights.Regular;
                }

                // Rate is part of the filter though not of the projection, so an export row with
                // only Rate set still counts.
                if (dsGSTR1 != null && dsGSTR1.Export?.Where(x => x.ExportType != null || x.InvoiceNo != null || x.Rate != null || x.InvoiceValue != null).Select(x => new { x.ExportType, x.InvoiceNo, x.InvoiceDate, x.InvoiceValue }).Distinct().Count() > 0)
                {
                    TabExportOrExport_A.FontWeight = TabExport.FontWeight = FontWeights.Bold;
                    sfexpinv.FontWeight = FontWeights.Regular;
                }

                if (dsGSTR1 != null && dsGSTR1.ExportAmedment?.Where(x => x.ExportType != null || x.InvoiceNo != null || x.Rate != null || x.InvoiceValue != null).Select(x => new { x.ExportType, x.InvoiceNo, x.InvoiceDate, x.InvoiceValue }).Distinct().Count() > 0)
                {
                    TabExportOrExport_A.FontWeight = TabExport_A.FontWeight = FontWeights.Bold;
                    sfexpainv.FontWeight = FontWeights.Regular;
                }

                // The combined HSN schedule bolds only TabHSN; the split tabs are handled in the
                // block that follows.
                if (dsGSTR1 != null && dsGSTR1.HsnSac?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Count() > 0)
                {
                    TabHSN.FontWeight = FontWeights.Bold;
                    sfHSNSummaryNew.FontWeight = FontWeights.Regular;
                }

                // The first four characters of FY are parsed as the start year. Example: "2025-26"
                // gives 2025, which passes; "2024-25" gives 2024, which does not. FY must begin
                // with four digits, or the conversion throws into the outer catch and the later
                // schedules go unchecked. Period "042025" is left out explicitly. When this
                // condition fails, the split tabs keep the regular weight from the reset.
                if (Convert.ToInt16(FY.Substring(0, 4)) > 2024 && FilingPeriod != "042025" && IsHSNBifurcationInR1andR1AImplementedInProduction)
                {
                    if (dsGSTR1 != null && dsGSTR1.HsnB2BSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Count() > 0)
                    {
                        // TabHSN is also bolded when either split summary has data, even if the
                        // combined HsnSac list is empty.
                        TabHSN.FontWeight = TabHSNB2B.FontWeight = FontWeights.Bold;
                        sfHSNB2BSummaryNew.FontWeight = FontWeights.Regular;
                    }

                    if (dsGSTR1 != null && dsGSTR1.HsnB2CSummary?.Where(x => x.TotalValue != null || x.Quantity != null || x.HsnSac != null || x.Description != null || x.TaxableValue != null).Select(x => new { x.TotalValue, x.Quantity, x.HsnSac, x.Description, x.TaxableValue }).Distinct().Count() > 0)
                    {
                        TabHSN.FontWeight = TabHSNB2C.FontWeight = FontWeights.Bold;
                        sfHSNB2CSummaryNew.FontWeight = FontWeights.Regular;
                    }
                }

                // A Nil row counts if any of the nil-rated, non-GST or exempted amounts is set.
                if (dsGSTR1 != null && dsGSTR1.Nil?.Where(x => x.NilRatedOutSuppAmount != null || x.NonGstOutSuppAmount != null || x.ExemptedOutSuppAmount != null).Select(x => new { x.NilRatedOutSuppAmount, x.NonGstOutSuppAmount, x.ExemptedOutSuppAmount }).Distinct().Count() > 0)
                {
                    TabNIL.FontWeight = FontWeights.Bold;
                    sfnil.FontWeight = FontWeights.Regular;
                }

                // For advance-tax rows, POS and SupplyType count only when they are non-empty
                // strings, so an empty string does not count here, unlike the null checks used
                // elsewhere. A set AdvanceReceivedAmt also counts.
                if (dsGSTR1 != null && dsGSTR1.TaxLiabilities?.Where(x => string.IsNullOrEmpty(x.POS) == false || string.IsNullOrEmpty(x.SupplyType) == false || x.AdvanceReceivedAmt != null).Select(x => new { x.POS, x.SupplyType }).Distinct().Count() > 0)
                {
                    TabATorATA.FontWeight = TabAT.FontWeight = FontWeights.Bold;
                    sfAT.FontWeight = FontWeights.Regular;
                }

                // The amendment version uses the same test as the original advance-tax schedule,
                // but bolds TabATA and sfATA instead.
                if (dsGSTR1 != null && dsGSTR1.TaxLiabilitiesAmedment?.Where(x => string.IsNullOrEmpty(x.POS) == false || string.IsNullOrEmpty(x.SupplyType) == false || x.AdvanceReceivedAmt != null).Select(x => new { x.POS, x.SupplyType }).Distinct().Count() > 0)
                {
                    TabATorATA.FontWeight = TabATA.FontWeight = FontWeights.Bold;
                    sfATA.FontWeight = FontWeights.Regular;
                }

                // Tax-paid rows use AdvanceAdjustedAmount in place of the advance-received amount,
                // together with the same non-empty POS and SupplyType test.
                if (dsGSTR1 != null && dsGSTR1.taxPaid?.Where(x => string.IsNullOrEmpty(x.POS) == false || string.IsNullOrEmpty(x.SupplyType) == false || x.AdvanceAdjustedAmount != null).Select(x => new { x.POS, x.SupplyType }).Distinct().Count() > 0)
                {
                    TabTxpdOrTxpda.FontWeight = TabTxpd.FontWeight = FontWeights.Bold;
                    sfTxpd.FontWeight = FontWeights.Regular;
                }

                if (dsGSTR1 != null && dsGSTR1.taxPaidAmedment?.Where(x => string.IsNullOrEmpty(x.POS) == false || string.IsNullOrEmpty(x.SupplyType) == false || x.AdvanceAdjustedAmount != null).Select(x => new { x.POS, x.SupplyType }).Distinct().Count() > 0)
                {
                    TabTxpdOrTxpda.FontWeight = TabTxpdA.FontWeight = FontWeights.Bold;
                    sfTxpda.FontWeight = FontWeights.Regular;
                }

                // This mirrors the visibility test used for the reset above, so hidden e-commerce
                // tabs are neither reset nor bolded.
                if (IsEcomScheduleVisible)
                {
                    // An exception in this inner block stops the remaining e-commerce checks. It
                    // does not reach the outer catch, so nothing is logged, and weights already
                    // applied stay in place.
                    try
                    {
                        // The e-commerce checks count filtered rows directly, with no projection
                        // or Distinct step. A row counts if any listed field is set.
                        if (dsGSTR1 != null && dsGSTR1.SupEcoSec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            // E-commerce tabs are nested three levels deep, so the outer group,
                            // the supplier sub-tab and the section leaf are all bolded together.
                            TabSUPECOorSUBECOA.FontWeight = TabSUPECO.FontWeight = tabSupecoCollectTaxSec52.FontWeight = FontWeights.Bold;
                            sfSupEcoSec52.FontWeight = FontWeights.Regular;
                        }

                        // Section 9(5) rows use the same any-field test as the section 52 rows,
                        // and bold the pay-tax leaf instead.
                        if (dsGSTR1 != null && dsGSTR1.SupEcoSec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            TabSUPECOorSUBECOA.FontWeight = TabSUPECO.FontWeight = tabSupecoPayTaxSec9Of5.FontWeight = FontWeights.Bold;
                            sfSupEcoSec9Of5.FontWeight = FontWeights.Regular;
                        }

                        // The amendment versions bold TabSUPECOA and its leaves, while sharing the
                        // TabSUPECOorSUBECOA group with the originals.
                        if (dsGSTR1 != null && dsGSTR1.SupEcoASec52Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            TabSUPECOorSUBECOA.FontWeight = TabSUPECOA.FontWeight = tabSupecoaCollectTaxSec52.FontWeight = FontWeights.Bold;
                            sfSupEcoASec52.FontWeight = FontWeights.Regular;
                        }

                        if (dsGSTR1 != null && dsGSTR1.SupEcoASec9Of5Detail?.Where(x => x.ETIN != null || x.SupplierVal != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            TabSUPECOorSUBECOA.FontWeight = TabSUPECOA.FontWeight = tabSupecoAPayTaxSec9Of5.FontWeight = FontWeights.Bold;
                            sfSupEcoASec9Of5.FontWeight = FontWeights.Regular;
                        }

                        // InvNo counts only when it is non-empty, while the identifiers and
                        // amounts count whenever they are not null.
                        if (dsGSTR1 != null && dsGSTR1.EcomB2bDetail?.Where(x => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.TaxableValue != null || string.IsNullOrEmpty(x.InvNo) == false || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            TabEcomOrEcomA.FontWeight = TabEcom.FontWeight = tabEcomB2b.FontWeight = FontWeights.Bold;
                            sfEcomB2binv.FontWeight = FontWeights.Regular;
                        }

                        // A B2C e-commerce row counts on any of STIN, POS, SupplyType, the taxable
                        // value or a tax amount.
                        if (dsGSTR1 != null && dsGSTR1.EcomB2cDetail?.Where(x => x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            TabEcomOrEcomA.FontWeight = TabEcom.FontWeight = tabEcomB2c.FontWeight = FontWeights.Bold;
                            sfEcomB2cinv.FontWeight = FontWeights.Regular;
                        }

                        // Here InvNo is tested only for null, unlike the B2B check, so an empty
                        // invoice number does count.
                        if (dsGSTR1 != null && dsGSTR1.EcomUrpToBDetail?.Where(x => x.RTIN != null || x.POS != null || x.InvNo != null || x.SupplyType != null || x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            TabEcomOrEcomA.FontWeight = TabEcom.FontWeight = tabEcomUrp2b.FontWeight = FontWeights.Bold;
                            sfEcomUrp2binv.FontWeight = FontWeights.Regular;
                        }

                        // A URP-to-C row has no identifier field, so only POS, SupplyType or an
                        // amount can mark the tab.
                        if (dsGSTR1 != null && dsGSTR1.EcomUrpToCDetail?.Where(x => x.POS != null || x.SupplyType != null || x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            TabEcomOrEcomA.FontWeight = TabEcom.FontWeight = tabEcomUrp2c.FontWeight = FontWeights.Bold;
                            sfEcomUrp2cinv.FontWeight = FontWeights.Regular;
                        }

                        // The amendment B2B test matches the original one, but bolds TabEcomA and
                        // tabEcomB2ba under the shared TabEcomOrEcomA group.
                        if (dsGSTR1 != null && dsGSTR1.EcomB2baDetail?.Where(x => x.RTIN != null || x.STIN != null || x.SupplierInvoiceVal != null || x.TaxableValue != null || string.IsNullOrEmpty(x.InvNo) == false || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            TabEcomOrEcomA.FontWeight = TabEcomA.FontWeight = tabEcomB2ba.FontWeight = FontWeights.Bold;
                            sfEcomB2bainv.FontWeight = FontWeights.Regular;
                        }

                        // A non-empty OriginalSTIN is enough on its own to mark the B2C amendment
                        // tab.
                        if (dsGSTR1 != null && dsGSTR1.EcomB2caDetail?.Where(x => string.IsNullOrEmpty(x.OriginalSTIN) == false || x.STIN != null || x.POS != null || x.SupplyType != null || x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            TabEcomOrEcomA.FontWeight = TabEcomA.FontWeight = tabEcomB2ca.FontWeight = FontWeights.Bold;
                            sfEcomB2cainv.FontWeight = FontWeights.Regular;
                        }

                        // Either original reference, OriginalRTIN or OriginalInvNo, counts only
                        // when it is non-empty; the remaining fields count whenever they are not
                        // null.
                        if (dsGSTR1 != null && dsGSTR1.EcomUrpToBaDetail?.Where(x => string.IsNullOrEmpty(x.OriginalRTIN) == false || string.IsNullOrEmpty(x.OriginalInvNo) == false || x.RTIN != null || x.POS != null || x.InvNo != null || x.SupplyType != null || x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            TabEcomOrEcomA.FontWeight = TabEcomA.FontWeight = tabEcomUrp2ba.FontWeight = FontWeights.Bold;
                            sfEcomUrp2bainv.FontWeight = FontWeights.Regular;
                        }

                        // The URP-to-C amendment test matches its original one and bolds
                        // tabEcomUrp2ca.
                        if (dsGSTR1 != null && dsGSTR1.EcomUrpToCaDetail?.Where(x => x.POS != null || x.SupplyType != null || x.TaxableValue != null || x.CGSTAmt != null || x.SGSTAmt != null || x.IGSTAmt != null).Count() > 0)
                        {
                            TabEcomOrEcomA.FontWeight = TabEcomA.FontWeight = tabEcomUrp2ca.FontWeight = FontWeights.Bold;
                            sfEcomUrp2cainv.FontWeight = FontWeights.Regular;
                        }
                    }
                    catch
                    {
                        // do not crash if, supplyecu details are not seen in gstr1-a server
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged against ProgressPanel and the method returns normally. Tabs
                // keep whatever weights were applied before the exception.
                Logger.DBError(ex, ProgressPanel);
            }
        }
    }
}
