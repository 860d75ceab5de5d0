/*
 * Models a liability document as Newtonsoft.Json-bound classes, keyed by gstin and ret_period,
 * with three optional branches: outward and reverse-charge supply figures, inter-state supply
 * figures, and eligible credit figures. Each leaf section pairs a subtotal with a det object,
 * whose table keys hold single values, and a det_q object, whose same-named keys mostly hold
 * lists; the quarterly item types usually add a form string. Nearly every reference-typed property
 * carries NullValueHandling.Ignore, so a caller can fill only the branches it has and the rest are
 * left out of the written JSON, while under default settings every double is written even when it
 * is 0. Nested names such as Gstr1TableDetails and Itc recur under many parents, but each one is a
 * separate type scoped to its parent, so code must reach it through the enclosing class.
 */
using Newtonsoft.Json;

namespace EvviTo.JsonModels
{
    #region gstr1 liability details

    /// <summary>
    /// Description: GSTR 3 B - Self Assessed Tax on Liability Section
    /// </summary>
    public class Gstr3bAutoCalcGstr1LiabilityJson
    {
        /// <summary>
        /// Written under the key gstin exactly as spelled, because no JsonProperty name is given.
        /// It has no NullValueHandling.Ignore, so a null value is emitted as "gstin": null instead
        /// of being dropped, unlike the section properties below.
        /// </summary>
        public string gstin { get; set; }

        /// <summary>
        /// Follows the same rule as gstin: it stays in the output even when null. The model puts no
        /// format or check on the period string, so whatever the caller assigns is passed through
        /// unchanged on both write and read.
        /// </summary>
        public string ret_period { get; set; }

        /// <summary>
        /// Holds the supply sections. When this is null the key is left out of the written JSON,
        /// and a JSON null read back leaves the property null instead of failing.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SupplyDetail sup_details { get; set; }

        /// <summary>
        /// Holds the three recipient-category sections. It does not depend on sup_details, so
        /// either branch can be present without the other, and it is dropped from output when null.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public InterStateSupply inter_sup { get; set; }

        /// <summary>
        /// Holds the credit sections. Like the supply sections, each pairs a subtotal with det and
        /// det_q, but its det entries are grouped by credit status keys rather than by table keys.
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public EligibleITCDetail elgitc { get; set; }

        /// <summary>
        /// Holds seven sections, none of which refers to another, so any subset may be filled.
        /// Example: a SupplyDetail with only osup_3_1a set serializes as {"osup_3_1a": {...}}, and
        /// the other six keys are absent because each is null and marked to be ignored.
        /// </summary>
        public class SupplyDetail
        {

            /// <summary>
            /// Its subtotal uses TaxableValueWithIgstCgstSgstAndCess, but several det keys under it
            /// use narrower value types, so not every entry carries all four tax heads.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OutwardTaxableSupplyOtherThanZeroNilExempted osup_3_1a { get; set; }

            /// <summary>
            /// Uses its own nested Gstr1TableDetails, separate from the one under osup_3_1a even
            /// where key names such as tbl9a match. Because the value types differ between the two,
            /// an entry cannot be moved across sections without conversion.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OutwardTaxableSupplyZeroRated osup_3_1b { get; set; }

            /// <summary>
            /// This is a value-only section: neither its subtotal nor its single tbl8 key carries
            /// any tax amount.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OtherOurwardSupplyNilExempted osup_3_1c { get; set; }

            /// <summary>
            /// This is the only section in this group with the isup prefix. Its det groups amounts
            /// under itcavl, itcunavl and itcavl_cn instead of under table keys.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public InSupplyLiableToRevChargeJson isup_3_1d { get; set; }

            /// <summary>
            /// Shares the tbl8 key name and the TaxableValueWithoutTax value type with osup_3_1c,
            /// yet its wrapping classes are separate, so the two sections stay distinct in both the
            /// code and the JSON.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public NonGSTOutwardSupply osup_3_1e { get; set; }

