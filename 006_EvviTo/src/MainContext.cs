/*
 * Entity Framework 6 context for the master database, where each DbSet exposes one entity type
 * from the shared, licensing and user models for querying and saving. The connection comes from
 * Shared.GetCnStrFor for the "MASTER" key. Database initialization is switched off, so the context
 * only works against a database whose schema already matches these types.
 */
using LorlaBex;
using System.Data.Entity;
using EvviTo.API;

namespace EvviTo
{
    public class MainContext : DbContext
    {
        #region Properties from master module
        public DbSet<EvviTo.Core.SharedModel.TaxPayerInfo> dbTaxPayerInfo { get; set; }
        public DbSet<EvviTo.Core.SharedModel.RetFileStatus> dbRetFileStatus { get; set; }
        public DbSet<EvviTo.Core.SharedModel.BankDetails> dbBankDetails { get; set; }
        public DbSet<UserFormLocking> dbUserFormLocking { get; set; }
        public DbSet<LicenseDetails> dbLicenseDetails { get; set; }
        public DbSet<LicenseRegistrationDetails> dbLicenseRegistrationDetails { get; set; }
        public DbSet<DataBaseVersion> dbDataBaseVersion { get; set; }
        public DbSet<UserManagement> dbUserManagement { get; set; }
        public DbSet<UserGroup> dbUserGroup { get; set; }
        public DbSet<EvviTo.Core.SharedModel.APITxnItem> dbApiTxnLog { get; set; }
        public DbSet<EvviTo.Core.SharedModel.AuthorizedPersonDetails> dbAuthorizedPersons { get; set; }
        public DbSet<EvviTo.API.APISetting> dbApiSetting { get; set; }
        public DbSet<EvviTo.Core.SharedModel.OtherRegDetails> dbOtherRegDetails { get; set; }
        public DbSet<EvviTo.Core.SharedModel.TPHsnSac> dbTPHsnSac { get; set; }
        public DbSet<LicenseUserLogin> dbLicenseUserLogin { get; set; }
        public DbSet<EvviTo.Core.SharedModel.CustomerMasterDet> dbCustomerMasterDet { get; set; }
        public DbSet<EvviTo.Core.SharedModel.SupplierMasterDet> dbSupplierMasterDet { get; set; }
        public DbSet<EvviTo.Core.SharedModel.AddlPlaceOfBuss> dbAdditionalPlacesOfBusiness { get; set; }
        public DbSet<EvviTo.Core.SharedModel.DocumentUpload> dbDocumentUploadMaster { get; set; }
        public DbSet<EvviTo.Core.SharedModel.AuditorDetails> dbAuditorMaster { get; set; }
        public DbSet<SACCodeDesc> dbSACCodeDesc { get; set; }
        public DbSet<HSNCodeDesc> dbHSNCodeDesc { get; set; }
        public DbSet<GoodsChapterList> dbGoodsChapterList { get; set; }
        public DbSet<ServiceGroupList> dbServiceGroupList { get; set; }
        public DbSet<EvviTo.Core.SharedModel.GSTINMasterList> dbGSTINMasterList { get; set; }
        /// <summary>
        /// Both the settings type and its nested template type are mapped, so SMS settings and
        /// their templates are queried as separate entity sets.
        /// </summary>
        public DbSet<SMSSettings> SMSSetting { get; set; }
        public DbSet<SMSSettings.SMSTemplateItem> SMSTemplates { get; set; }
        public DbSet<taxpayerdeletionlog> dbtaxpayerdeletionlog { get; set; }

        #endregion

        /// <summary>
        /// DbContext takes whatever Shared.GetCnStrFor returns for "MASTER" and uses it as either a
        /// connection string or a connection name.
        /// </summary>
        public MainContext() : base(Shared.GetCnStrFor("MASTER"))
        {
            // A null initializer stops EF from creating, checking or migrating the database on
            // first use. Without it, the default initializer would try to create a missing
            // database. The setting is kept per context type, so each construction assigns the
            // same value again.
            Database.SetInitializer<MainContext>(null);
        }
    }
}
