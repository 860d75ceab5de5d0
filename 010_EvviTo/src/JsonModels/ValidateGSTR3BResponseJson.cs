using Newtonsoft.Json;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// The validation result for one return period. Property names match the JSON field names
    /// exactly, so renaming a property changes the wire format.
    /// </summary>
    public class ValidateGSTR3BResponseJson
    {
        public string gstin { get; set; }
        public string ret_period { get; set; }
        /// <summary>
        /// This is kept as the raw string the portal sends. It is not a bool, so callers must
        /// compare the text themselves.
        /// </summary>
        public string isValid { get; set; }
        public string error_message { get; set; }

        /// <summary>
        /// This is the implementaion for JSON field "sup_details"
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public SupplyDetail sup_details { get; set; }

        /// <summary>
        /// This is the implementaion for JSON field "itc_elg"
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GSTR3BJson.ItcElg itc_elg { get; set; }

        /// <summary>
        /// This is the implementaion for JSON field "inward_sup"
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GSTR3BJson.InwardSup inward_sup { get; set; }

        /// <summary>
        /// This is the implementaion for JSON field "intr_ltfee"
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GSTR3BJson.IntrLtfee intr_ltfee { get; set; }

        /// <summary>
        /// This is the implementaion for JSON field "tx_pmt"
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GSTR3BJson.TxPmt tx_pmt { get; set; }

        /// <summary>
        /// This is the implementaion for JSON field "inter_sup"
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public GSTR3BJson.InterSup inter_sup { get; set; }

        /// <summary>
        /// This is the implementaion for JSON field "eco_dtls"
        /// </summary>
        [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
        public EcomDetail eco_dtls { get; set; }

        /// <summary>
        /// Error holders for the supply-details section. Each child stays null unless the portal
        /// reports that sub-section.
        /// </summary>
        public class SupplyDetail
        {
            /// <summary>
            /// This is the implementaion for JSON field "osup_3_1a"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OutwardTaxableSupplyOtherThanZeroNilExempted osup_3_1a { get; set; }

            /// <summary>
            /// This is the implementaion for JSON field "osup_3_1b"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OutwardTaxableSupplyZeroRated osup_3_1b { get; set; }

            /// <summary>
            /// This is the implementaion for JSON field "osup_3_1c"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public OtherOurwardSupplyNilExempted osup_3_1c { get; set; }

            /// <summary>
            /// This is the implementaion for JSON field "isup_3_1d"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public InSupRevCharge isup_3_1d { get; set; }

            /// <summary>
            /// This is the implementaion for JSON field "osup_3_1e"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public NonGSTOutwardSupply osup_3_1e { get; set; }


            public class OutwardTaxableSupplyOtherThanZeroNilExempted
            {
                /// <summary>
                /// A null list means the sub-section was not sent. An empty list means it was sent
                /// with no fields named.
                /// </summary>
                public System.Collections.Generic.List<string> error_fields { get; set; }
            }

            public class OutwardTaxableSupplyZeroRated
            {
                public System.Collections.Generic.List<string> error_fields { get; set; }
            }

            public class OtherOurwardSupplyNilExempted
            {
                public System.Collections.Generic.List<string> error_fields { get; set; }
            }

            public class InSupRevCharge
            {
                public System.Collections.Generic.List<string> error_fields { get; set; }
            }

            public class NonGSTOutwardSupply
            {
                public System.Collections.Generic.List<string> error_fields { get; set; }
            }
        }

        /// <summary>
        /// Error holders for the inter-state supply sub-sections. Each entry carries a place of
        /// supply alongside its error field names.
        /// </summary>
        public class InterStateSupply
        {
            /// <summary>
            /// This is the implementaion for JSON field "osup_unreg_3_2"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public SupplyMadeToUnregisterPerson osup_unreg_3_2 { get; set; }

            /// <summary>
            /// This is the implementaion for JSON field "osup_comp_3_2"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public SupplyMadeToCompositionTaxablePerson osup_comp_3_2 { get; set; }

            /// <summary>
            /// This is the implementaion for JSON field "osup_uin_3_2"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public SupplyMadeToUINHolder osup_uin_3_2 { get; set; }

            public class SupplyMadeToUnregisterPerson
            {
                /// <summary>
                /// The place of supply is kept as text exactly as received.
                /// </summary>
                public string pos { get; set; }
                public System.Collections.Generic.List<string> error_fields { get; set; }

            }

            public class SupplyMadeToCompositionTaxablePerson
            {
                public string pos { get; set; }
                public System.Collections.Generic.List<string> error_fields { get; set; }

            }

            public class SupplyMadeToUINHolder
            {
                public string pos { get; set; }
                public System.Collections.Generic.List<string> error_fields { get; set; }
            }
        }

        /// <summary>
        /// The e-commerce section. Unlike its siblings, eco_sup has no NullValueHandling attribute,
        /// so a null value is written out as JSON null when serializing.
        /// </summary>
        public class EcomDetail
        {
            /// <summary>
            /// This is the implementaion for JSON field "eco_sup"
            /// </summary>
            public EcomSupply eco_sup { get; set; }

            public class EcomSupply
            {
                public System.Collections.Generic.List<string> error_fields { get; set; }
            }
        }

        /// <summary>
        /// Error holders for eligible-credit rows. Every row shares the single ITCError shape.
        /// </summary>
        public class EligibleITC
        {
            /// <summary>
            /// This is the implementaion for JSON field "itc4a1"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ITCError itc4a1 { get; set; }

            /// <summary>
            /// This is the implementaion for JSON field "itc4a3"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ITCError itc4a3 { get; set; }

            /// <summary>
            /// This is the implementaion for JSON field "itc4a4"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ITCError itc4a4 { get; set; }

            /// <summary>
            /// This is the implementaion for JSON field "itc4a5"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ITCError itc4a5 { get; set; }

            /// <summary>
            /// This is the implementaion for JSON field "itc4b2"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ITCError itc4b2 { get; set; }

            /// <summary>
            /// This is the implementaion for JSON field "itc4d2"
            /// </summary>
            [JsonProperty(NullValueHandling = NullValueHandling.Ignore)]
            public ITCError itc4d2 { get; set; }

            /// <summary>
            /// Only the names of the failing fields are carried, not their values.
            /// </summary>
            public class ITCError
            {
                public System.Collections.Generic.List<string> error_fields { get; set; }
            }
        }

    }
}
