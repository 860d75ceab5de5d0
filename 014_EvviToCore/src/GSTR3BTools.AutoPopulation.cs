using System.Collections.Generic;
using System.Collections.ObjectModel;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public partial class GSTR3BTools
    {
        /// <summary>
        /// Copies the portal's auto-calculated liability and ITC summary (liabitc) into the
        /// auto-population record: the 3.1 and 3.1.1 rows keyed by their NatureOfSupply caption,
        /// the 3.2 inter-state rows per place of supply, and the table 4 rows keyed by PointNo
        /// (4A1, 4A3, 4A4, 4A5, 4B2, 4D2). Rows already held in these lists are replaced.
        /// </summary>
        private static void ExtractLiablityITCDetails(Gstr3bAutoCalcGstr1LiabilityJson jLiabItc, GSTR3B.Gstr3BAutoPopulationDtls gstr3b, string sRetPeriod)
        {
            if (string.IsNullOrEmpty(gstr3b.ReturnPeriod))
                gstr3b.ReturnPeriod = sRetPeriod;
            if (string.IsNullOrEmpty(gstr3b.GSTIN))
                gstr3b.GSTIN = jLiabItc.gstin ?? "";

            var supplies = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge>();
            var sup = jLiabItc.sup_details;
            if (sup != null)
            {
                var a = sup.osup_3_1a?.subtotal;
                if (a != null)
                    supplies.Add(NewSupplyRow("(a)Outward taxable supplies (other than zero rated, nil rated and exempted)", a.txval, a.iamt, a.camt, a.samt, a.csamt));
                var b = sup.osup_3_1b?.subtotal;
                if (b != null)
                    supplies.Add(NewSupplyRow("(b)Outward taxable supplies (zero rated)", b.txval, b.iamt, null, null, b.csamt));
                var c = sup.osup_3_1c?.subtotal;
                if (c != null)
                    supplies.Add(NewSupplyRow("(c)Other outward supplies (Nil rated, exempted)", c.txval, null, null, null, null));
                var d = sup.isup_3_1d?.subtotal;
                if (d != null)
                    supplies.Add(NewSupplyRow("(d)Inward supplies(liable to revers charge)", d.txval, d.iamt, d.camt, d.samt, d.csamt));
                var e = sup.osup_3_1e?.subtotal;
                if (e != null)
                    supplies.Add(NewSupplyRow("(e)Non-GST outward supplies", e.txval, null, null, null, null));
                var ecoPays = sup.esup_3_1_1a?.subtotal;
                if (ecoPays != null)
                    supplies.Add(NewSupplyRow("(i) Taxable supplies on which electronic commerce operator pays tax u/s 9(5)", ecoPays.txval, ecoPays.iamt, ecoPays.camt, ecoPays.samt, ecoPays.csamt));
                var byRegPerson = sup.esup_3_1_1b?.subtotal;
                if (byRegPerson != null)
                    supplies.Add(NewSupplyRow("(ii) Taxable supplies made by registered person through electronic commerce operator, on which electronic commerce operator is required to pay tax u/s 9(5)", byRegPerson.txval, null, null, null, null));
            }
            gstr3b.OutwardAndInwardSupplyLiableToRevercharge = supplies;

            var unreg = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyUnReg>();
            foreach (var row in jLiabItc.inter_sup?.osup_unreg_3_2?.subtotal ?? new List<TaxableValueWithPosAndIgst>())
                unreg.Add(new GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyUnReg { NatureOfSupply = "Supplies made to Unregistered Persons", PlaceOfSupply = row.pos, TaxableValue = row.txval, Igst = row.iamt });
            gstr3b.InterStateSupplyToUnRegisteredPerson = unreg;

            var comp = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyComposition>();
            foreach (var row in jLiabItc.inter_sup?.osup_comp_3_2?.subtotal ?? new List<TaxableValueWithPosAndIgst>())
                comp.Add(new GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyComposition { NatureOfSupply = "Supplies made to Composition Taxable Persons", PlaceOfSupply = row.pos, TaxableValue = row.txval, Igst = row.iamt });
            gstr3b.InterStateSupplyToComposition = comp;

            var uin = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyUIN>();
            foreach (var row in jLiabItc.inter_sup?.osup_uin_3_2?.subtotal ?? new List<TaxableValueWithPosAndIgst>())
                uin.Add(new GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyUIN { NatureOfSupply = "Supplies made to UIN holders", PlaceOfSupply = row.pos, TaxableValue = row.txval, Igst = row.iamt });
            gstr3b.InterStateSupplyToUinHolder = uin;

            var itc = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoEligibleITC>();
            var elg = jLiabItc.elgitc;
            if (elg != null)
            {
                if (elg.itc4a1?.subtotal != null)
                    itc.Add(NewItcRow("4A1", "(1) Import of goods", elg.itc4a1.subtotal.iamt, null, null, elg.itc4a1.subtotal.csamt));
                if (elg.itc4a3?.subtotal != null)
                    itc.Add(NewItcRow("4A3", "(3) Inward supplies liable to reverse charge (other than 1 & 2 above)", elg.itc4a3.subtotal.iamt, elg.itc4a3.subtotal.camt, elg.itc4a3.subtotal.samt, elg.itc4a3.subtotal.csamt));
                if (elg.itc4a4?.subtotal != null)
                    itc.Add(NewItcRow("4A4", "(4) Inward supplies from ISD", elg.itc4a4.subtotal.iamt, elg.itc4a4.subtotal.camt, elg.itc4a4.subtotal.samt, elg.itc4a4.subtotal.csamt));
                if (elg.itc4a5?.subtotal != null)
                    itc.Add(NewItcRow("4A5", "(5) All other ITC", elg.itc4a5.subtotal.iamt, elg.itc4a5.subtotal.camt, elg.itc4a5.subtotal.samt, elg.itc4a5.subtotal.csamt));
                if (elg.itc4b2?.subtotal != null)
                    itc.Add(NewItcRow("4B2", "(2) Others", elg.itc4b2.subtotal.iamt, elg.itc4b2.subtotal.camt, elg.itc4b2.subtotal.samt, elg.itc4b2.subtotal.csamt));
                if (elg.itc4d2?.subtotal != null)
                    itc.Add(NewItcRow("4D2", "(2) Ineligible ITC under section 16(4) & ITC restricted due to PoS rules", elg.itc4d2.subtotal.iamt, elg.itc4d2.subtotal.camt, elg.itc4d2.subtotal.samt, elg.itc4d2.subtotal.csamt));
            }
            gstr3b.EligibleItcDetails = itc;
        }

        private static GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge NewSupplyRow(string natureOfSupply, double? taxableValue, double? igst, double? cgst, double? sgst, double? cess)
        {
            return new GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge
            {
                NatureOfSupply = natureOfSupply,
                TaxableValue = taxableValue,
                Igst = igst,
                Cgst = cgst,
                Sgst = sgst,
                Cess = cess
            };
        }

        private static GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoEligibleITC NewItcRow(string pointNo, string description, double? igst, double? cgst, double? sgst, double? cess)
        {
            return new GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoEligibleITC
            {
                PointNo = pointNo,
                Description = description,
                Igst = igst,
                Cgst = cgst,
                Sgst = sgst,
                Cess = cess
            };
        }
    }
}
