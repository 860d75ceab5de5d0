/*
 * Bindable row for a list of taxpayer clients, holding display names, a client id and an optional
 * token expiry. Each setter returns early on an unchanged value, so bound views refresh only on
 * real edits.
 */
using System;
using System.ComponentModel;

namespace EvviTo
{
    public class TPListItem : INotifyPropertyChanged
    {
        
        private string _clientname; public string ClientName { get { return _clientname; } set { if (string.Equals(_clientname, value, StringComparison.Ordinal)) { return; } _clientname = value; OnPropertyChanged("ClientName"); } }
        private string _tradename; public string TradeName { get { return _tradename; } set { if (string.Equals(_tradename, value, StringComparison.Ordinal)) { return; } _tradename = value; OnPropertyChanged("TradeName"); } }
        private string _branchname; public string BranchName { get { return _branchname; } set { if (string.Equals(_branchname, value, StringComparison.Ordinal)) { return; } _branchname = value; OnPropertyChanged("BranchName"); } }
        private int _tpclientid; public int TPClientId { get { return _tpclientid; } set { if (_tpclientid == value) { return; } _tpclientid = value; OnPropertyChanged("TPClientId"); } }
        /// <summary>
        /// Nullable.Equals treats two nulls as equal and null versus a date as different. Clearing
        /// an already empty expiry raises nothing, while setting a first date raises "TokenExp".
        /// </summary>
        private DateTime? _tokenexp; public DateTime? TokenExp { get { return _tokenexp; } set { if (Nullable.Equals(_tokenexp, value)) { return; } _tokenexp = value; OnPropertyChanged("TokenExp"); } }

        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Copying the handler to a local before checking it means a concurrent unsubscribe cannot
        /// cause a null call.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName) { var propHandler = PropertyChanged; if (propHandler != null) { propHandler(this, new PropertyChangedEventArgs(propertyName)); } }

    }
}