            /// <summary>
            /// Declared before esup_3_1_1a. Newtonsoft normally writes members in declaration
            /// order, so swapping these two properties would also change the order of the keys in
            /// the output.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public EcomSupply3_1_1b esup_3_1_1b { get; set; }

            /// <summary>
            /// Unlike esup_3_1_1b, this section and its own subtotal, det and det_q are all dropped
            /// from output when null.
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public EcomSupply3_1_1a esup_3_1_1a { get; set; }

            /// <summary>
            /// None of its three members has a NullValueHandling attribute, so an unset subtotal,
            /// det or det_q is written as an explicit null. Example: a freshly created
            /// EcomSupply3_1_1b serializes under default settings as
            /// {"subtotal":null,"det":null,"det_q":null}.
            /// </summary>
            public class EcomSupply3_1_1b
            {
                /// <summary>
                /// Totals taxable value only, through the local TaxableValueDetail type, not
                /// through the shared value types used by the other sections.
                /// </summary>
                public TaxableValueDetail subtotal { get; set; }
                public Gstr1TableDetails det { get; set; }

                /// <summary>
                /// Unlike det_q elsewhere in this file, the quarterly type here holds a single
                /// object per key rather than a list, so det and det_q produce the same JSON shape.
                /// </summary>
                public Gstr1QuarterlyTableDetails det_q { get; set; }

                /// <summary>
                /// Carries only txval. Because it is a double, it reads as 0 when the key is
                /// absent. A JSON null for it cannot be stored in a double, so Newtonsoft throws on
                /// read.
                /// </summary>
                public class TaxableValueDetail
                {
                    public double txval { get; set; }
                }

                /// <summary>
                /// Both keys use TaxableValueWithoutTax, so neither reports a tax head. Each key is
                /// dropped when null, so an instance with neither set serializes as {}.
                /// </summary>
                public class Gstr1TableDetails
                {
                    //E-Commerce Operator liable for paying
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithoutTax tbl14b { get; set; }

                    //E-Commerce Operator NOT liable for paying
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithoutTax tbl14b_A { get; set; }
                }

                /// <summary>
                /// Has the same two keys and value types as the Gstr1TableDetails above, but it is
                /// a distinct class. A det instance cannot be assigned to det_q, so values have to
                /// be copied key by key.
                /// </summary>
                public class Gstr1QuarterlyTableDetails
                {
                    //E-Commerce Operator liable for paying
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithoutTax tbl14b { get; set; }

                    //E-Commerce Operator NOT liable for paying
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithoutTax tbl14b_A { get; set; }
                }
            }

            /// <summary>
            /// Every member here is dropped when null. Its subtotal uses the four-head type, which
            /// is also the type of each det entry, whereas esup_3_1_1b totals taxable value only.
            /// </summary>
            public class EcomSupply3_1_1a
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxableValueWithIgstCgstSgstAndCess subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1TableDetails det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1QuarterlyTableDetails det_q { get; set; }

                /// <summary>
                /// All ten keys share one value type, so an entry built for one key can be placed
                /// under any other without conversion; the key it sits under is the only thing that
                /// tells entries apart in the JSON.
                /// </summary>
                public class Gstr1TableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl15b2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl15urp2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl15b2c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl15urp2c { get; set; }

                    /// <summary>
                    /// The keys ending in a are properties separate from their base keys. Nothing
                    /// in the model ties tbl15b2ba to tbl15b2b, so each must be set on its own.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl15b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl15urp2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl15b2ca { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl15urp2ca { get; set; }

                    /// <summary>
                    /// The two ims_15 keys use the same type as the tbl15 keys and, like them, are
                    /// omitted when null.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess ims_15_b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess ims_15_urp2ba { get; set; }
                }

