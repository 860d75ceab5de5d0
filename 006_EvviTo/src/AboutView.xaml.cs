/*
 * Code-behind for an about panel with three button handlers that report their results through
 * message boxes. BrowsePath opens the application folder in Explorer. UpdateLicense sends the
 * TPCRN and location held on App to a SOAP licensing service and searches the returned ProductInfo
 * elements for one whose site key matches a locally stored key and whose product name names an
 * accepted financial year. It then writes that entry's values, encrypted, to the stored license
 * row and copies them into App's static license fields. DeleteLicense removes license rows chosen
 * by encrypted location, and all registration rows when a license user id is set.
 */
using System;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Xml;
using EvviTo.Controls;
using EvviTo.TaxProLicense;

namespace EvviTo
{
    /// <summary>
    /// Interaction logic for AboutView.xaml
    /// </summary>
    public partial class AboutView : UserControl
    {
        public AboutView()
        {
            InitializeComponent();
        }

        private void BrowsePath(object sender, RoutedEventArgs e)
        {
            // Opens Explorer at the executable's base directory so the user can see the installed
            // files.
            Process.Start("explorer.exe", AppDomain.CurrentDomain.BaseDirectory);
        }

        /// <summary>
        /// Any exception from the service call, the XML parsing or the database save is caught at
        /// the end and its message shown; nothing is rethrown.
        /// </summary>
        public void UpdateLicense(object sender, RoutedEventArgs e)
        {
            if (String.IsNullOrEmpty(App.LicenseTPCRN))
                MessageBox.Show("License can be updated only you are License User.");

            try
            {
                GetLicenseFileSoapClient soapClient = new GetLicenseFileSoapClient();
                // The service returns an XElement; it is read into an XmlElement so the DOM
                // GetElementsByTagName lookups below can be used on it.
                System.Xml.Linq.XElement DataResult = soapClient.GetLicenseFile(App.LicenseTPCRN, App.LicenseLocation);
                XmlElement xmlDoc = new XmlDocument().ReadNode(DataResult.CreateReader()) as XmlElement;

                string OnlineSiteKey = ""; string OnlineProductName = ""; string OnlineUnlimitedFlag = ""; string OnlineClientPCName = "";
                string SiteKey = App.LicenseSiteKey;
                bool IsLicenseValid = false;
                // Only the first Response element's text is compared. Any other text takes the "No
                // Records found" branch, and because IsLicenseValid then stays false, the "Product
                // Not found" message follows it.
                if(xmlDoc.GetElementsByTagName("Response").Item(0).InnerText == "Records found")
                {
                    int i;
                    // The stored site key may hold several comma-separated keys, each trimmed
                    // before comparison; "AB12, CD34" gives "AB12" and "CD34".
                    string[] SitekeysArr = SiteKey.Split(',');
                    // The four Online values are overwritten on every pass, so after the loop they
                    // hold either the entry that broke out as valid or the last entry examined.
                    for (i = 0; i < xmlDoc.GetElementsByTagName("ProductInfo").Count; i++)
                    {
                        OnlineSiteKey = xmlDoc.GetElementsByTagName("ProductInfo").Item(i)["SiteKey"].InnerText;
                        OnlineProductName = xmlDoc.GetElementsByTagName("ProductInfo").Item(i)["ProductName"].InnerText;
                        OnlineClientPCName = xmlDoc.GetElementsByTagName("ProductInfo").Item(i)["ClientPCName"].InnerText;
                        OnlineUnlimitedFlag = xmlDoc.GetElementsByTagName("ProductInfo").Item(i)["UnlimitedFlag"].InnerText;

                        bool match = false;

                        foreach (string siteKeyItem in SitekeysArr)
                        {
                            // Contains is a substring test: an online key "XAB12Y" matches the
                            // local key "AB12". An empty entry, as from a trailing comma, trims to
                            // "" and is contained in every string.
                            if (OnlineSiteKey.Contains(siteKeyItem.Trim()) && !match)
                            {
                                match = true;
                                break;
                            }
                        }
                        if (match == false)
                        {
                            if(OnlineSiteKey == "" || SiteKey == "")
                            MessageBox.Show("Sitekey Not Match in TaxPro Record");
                        }
                        if (match == false)
                        {
                            MessageBox.Show("Sitekey Not Match in TaxPro Record");
                        }
                        else if ((match == true) && (OnlineProductName.StartsWith("EvviTo")))
                        {
                            if (OnlineProductName.Contains(App.LicenseFY) || OnlineProductName.Contains("2017-2018") || OnlineProductName.Contains("2018-2019") || OnlineProductName.Contains("2019-2020") || OnlineProductName.Contains("2020-2021") || OnlineProductName.Contains("2021-2022"))
                            {
                                IsLicenseValid = true;
                                // Breaking here keeps this entry's Online values, which are the
                                // ones saved below.
                                break;
                            }
                        }
                    }
                }
                else
                {
                    MessageBox.Show("No Records found");
                }

                if(IsLicenseValid == true)
               {
                    using (var db = new MainContext())
                    {
                        string EncryptedTPCRN = Shared.EncryptString(App.LicenseTPCRN);
                        string EncryptedLocationCode = Shared.EncryptString(App.LicenseLocation);
                        // The stored TPCRN column is compared with a freshly encrypted copy, so
                        // the row is found only when encrypting the same text yields the same
                        // result.
                        LicenseDetails updRecord = db.dbLicenseDetails.FirstOrDefault(x => x.TPCRN == EncryptedTPCRN);
                        updRecord.ProductName = Shared.EncryptString(OnlineProductName);
                        updRecord.UnlimitedClientFlag = Shared.EncryptString(OnlineUnlimitedFlag);
                        updRecord.SiteKey = Shared.EncryptString(OnlineSiteKey);
                        db.Entry(updRecord).State = System.Data.Entity.EntityState.Modified; db.SaveChanges();

                        // App.LicenseFY takes the first listed year found in the product name,
                        // checked oldest first; "… 2019-2020" gives "2019-2020". If none is found,
                        // as when the name matched through App.LicenseFY alone, the value is left
                        // as it was.
                        if (OnlineProductName.Contains("2017-2018"))
                            App.LicenseFY = "2017-2018";
                        else if (OnlineProductName.Contains("2018-2019"))
                            App.LicenseFY = "2018-2019";
                        else if (OnlineProductName.Contains("2019-2020"))
                            App.LicenseFY = "2019-2020";
                        else if (OnlineProductName.Contains("2020-2021"))
                            App.LicenseFY = "2020-2021";
                        else if (OnlineProductName.Contains("2021-2022"))
                            App.LicenseFY = "2021-2022";

                        // An unlimited flag of exactly "1" selects multiuser; any other text,
                        // including empty, selects single user.
                        if (OnlineUnlimitedFlag == "1")
                            App.LicenseVersion = App.LicenseTypes.Multiuser;
                        else
                            App.LicenseVersion = App.LicenseTypes.SingleUser;

                        App.LicenseSiteKey = OnlineSiteKey;

                    MessageBox.Show("Your License Updated for " + OnlineProductName + " Successfully. Reopen the software to view updated license.");
                    }
               }
                else
                {
                    MessageBox.Show("Product Not found in TaxPro Records");
                }
            }
            catch(Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// The try encloses the awaits, so failures in the asynchronous saves are still caught and
        /// shown.
        /// </summary>
        private async void DeleteLicense(object sender, RoutedEventArgs e)
        {
            try
            {
                using (var db = new MainContext())
                {
                    var lstLicenseDetails = new System.Collections.Generic.List<LicenseDetails>();
                    // With a location set, rows whose encrypted Location contains the encrypted
                    // current location are chosen; if none match, or no location is set, every row
                    // with a non-empty Location is chosen.
                    if (App.LicenseLocation != "")
                    {
                        string EncryptedLocationCode = Shared.EncryptString(App.LicenseLocation);
                        lstLicenseDetails = db.dbLicenseDetails.Where(x => x.Location.Contains(EncryptedLocationCode)).ToList();
                        if (lstLicenseDetails.Count() == 0)
                        {
                            lstLicenseDetails = db.dbLicenseDetails.Where(x => x.Location != "").ToList();
                        }
                    }
                    else
                    {
                        lstLicenseDetails = db.dbLicenseDetails.Where(x => x.Location != "").ToList();
                    }
                    if (lstLicenseDetails.Count() >= 0)
                    {
                        // An empty list removes nothing, and the save then writes no changes.
                        db.dbLicenseDetails.RemoveRange(lstLicenseDetails);
                        await db.SaveChangesAsync();
                    }

                    // Registration rows are cleared only when a license user id is set, and then
                    // every row in that table goes, not only that user's.
                    if (!string.IsNullOrEmpty(App.LicenseUserId))
                    {
                        var objRegistrationDetails = db.dbLicenseRegistrationDetails;
                        var lstlicDetail = objRegistrationDetails.ToList();
                        if (lstlicDetail != null)
                        {
                            // Both branches leave the table empty; with zero rows nothing is
                            // removed or saved.
                            if (lstlicDetail.Count > 1)
                            {
                                db.dbLicenseRegistrationDetails.RemoveRange(lstlicDetail);
                                await db.SaveChangesAsync();
                            }
                            else if (lstlicDetail.Count == 1)
                            {
                                db.dbLicenseRegistrationDetails.Remove(lstlicDetail.FirstOrDefault());
                                await db.SaveChangesAsync();
                            }
                        }
                    }
                }
                // Reached only after every save succeeded; any failure jumps to the catch instead.
                MessageBox.Show("License Deleted Successfully");
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
    }
}
