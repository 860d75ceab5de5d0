/*
 * Entity Framework context holding only ChallanPMT06Model records, with database initialization
 * turned off.
 */
using System.Data.Entity;

namespace EvviTo.Core
{
    public class GSTContext : DbContext
    {
        public DbSet<ChallanPMT06Model> dbChallanPMT06 { get; set; }       

        public GSTContext(string CnStr):base(CnStr)
        {
            System.Data.Entity.Database.SetInitializer<GSTContext>(null);
        }

    }
}
