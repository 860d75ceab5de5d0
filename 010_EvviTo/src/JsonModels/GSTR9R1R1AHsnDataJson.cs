/*
 * Holds the HSN data in two shapes: hsn_summ gives one row per HSN line for the whole year, and
 * hsn groups rows first by form and then by return period. Both levels carry the same field set,
 * because every monthly detail row is an HsnSummaryData.
 */
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    /// <summary>
    /// HSN data of GSTR1/GSTR1A for GSTR9 table 17: the year's summary (hsn_summ) and the
    /// monthly rows per form (hsn).
    /// </summary>
    public class GSTR9R1R1AHsnDataJson
    {
        public List<HsnSummaryData> hsn_summ { get; set; }
        public List<HsnData> hsn { get; set; }

        public class HsnSummaryData
        {
            public string hsn_sc { get; set; }
            public string desc { get; set; }
            public string uqc { get; set; }
            /// <summary>
            /// Quantity and amounts are nullable, so a value the data leaves out stays null rather
            /// than becoming 0.
            /// </summary>
            public double? qty { get; set; }
            public double? rt { get; set; }
            public double? txval { get; set; }
            public double? iamt { get; set; }
            public double? camt { get; set; }
            public double? samt { get; set; }
            public double? csamt { get; set; }
        }

        public class HsnData
        {
            public string form { get; set; }
            public List<HSNMonthlyData> hsn_monthly_data { get; set; }

            public class HSNMonthlyData
            {
                public string rtn_prd { get; set; }
                public List<HSNDetail> hsn_data { get; set; }

                /// <summary>
                /// With no members of its own, HSNDetail carries exactly the summary fields, so
                /// code that reads a summary row can read a monthly row as well.
                /// </summary>
                public class HSNDetail : HsnSummaryData
                {
                }
            }
        }
    }
}
