/*
 * Drives a purchase and renewal dialog. The constructor fills the user ID and password from static
 * license data, the view pushes password edits through PasswordChange, and the action methods open
 * account pages in an external browser process with those values in the query string. Renewal
 * chooses which credentials to send by license type, while purchase chooses by whether a password
 * is present. Every action logs entry and exit, and any exception, such as a failed process start,
 * is logged and swallowed.
 */
namespace EvviTo
{
    using System;
    using System.Web;
    using System.Linq;
    using Caliburn.Micro;
    using System.ComponentModel;
    using EvviTo.Controls;
    using System.Windows.Controls;


    class ProductPurchaseViewModel : Screen, INotifyPropertyChanged
    {
        /// <summary>
        /// The Logger.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(ProductPurchaseViewModel));
        string _RegisteredUserID;
        /// <summary>
        /// The value for Registered User ID.
        /// </summary>
        public string RegisteredUserID
        {
            get { return _RegisteredUserID; }
            set
            {
                if (string.Equals(_RegisteredUserID, value, StringComparison.Ordinal))
                {
                    return;
                }
                _RegisteredUserID = value;
                NotifyOfPropertyChange("RegisteredUserID");
            }
        }

        string _Password;
        /// <summary>
        /// The value for Password.
        /// </summary>
        public string Password
        {
            get { return _Password; }
            set
            {
                if (string.Equals(_Password, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Password = value;
                NotifyOfPropertyChange("Password");
            }
        }
        /// <summary>
        /// Initializes the login details from the license.
        /// </summary>
        public ProductPurchaseViewModel()
        {
            try
            {
                Logger.Debug("Entered Constructor");
                // Single-user and multi-user licenses identify the user by the license user ID,
                // while every other type falls back to the registered email ID. The password comes
                // from the license in both branches.
                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    RegisteredUserID = App.LicenseUserId;
                    Password = App.LicensePWD;
                }
                else
                {
                    RegisteredUserID = App.strRegisteredEmailID;
                    Password = App.LicensePWD;
                }
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Password Convert
        /// </summary>
        /// <param name="Pwd"></param>
        public void PasswordChange(object Pwd)
        {
            try
            {
                // The direct cast means a non-PasswordBox argument throws InvalidCastException,
                // and a null argument throws on the next line. Both are logged and leave Password
                // unchanged. The box is read in code because PasswordBox.Password cannot be
                // data-bound.
                var obj = (PasswordBox)Pwd;
                Password = obj.Password;

            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        public void CloseForm()
        {
            try
            {
                Logger.Debug("Entered CloseForm");
                TryClose();
                Logger.Debug("Exited ProductDemo");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Pay Using Payment Gateway.
        /// </summary>
        public void PayUsingPaymentGateway()
        {
            try
            {
                Logger.Debug("Entered PayUsingPaymentGateway");
                // The browser is started by executable name, so the shell must be able to resolve
                // it. If it cannot, Process.Start throws and the error is only logged.
                System.Diagnostics.Process.Start("chrome.exe", "https://shop.example/");
                Logger.Debug("Exited PayUsingPaymentGateway");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }


        /// <summary>
        /// Login And Renewal
        /// </summary>
        public void LoginAndRenewal()
        {
            try
            {
                Logger.Debug("Entered LoginAndRenewal");
                // Single-user and multi-user licenses get the password added to the login query,
                // while other license types send only the user name.
                if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
                {
                    // HttpUtility.UrlEncode escapes each value for the query string, turning
                    // spaces into '+' and reserved characters into percent codes. For example, "a
                    // b&c" becomes "a+b%26c", so it cannot split into extra parameters.
                    System.Diagnostics.Process.Start("chrome.exe", "https://crm.example/CRM/Account/Login?username=" + HttpUtility.UrlEncode(RegisteredUserID) + "&UserPassword=" + HttpUtility.UrlEncode(Password) + "&Returnurl=https://products.example/user/renewalrequest");
                }
                else
                {
                    System.Diagnostics.Process.Start("chrome.exe", "https://crm.example/CRM/Account/Login?username=" + HttpUtility.UrlEncode(RegisteredUserID) + "&Returnurl=https://products.example/user/renewalrequest");

                }

                Logger.Debug("Exited LoginAndRenewal");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }

        /// <summary>
        /// Login And Purchase.
        /// </summary>
        public void LoginAndPurchase()
        {
            try
            {
                Logger.Debug("Entered LoginAndPurchase");
                // Unlike LoginAndRenewal, this branches on the password itself: a null or empty
                // password omits the parameter regardless of license type.
                if (!string.IsNullOrEmpty(Password))
                {
                    System.Diagnostics.Process.Start("chrome.exe", "https://crm.example/CRM/Account/Login?username=" + HttpUtility.UrlEncode(RegisteredUserID) + "&UserPassword=" + HttpUtility.UrlEncode(Password) + "&Returnurl=https://products.example/user/productpurchase");
                }
                else
                {
                    System.Diagnostics.Process.Start("chrome.exe", "https://crm.example/CRM/Account/Login?username=" + HttpUtility.UrlEncode(RegisteredUserID) + "&Returnurl=https://products.example/user/productpurchase");
                }
                Logger.Debug("Exited LoginAndPurchase");
            }
            catch (Exception ex)
            {
                Logger.Error(ex);
            }
        }
    }
}
