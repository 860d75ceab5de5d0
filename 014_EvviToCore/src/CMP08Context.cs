/*
 * Entity Framework context exposing the CMP08 model and five of its nested types as separate sets,
 * opened on a caller-supplied connection string or name.
 */
using System.Data.Entity;

namespace EvviTo.Core
{
    public class CMP08Context : DbContext
    {
        public DbSet<CMP08> dbCMP08 { get; set; }
        public DbSet<CMP08.Table3AmountLiableToPay> dbCmp08Table3AmountLiableToPayDetails { get; set; }
        public DbSet<CMP08.Table4TaxPayableAndPaid> dbCmp08Table4TaxPayableAndPaidDetails { get; set; }
        public DbSet<CMP08.TaxPayableAndOffset> dbCmp08TaxPayableAndOffsetDetails { get; set; }
        public DbSet<CMP08.TaxPaid> dbCmp08TaxPaidDetails { get; set; }
        public DbSet<CMP08.ItcCashBalanceDetails> dbCmp08ITCCashBalanceDetails { get; set; }

        public CMP08Context(string CnStr):base(CnStr)
        {
            // A null initializer means the database is neither created nor migrated here, so the
            // tables must already exist.
            System.Data.Entity.Database.SetInitializer<CMP08Context>(null);
        }

    }
}
