/*
 * Holds advance-tax records. The outer list groups entries by gstin and doc_num, and each entry
 * lists Inv rows that carry a payment date string and whole-number amounts per tax head.
 */
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class AdvTaxDetailJson
    {
        public class AdvTaxDetails
        {
            public class Inv
            {
                public string pymt_dt { get; set; }
                public long igst { get; set; }
                public long cgst { get; set; }
                public long sgst { get; set; }
                public long atax { get; set; }
            }
            public string gstin { get; set; }
            public string doc_num { get; set; }
            public List<Inv> inv { get; set; }
        }

        /// <summary>
        /// This list has no initializer, so it stays null when the key is absent and callers must
        /// null-check it before iterating.
        /// </summary>
        public List<AdvTaxDetails> Adv_tax_dtls { get; set; }
    }
}
