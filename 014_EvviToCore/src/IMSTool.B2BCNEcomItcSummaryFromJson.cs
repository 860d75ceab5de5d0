/*
 * Converts IMS data parsed from JSON into the IMSModel collections that the rest of the core works
 * with. Four methods walk a per-record list in jIMS.invdata (credit notes, amended credit notes,
 * e-commerce invoices and their amendments) and copy each record field by field into a new model
 * item, turning missing strings into "" and missing numbers into 0. Each of these four returns how
 * many records it converted. The credit-note methods append to the collection already on the
 * model, creating it only when null, while the e-commerce methods build a new collection and
 * replace the model's one. Two further methods read an IMSCountJson and turn its per-section
 * accept, no-action, reject and pending counts into fixed lists of summary rows tagged with the
 * model's ImsId.
 */
using System;
using System.Collections.ObjectModel;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static partial class IMSTool
    {
        /// <summary>
        /// Appends one B2BCreditDebit per entry of invdata.b2bcn to Ims.B2BCDNR and returns the
        /// number appended. For example, three entries return 3 and leave items already in the
        /// collection in place, so two calls with the same data leave six items.
        /// </summary>
        public static int ExtractB2BCNFromJSon(IMSJson jIMS, IMSModel Ims)
        {
            int retval = 0;

            // The collection is created only when absent and existing contents are kept. After
            // this call it is never null, even when there is nothing to copy.
            if (Ims.B2BCDNR == null)
            { Ims.B2BCDNR = new ObservableCollection<IMSModel.B2BCreditDebit>(); }

            // Without invdata the method returns 0, and the model only gains the empty collection
            // created above.
            if (jIMS.invdata != null)
            {
                // When b2bcn is null, ?. yields a null count and null > 0 is false, so a missing
                // list and an empty list are both skipped.
                if (jIMS.invdata.b2bcn?.Count > 0)
                {
                    foreach (var InvJson in jIMS.invdata.b2bcn)
                    {
                        IMSModel.B2BCreditDebit ic = new IMSModel.B2BCreditDebit();
                        // Every item from this list is given the fixed note type "C"; the JSON
                        // record supplies no note type of its own.
                        ic.NoteType = "C";
                        ic.ActionFlag = InvJson?.action ?? "";
                        ic.CGSTAmt = InvJson?.camt ?? 0;
                        ic.CheckSum = InvJson?.hash ?? "";
                        ic.ErrorCode = InvJson?.error_cd ?? "";
                        ic.ErrorMessage = InvJson?.error_msg ?? "";                        
                        ic.IGSTAmt = InvJson?.iamt ?? 0;
                        ic.InvCessAmt = InvJson?.cess ?? 0;
                        // The note date is cast to a nullable DateTime and, unlike the fields
                        // around it, gets no ?? default, so nt_dt is taken as it stands.
                        var dnote = InvJson.nt_dt;
                        ic.NoteDate = (DateTime?)(dnote);
                        ic.NoteNum = InvJson?.nt_num ?? "";
                        ic.InvoiceSourceType = InvJson?.srcform ?? "";
                        ic.InvoiceType = InvJson?.inv_typ ?? "";
                        ic.InvoiceValue = InvJson?.val ?? 0;
                        ic.InvReturnPeriod = InvJson?.rtnprd ?? "";
                        ic.IsPendingActionBlocked = InvJson?.ispendactblocked ?? "";
                        ic.POS = InvJson?.pos ?? "";
                        // PrevActionFlag starts from prev_status, and the next step falls back to
                        // the current action when that is null or empty. For example, prev_status
                        // null with action "A" gives "A", while prev_status "N" with action "A"
                        // keeps "N".
                        ic.PrevActionFlag = InvJson?.prev_status ?? "";
                        if (string.IsNullOrEmpty(ic.PrevActionFlag))
                        {
                            ic.PrevActionFlag = InvJson?.action ?? "";
                        }
                        // This empty value is always overwritten below from remarks, so the final
                        // ReasonOrRemark is the remarks text, or "" when it is absent.
                        ic.ReasonOrRemark = "";
                        ic.SGSTAmt = InvJson?.samt ?? 0;
                        ic.STIN = InvJson?.stin ?? "";
                        ic.SupplierFilingStatus = InvJson?.srcfilstatus ?? "";
                        ic.TaxableValue = InvJson?.txval ?? 0;
                        ic.ReasonOrRemark = InvJson?.remarks ?? "";
                        // ItcRedRequired and the declared IGST, CGST, SGST and cess amounts
                        // default to "" and 0 when the JSON lacks them.
                        ic.ItcRedRequired = InvJson?.itcRedReq ?? "";
                        ic.DeclaredIgstAmt = InvJson?.declIgst ?? 0;
                        ic.DeclaredCgstAmt = InvJson?.declCgst ?? 0;
                        ic.DeclaredSgstAmt = InvJson?.declSgst ?? 0;
                        ic.DeclaredCessAmt = InvJson?.declCess ?? 0;
                        ic.IsItcRedReqBlocked = InvJson?.isItcRedReqBlocked ?? "";
                        ic.IsRemarksBlocked = InvJson?.isRemarksBlocked ?? "";
                        // retval counts only the items added in this call, not the collection's
                        // total size.
                        Ims.B2BCDNR.Add(ic);
                        retval++;
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Follows the same steps as ExtractB2BCNFromJSon but reads invdata.b2bcna into
        /// Ims.B2BCDNRA. It appends to any items already there and returns how many it added.
        /// </summary>
        public static int ExtractB2BCNAFromJSon(IMSJson jIMS, IMSModel Ims)
        {
            int retval = 0;


            // The collection is created only when null, so repeated calls add to the amendment
            // items rather than replacing them.
            if (Ims.B2BCDNRA == null)
            { Ims.B2BCDNRA = new ObservableCollection<IMSModel.B2BCreditDebitAmendment>(); }

            if (jIMS.invdata != null)
            {
                if (jIMS.invdata.b2bcna?.Count > 0)
                {
                    foreach (var InvJson in jIMS.invdata.b2bcna)
                    {
                        IMSModel.B2BCreditDebitAmendment ic = new IMSModel.B2BCreditDebitAmendment();
                        // Amended credit notes are also typed "C", so NoteType alone does not tell
                        // an amendment item from an original; only the collection it sits in does.
                        ic.NoteType = "C";
                        ic.ActionFlag = InvJson?.action ?? "";
                        ic.CGSTAmt = InvJson?.camt ?? 0;
                        ic.CheckSum = InvJson?.hash ?? "";
                        ic.ErrorCode = InvJson?.error_cd ?? "";
                        ic.ErrorMessage = InvJson?.error_msg ?? "";
                        ic.IGSTAmt = InvJson?.iamt ?? 0;
                        ic.InvCessAmt = InvJson?.cess ?? 0;
                        var dnote = InvJson.nt_dt;
                        ic.NoteDate = (DateTime?)(dnote);
                        // Amendments also carry the date of the note they amend, read from ont_dt
                        // and cast the same way as the note date, with no default.
                        var donote = InvJson.ont_dt;
                        ic.OrgNoteDate = (DateTime?)(donote);

                        ic.NoteNum = InvJson?.nt_num ?? "";
                        ic.InvoiceSourceType = InvJson?.srcform ?? "";
                        ic.InvoiceType = InvJson?.inv_typ ?? "";
                        ic.InvoiceValue = InvJson?.val ?? 0;
                        ic.InvReturnPeriod = InvJson?.rtnprd ?? "";
                        ic.IsPendingActionBlocked = InvJson?.ispendactblocked ?? "";
                        ic.POS = InvJson?.pos ?? "";
                        // Uses the same fallback as for original notes: a null or empty
                        // prev_status is replaced by the current action.
                        ic.PrevActionFlag = InvJson?.prev_status ?? "";
                        if (string.IsNullOrEmpty(ic.PrevActionFlag))
                        {
                            ic.PrevActionFlag = InvJson?.action ?? "";
                        }
                        ic.ReasonOrRemark = "";
                        ic.SGSTAmt = InvJson?.samt ?? 0;
                        ic.STIN = InvJson?.stin ?? "";
                        ic.SupplierFilingStatus = InvJson?.srcfilstatus ?? "";
                        ic.TaxableValue = InvJson?.txval ?? 0;
                        ic.ReasonOrRemark = InvJson?.remarks ?? "";
                        ic.ItcRedRequired = InvJson?.itcRedReq ?? "";
                        ic.DeclaredIgstAmt = InvJson?.declIgst ?? 0;
                        ic.DeclaredCgstAmt = InvJson?.declCgst ?? 0;
                        ic.DeclaredSgstAmt = InvJson?.declSgst ?? 0;
                        ic.DeclaredCessAmt = InvJson?.declCess ?? 0;
                        ic.IsItcRedReqBlocked = InvJson?.isItcRedReqBlocked ?? "";
                        ic.IsRemarksBlocked = InvJson?.isRemarksBlocked ?? "";
                        Ims.B2BCDNRA.Add(ic);
                        retval++;
                    }
                }
            }
            return retval;
        }

        /// <summary>
        /// Converts invdata.ecom into EcomDetails items and returns how many it converted. Unlike
        /// the credit-note methods, it always assigns a new collection to Ims.EcomInvs and drops
        /// earlier contents: a model holding five items, given JSON with two, ends with two.
        /// </summary>
        public static int ExtractEcomFromJSon(IMSJson jIMS, IMSModel Ims)
        {
            int retval = 0;


            // The list is built locally and assigned only at the end, so the model's list is
            // swapped in one step after all records have been copied.
            ObservableCollection<IMSModel.EcomDetails> invs = new ObservableCollection<IMSModel.EcomDetails>();

            // When invdata or the ecom list is missing, the method still reaches the assignment
            // below, so it sets an empty collection and returns 0.
            if (jIMS.invdata != null)
            {
                if (jIMS.invdata.ecom?.Count > 0)
                {
                    foreach (var InvJson in jIMS.invdata.ecom)
                    {
                        // E-commerce items have no note type and no ItcRedRequired or
                        // declared-amount fields. They are keyed by invoice number and date
                        // instead of note number and date.
                        IMSModel.EcomDetails ic = new IMSModel.EcomDetails();
                        ic.ActionFlag = InvJson?.action ?? "";
                        ic.CGSTAmt = InvJson?.camt ?? 0;
                        ic.CheckSum = InvJson?.hash ?? "";
                        ic.ErrorCode = InvJson?.error_cd ?? "";
                        ic.ErrorMessage = InvJson?.error_msg ?? "";
                        ic.IGSTAmt = InvJson?.iamt ?? 0;
                        ic.InvCessAmt = InvJson?.cess ?? 0;
                        // The invoice date is cast to DateTime? with no default, like the note
                        // dates in the credit-note methods.
                        var didate = InvJson.idt;
                        ic.InvoiceDate = (DateTime?)(didate);
                        ic.InvoiceNum = InvJson?.inum ?? "";
                        ic.InvoiceSourceType = InvJson?.srcform ?? "";
                        ic.InvoiceValue = InvJson?.val ?? 0;
                        ic.InvReturnPeriod = InvJson?.rtnprd ?? "";
                        ic.IsPendingActionBlocked = InvJson?.ispendactblocked ?? "";
                        ic.POS = InvJson?.pos ?? "";
                        // The previous action falls back to the current action when prev_status is
                        // null or empty.
                        ic.PrevActionFlag = InvJson?.prev_status ?? "";
                        if (string.IsNullOrEmpty(ic.PrevActionFlag))
                        {
                            ic.PrevActionFlag = InvJson?.action ?? "";
                        }
                        ic.ReasonOrRemark = "";
                        ic.SGSTAmt = InvJson?.samt ?? 0;
                        ic.STIN = InvJson?.stin ?? "";
                        ic.SupplierFilingStatus = InvJson?.srcfilstatus ?? "";
                        ic.TaxableValue = InvJson?.txval ?? 0;
                        ic.ReasonOrRemark = InvJson?.remarks ?? "";
                        ic.IsRemarksBlocked = InvJson?.isRemarksBlocked ?? "";
                        invs.Add(ic);
                        retval++;
                    }
                }
            }
            // The collection is assigned even when no records were read, so EcomInvs is never null
            // after this call.
            Ims.EcomInvs = invs;
            return retval;
        }

        /// <summary>
        /// Counterpart of ExtractEcomFromJSon for amendments: reads invdata.ecoma into a new
        /// collection that replaces Ims.EcomaInvs, and returns the number of records copied.
        /// </summary>
        public static int ExtractEcomaFromJSon(IMSJson jIMS, IMSModel Ims)
        {
            int retval = 0;


            ObservableCollection<IMSModel.EcomaDetails> invs = new ObservableCollection<IMSModel.EcomaDetails>();

            if (jIMS.invdata != null)
            {
                if (jIMS.invdata.ecoma?.Count > 0)
                {
                    foreach (var InvJson in jIMS.invdata.ecoma)
                    {
                        IMSModel.EcomaDetails ic = new IMSModel.EcomaDetails();
                        ic.ActionFlag = InvJson?.action ?? "";
                        ic.CGSTAmt = InvJson?.camt ?? 0;
                        ic.CheckSum = InvJson?.hash ?? "";
                        ic.ErrorCode = InvJson?.error_cd ?? "";
                        ic.ErrorMessage = InvJson?.error_msg ?? "";
                        ic.IGSTAmt = InvJson?.iamt ?? 0;
                        ic.InvCessAmt = InvJson?.cess ?? 0;
                        var didate = InvJson.idt;
                        ic.InvoiceDate = (DateTime?)(didate);
                        // Amendments record the original invoice date and number alongside the new
                        // ones. The original date is cast without a default, and the original
                        // number defaults to "".
                        var dodate = InvJson.oidt;
                        ic.OrgInvoiceDate = (DateTime?)(dodate);
                        ic.InvoiceNum = InvJson?.inum ?? "";
                        ic.OrgInvoiceNum = InvJson?.oinum ?? "";
                        ic.InvoiceSourceType = InvJson?.srcform ?? "";
                        ic.InvoiceValue = InvJson?.val ?? 0;
                        ic.InvReturnPeriod = InvJson?.rtnprd ?? "";
                        ic.IsPendingActionBlocked = InvJson?.ispendactblocked ?? "";
                        ic.POS = InvJson?.pos ?? "";
                        ic.PrevActionFlag = InvJson?.prev_status ?? "";
                        if (string.IsNullOrEmpty(ic.PrevActionFlag))
                        {
                            ic.PrevActionFlag = InvJson?.action ?? "";
                        }
                        ic.ReasonOrRemark = "";
                        ic.SGSTAmt = InvJson?.samt ?? 0;
                        ic.STIN = InvJson?.stin ?? "";
                        ic.SupplierFilingStatus = InvJson?.srcfilstatus ?? "";
                        ic.TaxableValue = InvJson?.txval ?? 0;
                        ic.ReasonOrRemark = InvJson?.remarks ?? "";
                        // Unlike ExtractEcomFromJSon, amendment items also take ItcRedRequired,
                        // IsItcRedReqBlocked and the four declared amounts.
                        ic.ItcRedRequired = InvJson?.itcRedReq ?? "";
                        ic.DeclaredIgstAmt = InvJson?.declIgst ?? 0;
                        ic.DeclaredCgstAmt = InvJson?.declCgst ?? 0;
                        ic.DeclaredSgstAmt = InvJson?.declSgst ?? 0;
                        ic.DeclaredCessAmt = InvJson?.declCess ?? 0;
                        ic.IsItcRedReqBlocked = InvJson?.isItcRedReqBlocked ?? "";
                        ic.IsRemarksBlocked = InvJson?.isRemarksBlocked ?? "";
                        invs.Add(ic);
                        retval++;
                    }
                }
            }
            // Replaces any earlier list; it is an empty collection when the JSON had no ecoma
            // records.
            Ims.EcomaInvs = invs;
            return retval;
        }

        /// <summary>
        /// Turns the all_oth block of the count JSON into eight summary rows, one per section, in
        /// the fixed order B2B, B2BA, B2BDN, B2BDNA, B2BCN, B2BCNA, ECOM, ECOMA. retval is never
        /// changed here, so the method returns 0 in every case, and callers read the rows from
        /// Ims.AllOtherItcSummary.
        /// </summary>
        public static int ExtractAllOtherItcSummaryFromJSon(IMSCountJson jIMS, IMSModel Ims)
        {
            int retval = 0;

            ObservableCollection<IMSModel.AllOtherItcSummaryDetail> ads = new ObservableCollection<IMSModel.AllOtherItcSummaryDetail>();

            // When all_oth is missing, no rows are built, AllOtherItcSummary becomes empty, and
            // AllOtherItcCount keeps the value it had before.
            if (jIMS.all_oth != null)
            {
                // The total comes straight from ttl_cnt and is not computed from the section
                // counts below, so it need not equal their sum.
                Ims.AllOtherItcCount = jIMS.all_oth?.ttl_cnt ?? 0;

                // Each row copies the model's ImsId so it can be tied back to this model. It also
                // gets a section code in SecName and a display Heading.
                IMSModel.AllOtherItcSummaryDetail b2bsumd = new IMSModel.AllOtherItcSummaryDetail();
                b2bsumd.ImsId = Ims.ImsId;
                b2bsumd.SecName = "B2B";
                b2bsumd.Heading = "B2B - Invoices";
                // A section absent from the JSON still produces a row, with all four counts 0. For
                // example, if b2b is null, the B2B row reads 0 accepted, 0 no action, 0 rejected
                // and 0 pending.
                b2bsumd.AcceptedCount = jIMS?.all_oth?.b2b?.accept ?? 0;
                b2bsumd.NoActionCount = jIMS?.all_oth?.b2b?.noaction ?? 0;
                b2bsumd.RejectedCount = jIMS?.all_oth?.b2b?.reject ?? 0;
                b2bsumd.PendingCount = jIMS?.all_oth?.b2b?.pending ?? 0;
                ads.Add(b2bsumd);

                IMSModel.AllOtherItcSummaryDetail b2basumd = new IMSModel.AllOtherItcSummaryDetail();
                b2basumd.ImsId = Ims.ImsId;
                b2basumd.SecName = "B2BA";
                b2basumd.Heading = "B2B - Invoices (Amendments)";
                b2basumd.AcceptedCount = jIMS?.all_oth?.b2ba?.accept ?? 0;
                b2basumd.NoActionCount = jIMS?.all_oth?.b2ba?.noaction ?? 0;
                b2basumd.RejectedCount = jIMS?.all_oth?.b2ba?.reject ?? 0;
                b2basumd.PendingCount = jIMS?.all_oth?.b2ba?.pending ?? 0;
                ads.Add(b2basumd);

                IMSModel.AllOtherItcSummaryDetail b2dnsumd = new IMSModel.AllOtherItcSummaryDetail();
                b2dnsumd.SecName = "B2BDN";
                b2dnsumd.ImsId = Ims.ImsId;
                b2dnsumd.Heading = "B2B - Debit Notes";
                b2dnsumd.AcceptedCount = jIMS?.all_oth?.b2bdn?.accept ?? 0;
                b2dnsumd.NoActionCount = jIMS?.all_oth?.b2bdn?.noaction ?? 0;
                b2dnsumd.RejectedCount = jIMS?.all_oth?.b2bdn?.reject ?? 0;
                b2dnsumd.PendingCount = jIMS?.all_oth?.b2bdn?.pending ?? 0;
                ads.Add(b2dnsumd);

                IMSModel.AllOtherItcSummaryDetail b2adnsumd = new IMSModel.AllOtherItcSummaryDetail();
                b2adnsumd.ImsId = Ims.ImsId;
                b2adnsumd.SecName = "B2BDNA";
                b2adnsumd.Heading = "B2B - Debit Notes (Amendments)";
                b2adnsumd.AcceptedCount = jIMS?.all_oth?.b2bdna?.accept ?? 0;
                b2adnsumd.NoActionCount = jIMS?.all_oth?.b2bdna?.noaction ?? 0;
                b2adnsumd.RejectedCount = jIMS?.all_oth?.b2bdna?.reject ?? 0;
                b2adnsumd.PendingCount = jIMS?.all_oth?.b2bdna?.pending ?? 0;
                ads.Add(b2adnsumd);

                IMSModel.AllOtherItcSummaryDetail b2cnsumd = new IMSModel.AllOtherItcSummaryDetail();
                b2cnsumd.ImsId = Ims.ImsId;
                b2cnsumd.SecName = "B2BCN";
                b2cnsumd.Heading = "B2B - Credit Notes";
                b2cnsumd.AcceptedCount = jIMS?.all_oth?.b2bcn?.accept ?? 0;
                b2cnsumd.NoActionCount = jIMS?.all_oth?.b2bcn?.noaction ?? 0;
                b2cnsumd.RejectedCount = jIMS?.all_oth?.b2bcn?.reject ?? 0;
                b2cnsumd.PendingCount = jIMS?.all_oth?.b2bcn?.pending ?? 0;
                ads.Add(b2cnsumd);

                IMSModel.AllOtherItcSummaryDetail b2cnasumd = new IMSModel.AllOtherItcSummaryDetail();
                b2cnasumd.ImsId = Ims.ImsId;
                b2cnasumd.SecName = "B2BCNA";
                b2cnasumd.Heading = "B2B - Credit Notes (Amendments)";
                b2cnasumd.AcceptedCount = jIMS?.all_oth?.b2bcna?.accept ?? 0;
                b2cnasumd.NoActionCount = jIMS?.all_oth?.b2bcna?.noaction ?? 0;
                b2cnasumd.RejectedCount = jIMS?.all_oth?.b2bcna?.reject ?? 0;
                b2cnasumd.PendingCount = jIMS?.all_oth?.b2bcna?.pending ?? 0;
                ads.Add(b2cnasumd);

                // The ECOM and ECOMA rows are built from the ecom and ecoma sections in the same
                // way as the B2B rows and stay last in the list.
                IMSModel.AllOtherItcSummaryDetail ecsumd = new IMSModel.AllOtherItcSummaryDetail();
                ecsumd.ImsId = Ims.ImsId;
                ecsumd.SecName = "ECOM";
                ecsumd.Heading = "Eco [9(5)]Invoices";
                ecsumd.AcceptedCount = jIMS?.all_oth?.ecom?.accept ?? 0;
                ecsumd.NoActionCount = jIMS?.all_oth?.ecom?.noaction ?? 0;
                ecsumd.RejectedCount = jIMS?.all_oth?.ecom?.reject ?? 0;
                ecsumd.PendingCount = jIMS?.all_oth?.ecom?.pending ?? 0;
                ads.Add(ecsumd);

                IMSModel.AllOtherItcSummaryDetail ecasumd = new IMSModel.AllOtherItcSummaryDetail();
                ecasumd.ImsId = Ims.ImsId;
                ecasumd.SecName = "ECOMA";
                ecasumd.Heading = "Eco [9(5)]Invoices (Amendments)";
                ecasumd.AcceptedCount = jIMS?.all_oth?.ecoma?.accept ?? 0;
                ecasumd.NoActionCount = jIMS?.all_oth?.ecoma?.noaction ?? 0;
                ecasumd.RejectedCount = jIMS?.all_oth?.ecoma?.reject ?? 0;
                ecasumd.PendingCount = jIMS?.all_oth?.ecoma?.pending ?? 0;
                ads.Add(ecasumd);
            }
            // The summary is assigned in both branches, so it is never null after this call.
            Ims.AllOtherItcSummary = ads;
            return retval;
        }

        /// <summary>
        /// Applies the same pattern to the inv_supp_isd block, building four rows in the order ISD,
        /// ISDA, ISDCN, ISDCNA, each with accepted, no-action, rejected and pending counts. The
        /// return value is always 0, since retval is never incremented.
        /// </summary>
        public static int ExtractInwardSupISDSummaryFromJSon(IMSCountJson jIMS, IMSModel Ims)
        {
            int retval = 0;

            ObservableCollection<IMSModel.InwardSuppIsdSummaryDetail> ads = new ObservableCollection<IMSModel.InwardSuppIsdSummaryDetail>();

            // Without inv_supp_isd, the summary becomes an empty collection and
            // InwardSuppFromIsdCount is left unchanged.
            if (jIMS.inv_supp_isd != null)
            {
                // The total is taken from ttl_cnt as given, independent of the four rows.
                Ims.InwardSuppFromIsdCount = jIMS.inv_supp_isd?.ttl_cnt ?? 0;

                IMSModel.InwardSuppIsdSummaryDetail isdsumd = new IMSModel.InwardSuppIsdSummaryDetail();
                isdsumd.ImsId = Ims.ImsId;
                isdsumd.SecName = "ISD";
                isdsumd.Heading = "ISD";
                // Missing isd data gives zero counts rather than skipping the row, so the list
                // always has four rows when inv_supp_isd is present.
                isdsumd.AcceptedCount = jIMS?.inv_supp_isd?.isd?.accept ?? 0;
                isdsumd.NoActionCount = jIMS?.inv_supp_isd?.isd?.noaction ?? 0;
                isdsumd.RejectedCount = jIMS?.inv_supp_isd?.isd?.reject ?? 0;
                isdsumd.PendingCount = jIMS?.inv_supp_isd?.isd?.pending ?? 0;
                ads.Add(isdsumd);

                IMSModel.InwardSuppIsdSummaryDetail isdasumd = new IMSModel.InwardSuppIsdSummaryDetail();
                isdasumd.ImsId = Ims.ImsId;
                isdasumd.SecName = "ISDA";
                isdasumd.Heading = "ISDc";
                isdasumd.AcceptedCount = jIMS?.inv_supp_isd?.isda?.accept ?? 0;
                isdasumd.NoActionCount = jIMS?.inv_supp_isd?.isda?.noaction ?? 0;
                isdasumd.RejectedCount = jIMS?.inv_supp_isd?.isda?.reject ?? 0;
                isdasumd.PendingCount = jIMS?.inv_supp_isd?.isda?.pending ?? 0;
                ads.Add(isdasumd);

                IMSModel.InwardSuppIsdSummaryDetail isdcnsumd = new IMSModel.InwardSuppIsdSummaryDetail();
                isdcnsumd.ImsId = Ims.ImsId;
                isdcnsumd.SecName = "ISDCN";
                isdcnsumd.Heading = "ISD - Credit Notes";
                isdcnsumd.AcceptedCount = jIMS?.inv_supp_isd?.isdcn?.accept ?? 0;
                isdcnsumd.NoActionCount = jIMS?.inv_supp_isd?.isdcn?.noaction ?? 0;
                isdcnsumd.RejectedCount = jIMS?.inv_supp_isd?.isdcn?.reject ?? 0;
                isdcnsumd.PendingCount = jIMS?.inv_supp_isd?.isdcn?.pending ?? 0;
                ads.Add(isdcnsumd);

                IMSModel.InwardSuppIsdSummaryDetail isdacnsumd = new IMSModel.InwardSuppIsdSummaryDetail();
                isdacnsumd.ImsId = Ims.ImsId;
                isdacnsumd.SecName = "ISDCNA";
                isdacnsumd.Heading = "ISD - Credit Notes (Amendments)";
                isdacnsumd.AcceptedCount = jIMS?.inv_supp_isd?.isdcna?.accept ?? 0;
                isdacnsumd.NoActionCount = jIMS?.inv_supp_isd?.isdcna?.noaction ?? 0;
                isdacnsumd.RejectedCount = jIMS?.inv_supp_isd?.isdcna?.reject ?? 0;
                isdacnsumd.PendingCount = jIMS?.inv_supp_isd?.isdcna?.pending ?? 0;
                ads.Add(isdacnsumd);

            }
            // Replaces any earlier ISD summary, so repeated calls do not accumulate rows.
            Ims.InwardSuppIsdSummary = ads;
            return retval;
        }
    }
}
