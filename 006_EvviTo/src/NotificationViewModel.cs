/*
 * Backs a small popup that shows a message and a link, both copied from static App values when the
 * instance is created. Later changes to App.PopupMsg or App.PopupLink reach an open popup only if
 * these properties are set again. Closing asks the Caliburn.Micro screen to close and ignores any
 * exception.
 */
namespace EvviTo
{
    using System;
    using NLog;
    using EvviTo.Controls;
    using Notifications.Wpf;
    using Caliburn.Micro;
    using System.ComponentModel;
    using System.Timers;
    using RestSharp;
    using System.Collections.Concurrent;
    using static EvviTo.Controls.GSTR1;
    using Newtonsoft.Json.Linq;

    class NotificationViewModel : Screen, INotifyPropertyChanged
    {

        string _PopupMsg = App.PopupMsg;
        /// <summary>
        /// The value for Popup Message.
        /// </summary>
        public string PopupMsg
        {
            get { return _PopupMsg; }
            set
            {
                // The comparison is ordinal, so a change in letter case alone still counts as a
                // new value and raises a notification.
                if (string.Equals(_PopupMsg, value, StringComparison.Ordinal))
                {
                    return;
                }
                _PopupMsg = value;
                NotifyOfPropertyChange("PopupMsg");
            }
        }

        string _PopupLink = App.PopupLink;
        /// <summary>
        /// The value for Popup Link.
        /// </summary>
        public string PopupLink
        {
            get { return _PopupLink; }
            set
            {
                if (string.Equals(_PopupLink, value, StringComparison.Ordinal))
                {
                    return;
                }
                _PopupLink = value;
                NotifyOfPropertyChange("PopupLink");
            }
        }

        public NotificationViewModel()
        {

        }

        /// <summary>
        /// Closes the NotificationBox.
        /// </summary>
        public void CloseNotification()
        {
            try
            {
                TryClose();
            }
            catch (Exception)
            {


            }
        }

    }
}
