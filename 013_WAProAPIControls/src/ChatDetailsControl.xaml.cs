/*
 * A user control that fetches the WhatsApp chat list through APIMethods, lets the user tick chats
 * and collect their phone numbers, and shows up to 20 recent text messages of the chosen chat.
 * Each public property is a dependency property whose CLR wrapper also raises
 * INotifyPropertyChanged, and the XAML binds to the control itself through LayoutRoot's
 * DataContext. Every load first runs Shared.IsWhatsAppConnected with WhatsAppBaseURL and does
 * nothing further when not connected. Most failures are swallowed by empty catch blocks; only a
 * failed chat-list request is reported, through ErrorDetail.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;

namespace WAProAPI.Controls
{
	/// <summary>
	/// Interaction logic for ChatDetailsControl.xaml
	/// </summary>
	public partial class ChatDetailsControl : UserControl, INotifyPropertyChanged
	{
		#region DPs

		/// <summary>
		/// String properties default to an empty string and collection properties default to null,
		/// so SelectedNumbers stays null until the add button has been clicked.
		/// </summary>
		public static readonly DependencyProperty WhatsAppBaseURLProperty = DependencyProperty.Register("WhatsAppBaseURL", typeof(string), typeof(ChatDetailsControl), new PropertyMetadata(""));
		public static readonly DependencyProperty ChatDetailsCollectionProperty = DependencyProperty.Register("ChatDetailsCollection", typeof(ObservableCollection<ChatDetails>), typeof(ChatDetailsControl), new PropertyMetadata(null));
        public static readonly DependencyProperty MsgDetailsCollectionProperty = DependencyProperty.Register("MsgDetailsCollection", typeof(ObservableCollection<MessageDetail>), typeof(ChatDetailsControl), new PropertyMetadata(null));
		public static readonly DependencyProperty ErrorDetailProperty = DependencyProperty.Register("ErrorDetail", typeof(string), typeof(ChatDetailsControl), new PropertyMetadata(""));
		public static readonly DependencyProperty SelectedNumbersProperty = DependencyProperty.Register("SelectedNumbers", typeof(List<string>), typeof(ChatDetailsControl), new PropertyMetadata(null));

		#endregion DPs

		#region Properties

		/// <summary>
		/// The setters skip SetValue and the notification when the value is unchanged. WPF bindings
		/// and XAML call SetValue directly, so PropertyChanged is raised only when code assigns
		/// through these wrappers.
		/// </summary>
		public string WhatsAppBaseURL
		{
			get { return (string)GetValue(WhatsAppBaseURLProperty); }
			set {
				if (string.Equals(this.WhatsAppBaseURL, value, StringComparison.Ordinal))
					return;

				SetValue(WhatsAppBaseURLProperty, value);
				OnPropertyChanged("WhatsAppBaseURL");
			}
		}

		public ObservableCollection<ChatDetails> ChatDetailsCollection
		{
			get { return (ObservableCollection<ChatDetails>)GetValue(ChatDetailsCollectionProperty); }
			set {
				// object.Equals compares collections by reference, so assigning a new but
				// identical collection still notifies.
				if (object.Equals(this.ChatDetailsCollection, value))
					return;

				SetValue(ChatDetailsCollectionProperty, value);
				OnPropertyChanged("ChatDetailsCollection");
			}
		}

        public ObservableCollection<MessageDetail> MsgDetailsCollection
        {
            get { return (ObservableCollection<MessageDetail>)GetValue(MsgDetailsCollectionProperty); }
            set {
                if (object.Equals(this.MsgDetailsCollection, value))
                    return;

                SetValue(MsgDetailsCollectionProperty, value);
                OnPropertyChanged("MsgDetailsCollection");
            }
        }

        public string ErrorDetail
		{
			get { return (string)GetValue(ErrorDetailProperty); }
			set {
				if (string.Equals(this.ErrorDetail, value, StringComparison.Ordinal))
					return;

				SetValue(ErrorDetailProperty, value);
				OnPropertyChanged("ErrorDetail");
			}
		}

		public List<string> SelectedNumbers
		{
			get { return (List<string>)GetValue(SelectedNumbersProperty); }
			set {
				if (object.Equals(this.SelectedNumbers, value))
					return;

				SetValue(SelectedNumbersProperty, value);
				OnPropertyChanged("SelectedNumbers");
			}
		}


		#endregion Properties

		#region Constructor
		/// <summary>
		/// With AutoLoadChatDetails true the control acts as a picker: chats load at once and the
		/// button that returns the ticked numbers is shown.
		/// </summary>
		public ChatDetailsControl(bool AutoLoadChatDetails = false)
		{
			try
			{
				// A failure to register the grid library licence is ignored so the control can
				// still be built.
				Syncfusion.Licensing.SyncfusionLicenseProvider.RegisterLicense(SFLicense.SFLicenseKey);
			}
			catch { }
			InitializeComponent();
            LayoutRoot.DataContext = this;
            // This runs inside the constructor, so only a value from the control's own XAML is
            // seen here. A value the host sets or binds later reaches APIMethods.BaseURL through
            // the connection check that runs before each API call. An empty URL leaves the shared
            // BaseURL unchanged.
            if (!string.IsNullOrEmpty(this.WhatsAppBaseURL))
			{
				APIMethods.BaseURL = this.WhatsAppBaseURL;
			}
			if (AutoLoadChatDetails)
				{
				// The task is not awaited, so the constructor returns before the chats arrive and
				// any exception from the load stays in the unobserved task.
				LoadChatDetails();
				btnAddSelectedNumber.Visibility = Visibility.Visible;
			}
			else
			{
				btnAddSelectedNumber.Visibility = Visibility.Hidden;
			}
		}

        #endregion Constructor

        #region Events

        /// <summary>
        /// A checkbox state of null, the indeterminate state, takes the else branch and clears
        /// every selection. If ChatDetailsCollection is null, the exception is caught and nothing
        /// changes.
        /// </summary>
        public void SelectAllCheckedUnchecked(object sender, RoutedEventArgs e)
        {
			try {
                if (((CheckBox)sender).IsChecked == true)
                {
                    foreach (var item in ChatDetailsCollection)
                    {
                        // IsSelected is an integer flag: 1 means ticked and 0 means not ticked.
                        item.IsSelected = 1;
                    }
                }
                else
                {
                    foreach (var item in ChatDetailsCollection)
                    {
                        item.IsSelected = 0;
                    }
                }
            }
            catch { }
        }

       

        private void btnAddSelectedNumber_Click(object sender, RoutedEventArgs e)
        {
            if (ChatDetailsCollection != null)
            {
                // The new list is assigned first, which raises PropertyChanged while it is still
                // empty. Items added in the loop below raise no further notification.
                SelectedNumbers = new List<string>();
                foreach (var item in ChatDetailsCollection)
                {
                    if (item.IsSelected == 1)
                    {
                        SelectedNumbers.Add(item.phoneNumber);
                    }
                }
                // The host window is closed right away, so the caller reads SelectedNumbers from
                // the control after the dialog ends.
                Window.GetWindow(this).Close();
            }
        }
        private async void btnGetChatDetails_Click(object sender, RoutedEventArgs e)
        {
            await LoadChatDetails();
        }

        /// <summary>
        /// On success the whole collection is replaced rather than cleared, and every ticked flag
        /// is reset to 0. If the call succeeds with null data, the old list stays. A disconnected
        /// state leaves both the list and ErrorDetail unchanged.
        /// </summary>
        private async Task LoadChatDetails()
        {
            var obj = await Shared.IsWhatsAppConnected(WhatsAppBaseURL);
            if (obj.connected)
            {
                var result = await APIMethods.GetChatsAsync();
                if (result.success)
                {
                    if (result.data != null)
                    {
                        ChatDetailsCollection = new ObservableCollection<ChatDetails>();
                        foreach (var item in result.data)
                        {
                            var record = new ChatDetails();
                            record.isGroup = item.isGroup;
                            record.IsSelected = 0;
                            record.contactName = item.contactName;
                            record.phoneNumber = item.phoneNumber;
                            record.unreadMessages = item.unreadMessages;

                            ChatDetailsCollection.Add(record);
                        }
                    }
                }
                else
                {
                    // For example, an error "401" with message "Unauthorized" shows as "401 :
                    // Unauthorized".
                    ErrorDetail = $"{result.Error.error} : {result.Error.message}";
                }
            }
        }

		/// <summary>
		/// Each chat is queried one after another for a single message, and that message's body is
		/// stored, or an empty string if the body is null. A failing chat is skipped by the inner
		/// catch, so the rest still update.
		/// </summary>
		private async Task LoadLastMessageReceived()
		{
			try
			{
				var myWAObj = await Shared.IsWhatsAppConnected(WhatsAppBaseURL);
				if (myWAObj.connected == true && ChatDetailsCollection != null && ChatDetailsCollection.Count() > 0)
				{
					// The current collection is captured once, so the loop keeps working on that
					// instance even if the property is replaced while an await is pending.
					var chatDetailsCollection = ChatDetailsCollection;

					foreach (var item in chatDetailsCollection)
					{
                        try
                        {
                            var result = await APIMethods.GetMessagesAsync(item.phoneNumber, true, quantity: 1);
                            if (result?.success == true && result?.data?.messages?.Count() > 0)
                            {
                                item.LastMessageReceived = result?.data?.messages[result.data.messages.Count - 1]?.body ?? "";

                            }
                        }
                        catch { }
                    }
				}
			}
			catch { }
		}




        private async void sfChat_SelectionChanged(object sender, Syncfusion.UI.Xaml.Grid.GridSelectionChangedEventArgs e)
        {
            try
            {
                // The message list is replaced before any check runs, so an unticked load box, a
                // lost connection or an empty result all leave an empty list.
                this.MsgDetailsCollection = new ObservableCollection<MessageDetail>();
                if (this.chkLoadMsg?.IsChecked == true)
                {
                    var myWAObj = await Shared.IsWhatsAppConnected(WhatsAppBaseURL);
                    if(myWAObj.connected==false)
                    {
                        return;
                    }
                    var selectedItem = this.sfChat.CurrentItem as ChatDetails;
                    if (selectedItem != null)
                    {
                        try
                        {
                            // This call is synchronous and fetches at most 20 messages for the
                            // chat that is currently selected in the grid.
                            var oValue = APIMethods.GetMessages(selectedItem.phoneNumber, true, quantity: 20);
                            if (oValue.success && oValue?.data?.messages?.Count() > 0)
                            {
                                // Only messages without base64data are shown. For example, if the
                                // service returns [m0, m1, m2] and only m1 has base64data,
                                // ascending order gives m0, m2 and descending order gives m2, m0.
                                if(this.chkDescndingOrder?.IsChecked==true)
                                {
                                    for (int i = oValue.data.messages.Count - 1; i >= 0 ; i--)
                                    {
                                        if(oValue.data.messages[i].base64data==null)
                                        this.MsgDetailsCollection.Add(oValue.data.messages[i]);
                                    }
                                }
                                else
                                {
                                    foreach (var item in oValue.data.messages)
                                    {
                                        if (item.base64data == null)
                                        this.MsgDetailsCollection.Add(item);
                                    }
                                }
                            }
                        }
                        catch { }
            }
                }
            }
            catch { }
        }

        #endregion Events

        #region INotifyPropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
		/// <summary>
		/// The handler is first copied to a local variable, so an unsubscribe between the null
		/// check and the call cannot leave a null delegate to invoke.
		/// </summary>
		public virtual void OnPropertyChanged(string propertyName)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		#endregion INotifyPropertyChanged
	}
}
