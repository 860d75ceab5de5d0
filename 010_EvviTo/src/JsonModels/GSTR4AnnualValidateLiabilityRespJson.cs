/*
 * Models a validation response: a validity flag and message, both strings, plus a reconciliation
 * table whose outward and inward sections each hold table5, table6 and diff. All of these share
 * one four-amount tax shape.
 */
namespace EvviTo.JsonModels
{
    public class GSTR4AnnualValidateLiabilityRespJson
    {
        public string isValid { get; set; }
        public string message { get; set; }
        public ReconcilationTable reconTable { get; set; }

        public class ReconcilationTable
        {
            public SuppliesDetail outSupplies { get; set; }
            public SuppliesDetail inSupplies { get; set; }
        }
        public class SuppliesDetail
        {
            public TaxDetails table5 { get; set; }
            public TaxDetails table6 { get; set; }
            public TaxDetails diff { get; set; }
        }

        public class TaxDetails
        {
            public double iamt { get; set; }
            public double camt { get; set; }
            public double samt { get; set; }
            public double csamt { get; set; }
        }

    }

}
