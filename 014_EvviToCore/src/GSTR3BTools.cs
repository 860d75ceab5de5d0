/*
 * Copies the amounts of a flat GSTR3B record into the nested GSTR3BJson model, one section for
 * each group of related fields. Each optional section (supply details, e-commerce details, the
 * available, reversed and ineligible ITC lists, inward supplies) is built only when at least one
 * of its source amounts is non-zero, and a null amount counts as zero. Once a section opens, every
 * field in it is written, including zeros. The ITC lists get one typed entry for each non-zero
 * group, added in a fixed order. The net ITC block and the interest block are written on every
 * call that gets past the null check, so the target then always has itc_elg, itc_net and
 * intr_ltfee set.
 */
using System.Collections.Generic;

namespace EvviTo.Core
{
    public partial class GSTR3BTools
    {
        /// <summary>
        /// The target must not be null. The interest block near the end is assigned on every path
        /// past the source check, so a null target fails there at the latest. Sections whose gates
        /// stay closed are not touched, so those fields keep whatever the target held on entry.
        /// </summary>
        public static void AssignDetailstoJson(GSTR3B gstr3b, JsonModels.GSTR3BJson jGSTR3b)
        {
            // A null source leaves the target completely unchanged. This includes the net ITC and
            // interest blocks, which are written on every other call.
            if (gstr3b == null)
                return;

            // If any one of these fifteen amounts is non-zero, all five supply sub-blocks below
            // are built, and the ones with no figures hold zeros. Example: if only NilTaxableValue
            // is 250, then osup_det, osup_zero, isup_rev and osup_nongst are all zeros and
            // osup_nil_exmp.txval is 250.
            if ((gstr3b?.OutTaxableValue ?? 0) != 0 || (gstr3b?.OutIGSTAmt ?? 0) != 0 || (gstr3b?.OutCGSTAmt ?? 0) != 0
                || (gstr3b?.OutSGSTAmt ?? 0) != 0 || (gstr3b?.OutInvCessAmt ?? 0) != 0
                || (gstr3b?.ZeroTaxableValue ?? 0) != 0 || (gstr3b?.ZeroIGSTAmt ?? 0) != 0 || (gstr3b?.ZeroInvCessAmt ?? 0) != 0
                || (gstr3b?.NilTaxableValue ?? 0) != 0
                || (gstr3b?.InTaxableValue ?? 0) != 0 || (gstr3b?.InIGSTAmt ?? 0) != 0 || (gstr3b?.InCGSTAmt ?? 0) != 0
                || (gstr3b?.InSGSTAmt ?? 0) != 0 || (gstr3b?.InInvCessAmt ?? 0) != 0
                || (gstr3b?.NonGstOutTaxableValue ?? 0) != 0
                )
            {
                jGSTR3b.sup_details = new JsonModels.GSTR3BJson.SupDetails();

                jGSTR3b.sup_details = new JsonModels.GSTR3BJson.SupDetails();
                jGSTR3b.sup_details.osup_det = new JsonModels.GSTR3BJson.SupDetails.OsupDet();
                // Null is replaced by zero before the cast to double, so a missing amount is
                // written as 0 and the field is not left unset.
                jGSTR3b.sup_details.osup_det.txval = (double)(gstr3b?.OutTaxableValue ?? 0);
                jGSTR3b.sup_details.osup_det.iamt = (double)(gstr3b?.OutIGSTAmt ?? 0);
                jGSTR3b.sup_details.osup_det.camt = (double)(gstr3b?.OutCGSTAmt ?? 0);
                jGSTR3b.sup_details.osup_det.samt = (double)(gstr3b?.OutSGSTAmt ?? 0);
                jGSTR3b.sup_details.osup_det.csamt = (double)(gstr3b?.OutInvCessAmt ?? 0);
                jGSTR3b.sup_details.osup_zero = new JsonModels.GSTR3BJson.SupDetails.OsupZero();
                jGSTR3b.sup_details.osup_zero.txval = (double)(gstr3b?.ZeroTaxableValue ?? 0);
                jGSTR3b.sup_details.osup_zero.iamt = (double)(gstr3b?.ZeroIGSTAmt ?? 0);
                jGSTR3b.sup_details.osup_zero.csamt = (double)(gstr3b?.ZeroInvCessAmt ?? 0);
                jGSTR3b.sup_details.osup_nil_exmp = new JsonModels.GSTR3BJson.SupDetails.OsupNilExmp();
                jGSTR3b.sup_details.osup_nil_exmp.txval = (double)(gstr3b?.NilTaxableValue ?? 0);

                // The reverse-charge inward figures are filled inside the same block as the
                // outward figures. They appear only when the shared gate above opens, and they are
                // written as zeros whenever any outward amount alone opens it.
                jGSTR3b.sup_details.isup_rev = new JsonModels.GSTR3BJson.SupDetails.IsupRev();
                jGSTR3b.sup_details.isup_rev.txval = (double)(gstr3b?.InTaxableValue ?? 0);
                jGSTR3b.sup_details.isup_rev.iamt = (double)(gstr3b?.InIGSTAmt ?? 0);
                jGSTR3b.sup_details.isup_rev.camt = (double)(gstr3b?.InCGSTAmt ?? 0);
                jGSTR3b.sup_details.isup_rev.samt = (double)(gstr3b?.InSGSTAmt ?? 0);
                jGSTR3b.sup_details.isup_rev.csamt = (double)(gstr3b?.InInvCessAmt ?? 0);
                jGSTR3b.sup_details.osup_nongst = new JsonModels.GSTR3BJson.SupDetails.OsupNongst();
                jGSTR3b.sup_details.osup_nongst.txval = (double)(gstr3b?.NonGstOutTaxableValue ?? 0);
            }

            // The e-commerce section opens when any of its six amounts is non-zero. Both
            // sub-blocks are then written. Example: if only
            // EcomSuppliesMadeByRegPersonTaxableValue is 80, eco_sup holds zeros and
            // eco_reg_sup.txval is 80.
            if ((gstr3b?.EcomSuppliesTaxableValue ?? 0) != 0 || (gstr3b?.EcomSuppliesIgstAmt ?? 0) != 0
                || (gstr3b?.EcomSuppliesCgstAmt ?? 0) != 0 || (gstr3b?.EcomSuppliesSgstAmt ?? 0) != 0 || (gstr3b?.EcomSuppliesCessAmt ?? 0) != 0
                || (gstr3b?.EcomSuppliesMadeByRegPersonTaxableValue ?? 0) != 0)
            {
                jGSTR3b.eco_dtls = new JsonModels.GSTR3BJson.EcomDetails();
                jGSTR3b.eco_dtls.eco_sup = new JsonModels.GSTR3BJson.EcomDetails.EcomSupply();

                // These values go in with null replaced by zero but without the cast to double
                // used in the other sections, so the eco_sup field types must accept the source
                // amounts as they are.
                jGSTR3b.eco_dtls.eco_sup.txval = gstr3b.EcomSuppliesTaxableValue ?? 0;
                jGSTR3b.eco_dtls.eco_sup.iamt = gstr3b.EcomSuppliesIgstAmt ?? 0;
                jGSTR3b.eco_dtls.eco_sup.camt = gstr3b.EcomSuppliesCgstAmt ?? 0;
                jGSTR3b.eco_dtls.eco_sup.samt = gstr3b.EcomSuppliesSgstAmt ?? 0;
                jGSTR3b.eco_dtls.eco_sup.csamt = gstr3b.EcomSuppliesCessAmt ?? 0;


                jGSTR3b.eco_dtls.eco_reg_sup = new JsonModels.GSTR3BJson.EcomDetails.EcomRegSupply();
                jGSTR3b.eco_dtls.eco_reg_sup.txval = gstr3b.EcomSuppliesMadeByRegPersonTaxableValue ?? 0;
            }

            // This gate covers the four net amounts and the eight ineligible amounts, twelve in
            // all.
            if ((gstr3b?.NetIGSTAmt ?? 0) != 0
                || (gstr3b?.NetCGSTAmt ?? 0) != 0 || (gstr3b?.NetSGSTAmt ?? 0) != 0 || (gstr3b?.NetInvCessAmt ?? 0) != 0
                || (gstr3b?.InelgibileIGSTAmt ?? 0) != 0
                || (gstr3b?.InelgibileCGSTAmt ?? 0) != 0 || (gstr3b?.InelgibileSGSTAmt ?? 0) != 0 || (gstr3b?.InelgibileInvCessAmt ?? 0) != 0
                || (gstr3b?.InelgOthIGSTAmt ?? 0) != 0 || (gstr3b?.InelgOthCGSTAmt ?? 0) != 0 || (gstr3b?.InelgOthSGSTAmt ?? 0) != 0
                || (gstr3b?.InelgOthInvCessAmt ?? 0) != 0
                )
            {
                // Only the empty container is made here. Each later step creates itc_elg only if
                // it is still null, so this instance is the one its lists and net block are added
                // to.
                jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();
            }

            // A null amount is taken as zero before the comparison, so a null field here behaves
            // the same as zero and does not open the section.
            if ((gstr3b.IMPGIGSTAmt ?? 0) != 0 || (gstr3b.IMPGCGSTAmt ?? 0) != 0 || (gstr3b.IMPGSGSTAmt ?? 0) != 0 || (gstr3b.IMPGInvCessAmt ?? 0) != 0
                || (gstr3b.IMPSIGSTAmt ?? 0) != 0 || (gstr3b.IMPSCGSTAmt ?? 0) != 0 || (gstr3b.IMPSSGSTAmt ?? 0) != 0 || (gstr3b.IMPSInvCessAmt ?? 0) != 0
                || (gstr3b.ISRCIGSTAmt ?? 0) != 0 || (gstr3b.ISRCCGSTAmt ?? 0) != 0 || (gstr3b.ISRCSGSTAmt ?? 0) != 0 || (gstr3b.ISRCInvCessAmt ?? 0) != 0
                || (gstr3b.ISDIGSTAmt ?? 0) != 0 || (gstr3b.ISDCGSTAmt ?? 0) != 0 || (gstr3b.ISDSGSTAmt ?? 0) != 0 || (gstr3b.ISDInvCessAmt ?? 0) != 0
                || (gstr3b.OtherIGSTAmt ?? 0) != 0 || (gstr3b.OtherCGSTAmt ?? 0) != 0 || (gstr3b.OtherSGSTAmt ?? 0) != 0 || (gstr3b.OtherInvCessAmt ?? 0) != 0
                )
            {
                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();

                // A new list replaces any itc_avl already on the target whenever one of the twenty
                // amounts above is non-zero. When all twenty are zero, the existing value is left
                // as it was.
                jGSTR3b.itc_elg.itc_avl = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();
            }

            // Each of the five groups from here adds one entry only when one of its four amounts
            // is non-zero, so entries appear in the order IMPG, IMPS, ISRC, ISD, OTH and empty
            // groups are skipped. Example: IMPGIGSTAmt 500 and ISDCGSTAmt 20, with all else null,
            // give two entries: IMPG with iamt 500 and the rest 0, then ISD with camt 20 and the
            // rest 0.
            if ((gstr3b.IMPGIGSTAmt ?? 0) != 0 || (gstr3b.IMPGCGSTAmt ?? 0) != 0 || (gstr3b.IMPGSGSTAmt ?? 0) != 0 || (gstr3b.IMPGInvCessAmt ?? 0) != 0)
            {
                var addETC = new JsonModels.GSTR3BJson.ItcElg.ItcDetails();
                addETC.ty = "IMPG";
                addETC.iamt = (double)(gstr3b.IMPGIGSTAmt ?? 0);
                addETC.camt = (double)(gstr3b.IMPGCGSTAmt ?? 0);
                addETC.samt = (double)(gstr3b.IMPGSGSTAmt ?? 0);
                addETC.csamt = (double)(gstr3b.IMPGInvCessAmt ?? 0);

                // This group's condition is part of the combined gate above, so itc_elg and
                // itc_avl already exist here. These checks make the block independent of that
                // gate.
                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();
                if (jGSTR3b.itc_elg.itc_avl == null)
                    jGSTR3b.itc_elg.itc_avl = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();

                // Adding to the list keeps the order in which the group blocks run, and that order
                // is the order of the entries in the output.
                jGSTR3b.itc_elg.itc_avl.Add(addETC);

            }

            if ((gstr3b.IMPSIGSTAmt ?? 0) != 0 || (gstr3b.IMPSCGSTAmt ?? 0) != 0 || (gstr3b.IMPSSGSTAmt ?? 0) != 0 || (gstr3b.IMPSInvCessAmt ?? 0) != 0)
            {
                var addETC = new JsonModels.GSTR3BJson.ItcElg.ItcDetails();
                addETC.ty = "IMPS";
                addETC.iamt = (double)(gstr3b.IMPSIGSTAmt ?? 0);
                addETC.camt = (double)(gstr3b.IMPSCGSTAmt ?? 0);
                addETC.samt = (double)(gstr3b.IMPSSGSTAmt ?? 0);
                addETC.csamt = (double)(gstr3b.IMPSInvCessAmt ?? 0);

                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();
                if (jGSTR3b.itc_elg.itc_avl == null)
                    jGSTR3b.itc_elg.itc_avl = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();

                jGSTR3b.itc_elg.itc_avl.Add(addETC);

            }


            if ((gstr3b.ISRCIGSTAmt ?? 0) != 0 || (gstr3b.ISRCCGSTAmt ?? 0) != 0 || (gstr3b.ISRCSGSTAmt ?? 0) != 0 || (gstr3b.ISRCInvCessAmt ?? 0) != 0)
            {
                var addETC = new JsonModels.GSTR3BJson.ItcElg.ItcDetails();
                addETC.ty = "ISRC";
                addETC.iamt = (double)(gstr3b.ISRCIGSTAmt ?? 0);
                addETC.camt = (double)(gstr3b.ISRCCGSTAmt ?? 0);
                addETC.samt = (double)(gstr3b.ISRCSGSTAmt ?? 0);
                addETC.csamt = (double)(gstr3b.ISRCInvCessAmt ?? 0);

                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();
                if (jGSTR3b.itc_elg.itc_avl == null)
                    jGSTR3b.itc_elg.itc_avl = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();

                jGSTR3b.itc_elg.itc_avl.Add(addETC);

            }


            if ((gstr3b.ISDIGSTAmt ?? 0) != 0 || (gstr3b.ISDCGSTAmt ?? 0) != 0 || (gstr3b.ISDSGSTAmt ?? 0) != 0 || (gstr3b.ISDInvCessAmt ?? 0) != 0)
            {
                var addETC = new JsonModels.GSTR3BJson.ItcElg.ItcDetails();
                addETC.ty = "ISD";
                addETC.iamt = (double)(gstr3b.ISDIGSTAmt ?? 0);
                addETC.camt = (double)(gstr3b.ISDCGSTAmt ?? 0);
                addETC.samt = (double)(gstr3b.ISDSGSTAmt ?? 0);
                addETC.csamt = (double)(gstr3b.ISDInvCessAmt ?? 0);

                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();
                if (jGSTR3b.itc_elg.itc_avl == null)
                    jGSTR3b.itc_elg.itc_avl = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();

                jGSTR3b.itc_elg.itc_avl.Add(addETC);

            }


            // The type code OTH also appears in the reversed and ineligible lists, where it is
            // filled from different source fields. An entry's meaning therefore depends on which
            // list holds it.
            if ((gstr3b.OtherIGSTAmt ?? 0) != 0 || (gstr3b.OtherCGSTAmt ?? 0) != 0 || (gstr3b.OtherSGSTAmt ?? 0) != 0 || (gstr3b.OtherInvCessAmt ?? 0) != 0)
            {
                var addETC = new JsonModels.GSTR3BJson.ItcElg.ItcDetails();
                addETC.ty = "OTH";
                addETC.iamt = (double)(gstr3b.OtherIGSTAmt ?? 0);
                addETC.camt = (double)(gstr3b.OtherCGSTAmt ?? 0);
                addETC.samt = (double)(gstr3b.OtherSGSTAmt ?? 0);
                addETC.csamt = (double)(gstr3b.OtherInvCessAmt ?? 0);

                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();
                if (jGSTR3b.itc_elg.itc_avl == null)
                    jGSTR3b.itc_elg.itc_avl = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();

                jGSTR3b.itc_elg.itc_avl.Add(addETC);

            }


            // The reversal list opens when any of the eight Rule or OtherRev amounts is non-zero.
            // Like itc_avl, it replaces any list the target already held.
            if ((gstr3b.RuleIGSTAmt ?? 0) != 0 || (gstr3b.RuleCGSTAmt ?? 0) != 0 || (gstr3b.RuleSGSTAmt ?? 0) != 0 || (gstr3b.RuleInvCessAmt ?? 0) != 0
                || (gstr3b.OtherRevIGSTAmt ?? 0) != 0 || (gstr3b.OtherRevCGSTAmt ?? 0) != 0 || (gstr3b.OtherRevSGSTAmt ?? 0) != 0 || (gstr3b.OtherRevInvCessAmt ?? 0) != 0)
            {
                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();

                jGSTR3b.itc_elg.itc_rev = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();
            }


            // Reversal entries are added in the order RUL, then OTH, each only when one of its
            // four amounts is non-zero.
            if ((gstr3b.RuleIGSTAmt ?? 0) != 0 || (gstr3b.RuleCGSTAmt ?? 0) != 0 || (gstr3b.RuleSGSTAmt ?? 0) != 0 || (gstr3b.RuleInvCessAmt ?? 0) != 0)
            {
                var itcDetails = new JsonModels.GSTR3BJson.ItcElg.ItcDetails();
                itcDetails.ty = "RUL";
                itcDetails.iamt = (double)(gstr3b.RuleIGSTAmt ?? 0);
                itcDetails.camt = (double)(gstr3b.RuleCGSTAmt ?? 0);
                itcDetails.samt = (double)(gstr3b.RuleSGSTAmt ?? 0);
                itcDetails.csamt = (double)(gstr3b.RuleInvCessAmt ?? 0);

                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();
                if (jGSTR3b.itc_elg.itc_rev == null)
                    jGSTR3b.itc_elg.itc_rev = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();
                // Example: RuleCGSTAmt 15 and all OtherRev amounts zero give a single RUL entry
                // with camt 15 and the other three amounts 0.
                jGSTR3b.itc_elg.itc_rev.Add(itcDetails);
            }


            if ((gstr3b.OtherRevIGSTAmt ?? 0) != 0 || (gstr3b.OtherRevCGSTAmt ?? 0) != 0 || (gstr3b.OtherRevSGSTAmt ?? 0) != 0 || (gstr3b.OtherRevInvCessAmt ?? 0) != 0)
            {
                var itcDetails = new JsonModels.GSTR3BJson.ItcElg.ItcDetails();
                itcDetails.ty = "OTH";
                itcDetails.iamt = (double)(gstr3b.OtherRevIGSTAmt ?? 0);
                itcDetails.camt = (double)(gstr3b.OtherRevCGSTAmt ?? 0);
                itcDetails.samt = (double)(gstr3b.OtherRevSGSTAmt ?? 0);
                itcDetails.csamt = (double)(gstr3b.OtherRevInvCessAmt ?? 0);

                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();
                if (jGSTR3b.itc_elg.itc_rev == null)
                    jGSTR3b.itc_elg.itc_rev = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();
                jGSTR3b.itc_elg.itc_rev.Add(itcDetails);
            }

            /* ............................ Net ................................................... */

                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();

                // This block runs on every call with a non-null source. itc_elg is made if it is
                // still null, and itc_net is replaced with the four net amounts. So itc_elg and an
                // itc_net of zeros exist even when every ITC figure is zero or null.
                jGSTR3b.itc_elg.itc_net = new JsonModels.GSTR3BJson.ItcElg.ItcNet();
                jGSTR3b.itc_elg.itc_net.iamt = (double)(gstr3b.NetIGSTAmt ?? 0);
                jGSTR3b.itc_elg.itc_net.camt = (double)(gstr3b.NetCGSTAmt ?? 0);
                jGSTR3b.itc_elg.itc_net.samt = (double)(gstr3b.NetSGSTAmt ?? 0);
                jGSTR3b.itc_elg.itc_net.csamt = (double)(gstr3b.NetInvCessAmt ?? 0);

            /**......................... INELIGIBLE ...............................................*/
            if ((gstr3b.InelgibileIGSTAmt ?? 0) != 0
                || (gstr3b.InelgibileCGSTAmt ?? 0) != 0 || (gstr3b.InelgibileSGSTAmt ?? 0) != 0 || (gstr3b.InelgibileInvCessAmt ?? 0) != 0
                || (gstr3b.InelgOthIGSTAmt ?? 0) != 0 || (gstr3b.InelgOthCGSTAmt ?? 0) != 0 || (gstr3b.InelgOthSGSTAmt ?? 0) != 0
                || (gstr3b.InelgOthInvCessAmt ?? 0) != 0)
            {
                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();

                // Whenever any of the eight ineligible amounts is non-zero, a new list replaces
                // any itc_inelg the target held.
                jGSTR3b.itc_elg.itc_inelg = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();
            }


            // The Inelgibile fields are written under the code RUL, the same code used in the
            // reversal list. Their entry comes before the InelgOth entry.
            if ((gstr3b.InelgibileIGSTAmt ?? 0) != 0 || (gstr3b.InelgibileCGSTAmt ?? 0) != 0
                || (gstr3b.InelgibileSGSTAmt ?? 0) != 0 || (gstr3b.InelgibileInvCessAmt ?? 0) != 0)
            {
                var addETC = new JsonModels.GSTR3BJson.ItcElg.ItcDetails();
                addETC.ty = "RUL";
                addETC.iamt = (double)(gstr3b.InelgibileIGSTAmt ?? 0);
                addETC.camt = (double)(gstr3b.InelgibileCGSTAmt ?? 0);
                addETC.samt = (double)(gstr3b.InelgibileSGSTAmt ?? 0);
                addETC.csamt = (double)(gstr3b.InelgibileInvCessAmt ?? 0);

                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();
                if (jGSTR3b.itc_elg.itc_inelg == null)
                    jGSTR3b.itc_elg.itc_inelg = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();

                jGSTR3b.itc_elg.itc_inelg.Add(addETC);

            }

            // Example: InelgOthIGSTAmt 40 alone gives a single OTH entry with iamt 40 and zeros
            // elsewhere, and no RUL entry.
            if ((gstr3b.InelgOthIGSTAmt ?? 0) != 0 || (gstr3b.InelgOthCGSTAmt ?? 0) != 0
                || (gstr3b.InelgOthSGSTAmt ?? 0) != 0 || (gstr3b.InelgOthInvCessAmt ?? 0) != 0)
            {
                var addETC = new JsonModels.GSTR3BJson.ItcElg.ItcDetails();
                addETC.ty = "OTH";
                addETC.iamt = (double)(gstr3b.InelgOthIGSTAmt ?? 0);
                addETC.camt = (double)(gstr3b.InelgOthCGSTAmt ?? 0);
                addETC.samt = (double)(gstr3b.InelgOthSGSTAmt ?? 0);
                addETC.csamt = (double)(gstr3b.InelgOthInvCessAmt ?? 0);

                if (jGSTR3b.itc_elg == null)
                    jGSTR3b.itc_elg = new JsonModels.GSTR3BJson.ItcElg();
                if (jGSTR3b.itc_elg.itc_inelg == null)
                    jGSTR3b.itc_elg.itc_inelg = new List<JsonModels.GSTR3BJson.ItcElg.ItcDetails>();

                jGSTR3b.itc_elg.itc_inelg.Add(addETC);

            }


            // The two blocks below add to inward_sup without a null check. They depend on their
            // conditions being part of this gate. A field tested below but left out here could
            // reach Add while inward_sup or its list is null.
            if ((gstr3b.GSTInter ?? 0) != 0 || (gstr3b.GSTIntra ?? 0) != 0
                || (gstr3b.NonGSTInter ?? 0) != 0 || (gstr3b.NonGSTIntra ?? 0) != 0)
            {
                jGSTR3b.inward_sup = new JsonModels.GSTR3BJson.InwardSup();
                jGSTR3b.inward_sup.isup_details = new List<JsonModels.GSTR3BJson.InwardSup.IsupDetail>();
            }


            // Example: GSTInter 100 with GSTIntra null gives a GST entry with inter 100 and intra
            // 0. If both NonGST amounts are zero, no NONGST entry follows.
            if ((gstr3b.GSTInter ?? 0) != 0 || (gstr3b.GSTIntra ?? 0) != 0)
            {
                var addIns = new JsonModels.GSTR3BJson.InwardSup.IsupDetail();
                addIns.ty = "GST";
                addIns.inter = (double)(gstr3b.GSTInter ?? 0);
                addIns.intra = (double)(gstr3b.GSTIntra ?? 0);

                jGSTR3b.inward_sup.isup_details.Add(addIns);
            }

            // The NONGST entry always follows the GST entry when both are present, because the two
            // blocks run in this order.
            if ((gstr3b.NonGSTInter ?? 0) != 0 || (gstr3b.NonGSTIntra ?? 0) != 0)
            {
                var addIns = new JsonModels.GSTR3BJson.InwardSup.IsupDetail();
                addIns.ty = "NONGST";
                addIns.inter = (double)(gstr3b.NonGSTInter ?? 0);
                addIns.intra = (double)(gstr3b.NonGSTIntra ?? 0);

                jGSTR3b.inward_sup.isup_details.Add(addIns);
            }

            // The interest block is replaced on every call that passes the source check, whatever
            // the target held before.
            jGSTR3b.intr_ltfee = new JsonModels.GSTR3BJson.IntrLtfee();
            jGSTR3b.intr_ltfee.intr_details = new JsonModels.GSTR3BJson.IntrLtfee.IntrDetails();

            // A null interest amount is written as 0, so the block is written even when all four
            // are null.
            jGSTR3b.intr_ltfee.intr_details.iamt = (double)(gstr3b.InterestIGSTAmt ?? 0);
            jGSTR3b.intr_ltfee.intr_details.camt = (double)(gstr3b.InterestCGSTAmt ?? 0);
            jGSTR3b.intr_ltfee.intr_details.samt = (double)(gstr3b.InterestSGSTAmt ?? 0);
            jGSTR3b.intr_ltfee.intr_details.csamt = (double)(gstr3b.InterestInvCessAmt ?? 0);
        }
    }
}
