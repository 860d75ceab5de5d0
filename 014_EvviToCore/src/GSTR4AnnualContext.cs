#region namespace list

using System.Data.Entity;

#endregion namespace list

namespace EvviTo.Core
{
    /// <summary>
    ///     Represents ORM model which serve as connectivity between Gstr4Annual Entities and database
    /// </summary>
    public class GSTR4AnnualContext : DbContext
    {
        /// <summary>
        ///     Represents GSTR-4Annual
        /// </summary>
        public DbSet<GSTR4Annual> dbGstr4Annual { get; set; }

        /// <summary>
        ///     Represents GSTR-4Annual-B2BOR
        /// </summary>
        public DbSet<GSTR4Annual.B2borInvoices> dbB2BOR { get; set; }

        /// <summary>
        ///     Represents GSTR-4Annual-B2BR
        /// </summary>
        public DbSet<GSTR4Annual.B2brInvoices> dbB2BR { get; set; }

        /// <summary>
        ///     Represents GSTR-4Annual-B2BUR
        /// </summary>
        public DbSet<GSTR4Annual.B2burInvoices> dbB2BUR { get; set; }

        /// <summary>
        ///     Represents GSTR-4Annual-IMPS
        /// </summary>
        public DbSet<GSTR4Annual.ImpsInvoices> dbImps { get; set; }

        /// <summary>
        ///     Represents GSTR-4Annual-OutwardSupply
        /// </summary>
        public DbSet<GSTR4Annual.OutwardSupply> dbOutSupply { get; set; }

        /// <summary>
        ///     Represents GSTR-4Annual-InwardSupply
        /// </summary>
        public DbSet<GSTR4Annual.InwardSupply> dbInSupply { get; set; }

        /// <summary>
        ///     Represents GSTR-4Annual-CMP08Summary
        /// </summary>
        public DbSet<GSTR4Annual.CMP08Summary> dbCmp08SummaryData { get; set; }

        /// <summary>
        ///     Represents GSTR-4Annual-TDSTCSSummary
        /// </summary>
        public DbSet<GSTR4Annual.TDSTCSSummary> dbTdsTcsSummaryData { get; set; }

        /// <summary>
        ///     Represents databse connection object of <see cref="GSTR4Annual.ItcCashBalanceDetails" /> entity
        /// </summary>
        public DbSet<GSTR4Annual.ItcCashBalanceDetails> dbItcCashBalanceDetails { get; set; }

        /// <summary>
        ///     Represents GSTR4AnnualReturnSummary
        /// </summary>
        public DbSet<GSTR4AnnualReturnSummary> dbGstr4AnnualReturnSummary { get; set; }

        /// <summary>
        ///     Represents ImpSupSmry
        /// </summary>
        public DbSet<GSTR4AnnualReturnSummary.ImpSupSmry> dbGstr4AnnualReturnImpSupSummary { get; set; }

        /// <summary>
        ///     Represents CmpSmry
        /// </summary>
        public DbSet<GSTR4AnnualReturnSummary.CmpSmry> dbGstr4AnnualReturnCmpSummary { get; set; }

        /// <summary>
        /// Represents InOutSupplySmry
        /// </summary>
        public DbSet<GSTR4AnnualReturnSummary.InOutSupplySmry> dbGstr4AnnualReturnInwardOutwardSupplySummary { get; set; }

        /// <summary>
        /// Represents TdsTcsSmry
        /// </summary>
        public DbSet<GSTR4AnnualReturnSummary.TdsTcsSmry> dbGstr4AnnualReturnTdsTcsSummary { get; set; }

        /// <summary>
        /// Represents TaxPaySmry
        /// </summary>
        public DbSet<GSTR4AnnualReturnSummary.TaxPaySmry> dbGstr4AnnualReturnTaxPaymentSummary { get; set; }

        /// <summary>
        ///     Represents CmpPaymentSmry
        /// </summary>
        public DbSet<GSTR4AnnualReturnSummary.CmpPaymentSmry> dbGstr4AnnualReturnCmpPaymentSummary { get; set; }

        /// <summary>
        ///     Represents NegLiabSmry
        /// </summary>
        public DbSet<GSTR4AnnualReturnSummary.NegLiabSmry> dbGstr4AnnualReturnNegativeLiabilitySummary { get; set; }

        /// <summary>
        ///     Represents BalPaySmry
        /// </summary>
        public DbSet<GSTR4AnnualReturnSummary.BalPaySmry> dbGstr4AnnualReturnBalancePayableSummary { get; set; }

        /// <summary>
        ///     Represents BalPaidSmry
        /// </summary>
        public DbSet<GSTR4AnnualReturnSummary.BalPaidSmry> dbGstr4AnnualReturnBalancePaidSummary { get; set; }

        /// <summary>
        ///     Represents OffsetDtls
        /// </summary>
        public DbSet<GSTR4AnnualReturnSummary.OffsetDtls> dbGstr4AnnualReturnOffsetDetails { get; set; }

        /// <summary>
        /// constructor
        /// </summary>
        /// <param name="CnStr">connection string</param>
        public GSTR4AnnualContext(string CnStr) : base(CnStr)
        {
            // Passing null stops Entity Framework from creating or validating the database for
            // this context type. All the annual-return and summary tables mapped above must
            // already exist with matching columns, or queries and saves fail at run time. The
            // setting is global for the type and must be in place before first use, which the
            // constructor guarantees.
            Database.SetInitializer<GSTR4AnnualContext>(null);
        }
    }
}
