/*
 * Converts deserialized IMS JSON payloads into the collections held by IMSModel and IMSSUPModel.
 * The import-of-goods summary method builds four fixed rows of accept, no-action, reject and
 * pending counts. The four IMPG detail methods each copy one boedata list into typed detail rows,
 * filling the previous status from the current action when none was sent. The two supplier-view
 * methods flatten counterparty invoices into SupB2BInv rows: one row per item line, or one per
 * invoice that has no item list. The GSTR1 method replaces Ims.SupB2BInvs and the GSTR1A method
 * appends to it, so GSTR1 must run first for both sets to survive.
 */
using System;
using System.Collections.ObjectModel;
using EvviTo.API;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        /// <summary>
        /// Fills Ims.ImpgSummary with one row per import section, in the order IMPG, IMPGA,
        /// IMPGSEZ, IMPGSEZA, each tagged with Ims.ImsId. A missing sub-section or count does not
        /// drop its row; the null-coalescing defaults turn it into 0.
        /// </summary>
        public static int ExtractIMPGSummaryFromJSon(IMSCountJson jIMS, IMSModel Ims)
        {
            // cnt is never incremented in this method, so it returns 0 whatever the input holds,
            // and callers cannot read it as a row count.
            int cnt = 0;
            // A fresh collection is built and assigned at the end, so any summary already on the
            // model is replaced rather than merged.
            var SummData = new ObservableCollection<IMSModel.ImpgSummaryDetail>();
            // When imp_gds is absent, no rows are added and ImpgCount is left untouched, yet
            // ImpgSummary is still set to the empty collection below.
            if (jIMS.imp_gds != null)
            {
                // The total comes straight from ttl_cnt and is not recomputed from the per-section
                // counts, so the two can disagree if the payload does.
                Ims.ImpgCount = jIMS.imp_gds?.ttl_cnt ?? 0;
                // SecName holds the section key and Heading its display text; for the two base
                // sections they are identical, and only the amendment rows differ by the added
                // "(Amendments)" text.
                var b2b = new IMSModel.ImpgSummaryDetail
                {
                    ImsId = Ims.ImsId,
                    SecName = "IMPG",
                    Heading = "IMPG",
                    AcceptedCount = jIMS.imp_gds?.impg?.accept ?? 0,
                    NoActionCount = jIMS.imp_gds?.impg?.noaction ?? 0,
                    RejectedCount = jIMS.imp_gds?.impg?.reject ?? 0,
                    PendingCount = jIMS.imp_gds?.impg?.pending ?? 0
                };

                SummData.Add(b2b);

                // Built from impga exactly as the base row is built from impg, so a payload with
                // only one of the two still yields both rows, the other with all counts 0.
                var b2ba = new IMSModel.ImpgSummaryDetail
                {
                    ImsId = Ims.ImsId,
                    SecName = "IMPGA",
                    Heading = "IMPG (Amendments)",
                    AcceptedCount = jIMS.imp_gds?.impga?.accept ?? 0,
                    NoActionCount = jIMS.imp_gds?.impga?.noaction ?? 0,
                    RejectedCount = jIMS.imp_gds?.impga?.reject ?? 0,
                    PendingCount = jIMS.imp_gds?.impga?.pending ?? 0
                };

                SummData.Add(b2ba);

                // The SEZ row reads impgsez; its four counts default independently, so a partly
                // filled object gives a mix of real values and zeros.
                var cdnr = new IMSModel.ImpgSummaryDetail
                {
                    ImsId = Ims.ImsId,
                    SecName = "IMPGSEZ",
                    Heading = "IMPGSEZ",
                    AcceptedCount = jIMS.imp_gds?.impgsez?.accept ?? 0,
                    NoActionCount = jIMS.imp_gds?.impgsez?.noaction ?? 0,
                    RejectedCount = jIMS.imp_gds?.impgsez?.reject ?? 0,
                    PendingCount = jIMS.imp_gds?.impgsez?.pending ?? 0
                };

                SummData.Add(cdnr);


                // Last of the four rows; consumers that index the summary by position rely on this
                // fixed order.
                var cdnra = new IMSModel.ImpgSummaryDetail
                {
                    ImsId = Ims.ImsId,
                    SecName = "IMPGSEZA",
                    Heading = "IMPGSEZ (Amendments)",
                    AcceptedCount = jIMS.imp_gds?.impgseza?.accept ?? 0,
                    NoActionCount = jIMS.imp_gds?.impgseza?.noaction ?? 0,
                    RejectedCount = jIMS.imp_gds?.impgseza?.reject ?? 0,
                    PendingCount = jIMS.imp_gds?.impgseza?.pending ?? 0
                };

                SummData.Add(cdnra);

            }

            // Assigned outside the null check so that a model reloaded from a payload without
            // imp_gds shows an empty summary instead of keeping earlier rows.
            Ims.ImpgSummary = SummData;
            return cnt;
        }

        /// <summary>
        /// Copies each entry of boedata.impg into an IMPGDetail, stores the list in Ims.ImpgInvs
        /// and returns how many entries were copied. Missing strings become empty text and missing
        /// amounts 0; the reference and bill-of-entry dates are copied as they arrive.
        /// </summary>
        public static int ExtractIMPGFromJSon(IMSJson jIMS, IMSModel Ims)
        {

            int cnt = 0;
            var InvData = new ObservableCollection<IMSModel.IMPGDetail>();
            if (jIMS.boedata != null)
            {
                // `?.Count > 0` is false both for a null list and an empty one, because comparing
                // a null int? with 0 yields false; either way the loop is skipped and the model
                // gets an empty collection.
                if (jIMS.boedata.impg?.Count > 0)
                {
                    foreach (var v in jIMS.boedata.impg)
                    {
                        var c = new IMSModel.IMPGDetail
                        {
                            ActionFlag = v?.action ?? "",
                            RTIN = v?.rgstinrefId ?? "",

                            ReferenceId = v?.referenceId ?? "",
                            ReferenceDate = v.irefdt,

                            PortCode = v?.portcd ?? "",
                            BoeNo = v?.boenum ?? "",
                            BoeDate = v.boedt,

                            TaxableValue = v?.txval ?? 0,
                            IGSTAmt = v?.igst ?? 0,
                            InvCessAmt = v?.cess ?? 0,

                            SupplierRetPeriod = v?.srtinprd ?? "",

                            ReasonOrRemark = v?.remarks ?? "",
                            IsPendingActionBlocked = v?.ispendactblocked ?? "",
                            PrevActionFlag = v?.prev_status ?? "",
                            CheckSum = v?.hash ?? "",
                            ErrorCode = v?.error_cd ?? "",
                            ErrorMessage = v?.error_msg ?? ""
                        };
                        // When the payload carries no previous status, the current action is taken
                        // as the previous one, so PrevActionFlag is empty only if action is
                        // missing too. For example, prev_status null with action "X" gives "X";
                        // prev_status "Y" with action "X" keeps "Y".
                        if (string.IsNullOrEmpty(c.PrevActionFlag))
                        {
                            c.PrevActionFlag = v?.action ?? "";
                        }

                        InvData.Add(c);
                        // Every entry yields exactly one row, so cnt equals the number of rows
                        // added.
                        cnt++;
                    }
                }
            }

            // Replaces whatever list the model held, with an empty collection when boedata or impg
            // is missing.
            Ims.ImpgInvs = InvData;

            return cnt;
        }


        /// <summary>
        /// Same mapping as the IMPG method, applied to boedata.impga and stored in Ims.ImpgaInvs.
        /// Each amendment row also carries AmendType, the reversal and ITC-reduction flags as text,
        /// and the declared IGST and cess amounts, which default to 0.
        /// </summary>
        public static int ExtractIMPGAFromJSon(IMSJson jIMS, IMSModel Ims)
        {

            int cnt = 0;
            var InvData = new ObservableCollection<IMSModel.IMPGADetail>();
            if (jIMS.boedata != null)
            {
                if (jIMS.boedata.impga?.Count > 0)
                {
                    foreach (var v in jIMS.boedata.impga)
                    {
                        var c = new IMSModel.IMPGADetail
                        {
                            ActionFlag = v?.action ?? "",
                            RTIN = v?.rgstinrefId ?? "",

                            ReferenceId = v?.referenceId ?? "",
                            ReferenceDate = v.irefdt,

                            PortCode = v?.portcd ?? "",
                            BoeNo = v?.boenum ?? "",
                            BoeDate = v.boedt,

                            TaxableValue = v?.txval ?? 0,
                            IGSTAmt = v?.igst ?? 0,
                            InvCessAmt = v?.cess ?? 0,

                            SupplierRetPeriod = v?.srtinprd ?? "",
                            AmendType = v?.amendType ?? "",

                            ReasonOrRemark = v?.remarks ?? "",

                            IsReversal = v?.isReversal ?? "",
                            IsItcRedReq = v?.itcRedReq ?? "",

                            DeclIgst = v?.declIgst ?? 0,
                            DeclCess = v?.declCess ?? 0,

                            IsPendingActionBlocked = v?.ispendactblocked ?? "",
                            PrevActionFlag = v?.prev_status ?? "",
                            CheckSum = v?.hash ?? "",
                            ErrorCode = v?.error_cd ?? "",
                            ErrorMessage = v?.error_msg ?? ""
                        };
                        // Same fallback as for IMPG rows: an empty previous status is filled from
                        // the current action.
                        if (string.IsNullOrEmpty(c.PrevActionFlag))
                        {
                            c.PrevActionFlag = v?.action ?? "";
                        }

                        InvData.Add(c);
                        // One increment per entry, so the return value matches the rows stored in
                        // ImpgaInvs.
                        cnt++;
                    }
                }
            }

            // Assigned even when nothing was read, clearing any earlier amendment rows on the
            // model.
            Ims.ImpgaInvs = InvData;

            return cnt;
        }


        /// <summary>
        /// Maps boedata.impgsez into IMPGSezDetail rows on Ims.ImpgSezInvs. Compared with IMPG
        /// rows, these also hold the supplier's legal name and SezGstnRefId.
        /// </summary>
        public static int ExtractIMPGSezFromJSon(IMSJson jIMS, IMSModel Ims)
        {

            int cnt = 0;
            var InvData = new ObservableCollection<IMSModel.IMPGSezDetail>();
            if (jIMS.boedata != null)
            {
                if (jIMS.boedata.impgsez?.Count > 0)
                {
                    foreach (var v in jIMS.boedata.impgsez)
                    {
                        var c = new IMSModel.IMPGSezDetail
                        {
                            ActionFlag = v?.action ?? "",
                            RTIN = v?.rgstinrefId ?? "",
                            LegalName = v?.legalnm ?? "",

                            ReferenceId = v?.referenceId ?? "",
                            ReferenceDate = v.irefdt,

                            PortCode = v?.portcd ?? "",
                            BoeNo = v?.boenum ?? "",
                            BoeDate = v.boedt,

                            TaxableValue = v?.txval ?? 0,
                            IGSTAmt = v?.igst ?? 0,
                            InvCessAmt = v?.cess ?? 0,

                            SupplierRetPeriod = v?.srtinprd ?? "",
                            SezGstnRefId = v?.sezGstnRefId ?? "",

                            ReasonOrRemark = v?.remarks ?? "",
                            IsPendingActionBlocked = v?.ispendactblocked ?? "",
                            PrevActionFlag = v?.prev_status ?? "",
                            CheckSum = v?.hash ?? "",
                            ErrorCode = v?.error_cd ?? "",
                            ErrorMessage = v?.error_msg ?? ""
                        };
                        // Same previous-status fallback as the other detail methods, keeping
                        // PrevActionFlag filled whenever an action exists.
                        if (string.IsNullOrEmpty(c.PrevActionFlag))
                        {
                            c.PrevActionFlag = v?.action ?? "";
                        }

                        InvData.Add(c);
                        cnt++;
                    }
                }
            }

            // Replaces the model's SEZ list and returns the number of entries copied.
            Ims.ImpgSezInvs = InvData;
            return cnt;
        }

        /// <summary>
        /// Maps boedata.impgseza into IMPGSezaDetail rows on Ims.ImpgSezaInvs, joining the SEZ
        /// fields (LegalName, SezGstnRefId) with the amendment fields (AmendType, reversal and ITC
        /// flags, declared IGST and cess).
        /// </summary>
        public static int ExtractIMPGSezaFromJSon(IMSJson jIMS, IMSModel Ims)
        {

            int cnt = 0;
            var InvData = new ObservableCollection<IMSModel.IMPGSezaDetail>();
            if (jIMS.boedata != null)
            {
                if (jIMS.boedata.impgseza?.Count > 0)
                {
                    foreach (var v in jIMS.boedata.impgseza)
                    {
                        var c = new IMSModel.IMPGSezaDetail
                        {
                            ActionFlag = v?.action ?? "",
                            RTIN = v?.rgstinrefId ?? "",
                            LegalName = v?.legalnm ?? "",

                            ReferenceId = v?.referenceId ?? "",
                            ReferenceDate = v.irefdt,

                            PortCode = v?.portcd ?? "",
                            BoeNo = v?.boenum ?? "",
                            BoeDate = v.boedt,

                            TaxableValue = v?.txval ?? 0,
                            IGSTAmt = v?.igst ?? 0,
                            InvCessAmt = v?.cess ?? 0,

                            SupplierRetPeriod = v?.srtinprd ?? "",
                            SezGstnRefId = v?.sezGstnRefId ?? "",
                            AmendType = v?.amendType ?? "",

                            ReasonOrRemark = v?.remarks ?? "",

                            IsPendingActionBlocked = v?.ispendactblocked ?? "",
                            IsReversal = v?.isReversal ?? "",
                            IsItcRedReq = v?.itcRedReq ?? "",

                            DeclIgst = v?.declIgst ?? 0,
                            DeclCess = v?.declCess ?? 0,

                            PrevActionFlag = v?.prev_status ?? "",
                            CheckSum = v?.hash ?? "",
                            ErrorCode = v?.error_cd ?? "",
                            ErrorMessage = v?.error_msg ?? ""
                        };
                        // Same fallback: an empty prev_status is replaced by the current action.
                        if (string.IsNullOrEmpty(c.PrevActionFlag))
                        {
                            c.PrevActionFlag = v?.action ?? "";
                        }

                        InvData.Add(c);
                        cnt++;
                    }
                }
            }

            // Replaces the model's SEZ amendment list, with an empty collection when the section
            // is absent.
            Ims.ImpgSezaInvs = InvData;
            return cnt;
        }

        /// <summary>
        /// Flattens the GSTR1 B2B section of the supplier view into Ims.SupB2BInvs. Counterparty
        /// fields (flag, CTIN, CFS) are copied onto every row and FormType is set to "GSTR1".
        /// Returns the number of invoices visited, not the number of rows produced.
        /// </summary>
        public static int ExtractSupGstr1B2BFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {

            int cnt = 0;
            var SummData = new ObservableCollection<IMSSUPModel.SupB2BInv>();
            // ParseExact below needs text in exactly the "dd-MM-yyyy" layout and throws
            // FormatException otherwise. Such an exception ends the method before SupB2BInvs is
            // assigned, so the model keeps its earlier list.
            var ci = System.Globalization.CultureInfo.CurrentCulture;

            // A null gstr1 section or a null or empty b2b list skips all parsing and leaves the
            // model with an empty list.
            if (jIMS.gstr1 != null)
            {
                if (jIMS.gstr1.b2b?.Count > 0)
                {
                    foreach (var c in jIMS.gstr1.b2b)
                    {
                        // Counterparties and their invoices are walked in payload order, so rows
                        // keep that order.
                        foreach (var inv in c.inv)
                        {

                            // An invoice without an item list becomes a single row of
                            // invoice-level fields; LineNo, rate and the tax amounts are not set
                            // in this branch.
                            if (inv.itms == null)
                            {
                                // A date is parsed only when its text is non-null, non-empty and
                                // not the literal "null". Otherwise the property gets null, so a
                                // missing date never reaches ParseExact.
                                var b2b = new IMSSUPModel.SupB2BInv
                                {
                                    Flag = c?.flag ?? "",
                                    ImsAction = inv?.imsactn ?? "",
                                    InvoiceDate = (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null") ?
                                System.DateTime.ParseExact(inv.idt, "dd-MM-yyyy", ci) : null,

                                    InvoiceNum = inv?.inum ?? "",
                                    InvoiceSourceType = inv?.srctyp ?? "",
                                    InvoiceType = inv?.inv_typ ?? "",
                                    InvoiceValue = inv?.val ?? 0,
                                    FormType = "GSTR1",
                                    POS = inv?.pos ?? "",
                                    CTIN = c?.ctin ?? "",
                                    CFS = c?.cfs ?? "",
                                    Checksum = inv?.chksum ?? "",
                                    IRN = inv?.irn ?? "",
                                    IRNDate = (inv.irngendate != null && !string.IsNullOrEmpty(inv.irngendate) && inv.irngendate != "null") ?
                                System.DateTime.ParseExact(inv.irngendate, "dd-MM-yyyy", ci) : null,
                                    OriginalPeriod = inv?.opd ?? "",
                                    CounterPartyFlag = inv?.cflag ?? "",
                                    ETIN = inv?.etin ?? "",
                                    ReverseCharge = inv?.rchrg ?? "",
                                    UploadedBy = inv?.updby ?? "",
                                    Remark = inv?.remarks ?? ""

                                };
                                SummData.Add(b2b);


                            }
                            else
                            foreach (var itc in inv.itms)
                            {
                                // With items, one row is produced per item line, repeating every
                                // invoice field and adding LineNo, taxable value, rate and the
                                // IGST, CGST, SGST and cess amounts from itm_det, each 0 when
                                // missing. An invoice whose itms list is empty but not null
                                // produces no row.
                                var b2b = new IMSSUPModel.SupB2BInv
                                {
                                    Flag = c?.flag ?? "",
                                    ImsAction = inv?.imsactn ?? "",
                                    InvoiceDate = (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null") ?
                                System.DateTime.ParseExact(inv.idt, "dd-MM-yyyy", ci) : null,
                                    InvoiceNum = inv?.inum ?? "",
                                    InvoiceSourceType = inv?.srctyp ?? "",
                                    InvoiceType = inv?.inv_typ ?? "",
                                    InvoiceValue = inv?.val ?? 0,
                                    FormType = "GSTR1",
                                    POS = inv?.pos ?? "",
                                    CTIN = c?.ctin ?? "",
                                    CFS = c?.cfs ?? "",
                                    Checksum = inv?.chksum ?? "",
                                    IRN = inv?.irn ?? "",
                                    IRNDate = (inv.irngendate != null && !string.IsNullOrEmpty(inv.irngendate) && inv.irngendate != "null") ?
                                System.DateTime.ParseExact(inv.irngendate, "dd-MM-yyyy", ci) : null,
                                    OriginalPeriod = inv?.opd ?? "",
                                    CounterPartyFlag = inv?.cflag ?? "",
                                    ETIN = inv?.etin ?? "",
                                    ReverseCharge = inv?.rchrg ?? "",
                                    UploadedBy = inv?.updby ?? "",
                                    Remark = inv?.remarks ?? "",
                                    LineNo = itc?.num ?? 0,
                                    TaxableValue = itc?.itm_det?.txval ?? 0,
                                    Rate = itc?.itm_det?.rt ?? 0,
                                    IGSTAmt = itc?.itm_det?.iamt ?? 0,
                                    CGSTAmt = itc?.itm_det?.camt ?? 0,
                                    SGSTAmt = itc?.itm_det?.samt ?? 0,
                                    InvCessAmt = itc?.itm_det?.csamt ?? 0
                                };
                                SummData.Add(b2b);
                            }
                            // Counted once per invoice whichever branch ran. Two invoices, one
                            // with three items and one with no item list, give four rows and a
                            // return value of 2.
                            cnt++;
                        }
                    }
                }
            }
            // Replaces any collection already on the model. This is why the method must run before
            // ExtractSupGstr1AB2BFromJson; the reverse order would discard the GSTR1A rows.
            Ims.SupB2BInvs = SummData;

            return cnt;
        }

        /// <summary>
        /// Same flattening for the GSTR1A B2B section, with FormType "GSTR1A". Rows are appended to
        /// the existing Ims.SupB2BInvs rather than to a new collection, so GSTR1 and GSTR1A
        /// invoices share one list and are told apart by FormType.
        /// </summary>
        public static int ExtractSupGstr1AB2BFromJson(IMSSupplierViewJson jIMS, IMSSUPModel Ims)
        {

            int cnt = 0;
            var ci = System.Globalization.CultureInfo.CurrentCulture;
            // The list is created only when none exists, so this method can run alone or after the
            // GSTR1 method without losing earlier rows.
            if (Ims.SupB2BInvs == null)
            {
                Ims.SupB2BInvs = new ObservableCollection<IMSSUPModel.SupB2BInv>();
            }

            if (jIMS.gstr1a != null)
            {
                if (jIMS.gstr1a.b2b?.Count > 0)
                {
                    foreach (var c in jIMS.gstr1a.b2b)
                    {
                        foreach (var inv in c.inv)
                        {

                            // Same split as for GSTR1: no item list gives one invoice-level row;
                            // otherwise there is one row per item.
                            if (inv.itms == null)
                            {
                                var b2b = new IMSSUPModel.SupB2BInv
                                {
                                    Flag = c?.flag ?? "",
                                    ImsAction = inv?.imsactn ?? "",
                                    InvoiceDate = (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null") ?
                                System.DateTime.ParseExact(inv.idt, "dd-MM-yyyy", ci) : null,

                                    InvoiceNum = inv?.inum ?? "",
                                    InvoiceSourceType = inv?.srctyp ?? "",
                                    InvoiceType = inv?.inv_typ ?? "",
                                    InvoiceValue = inv?.val ?? 0,
                                    FormType = "GSTR1A",
                                    POS = inv?.pos ?? "",
                                    CTIN = c?.ctin ?? "",
                                    CFS = c?.cfs ?? "",
                                    Checksum = inv?.chksum ?? "",
                                    IRN = inv?.irn ?? "",
                                    IRNDate = (inv.irngendate != null && !string.IsNullOrEmpty(inv.irngendate) && inv.irngendate != "null") ?
                                System.DateTime.ParseExact(inv.irngendate, "dd-MM-yyyy", ci) : null,
                                    OriginalPeriod = inv?.opd ?? "",
                                    CounterPartyFlag = inv?.cflag ?? "",
                                    ETIN = inv?.etin ?? "",
                                    ReverseCharge = inv?.rchrg ?? "",
                                    UploadedBy = inv?.updby ?? "",
                                    Remark = inv?.remarks ?? ""

                                };
                                // Rows go straight into the model's list as they are built. A
                                // FormatException from a later date therefore leaves the rows
                                // added so far in place.
                                Ims.SupB2BInvs.Add(b2b);


                            }
                            else
                            foreach (var itc in inv.itms)
                            {
                                var b2b = new IMSSUPModel.SupB2BInv
                                {
                                    Flag = c?.flag ?? "",
                                    ImsAction = inv?.imsactn ?? "",
                                    InvoiceDate = (inv.idt != null && !string.IsNullOrEmpty(inv.idt) && inv.idt != "null") ?
                                System.DateTime.ParseExact(inv.idt, "dd-MM-yyyy", ci) : null,
                                    InvoiceNum = inv?.inum ?? "",
                                    InvoiceSourceType = inv?.srctyp ?? "",
                                    InvoiceType = inv?.inv_typ ?? "",
                                    InvoiceValue = inv?.val ?? 0,
                                    FormType = "GSTR1A",
                                    POS = inv?.pos ?? "",
                                    CTIN = c?.ctin ?? "",
                                    CFS = c?.cfs ?? "",
                                    Checksum = inv?.chksum ?? "",
                                    IRN = inv?.irn ?? "",
                                    IRNDate = (inv.irngendate != null && !string.IsNullOrEmpty(inv.irngendate) && inv.irngendate != "null") ?
                                System.DateTime.ParseExact(inv.irngendate, "dd-MM-yyyy", ci) : null,
                                    OriginalPeriod = inv?.opd ?? "",
                                    CounterPartyFlag = inv?.cflag ?? "",
                                    ETIN = inv?.etin ?? "",
                                    ReverseCharge = inv?.rchrg ?? "",
                                    UploadedBy = inv?.updby ?? "",
                                    Remark = inv?.remarks ?? "",
                                    LineNo = itc?.num ?? 0,
                                    TaxableValue = itc?.itm_det?.txval ?? 0,
                                    Rate = itc?.itm_det?.rt ?? 0,
                                    IGSTAmt = itc?.itm_det?.iamt ?? 0,
                                    CGSTAmt = itc?.itm_det?.camt ?? 0,
                                    SGSTAmt = itc?.itm_det?.samt ?? 0,
                                    InvCessAmt = itc?.itm_det?.csamt ?? 0
                                };
                                // Item rows are appended the same way, so a partial list can
                                // remain on the model if a later date fails to parse.
                                Ims.SupB2BInvs.Add(b2b);
                            }
                            // Counted per invoice, as in the GSTR1 method, regardless of how many
                            // item rows were added.
                            cnt++;
                        }
                    }
                }

            }

            // Counts only GSTR1A invoices; add the GSTR1 method's result to get a combined invoice
            // count.
            return cnt;
        }
    }
}
