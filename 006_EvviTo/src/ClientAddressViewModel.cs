/*
 * Shows the client's registered address in a Caliburn.Micro screen and closes the screen in
 * several cases. The constructor starts GetClientAddressDetails, which fetches the address from a
 * licence web API, stores it in the shared App.clientAddrDetail and copies its fields into the
 * bound properties. The screen closes when the record's LastUpdatedOn is after a fixed cutoff,
 * when the API reports a status other than "1", or when the reply is empty. The cutoff is checked
 * both after the fetch and when the view loads, so it applies in whichever order the two happen.
 * Otherwise the user can open the web profile page or cancel.
 */
using Caliburn.Micro;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;
using System.Threading.Tasks;
using System.Windows;
using EvviTo.Controls;
using static EvviTo.App;

namespace EvviTo
{
    internal class ClientAddressViewModel : Screen, INotifyPropertyChanged
    {
        private static NLogLogger Logger = new NLogLogger(typeof(ClientAddressViewModel));
        private string _CompanyName;

        public string CompanyName
        {
            get { return _CompanyName; }
            set
            {
                if (string.Equals(_CompanyName, value, StringComparison.Ordinal)) return;
                _CompanyName = value;
                NotifyOfPropertyChange(() => CompanyName);
            }
        }

        private string _ContactPerson;

        public string ContactPerson
        {
            get { return _ContactPerson; }
            set
            {
                if (string.Equals(_ContactPerson, value, StringComparison.Ordinal)) return;
                _ContactPerson = value;
                NotifyOfPropertyChange(() => ContactPerson);
            }
        }

        private string _Address;

        public string Address
        {
            get { return _Address; }
            set
            {
                if (string.Equals(_Address, value, StringComparison.Ordinal)) return;
                _Address = value;
                NotifyOfPropertyChange(() => Address);
            }
        }
        private string _City;

        public string City
        {
            get { return _City; }
            set
            {
                if (string.Equals(_City, value, StringComparison.Ordinal)) return;
                _City = value;
                NotifyOfPropertyChange(() => City);
            }
        }
        private string _Pin;

        public string Pin
        {
            get { return _Pin; }
            set
            {
                if (string.Equals(_Pin, value, StringComparison.Ordinal)) return;
                _Pin = value;
                NotifyOfPropertyChange(() => Pin);
            }
        }
        private string _State;

        public string State
        {
            get { return _State; }
            set
            {
                if (string.Equals(_State, value, StringComparison.Ordinal)) return;
                _State = value;
                NotifyOfPropertyChange(() => State);
            }
        }


        public ClientAddressViewModel()
        {
            try
            {
                // The returned Task is not awaited, so this try only sees exceptions thrown before
                // the method's first await; later failures are logged by the method's own catch.
                GetClientAddressDetails();
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }


        }

        protected override void OnViewLoaded(object view)
        {
            base.OnViewLoaded(view);
            try
            {
                if (App.clientAddrDetail != null)
                {
                    // LastUpdatedOn is compared with a fixed cutoff parsed as dd-MM-yyyy with the
                    // invariant culture, and any later value closes the screen.
                    if (App.clientAddrDetail.LastUpdatedOn != null && App.clientAddrDetail.LastUpdatedOn > DateTime.ParseExact("10-11-2023", "dd-MM-yyyy", CultureInfo.InvariantCulture))
                    {
                       TryClose();
                    }
                }
            }
            catch { }

        }

        public async Task GetClientAddressDetails()
        {
            try
            {
                // The short delay makes the method yield before doing any work, so the constructor
                // returns first and the rest runs as a continuation.
                await Task.Delay(20);
                Logger.Debug("Entered GetClientAddressDetails");
                // The protocol is set process-wide on ServicePointManager, so it also applies to
                // other requests made after this call.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                var apiurl = "https://products.example/API/LicenseV2/GetRegisteredAddressDetails?" + "UserID=" + System.Web.HttpUtility.UrlEncode(App.LicenseUserId);
                APIResp rslt = new APIResp();
                // App.clientAddrDetail is replaced by an empty instance before the request, so a
                // request that throws or is rejected leaves that empty object rather than earlier
                // data.
                App.clientAddrDetail = new ClientAddressDetails();
                using (var client = new WebClient())
                {
                    // DownloadStringTaskAsync is awaited, so the calling thread is not blocked
                    // while the server replies.
                    string resp = await client.DownloadStringTaskAsync(apiurl);
                    if (!string.IsNullOrEmpty(resp))
                    {
                        // The reply is an APIResp envelope whose Data field holds a second JSON
                        // string, which is deserialized into ClientAddressDetails only when
                        // Status_cd is "1".
                        rslt = JsonConvert.DeserializeObject<APIResp>(resp);
                        if (rslt.Status_cd == "1")
                        {
                            App.clientAddrDetail = JsonConvert.DeserializeObject<ClientAddressDetails>(rslt.Data);
                            if (App.clientAddrDetail != null)
                            {
                                CompanyName = App.clientAddrDetail.CompanyName;
                                ContactPerson = App.clientAddrDetail.ContactPerson;
                                Address = App.clientAddrDetail.Address;
                                City = App.clientAddrDetail.City;
                                Pin = App.clientAddrDetail.Pin;
                                State = App.clientAddrDetail.State;
                            }
                            if (App.clientAddrDetail.LastUpdatedOn != null && App.clientAddrDetail.LastUpdatedOn > DateTime.ParseExact("10-11-2023", "dd-MM-yyyy", CultureInfo.InvariantCulture))
                            {
                                TryClose();
                            }
                        }
                        else
                        {
                            // Any status other than "1" closes the screen without filling the
                            // fields.
                            TryClose();
                        }
                    }
                    else
                    {
                        TryClose();
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }        

        public async void ConfirmAddressDetails()
        {
            try {
                // Launches an external browser on a login page, passing the URL-encoded licence
                // user ID and password plus a return address for the client profile page.
                ProcessStartInfo startInfo = new ProcessStartInfo
                {
                    FileName = "chrome.exe",
                    Arguments = "https://crm.example/CRM/Account/Login?username=" + System.Web.HttpUtility.UrlEncode(App.LicenseUserId) + "&UserPassword=" + System.Web.HttpUtility.UrlEncode(App.LicensePWD) + "&Returnurl=https://crm.example/user/ClientProfile"
                };
                Process.Start(startInfo);
                // The screen closes only after Process.Start succeeds; if the browser cannot be
                // started, the empty catch leaves the screen open.
                TryClose();
            }
            catch { }

        }

        public void CancelDetails()
        {
            try
            {
                TryClose();
            }
            catch (Exception ex)
            {

            }
        }
    }
}