                /// <summary>
                /// The eight tbl15 keys become lists here, while the two ims_15 keys stay single
                /// objects, so code that fills det_q has to handle both shapes.
                /// </summary>
                public class Gstr1QuarterlyTableDetails
                {
                    /// <summary>
                    /// NullValueHandling drops only null values. A null list leaves the key out,
                    /// while an empty list is still written as "tbl15b2b": [], so the two produce
                    /// different JSON.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl15b2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl15urp2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl15b2c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl15urp2c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl15b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl15urp2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl15b2ca { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl15urp2ca { get; set; }

                    /// <summary>
                    /// Stays a single object here, not a list like the tbl15 keys above it.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess ims_15_b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess ims_15_urp2ba { get; set; }
                }
            }

            /// <summary>
            /// Its det entries use four different value types depending on the key, so anything
            /// reading det must know, key by key, which tax heads exist. Its subtotal is declared
            /// with the four-head type.
            /// </summary>
            public class OutwardTaxableSupplyOtherThanZeroNilExempted
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxableValueWithIgstCgstSgstAndCess subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1TableDetails det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1QuarterlyTableDetails det_q { get; set; }

                /// <summary>
                /// Some keys come in pairs split by tax heads. tbl7a_1, tbl10a, tbl11_i_a_1 and
                /// tbl11_i_b_1 use TaxableValueWithCgstSgstAndCess, while tbl7b_1, tbl10b,
                /// tbl11_i_a_2 and tbl11_i_b_2 use TaxableValueWithIgstAndCess.
                /// </summary>
                public class Gstr1TableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl4a { get; set; }

                    /// <summary>
                    /// This is the only value-only key in this class. It uses
                    /// TaxableValueWithoutTax, so no tax heads appear under tbl4b.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithoutTax tbl4b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl4c { get; set; }

                    /// <summary>
                    /// tbl5a and tbl5b both use TaxableValueWithIgstAndCess, the same type as the
                    /// second key of each split pair below.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl5a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl5b { get; set; }

                    /// <summary>
                    /// tbl6c uses the full four-head type, like tbl4a and tbl4c.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl6c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithCgstSgstAndCess tbl7a_1 { get; set; }

                    //IGST and Cess 
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl7b_1 { get; set; }

                    /// <summary>
                    /// tbl9a, tbl9b and tbl9c use the four-head type here, while the same key names
                    /// under osup_3_1b use TaxableValueWithIgstAndCess.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl9a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl9b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl9c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithCgstSgstAndCess tbl10a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl10b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithCgstSgstAndCess tbl11_i_a_1 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl11_i_a_2 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithCgstSgstAndCess tbl11_i_b_1 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl11_i_b_2 { get; set; }

                    /// <summary>
                    /// tbl11_ii is not split by tax head like the tbl11_i keys above; it uses the
                    /// four-head type.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess tbl11_ii { get; set; }

                    // debit note cancellation
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess ims_9b_cn { get; set; }

