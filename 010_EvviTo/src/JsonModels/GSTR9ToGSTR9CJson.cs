
/*
 * Nested property bags: the outer class wraps a single gstr9_to_gstr9c object carrying gstin, fp
 * and five table objects. Tables 5 and 7 each hold one double, while tables 9, 12 and 14 reuse
 * GSTR9CJson's tax-breakdown type instead of defining their own.
 */
namespace EvviTo.JsonModels
{
    public class GSTR9ToGSTR9CJson
    {
        /// <summary>
        /// The only property of the outer class, so all table data is reached through this one
        /// wrapper object.
        /// </summary>
        public GSTR9ToGSTR9CJson.GSTR9ToGSTR9 gstr9_to_gstr9c { get; set; }
        public class GSTR9ToGSTR9
        {
            public string gstin { get; set; }
            public string fp { get; set; }
            public GSTR9ToGSTR9CJson.GSTR9ToGSTR9.Table5 table5 { get; set; }
            public GSTR9ToGSTR9CJson.GSTR9ToGSTR9.Table7 table7 { get; set; }
            public GSTR9ToGSTR9CJson.GSTR9ToGSTR9.Table9 table9 { get; set; }
            public GSTR9ToGSTR9CJson.GSTR9ToGSTR9.Table12 table12 { get; set; }
            public GSTR9ToGSTR9CJson.GSTR9ToGSTR9.Table14 table14 { get; set; }

            public class Table5
            {
                public double annul_turn_decl { get; set; }
            }
            public class Table7
            {
                public double tax_turn_annul { get; set; }
            }
            public class Table9
            {
                public GSTR9CJson.TaxWithCgstSgstIgstAndCess tot_amt_paid { get; set; }
            }
            public class Table12
            {
                public GSTR9CJson.TaxWithCgstSgstIgstAndCess itc_claimedfrom9 { get; set; }
            }
            /// <summary>
            /// Same property name and type as Table12; the two are told apart only by which parent
            /// property holds them.
            /// </summary>
            public class Table14
            {
                public GSTR9CJson.TaxWithCgstSgstIgstAndCess itc_claimedfrom9 { get; set; }
            }
        }
    }
}
