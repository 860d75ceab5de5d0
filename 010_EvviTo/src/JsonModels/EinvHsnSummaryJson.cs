/*
 * JSON shape of the HSN summary reply: hsn wraps two lists, hsn_b2b and hsn_b2c, that share the
 * same HsnRow layout.
 */
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// HSN summary the portal builds from the period's e-invoices, B2B and B2C rows.
    /// </summary>
    public class EinvHsnSummaryJson
    {
        public HsnJson hsn { get; set; }

        public class HsnJson
        {
            public List<HsnRow> hsn_b2b { get; set; }
            public List<HsnRow> hsn_b2c { get; set; }
        }

        public class HsnRow
        {
            /// <summary>
            /// Every number is nullable, so a key missing from the reply stays null instead of
            /// becoming 0 and can be told apart from a real zero.
            /// </summary>
            public int? num { get; set; }
            public string hsn_sc { get; set; }
            public string desc { get; set; }
            public string user_desc { get; set; }
            public string uqc { get; set; }
            public double? qty { get; set; }
            public double? rt { get; set; }
            public double? txval { get; set; }
            public double? iamt { get; set; }
            public double? camt { get; set; }
            public double? samt { get; set; }
            public double? csamt { get; set; }
            public string chksum { get; set; }
        }
    }
}