                    /// <summary>
                    /// ims_9c_cn and ims_9a_9c_dn sit beside ims_9b_cn with the same type and the
                    /// same null handling, and each is an independent property.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess ims_9c_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess ims_9a_9c_dn { get; set; }
                }

                /// <summary>
                /// Matches Gstr1TableDetails key for key with the same element types, but each tbl
                /// key becomes a list. The three ims_ keys remain single objects.
                /// </summary>
                public class Gstr1QuarterlyTableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl4a { get; set; }

                    /// <summary>
                    /// A list of TaxableValueWithoutTax items, matching the value-only tbl4b in
                    /// det.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithoutTax> tbl4b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl4c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl5a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl5b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl6c { get; set; }

                    /// <summary>
                    /// The lists keep det's split by tax head: tbl7a_1 items use the CGST and SGST
                    /// type, and tbl7b_1 items use the IGST and cess type.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithCgstSgstAndCess> tbl7a_1 { get; set; }

                    //IGST and Cess 
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl7b_1 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl9a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl9b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl9c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithCgstSgstAndCess> tbl10a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl10b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithCgstSgstAndCess> tbl11_i_a_1 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl11_i_a_2 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithCgstSgstAndCess> tbl11_i_b_1 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl11_i_b_2 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstCgstSgstAndCess> tbl11_ii { get; set; }

                    // debit note cancellation
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess ims_9b_cn { get; set; }

                    /// <summary>
                    /// ims_9c_cn and ims_9a_9c_dn are single objects like their det counterparts,
                    /// even though every tbl key above them is a list.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess ims_9c_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstCgstSgstAndCess ims_9a_9c_dn { get; set; }
                }
            }

            /// <summary>
            /// Every value type in this section, its subtotal included, is
            /// TaxableValueWithIgstAndCess, so no CGST or SGST type appears anywhere under
            /// osup_3_1b.
            /// </summary>
            public class OutwardTaxableSupplyZeroRated
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxableValueWithIgstAndCess subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1TableDetails det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1QuarterlyTableDetails det_q { get; set; }

                /// <summary>
                /// Reuses the tbl9 and tbl15 key names found in other sections but binds them to
                /// the IGST and cess type. When JSON is read into this class, keys are matched by
                /// name only.
                /// </summary>
                public class Gstr1TableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl6a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl6b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl9a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl9b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl9c { get; set; }

                    /// <summary>
                    /// tbl15b2b and tbl15urp2b appear alongside the keys tbl15b2ba and tbl15urp2ba
                    /// below, and each of the four is a separate property.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl15b2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl15urp2b { get; set; }

                    //DEBIT NOTE CANCELLATION
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl15b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess tbl15urp2ba { get; set; }

                    /// <summary>
                    /// Five ims_ keys close the class. All are single objects of the same IGST and
                    /// cess type.
                    /// </summary>
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess ims_9b_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess ims_9c_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess ims_9a_9c_dn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess ims_15_b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess ims_15_urp2ba { get; set; }
                }

                /// <summary>
                /// The tbl keys become lists of the IGST and cess type, while the five ims_ keys
                /// stay single objects, as they are in det.
                /// </summary>
                public class Gstr1QuarterlyTableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl6a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl6b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl9a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl9b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl9c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl15b2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl15urp2b { get; set; }

                    //DEBIT NOTE CANCELLATION
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl15b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithIgstAndCess> tbl15urp2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess ims_9b_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess ims_9c_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess ims_9a_9c_dn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess ims_15_b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithIgstAndCess ims_15_urp2ba { get; set; }
                }
            }

            /// <summary>
            /// Value only: both its subtotal and tbl8 use TaxableValueWithoutTax. Its det_q tbl8
            /// list may hold several items, and they are written in list order.
            /// </summary>
            public class OtherOurwardSupplyNilExempted
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxableValueWithoutTax subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1TableDetails det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1QuarterlyTableDetails det_q { get; set; }

                public class Gstr1TableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithoutTax tbl8 { get; set; }
                }

                public class Gstr1QuarterlyTableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithoutTax> tbl8 { get; set; }
                }
            }

            /// <summary>
            /// The subtotal uses the four-head type, while det and det_q use classes local to this
            /// section that group amounts under itcavl, itcunavl and itcavl_cn.
            /// </summary>
            public class InSupplyLiableToRevChargeJson
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxableValueWithIgstCgstSgstAndCess subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ItcAvailableAndNotAvblDetails det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public ItcAvailableAndNotAvblQuarterlyDetails det_q { get; set; }

                /// <summary>
                /// Each of the three keys holds one Itc and is dropped from output when null, so a
                /// det with only itcavl set serializes with that single key.
                /// </summary>
                public class ItcAvailableAndNotAvblDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcunavl { get; set; }

                    //DEBIT NOTE CANCELLATION
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcavl_cn { get; set; }

                    /// <summary>
                    /// Holds five plain doubles with no attributes, so under default settings all
                    /// five are written. Example: an Itc with only igst = 120 serializes as
                    /// {"txval":0.0,"igst":120.0,"cgst":0.0,"sgst":0.0,"cess":0.0}, so a reader
                    /// cannot tell an unset head from a real zero.
                    /// </summary>
                    public class Itc
                    {
                        public double txval { get; set; }
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }

                /// <summary>
                /// Holds lists of a separate Itc type that adds form. That type and the Itc in det
                /// are not interchangeable, even though five of their fields match.
                /// </summary>
                public class ItcAvailableAndNotAvblQuarterlyDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcunavl { get; set; }

                    //DEBIT NOTE CANCELLATION
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcavl_cn { get; set; }

                    public class Itc
                    {
                        /// <summary>
                        /// form is a plain string with no attribute, so a null form is written as
                        /// "form": null inside each item.
                        /// </summary>
                        public string form { get; set; }
                        public double txval { get; set; }
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }
            }

            /// <summary>
            /// Has the same layout as OtherOurwardSupplyNilExempted, down to the tbl8 key and its
            /// value type, yet every nested class is its own type under this parent.
            /// </summary>
            public class NonGSTOutwardSupply
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxableValueWithoutTax subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1TableDetails det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1QuarterlyTableDetails det_q { get; set; }

                public class Gstr1TableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public TaxableValueWithoutTax tbl8 { get; set; }
                }

                public class Gstr1QuarterlyTableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithoutTax> tbl8 { get; set; }
                }
            }
        }

        /// <summary>
        /// Each of the three sections uses a list for its subtotal as well as for every det and
        /// det_q key, so even the total is a list of TaxableValueWithPosAndIgst items rather than
        /// one object.
        /// </summary>
        public class InterStateSupply
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public SupplyMadeToUnregisterPerson osup_unreg_3_2 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public SupplyMadeToCompositionTaxablePerson osup_comp_3_2 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public SupplyMadeToUINHolder osup_uin_3_2 { get; set; }

            /// <summary>
            /// Its det has thirteen keys: tbl5a, tbl7b_1, tbl9a to tbl9c, tbl10b, tbl11_i_a_2,
            /// tbl11_i_b_2, tbl11_ii and four tbl15 keys. That is a wider set than the nine keys in
            /// the composition and UIN sections.
            /// </summary>
            public class SupplyMadeToUnregisterPerson
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public System.Collections.Generic.List<TaxableValueWithPosAndIgst> subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1TableDetails det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1QuarterlyTableDetails det_q { get; set; }

                /// <summary>
                /// All thirteen keys are lists of TaxableValueWithPosAndIgst, the same item type as
                /// the subtotal list.
                /// </summary>
                public class Gstr1TableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl5a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl7b_1 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl9a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl9b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl9c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl10b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl11_i_a_2 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl11_i_b_2 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl11_ii { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15b2c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15urp2c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15b2ca { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15urp2ca { get; set; }
                }

                /// <summary>
                /// Has the same thirteen keys as det, but its items are TaxPeriodWithPosDetail, so
                /// the det and det_q lists cannot share item objects.
                /// </summary>
                public class Gstr1QuarterlyTableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl5a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl7b_1 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl9a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl9b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl9c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl10b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl11_i_a_2 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl11_i_b_2 { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl11_ii { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15b2c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15urp2c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15b2ca { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15urp2ca { get; set; }

                    /// <summary>
                    /// Nested inside the quarterly class, it holds form, pos, txval and iamt. It
                    /// names its tax field iamt, as the TaxableSupplySubtotal types under elgitc
                    /// do, rather than igst as the Itc types do.
                    /// </summary>
                    public class Table15Detail
                    {
                        public string form { get; set; }

                        public string pos { get; set; }

                        public double txval { get; set; }

                        public double iamt { get; set; }
                    }
                }
            }

            /// <summary>
            /// Its det has nine keys: tbl4a, tbl4c, tbl9a to tbl9c, and four tbl15 keys ending in b
            /// or ba.
            /// </summary>
            public class SupplyMadeToCompositionTaxablePerson
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public System.Collections.Generic.List<TaxableValueWithPosAndIgst> subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1TableDetails det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1QuarterlyTableDetails det_q { get; set; }

                public class Gstr1TableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl4a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl4c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl9a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl9b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl9c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15b2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15urp2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15urp2ba { get; set; }
                }

                /// <summary>
                /// Has eleven keys: besides det's nine, it also carries tbl15b2c and tbl15urp2c, so
                /// the det and det_q key sets differ in this section.
                /// </summary>
                public class Gstr1QuarterlyTableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl4a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl4c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl9a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl9b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl9c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15b2c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15urp2c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15b2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15urp2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15urp2ba { get; set; }
                }
            }

            /// <summary>
            /// Has the same key layout as the composition section, with nine det keys and eleven
            /// det_q keys, but all of its nested classes are separate types under this parent.
            /// </summary>
            public class SupplyMadeToUINHolder
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public System.Collections.Generic.List<TaxableValueWithPosAndIgst> subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1TableDetails det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr1QuarterlyTableDetails det_q { get; set; }

                public class Gstr1TableDetails
                {
                    /// <summary>
                    /// Declared inside Gstr1TableDetails, but it is not a JSON key, because a
                    /// nested type declaration adds no member; only the properties below are
                    /// serialized.
                    /// </summary>
                    public class Table15Detail
                    {
                        public string form { get; set; }

                        public double txval { get; set; }

                        public double iamt { get; set; }

                        public string pos { get; set; }
                    }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl4a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl4c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl9a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl9b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl9c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15b2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15urp2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxableValueWithPosAndIgst> tbl15urp2ba { get; set; }
                }

                /// <summary>
                /// Like the composition section's quarterly class, it adds tbl15b2c and tbl15urp2c
                /// to det's keys and uses TaxPeriodWithPosDetail for every list item.
                /// </summary>
                public class Gstr1QuarterlyTableDetails
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl4a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl4c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl9a { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl9b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl9c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15b2c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15urp2c { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15b2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15urp2b { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15b2ba { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<TaxPeriodWithPosDetail> tbl15urp2ba { get; set; }
                }
            }
        }

        /// <summary>
        /// Holds six credit sections, each with a subtotal, det and det_q. Except in itc4a1, the
        /// subtotal uses iamt, camt, samt and csamt while det items use igst, cgst, sgst and cess,
        /// so code that moves figures between them must map each name.
        /// </summary>
        public class EligibleITCDetail
        {
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Itc4a1 itc4a1 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Itc4a3 itc4a3 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Itc4a4 itc4a4 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Itc4a5 itc4a5 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Itc4b2 itc4b2 { get; set; }

            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public Itc4d2 itc4d2 { get; set; }

            /// <summary>
            /// Its subtotal is TaxWithIgstCgst, and its det holds only itcavl, a narrower layout
            /// than the other five sections.
            /// </summary>
            public class Itc4a1
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxWithIgstCgst subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BDetail det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BQuarterlyDetail det_q { get; set; }

                public class Gstr2BDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public ItcAvailable itcavl { get; set; }

                    /// <summary>
                    /// Both fields are doubles, written as 0.0 when unset and read as 0 when the
                    /// key is missing.
                    /// </summary>
                    public class ItcAvailable
                    {
                        //only igst n cess
                        public double igst { get; set; }

                        public double cess { get; set; }
                    }
                }

                public class Gstr2BQuarterlyDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<ItcAvailable> itcavl { get; set; }

                    /// <summary>
                    /// Adds a form string to each item; a null form is written as null, since it
                    /// has no attribute.
                    /// </summary>
                    public class ItcAvailable
                    {
                        public string form { get; set; }

                        //only igst n cess
                        public double igst { get; set; }

                        public double cess { get; set; }
                    }
                }
            }

            /// <summary>
            /// Has three status keys: itcavl, itcavl_cn and itcunavl. Each is a single Itc in det
            /// and a list in det_q.
            /// </summary>
            public class Itc4a3
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxableSupplySubtotal subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BDetail det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BQuarterlyDetail det_q { get; set; }

                /// <summary>
                /// Holds four doubles that are always present in the output under default settings.
                /// Example: a subtotal with iamt = 500 and csamt = 20 serializes as
                /// {"iamt":500.0,"camt":0.0,"samt":0.0,"csamt":20.0}.
                /// </summary>
                public class TaxableSupplySubtotal
                {
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double csamt { get; set; }
                }

                public class Gstr2BDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcavl_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcunavl { get; set; }

                    public class Itc
                    {
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }

                /// <summary>
                /// Holds quarterly lists for each status. Its items add form, and any key may carry
                /// several items.
                /// </summary>
                public class Gstr2BQuarterlyDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcavl_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcunavl { get; set; }

                    public class Itc
                    {
                        public string form { get; set; }
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }
            }

            /// <summary>
            /// Matches Itc4a3 member for member, but every nested type is declared again, so an
            /// Itc4a3.TaxableSupplySubtotal cannot be assigned to an Itc4a4 subtotal.
            /// </summary>
            public class Itc4a4
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxableSupplySubtotal subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BDetail det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BQuarterlyDetail det_q { get; set; }

                public class TaxableSupplySubtotal
                {
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double csamt { get; set; }
                }

                public class Gstr2BDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcavl_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcunavl { get; set; }

                    public class Itc
                    {
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }

                public class Gstr2BQuarterlyDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcavl_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcunavl { get; set; }

                    public class Itc
                    {
                        public string form { get; set; }
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }
            }

            /// <summary>
            /// Also repeats the Itc4a3 layout with its own nested types, so code that handles the
            /// itc4a sections must name each section's nested types separately.
            /// </summary>
            public class Itc4a5
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxableSupplySubtotal subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BDetail det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BQuarterlyDetail det_q { get; set; }

                public class TaxableSupplySubtotal
                {
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double csamt { get; set; }
                }

                public class Gstr2BDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcavl_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcunavl { get; set; }

                    public class Itc
                    {
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }

                public class Gstr2BQuarterlyDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcavl_cn { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcunavl { get; set; }

                    public class Itc
                    {
                        public string form { get; set; }
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }
            }

            /// <summary>
            /// Its status keys differ from the itc4a sections: itcrev stands in place of itcavl_cn,
            /// alongside itcavl and itcunavl.
            /// </summary>
            public class Itc4b2
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxableSupplySubtotal subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BDetail det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BQuarterlyDetail det_q { get; set; }

                public class TaxableSupplySubtotal
                {
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double csamt { get; set; }
                }

                public class Gstr2BDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcunavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcrev { get; set; }

                    public class Itc
                    {
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }

                public class Gstr2BQuarterlyDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcunavl { get; set; }

                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcrev { get; set; }

                    public class Itc
                    {
                        public string form { get; set; }
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }
            }

            /// <summary>
            /// Holds only itcunavl in both det and det_q, while its subtotal keeps the four-field
            /// iamt layout.
            /// </summary>
            public class Itc4d2
            {
                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public TaxableSupplySubtotal subtotal { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BDetail det { get; set; }

                [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                public Gstr2BQuarterlyDetail det_q { get; set; }

                public class TaxableSupplySubtotal
                {
                    public double iamt { get; set; }
                    public double camt { get; set; }
                    public double samt { get; set; }
                    public double csamt { get; set; }
                }

                public class Gstr2BDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public Itc itcunavl { get; set; }

                    public class Itc
                    {
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }

                /// <summary>
                /// Holds a list of Itc items under the single itcunavl key, each item carrying a
                /// form string.
                /// </summary>
                public class Gstr2BQuarterlyDetail
                {
                    [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
                    public System.Collections.Generic.List<Itc> itcunavl { get; set; }

                    public class Itc
                    {
                        public string form { get; set; }
                        public double igst { get; set; }
                        public double cgst { get; set; }
                        public double sgst { get; set; }
                        public double cess { get; set; }
                    }
                }
            }
        }
    }
    #endregion
}
