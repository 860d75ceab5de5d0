/*
 * Entity Framework context for the annual purchase register and its nested detail rows, opened on
 * a caller-given connection string with database initialization switched off.
 */
using System.Data.Entity;

namespace EvviTo.Core
{
    public class AnnualPurchaseRegContext : DbContext
    {
        public DbSet<AnnualPurchaseRegisterModel> dbAnnualPurchaseRegister { get; set; }
        public DbSet<AnnualPurchaseRegisterModel.AnnualPurchaseRegisterInfo> dbAnnualPurchaseRegisterDetails { get; set; }

        public AnnualPurchaseRegContext(string CnStr) : base(CnStr)
        {
            System.Data.Entity.Database.SetInitializer<AnnualPurchaseRegContext>(null);
        }
    }
}
