/*
 * Backs a GST portal browser workspace for one taxpayer and writes what the browser reports back
 * into the local database. Each constructor loads the taxpayer's stored portal user name and
 * password and keeps the portal action text, plus any GSTR-3B or challan data passed in, in
 * bindable properties. Two event handlers then persist results: one flags the taxpayer as
 * API-enabled, and the other merges extracted registration details, child lists and HSN/SAC codes
 * into the stored record. Both handlers use the single MainContext created at construction. The
 * extraction handler also refreshes the taxpayer list and selection held by
 * DockingAdapterViewModel.TPviewmodel.
 */
using System;

using System.Data.Entity;
using System.Data.SqlClient;
using System.Linq;
using Caliburn.Micro;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows;
using System.CodeDom.Compiler;

namespace EvviTo
{
    class EnableApiOnBrowserViewModel : Workspace
    {
        /// <summary>
        /// Shared by all instances; every exception caught in the constructors and handlers is
        /// written here.
        /// </summary>
        private static readonly NLogLogger Logger = new NLogLogger(typeof(EnableApiOnBrowserViewModel));
        /// <summary>
        /// One context per view model, created in the constructor and reused by both handlers, so
        /// entities loaded in one call stay tracked by the same context in later calls.
        /// </summary>
        private MainContext db
        {
            get { return _db; }
            set
            {
                if (Equals(_db, value)) return;
                _db = value;
                RaisePropertyChanged("db");
            }
        }
        private MainContext _db;
        /// <summary>
        /// Stores the form info, action text and optional GSTR-3B data, opens the context, builds
        /// the tab header and loads the saved portal credentials for the form's taxpayer.
        /// </summary>
        public EnableApiOnBrowserViewModel(TPFormInfo tpfInfo, string portalActions,GSTR3B ds3B=null)
        {
            try
            {
                FormInfo = tpfInfo;
                PortalActions = portalActions;
                GSTR3BDS = ds3B;
                db = new MainContext();
                // Long names are cut for the header: a 25-character name keeps its first 20
                // characters and gets ".." appended, while a name of exactly 20 is shown whole.
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GST Portal - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GST Portal - " + FormInfo.TaxPayerName;
                }
                // The credentials are looked up by the form's TaxPayerID; if no row matches,
                // GSTPortalUserName and GSTPortalPassword stay null.
                TaxPayerInfo TPInfo = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).FirstOrDefault();
                if (TPInfo != null)
                {
                    GSTPortalUserName = TPInfo.GSTPortalUserName;
                    GSTPortalPassword = TPInfo.GSTPortalPassword;
                }
            }
            catch (Exception ex)
            {
                // Any failure, such as a null FormInfo or TaxPayerName, is only logged, so the
                // object is still created but may have no context, header or credentials.
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// Runs the same initialisation as the GSTR-3B overload above.
        /// </summary>
        public EnableApiOnBrowserViewModel(TPFormInfo tpfInfo, string portalActions, GSTR3B ds3B = null, Boolean dsChallan=false)
        {
            try
            {
                FormInfo = tpfInfo;
                PortalActions = portalActions;
                GSTR3BDS = ds3B;
                db = new MainContext();
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GST Portal - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GST Portal - " + FormInfo.TaxPayerName;
                }
                TaxPayerInfo TPInfo = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).FirstOrDefault();
                if (TPInfo != null)
                {
                    GSTPortalUserName = TPInfo.GSTPortalUserName;
                    GSTPortalPassword = TPInfo.GSTPortalPassword;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// Keeps a PMT-06 challan model in ChallanDS instead of GSTR-3B data; the rest of the
        /// set-up is the same as in the other overloads.
        /// </summary>
        public EnableApiOnBrowserViewModel(TPFormInfo tpfInfo, string portalActions, ChallanPMT06Model dsChallan = null)
        {
            try
            {
                FormInfo = tpfInfo;
                PortalActions = portalActions;
                ChallanDS = dsChallan;
                db = new MainContext();
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GST Portal - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GST Portal - " + FormInfo.TaxPayerName;
                }
                TaxPayerInfo TPInfo = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).FirstOrDefault();
                if (TPInfo != null)
                {
                    GSTPortalUserName = TPInfo.GSTPortalUserName;
                    GSTPortalPassword = TPInfo.GSTPortalPassword;
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// Sets up a view model with no dataset, so GSTR3BDS and ChallanDS stay null.
        /// </summary>
        public EnableApiOnBrowserViewModel(TPFormInfo tpfInfo, string portalActions)
        {
            try
            {
                FormInfo = tpfInfo;
                PortalActions = portalActions;
                db = new MainContext();
                if (FormInfo.TaxPayerName.Length > 20)
                {
                    Header = "GST Portal - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
                }
                else
                {
                    Header = "GST Portal - " + FormInfo.TaxPayerName;
                }
                TaxPayerInfo TPInfo = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).FirstOrDefault();
                if (TPInfo != null)
                {
                    GSTPortalUserName = TPInfo.GSTPortalUserName;
                    GSTPortalPassword = TPInfo.GSTPortalPassword;
                }

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }

        }

        private GSTR1Context _DatabaseContext;
        public GSTR1Context DatabaseContext
        {
            get { return _DatabaseContext; }
            set
            {
                if (Equals(_DatabaseContext, value))
                {
                    return;
                }

                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }

        private string _GSTPortalUserName;
        public string GSTPortalUserName
        {
            get { return _GSTPortalUserName; }
            set
            {
                // Uses an ordinal comparison, so assigning the same text again raises no change
                // notification, but a change in letter case does.
                if (String.Equals(_GSTPortalUserName, value, StringComparison.Ordinal))
                {
                    return;
                }

                _GSTPortalUserName = value;
                RaisePropertyChanged("GSTPortalUserName");
            }
        }

        private string _GSTPortalPassword;
        public string GSTPortalPassword
        {
            get { return _GSTPortalPassword; }
            set
            {
                if (String.Equals(_GSTPortalPassword, value, StringComparison.Ordinal))
                {
                    return;
                }

                _GSTPortalPassword = value;
                RaisePropertyChanged("GSTPortalPassword");
            }
        }
        private string _PortalActions;
        public string PortalActions
        {
            get { return _PortalActions; }
            set
            {
                if (String.Equals(_PortalActions, value, StringComparison.Ordinal))
                {
                    return;
                }

                _PortalActions = value;
                RaisePropertyChanged("PortalActions");
            }
        }
        private GSTR3B _GSTR3BDS;
        public GSTR3B GSTR3BDS
        {
            get { return _GSTR3BDS; }
            set
            {
                if (Equals(_GSTR3BDS, value))
                {
                    return;
                }

                _GSTR3BDS = value;
                RaisePropertyChanged("GSTR3BDS");
            }
        }
        private ChallanPMT06Model _ChallanDS;
        public ChallanPMT06Model ChallanDS
        {
            get { return _ChallanDS; }
            set
            {
                if (Equals(_ChallanDS, value))
                {
                    return;
                }

                _ChallanDS = value;
                RaisePropertyChanged("ChallanDS");
            }
        }
        /// <summary>
        /// Handles completion of API enabling on the portal by setting IsAPIEnabledOnGSTPortal on
        /// the matching taxpayer row and saving it.
        /// </summary>
        public void APIEnableCompleted(object sender, CiEntityApiEnableEventArgs e)
        {
            try
            {
                // A TaxPayerID of zero or less is ignored and nothing is written.
                if (e.TaxPayerID > 0)
                {
                    // If no row has this ID, TPInfo is null; the exception thrown on the next line
                    // is caught and logged, and nothing is saved.
                    TaxPayerInfo TPInfo = db.dbTaxPayerInfo.Where(x => x.TPClientId == e.TaxPayerID).FirstOrDefault();
                    TPInfo.IsAPIEnabledOnGSTPortal = true;
                    // Marking the entity Modified makes SaveChanges update the whole row, not only
                    // the changed flag.
                    db.Entry(TPInfo).State=EntityState.Modified;
                    db.SaveChanges();
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
        /// <summary>
        /// Merges the details the browser extracted into the stored taxpayer row. It saves the
        /// scalar fields first and then handles each child collection in turn. Finally it refreshes
        /// the shared taxpayer list and selection. A null TaxPayerInfo in the event does nothing.
        /// </summary>
        public void TPInfoExtractCompleted(object sender, CiEntityTPInfoExtractEventArgs e)
        {
            try
            {
                if (e.TaxPayerInfo != null)
                {
                    TaxPayerInfo _TaxPayerInfo = e.TaxPayerInfo;
                    // The row to update is found through the form's TaxPayerID, not through any ID
                    // carried in the event.
                    TaxPayerInfo TPInfo = db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).FirstOrDefault();
                    // Credentials come from the view model's properties, which hold whatever was
                    // loaded in the constructor or set later through binding.
                    TPInfo.GSTPortalPassword = GSTPortalPassword;
                    TPInfo.GSTPortalUserName = GSTPortalUserName;
                    // Each text field uses the extracted value when it is non-empty, otherwise
                    // keeps the stored value, otherwise "": extracted "" with stored "Pune" stays
                    // "Pune", and extracted "Nagpur" replaces it.
                    TPInfo.CityDist = String.IsNullOrEmpty(_TaxPayerInfo.CityDist) ? (TPInfo?.CityDist ?? "") : _TaxPayerInfo.CityDist;
                    TPInfo.ClientName = String.IsNullOrEmpty(_TaxPayerInfo.ClientName) ? (TPInfo?.ClientName ?? "") : _TaxPayerInfo.ClientName;
                    TPInfo.Constitution = String.IsNullOrEmpty(_TaxPayerInfo.Constitution) ? (TPInfo?.Constitution ?? "") : _TaxPayerInfo.Constitution; ;
                    TPInfo.ContactPerson = String.IsNullOrEmpty(_TaxPayerInfo.ContactPerson) ? (TPInfo?.ContactPerson ?? "") : _TaxPayerInfo.ContactPerson;
                    TPInfo.DateOfComm = String.IsNullOrEmpty(_TaxPayerInfo.DateOfComm) ? (TPInfo?.DateOfComm ?? "") : _TaxPayerInfo.DateOfComm;
                    TPInfo.EmailId = String.IsNullOrEmpty(_TaxPayerInfo.EmailId) ? (TPInfo?.EmailId ?? "") : _TaxPayerInfo.EmailId;
                    TPInfo.Flat = String.IsNullOrEmpty(_TaxPayerInfo.Flat) ? (TPInfo?.Flat ?? "") : _TaxPayerInfo.Flat;
                    TPInfo.FloorNo = String.IsNullOrEmpty(_TaxPayerInfo.FloorNo) ? (TPInfo?.FloorNo ?? "") : _TaxPayerInfo.FloorNo;
                    TPInfo.GSTIN = String.IsNullOrEmpty(_TaxPayerInfo.GSTIN) ? (TPInfo?.GSTIN ?? "") : _TaxPayerInfo.GSTIN;
                    TPInfo.LegalNameByPAN = String.IsNullOrEmpty(_TaxPayerInfo.LegalNameByPAN) ? (TPInfo?.LegalNameByPAN ?? "") : _TaxPayerInfo.LegalNameByPAN; ;
                    TPInfo.LegalNameByTax = String.IsNullOrEmpty(_TaxPayerInfo.LegalNameByTax) ? (TPInfo?.LegalNameByTax ?? "") : _TaxPayerInfo.LegalNameByTax; ;
                    TPInfo.Locality = String.IsNullOrEmpty(_TaxPayerInfo.Locality) ? (TPInfo?.Locality ?? "") : _TaxPayerInfo.Locality;
                    TPInfo.MobileNo = String.IsNullOrEmpty(_TaxPayerInfo.MobileNo) ? (TPInfo?.MobileNo ?? "") : _TaxPayerInfo.MobileNo;
                    TPInfo.NatureOfBusinessActivity = String.IsNullOrEmpty(_TaxPayerInfo.NatureOfBusinessActivity) ? (TPInfo?.NatureOfBusinessActivity ?? "") : _TaxPayerInfo.NatureOfBusinessActivity; ;
                    TPInfo.NatureOfPossessionOfPremises = String.IsNullOrEmpty(_TaxPayerInfo.NatureOfPossessionOfPremises) ? (TPInfo?.NatureOfPossessionOfPremises ?? "") : _TaxPayerInfo.NatureOfPossessionOfPremises;
                    // Unlike the text fields, the composition flag always takes the extracted
                    // value, with a null source giving false.
                    TPInfo.OptComposition = _TaxPayerInfo?.OptComposition ?? false;
                    TPInfo.PAN = String.IsNullOrEmpty(_TaxPayerInfo.PAN) ? (TPInfo?.PAN ?? "") : _TaxPayerInfo.PAN;
                    TPInfo.PhoneNo = String.IsNullOrEmpty(_TaxPayerInfo.PhoneNo) ? (TPInfo?.PhoneNo ?? "") : _TaxPayerInfo.PhoneNo;
                    TPInfo.PIN = String.IsNullOrEmpty(_TaxPayerInfo.PIN) ? (TPInfo?.PIN ?? "") : _TaxPayerInfo.PIN;
                    TPInfo.Premises = String.IsNullOrEmpty(_TaxPayerInfo.Premises) ? (TPInfo?.Premises ?? "") : _TaxPayerInfo.Premises;
                    TPInfo.State = String.IsNullOrEmpty(_TaxPayerInfo.State) ? (TPInfo?.State ?? "") : _TaxPayerInfo.State;
                    TPInfo.Street = String.IsNullOrEmpty(_TaxPayerInfo.Street) ? (TPInfo?.Street ?? "") : _TaxPayerInfo.Street;
                    TPInfo.TradeName = String.IsNullOrEmpty(_TaxPayerInfo.TradeName) ? (TPInfo?.TradeName ?? "") : _TaxPayerInfo.TradeName;
                    TPInfo.WardSectorCircle = String.IsNullOrEmpty(_TaxPayerInfo.WardSectorCircle) ? (TPInfo?.WardSectorCircle ?? "") : _TaxPayerInfo.WardSectorCircle;
                    db.Entry(TPInfo).State = EntityState.Modified;
                    // The scalar fields are committed here, before any collection work, so a later
                    // failure still leaves them saved.
                    db.SaveChanges();
                    // Each collection follows the same rule: a null list leaves the stored rows
                    // alone, while a non-null list, even an empty one, replaces all stored rows
                    // for this taxpayer.
                    if (_TaxPayerInfo.AddPlaceOfBussDetails != null)
                    {
                        if (TPInfo.AddPlaceOfBussDetails.Count > 0)
                        {
                            db.dbAdditionalPlacesOfBusiness.RemoveRange(TPInfo.AddPlaceOfBussDetails);
                            // Clearing the navigation collection keeps it in step with the removed
                            // rows before the save.
                            TPInfo.AddPlaceOfBussDetails.Clear();
                            db.SaveChanges();
                        }
                        foreach (AddlPlaceOfBuss item in _TaxPayerInfo?.AddPlaceOfBussDetails)
                        {
                            // Each incoming row is tied to this taxpayer's key before it is added.
                            item.TPClientId = TPInfo.TPClientId;
                            db.dbAdditionalPlacesOfBusiness.Add(item);
                        }
                        db.SaveChanges();
                    }
                    if (_TaxPayerInfo.AuthPersonDetails != null)
                    {
                        // The PAN of the current default authorized person is read before the old
                        // rows are deleted, so the default can be reapplied to the new rows.
                        var defaultPAN = db.dbAuthorizedPersons.Where(x => x.TPClientId == FormInfo.TaxPayerID && x.SetAsDefault == true).Select(x => x.PAN).FirstOrDefault();

                        if (TPInfo.AuthPersonDetails.Count > 0)
                        {
                            db.dbAuthorizedPersons.RemoveRange(TPInfo.AuthPersonDetails);
                            TPInfo.AuthPersonDetails.Clear();
                            db.SaveChanges();
                        }
                        foreach (AuthorizedPersonDetails item in _TaxPayerInfo?.AuthPersonDetails)
                        {
                            // This check queries the database. Because every added person is saved
                            // at once below, a later entry in the same extracted list with an
                            // already-added PAN is skipped.
                            if (db.dbAuthorizedPersons.Where(x => x.PAN == item.PAN && x.TPClientId == TPInfo.TPClientId).Count() == 0)
                            {
                                item.TPClientId = TPInfo.TPClientId;
                                // Every person added here is given the "DSC" sign type, whatever
                                // the extracted data held.
                                item.SignType = "DSC";
                                // When no default existed before, SetAsDefault keeps the value
                                // that came with the extracted item.
                                if (!string.IsNullOrEmpty(defaultPAN))
                                {
                                    // With a stored default PAN of "ABCDE1234F", only the incoming
                                    // person with that PAN is marked default, and all others are
                                    // set to false.
                                    if ((item?.PAN ?? "") == defaultPAN) // Actual api data - item.PAN
                                    {
                                        item.SetAsDefault = true;
                                    }
                                    else
                                    {
                                        item.SetAsDefault = false;
                                    }

                                }
                                db.dbAuthorizedPersons.Add(item);
                                db.SaveChanges();
                            }
                        }
                    }
                    if (_TaxPayerInfo.BankDetails != null)
                    {
                        if (TPInfo.BankDetails.Count > 0)
                        {
                            db.dbBankDetails.RemoveRange(TPInfo.BankDetails);
                            TPInfo.BankDetails.Clear();
                            db.SaveChanges();
                        }
                        // Bank details are replaced under the same null versus non-null rule as
                        // the additional places of business.
                        foreach (BankDetails item in _TaxPayerInfo?.BankDetails)
                        {
                            item.TPClientId = TPInfo.TPClientId;
                            db.dbBankDetails.Add(item);
                        }
                        db.SaveChanges();
                    }
                    if (_TaxPayerInfo.OtherRegDetails != null)
                    {
                        if (TPInfo.OtherRegDetails.Count > 0)
                        {
                            db.dbOtherRegDetails.RemoveRange(TPInfo.OtherRegDetails);
                            TPInfo.OtherRegDetails.Clear();
                            db.SaveChanges();
                        }
                        // Other registration details are replaced under the same null versus
                        // non-null rule as well.
                        foreach (OtherRegDetails item in _TaxPayerInfo?.OtherRegDetails)
                        {
                            item.TPClientId = TPInfo.TPClientId;
                            db.dbOtherRegDetails.Add(item);
                        }
                        db.SaveChanges();
                    }
                    // HSN/SAC codes are never deleted here; extracted codes are only appended when
                    // the client does not already have them.
                    if (_TaxPayerInfo.TPHsnSac != null)
                    {
                        foreach (TPHsnSac item in _TaxPayerInfo?.TPHsnSac)
                        {
                            // A code is skipped if this client already has a row with the same
                            // Code.
                            if (db.dbTPHsnSac.Where(x => x.Code == item.Code && x.TPClientId == TPInfo.TPClientId).Count() == 0)
                            {
                                item.TPClientId = TPInfo.TPClientId;
                                // Goods codes ("G") take their description from the HSN table, and
                                // service codes ("S") from the SAC table. A code missing from its
                                // table gets "". Any other type gets no lookup, so its description
                                // stays as extracted.
                                if (item.Type == "G")
                                {
                                    item.Description = db.dbHSNCodeDesc.Where(x => x.HSNCode == item.Code).Select(x => x.GoodsDesc).FirstOrDefault() ?? "";
                                }
                                if (string.IsNullOrEmpty(item.Description))
                                {
                                    if (item.Type == "S")
                                    {
                                        item.Description = db.dbSACCodeDesc.Where(x => x.SACCode == item.Code).Select(x => x.ServiceDesc).FirstOrDefault() ?? "";
                                    }
                                }
                                db.dbTPHsnSac.Add(item);
                            }
                        }
                        // All new codes are saved in one call after the loop, unlike authorized
                        // persons, which are saved one at a time.
                        db.SaveChanges();
                    }
                    // Updates the entry in the shared taxpayer list, so the list shows the new
                    // client, branch and trade names without reloading.
                    TPListItem Item = DockingAdapterViewModel.TPviewmodel.TaxPayerList.FirstOrDefault(x => x.TPClientId == TPInfo.TPClientId);
                    Item.ClientName = TPInfo.ClientName;
                    Item.BranchName = TPInfo.BranchName;
                    Item.TradeName = TPInfo.TradeName;

                    // The user is told to reselect the taxpayer to see the refreshed details.
                    MessageBox.Show($"Taxpayer Information extracted successfully.Reselect the TaxPayer to view updated information of {_TaxPayerInfo?.ClientName}");
                    // Setting null first means the next assignment is a change of value, even when
                    // this taxpayer was already selected.
                    DockingAdapterViewModel.TPviewmodel.TPInfo = null;
                    DockingAdapterViewModel.TPviewmodel.TPInfo = TPInfo;
                }
            }
            catch (Exception ex)
            {
                // Unlike the other handler, failures here are shown to the user as well as logged.
                // Earlier saves in this method are not undone.
                MessageBox.Show(ex.Message);
                Logger.Error(ex);
            }

        }
        /// <summary>
        /// Closes the given window; a null window is ignored.
        /// </summary>
        void CloseWindow(Window window)
        {
            if (window != null)
            {
                window.Close();
            }
        }
    }
}
