/*
 * Maps Itc04 in one Entity Framework context with its movement types in both directions between
 * manufacturing and job worker, the job-worker tables 5A to 5C, and a summary type.
 */
using System.Data.Entity;
using EvviTo.Core;
using System.Data.SqlClient;

namespace EvviTo.Core
{
    public class ITC04Context : DbContext
    {
        public DbSet<Itc04> dbItc04 { get; set; }

        public DbSet<Itc04.ManufacturingtoJobWorker> dbItc04ManufacturetoJobWorker { get; set; }

        public DbSet<Itc04.JobWorkertoManufacturing> dbItc04JobWorkertoManufacture { get; set; }

        public DbSet<Itc04.JobWorkertoManufacturingTable5A> dbItc04JobWorkertoManufactureTable5A { get; set; }

        public DbSet<Itc04.JobWorkertoManufacturingTable5B> dbItc04JobWorkertoManufactureTable5B { get; set; }

        public DbSet<Itc04.JobWorkertoManufacturingTable5C> dbItc04JobWorkertoManufactureTable5C { get; set; }

        public DbSet<Itc04.Itc04SummaryDetail> dbItc04Summary { get; set; }

        /// <summary>
        /// A null initializer leaves schema creation to the database, so every table must already
        /// exist.
        /// </summary>
        public ITC04Context(string CnStr) : base(CnStr) { Database.SetInitializer<ITC04Context>(null); }
    }
}
