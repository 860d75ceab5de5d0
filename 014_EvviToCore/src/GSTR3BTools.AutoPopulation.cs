/*
 * Converts the portal's auto-calculated GSTR-3B liability and ITC JSON into the observable row
 * collections of a GSTR3B auto-population record. ExtractLiablityITCDetails builds each collection
 * fresh and assigns it, so calling it again replaces earlier rows rather than appending to them.
 * Summary rows are typed by hand, while detail rows are filled by reflection. AddDetailRows and
 * ItcPartRows walk the JSON objects' properties, PointNoOf turns a property name into a table
 * number, and NewDetailRow copies the matching amounts onto whichever of PointNo, PlaceOfSupply
 * and the tax columns the target row type has.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public partial class GSTR3BTools
    {
        /// <summary>
        /// Copies the portal's auto-calculated liability and ITC summary (liabitc) into the
        /// auto-population record: the 3.1 and 3.1.1 rows keyed by their NatureOfSupply caption,
        /// the 3.2 inter-state rows per place of supply, and the table 4 rows keyed by PointNo
        /// (4A1, 4A3, 4A4, 4A5, 4B2, 4D2). The GSTR-1 tables behind the outward and inter-state rows
        /// become detail rows whose PointNo is the table number ("4A", "9C", "15B2B", "14b", ...); a
        /// quarterly filer's rows carry the form they came from after a dash ("4A-GSTR1"); the
        /// GSTR-2B parts behind 3.1(d) and table 4 become detail rows keyed by their 2B table
        /// ("3_Part A_III", "4_Part B_I" ...). Rows already held in these lists are replaced.
        /// </summary>
        private static void ExtractLiablityITCDetails(Gstr3bAutoCalcGstr1LiabilityJson jLiabItc, GSTR3B.Gstr3BAutoPopulationDtls gstr3b, string sRetPeriod)
        {
            // Return period and GSTIN are filled only when empty, so values already on the record
            // win over the method argument and the JSON. A null gstin becomes an empty string.
            if (string.IsNullOrEmpty(gstr3b.ReturnPeriod))
                gstr3b.ReturnPeriod = sRetPeriod;
            if (string.IsNullOrEmpty(gstr3b.GSTIN))
                gstr3b.GSTIN = jLiabItc.gstin ?? "";

            // Every list below is built new and then assigned. A missing JSON section therefore
            // leaves an empty list on the record, and does not keep its old rows.
            var supplies = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoOutSupplyAndInSupplyLiableToRevCharge>();
            var sup = jLiabItc.sup_details;
            // With no sup_details, neither 3.1 nor 3.1.1 rows are added, but the empty list is
            // still assigned at the end of this block.
            if (sup != null)
            {
                // Each row is added only when its subtotal exists, so the list holds between zero
                // and seven rows, always in the order (a) to (e), then (i), (ii).
                var a = sup.osup_3_1a?.subtotal;
                if (a != null)
                    supplies.Add(NewSupplyRow("(a)Outward taxable supplies (other than zero rated, nil rated and exempted)", a.txval, a.iamt, a.camt, a.samt, a.csamt));
                var b = sup.osup_3_1b?.subtotal;
                if (b != null)
                    supplies.Add(NewSupplyRow("(b)Outward taxable supplies (zero rated)", b.txval, b.iamt, null, null, b.csamt));
                var c = sup.osup_3_1c?.subtotal;
                // Nil-rated/exempt and non-GST rows carry only a taxable value; all tax columns
                // stay null.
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
                // For 3.1.1(ii) only the taxable value is carried.
                if (byRegPerson != null)
                    supplies.Add(NewSupplyRow("(ii) Taxable supplies made by registered person through electronic commerce operator, on which electronic commerce operator is required to pay tax u/s 9(5)", byRegPerson.txval, null, null, null, null));
            }
            gstr3b.OutwardAndInwardSupplyLiableToRevercharge = supplies;

            // The detail rows of 3.1(a) and of both 3.1.1 sections are pooled into one list. Only
            // their PointNo, taken from the table name, tells them apart.
            var outDetails = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfOutSupplyOtherThanZeroNilExempt>();
            AddDetailRows(outDetails, sup?.osup_3_1a?.det, sup?.osup_3_1a?.det_q);
            AddDetailRows(outDetails, sup?.esup_3_1_1a?.det, sup?.esup_3_1_1a?.det_q);
            AddDetailRows(outDetails, sup?.esup_3_1_1b?.det, sup?.esup_3_1_1b?.det_q);
            gstr3b.DetailsOfOutSupplyOtherThanZeroNilExempt = outDetails;
            var zeroRated = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfZeroRated>();
            AddDetailRows(zeroRated, sup?.osup_3_1b?.det, sup?.osup_3_1b?.det_q);
            gstr3b.DetailsOfZeroRated = zeroRated;
            var nilExempt = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfNilRatedExempted>();
            AddDetailRows(nilExempt, sup?.osup_3_1c?.det, sup?.osup_3_1c?.det_q);
            gstr3b.DetailsOfNilRatedExempted = nilExempt;
            var nonGst = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfNonGstOutSupply>();
            AddDetailRows(nonGst, sup?.osup_3_1e?.det, sup?.osup_3_1e?.det_q);
            gstr3b.DetailsOfNonGstOutSupply = nonGst;

            var unreg = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoInterStateSupplyUnReg>();
            // The empty-list fallback turns a missing inter_sup or table into an empty collection.
            // Otherwise there is one row per place of supply, under a fixed caption.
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

            // The same inter-state tables' det/det_q breakups become detail rows. For quarterly
            // entries with a pos_det list, AddDetailRows expands them into one row per place of
            // supply.
            var unregDetails = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInterStateSupplyUnReg>();
            AddDetailRows(unregDetails, jLiabItc.inter_sup?.osup_unreg_3_2?.det, jLiabItc.inter_sup?.osup_unreg_3_2?.det_q);
            gstr3b.DetailsOfInterStateSupplyToUnRegisteredPerson = unregDetails;
            var compDetails = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInterStateSupplyComposition>();
            AddDetailRows(compDetails, jLiabItc.inter_sup?.osup_comp_3_2?.det, jLiabItc.inter_sup?.osup_comp_3_2?.det_q);
            gstr3b.DetailsOfInterStateSupplyToComposition = compDetails;
            var uinDetails = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInterStateSupplyUIN>();
            AddDetailRows(uinDetails, jLiabItc.inter_sup?.osup_uin_3_2?.det, jLiabItc.inter_sup?.osup_uin_3_2?.det_q);
            gstr3b.DetailsOfInterStateSupplyToUinHolder = uinDetails;

            var itc = new ObservableCollection<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoEligibleITC>();
            var elg = jLiabItc.elgitc;
            if (elg != null)
            {
                // The null-conditional test guards the subtotal, so the following line can
                // dereference it directly. A table 4 row is skipped when its subtotal is absent.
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

            // The GSTR-2B parts behind 3.1(d) and table 4, keyed as the preview's breakup looks them
            // up: available ITC (3 Part A), its credit notes (3 Part B I), ITC not available (table 4);
            // 4B2's reversals (itcrev) under "3_Part A".
            gstr3b.DetailsOfInwardSupplyLiableToRevCharge = ItcPartRows<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsOfInwardSupplyLiableToRevCharge>(sup?.isup_3_1d?.det, sup?.isup_3_1d?.det_q, ("itcavl", "3_PartA_III"), ("itcavl_cn", "3_Part B_I"), ("itcunavl", "4_PartA_III"));
            // Import of goods takes only the available-ITC part.
            gstr3b.DetailsEligibleItcImportOfGoods = ItcPartRows<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcImportOfGoods>(elg?.itc4a1?.det, elg?.itc4a1?.det_q, ("itcavl", "3_Part A_IV"));
            gstr3b.DetailsEligibleItcInSupplyLiableToRevCharge = ItcPartRows<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcInSupplyLiableToRevCharge>(elg?.itc4a3?.det, elg?.itc4a3?.det_q, ("itcavl", "3_Part A_III"), ("itcavl_cn", "3_Part B_I"), ("itcunavl", "4_Part B_I"));
            gstr3b.DetailsEligibleItcInSupplyISD = ItcPartRows<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcInSupplyISD>(elg?.itc4a4?.det, elg?.itc4a4?.det_q, ("itcavl", "3_Part A_II"), ("itcavl_cn", "3_Part B_I"), ("itcunavl", "4_Part B_I"));
            gstr3b.DetailsEligibleItcAllOtherItc = ItcPartRows<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcAllOtherItc>(elg?.itc4a5?.det, elg?.itc4a5?.det_q, ("itcavl", "3_Part A_I"), ("itcavl_cn", "3_Part B_I"), ("itcunavl", "4_Part B_I"));
            // For 4B2, the reversal part itcrev comes first and the available part is listed
            // second, under a different key than in the other table 4 breakups.
            gstr3b.DetailsEligibleItcReversedOther = ItcPartRows<GSTR3B.Gstr3BAutoPopulationDtls.Gstr3BAutoDetailsEligibleItcReversedOther>(elg?.itc4b2?.det, elg?.itc4b2?.det_q, ("itcrev", "3_Part A"), ("itcavl", "3_Part B_I"), ("itcunavl", "4_Part B_I"));
        }

        /// <summary>
        /// One row per GSTR-2B part (itcavl, itcavl_cn, itcunavl, itcrev) of det, with its PointNo,
        /// and per form entry of det_q, PointNo + "-" + form.
        /// </summary>
        private static ObservableCollection<T> ItcPartRows<T>(object det, object detQ, params (string Part, string PointNo)[] parts) where T : new()
        {
            // For each part, the monthly det value gives at most one row; then each det_q entry
            // gives one row whose key has its form appended. For example, PointNo "3_Part A_I"
            // with form "GSTR1" becomes "3_Part A_I-GSTR1".
            var rows = new ObservableCollection<T>();
            foreach (var (part, pointNo) in parts)
            {
                // The pattern match only tests for non-null. A part that det does not declare
                // reads as null and adds nothing.
                if (det != null && JsonValue(det, part) is object monthly)
                    rows.Add(NewDetailRow<T>(pointNo, monthly));
                // A detQ part that is absent, null or not enumerable yields no rows.
                foreach (object entry in (detQ == null ? null : JsonValue(detQ, part) as IEnumerable) ?? new object[0])
                    rows.Add(NewDetailRow<T>(pointNo + "-" + JsonValue(entry, "form"), entry));
            }
            return rows;
        }

        /// <summary>
        /// Adds one detail row per GSTR-1 table of det (monthly) and per form entry of det_q
        /// (quarterly). Every table property (tbl4a, tbl15b2b, ims_9b_cn ...) carries the same amount
        /// names (txval, iamt, camt, samt, csamt), and the inter-state tables a pos per row, so the
        /// tables are read by name rather than one by one.
        /// </summary>
        private static void AddDetailRows<T>(ObservableCollection<T> rows, object det, object detQ) where T : new()
        {
            // Every public property of det is treated as a table. A null det, or a property
            // holding null, adds nothing.
            foreach (var table in det?.GetType().GetProperties() ?? new System.Reflection.PropertyInfo[0])
            {
                object value = table.GetValue(det);
                // Strings are skipped before the IEnumerable test below. Without that, a string
                // property would be split into one row per character.
                if (value is string)
                    continue;
                // A list property gives one row per non-null element; any other non-null value
                // gives a single row.
                foreach (object entry in value is IEnumerable list ? list.Cast<object>() : new[] { value })
                    if (entry != null)
                        rows.Add(NewDetailRow<T>(PointNoOf(table.Name), entry));
            }
            // Quarterly tables follow the same walk, but each entry's PointNo gets "-" and its
            // form appended. An entry without a form property ends in a bare dash, e.g. "4A-".
            foreach (var table in detQ?.GetType().GetProperties() ?? new System.Reflection.PropertyInfo[0])
            {
                object value = table.GetValue(detQ);
                if (value is string)
                    continue;
                foreach (object entry in value is IEnumerable list ? list.Cast<object>() : new[] { value })
                {
                    if (entry == null)
                        continue;
                    string pointNo = PointNoOf(table.Name) + "-" + JsonValue(entry, "form");
                    // When the entry holds a pos_det list, each place-of-supply row becomes a
                    // detail row under the entry's key, and the entry itself adds no row.
                    if (JsonValue(entry, "pos_det") is IEnumerable posRows)
                        foreach (object posRow in posRows)
                            rows.Add(NewDetailRow<T>(pointNo, posRow));
                    else
                        rows.Add(NewDetailRow<T>(pointNo, entry));
                }
            }
        }

        /// <summary>
        /// The table number of a JSON table name as the return screens look it up: "tbl4a" is 4A,
        /// "tbl7a_1" 7A_1, "tbl11_i_a_1" 11_I_A1, while the e-commerce table 14(b) stays "14b".
        /// </summary>
        private static string PointNoOf(string tableName)
        {
            // Worked examples: "tbl4a" drops its prefix to "4a" and is upper-cased to "4A". A name
            // without the prefix, such as "ims_9b_cn", is only upper-cased, giving "IMS_9B_CN".
            string name = tableName.StartsWith("tbl") ? tableName.Substring(3) : tableName;
            // Names starting with "14b" are returned unchanged, keeping the lower-case b.
            if (name.StartsWith("14b"))
                return name;
            // For 11_i_ names the last underscore is removed: "11_i_a_1" becomes "11_I_A" plus
            // "1", which is "11_I_A1". This assumes the name ends in underscore plus one
            // character.
            if (name.StartsWith("11_i_"))
                return name.Substring(0, name.Length - 2).ToUpper() + name.Substring(name.Length - 1);
            return name.ToUpper();
        }

        /// <summary>
        /// Reads a public property by name through reflection. A property the entry's type lacks
        /// gives null rather than an exception, but the entry itself must not be null.
        /// </summary>
        private static object JsonValue(object entry, string name)
        {
            return entry.GetType().GetProperty(name)?.GetValue(entry);
        }

        /// <summary>
        /// Builds one row of any detail type from a JSON entry, copying only what both sides have.
        /// </summary>
        private static T NewDetailRow<T>(string pointNo, object entry) where T : new()
        {
            var row = new T();
            // Set skips values that are null and properties that T does not declare. The same
            // builder therefore serves row types with or without PlaceOfSupply or CGST/SGST.
            // Values are assigned as read, with no conversion, so T's property types must accept
            // the JSON values' types.
            void Set(string property, object value)
            {
                var target = typeof(T).GetProperty(property);
                if (target != null && value != null)
                    target.SetValue(row, value);
            }
            Set("PointNo", pointNo);
            Set("PlaceOfSupply", JsonValue(entry, "pos"));
            Set("TaxableValue", JsonValue(entry, "txval"));
            // The portal uses both iamt/camt/samt/csamt and igst/cgst/sgst/cess spellings. The
            // first name that is present and non-null wins.
            Set("Igst", JsonValue(entry, "iamt") ?? JsonValue(entry, "igst"));
            Set("Cgst", JsonValue(entry, "camt") ?? JsonValue(entry, "cgst"));
            Set("Sgst", JsonValue(entry, "samt") ?? JsonValue(entry, "sgst"));
            Set("Cess", JsonValue(entry, "csamt") ?? JsonValue(entry, "cess"));
            return row;
        }

        /// <summary>
        /// Builds a 3.1 or 3.1.1 summary row. A null amount means the column does not apply to that
        /// nature of supply.
        /// </summary>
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

        /// <summary>
        /// Builds a table 4 summary row keyed by its PointNo. A tax column passed as null stays
        /// null on the row.
        /// </summary>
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
