/*
 * Backs a GST portal browser workspace for one taxpayer. The constructor takes the form info and
 * the requested portal action, builds a shortened tab header, and loads the stored portal
 * credentials from the main database. Browser-side events then arrive at the handlers below. On
 * API-enable completion, the taxpayer's record is flagged and saved through the same context the
 * constructor opened. Each step logs its exceptions instead of rethrowing them.
 */
using System;
using System.Data.Entity;
using System.Linq;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls;
using System.Windows.Controls;

namespace EvviTo
{
    class ExtractTPInfoFromBrowserViewModel : Workspace
    {
        /// <summary>
        /// Opened in the constructor and reused by APIEnableCompleted, so that handler relies on
        /// the constructor having got as far as creating it.
        /// </summary>
        private MainContext _db;
        private GSTR1Context _DatabaseContext;
        private string _GSTPortalUserName;
        private string _GSTPortalPassword;
        private string _PortalActions;

        private MainContext db
        {
            get => _db;
            set
            {
                // Returns early when the same instance is assigned again, so no change
                // notification is raised.
                if (Equals(_db, value))
                { return; }
                _db = value;
                RaisePropertyChanged("db");
            }
        }
        public GSTR1Context DatabaseContext
        {
            get => _DatabaseContext;
            set
            {
                if (Equals(_DatabaseContext, value))
                { return; }
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }
        public string GSTPortalUserName
        {
            get => _GSTPortalUserName;
            set
            {
                if (Equals(_GSTPortalUserName, value))
                { return; }
                _GSTPortalUserName = value;
                RaisePropertyChanged("GSTPortalUserName");
            }
        }
        public string GSTPortalPassword
        {
            get => _GSTPortalPassword;
            set
            {
                if (Equals(_GSTPortalPassword, value))
                { return; }
                _GSTPortalPassword = value;
                RaisePropertyChanged("GSTPortalPassword");
            }
        }
        public string PortalActions
        {
            get => _PortalActions;
            set
            {
                if (Equals(_PortalActions, value))
                { return; }
                _PortalActions = value;
                RaisePropertyChanged("PortalActions");
            }
        }

        private TaxPayerInfo _TPInfo;
        public TaxPayerInfo TPInfo
        {
            get => _TPInfo;
            set
            {
                if (Equals(_TPInfo, value))
                { return; }
                _TPInfo = value;
                RaisePropertyChanged("TPInfo");
            }
        }

        private static NLogLogger Logger = new NLogLogger(typeof(EnableApiOnBrowserViewModel));
        public ExtractTPInfoFromBrowserViewModel(TPFormInfo tpfInfo, string portalActions)
        {
            try
            {
                FormInfo = tpfInfo;
                PortalActions = portalActions;

                db = new MainContext();
                // Names longer than 20 characters are cut to 20 and followed by "..". A
                // 25-character name shows its first 20 characters and two dots, while a name of
                // exactly 20 characters is shown whole.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GST Portal - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GST Portal - " + FormInfo.TaxPayerName;
                }
                // Takes the first TaxPayerInfo row whose TPClientId equals the form's taxpayer ID.
                // If no row matches, the portal user name and password stay unset.
                TaxPayerInfo tpI = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).FirstOrDefault();
                if (tpI != null)
                {
                    GSTPortalUserName = tpI.GSTPortalUserName;
                    GSTPortalPassword = tpI.GSTPortalPassword;
                }
            }
            catch (Exception ex)
            {
                // A null form or name, or a database error, ends construction here and leaves the
                // remaining steps undone. PortalActions has already been set by then.
                Logger.Error(ex);
            }
        }
        public void TPInfoExtractCompleted(Object sender, CiEntityTPInfoExtractEventArgs e)
        {
            try
            {
                var tpInfo = e.TaxPayerInfo;
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        public void APIEnableCompleted(Object sender, CiEntityApiEnableEventArgs e)
        {
            try
            {
                // Only positive taxpayer IDs are handled; zero or negative IDs leave the database
                // untouched.
                if (e.TaxPayerID > 0)
                {
                        TaxPayerInfo tpI = db.dbTaxPayerInfo.Where(x => x.TPClientId == e.TaxPayerID).FirstOrDefault();
                        tpI.IsAPIEnabledOnGSTPortal = true;
                        // Marks the entity as modified before saving, so the context writes the
                        // flag as an update.
                        db.Entry(tpI).State = EntityState.Modified;
                        db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                // Any failure in finding or saving the record is logged here and not passed back
                // to the event source.
                Logger.Error(ex);
            }
        }
    }
}
