/*
 * Converts taxpayer records between a JSON shape with short field names and a change-notifying
 * entity mapped to two cache tables. It also declares the event-argument classes that carry
 * payloads to handlers. ExtractSearchTaxPayerFromJSon copies a parsed JSON record into the entity:
 * the activity list becomes one comma-joined string, and the primary and additional addresses
 * become a fresh list of business places. AssignGSTINMasterToJson takes the reverse path. The
 * entity and the message event args share one notification pattern: setters raise PropertyChanged
 * only on a real change, and handlers are added and removed through a lock-free compare-and-swap
 * loop.
 */
using System;
using System.Linq;
using EvviTo;

namespace EvviTo.Core
{
    // GSTIN MASTER CACHE
    public class GSTINMasterCache
    {
        /// <summary>
        /// Fills an existing entity in place rather than returning a new one, so the caller holds
        /// both objects and decides when to persist. The key InfoId and each place's AddressId and
        /// InfoId are not touched here.
        /// </summary>
        public static void ExtractSearchTaxPayerFromJSon(JsonModels.SearchTaxpayerJson jSearchTP, SearchTaxPayerDBModel searchTP)
        {
            // Scalar fields are copied exactly as they are, nulls included. Unlike
            // AssignGSTINMasterToJson, this direction applies no empty-string defaults.
            searchTP.GSTIN = jSearchTP.gstin;
            searchTP.BusinessLegalName = jSearchTP.lgnm;
            searchTP.StateJurisdiction = jSearchTP.stj;
            searchTP.StateJurisdictionCode = jSearchTP.stjCd;
            searchTP.CentreJurisdictionCode = jSearchTP.ctjCd;
            searchTP.CentreJurisdiction = jSearchTP.ctj;
            searchTP.RegistrationDate = jSearchTP.rgdt;
            searchTP.TaxPayerType = jSearchTP.dty;
            searchTP.BusinessConstitution = jSearchTP.ctb;
            searchTP.TradeName = jSearchTP.tradeNam;
            searchTP.LastUpdate = jSearchTP.lstupdt;
            // Any exception while building the joined string is swallowed, so BusinessActivity
            // keeps its earlier value and the rest of the copy still runs.
            try
            {
                if (jSearchTP is object && jSearchTP.nba is object)
                {
                    // Flattens the activity list into one string, e.g. ["Retail", "Office"]
                    // becomes "Retail,Office", which AssignGSTINMasterToJson later splits back on
                    // commas. When nba is null the property is left unassigned.
                    searchTP.BusinessActivity = string.Join(",", jSearchTP?.nba?.ToArray());
                }
            }
            catch
            {
            }

            searchTP.GSTINStatus = jSearchTP.sts;
            searchTP.CancellationDate = jSearchTP.cxdt;
            // Assigning a new collection drops any places the entity held before. Because the
            // setter compares by reference, this always raises PropertyChanged for
            // lstPlaceOfBusiness. The primary place, if present, is added first, then the
            // additional ones in JSON order.
            searchTP.lstPlaceOfBusiness = new System.Collections.ObjectModel.ObservableCollection<SearchTaxPayerDBModel.BusinessPlace>();
            if (jSearchTP.pradr is object) // add primary
            {
                var p = new SearchTaxPayerDBModel.BusinessPlace();
                p.BusinessPlaceType = "Primary";
                // Each address part falls back to an empty string, so a missing addr object yields
                // a place whose address fields are all "" rather than null.
                p.BuildingName = jSearchTP?.pradr?.addr?.bnm ?? "";
                p.Location = jSearchTP?.pradr?.addr?.loc ?? "";
                p.FloorNumber = jSearchTP?.pradr?.addr?.flno ?? "";
                p.BuildingDoorNo = jSearchTP?.pradr?.addr?.bno ?? "";
                p.Street = jSearchTP?.pradr?.addr?.st ?? "";
                p.City = jSearchTP?.pradr?.addr?.city ?? "";
                p.District = jSearchTP?.pradr?.addr?.dst ?? "";
                p.StateCode = jSearchTP?.pradr?.addr?.stcd ?? "";
                p.PinCode = jSearchTP?.pradr?.addr?.pncd ?? "";
                p.Lattitude = jSearchTP?.pradr?.addr?.lt ?? "";
                p.Longitude = jSearchTP?.pradr?.addr?.lg ?? "";
                // Nature of trade is handled differently. It stays null when ntr is absent, and
                // its commas become line breaks, so "Retail,Wholesale" is stored as two lines.
                // AssignGSTINMasterToJson turns the line breaks back into commas.
                p.NatureofTrade = jSearchTP?.pradr?.ntr?.Replace(",", Environment.NewLine);
                searchTP.lstPlaceOfBusiness.Add(p);
            }

            if (jSearchTP.adadr is object) // add additional
            {
                // Each additional address becomes one place tagged "Additional". The tag strings
                // "Primary" and "Additional" are what AssignGSTINMasterToJson filters on, so they
                // must match exactly.
                foreach (JsonModels.SearchTaxpayerJson.Adadr z in jSearchTP.adadr)
                {
                    var x = new SearchTaxPayerDBModel.BusinessPlace();
                    // Same defaults as the primary place: every address part is "" when addr is
                    // missing.
                    x.BuildingName = z.addr?.bnm ?? "";
                    x.BusinessPlaceType = "Additional";
                    x.FloorNumber = z.addr?.flno ?? "";
                    x.BuildingDoorNo = z.addr?.bno??"";
                    x.Street = z.addr?.st??"";
                    x.City = z.addr?.city??"";
                    x.Location = z.addr?.loc??"";
                    x.District = z.addr?.dst??"";
                    x.StateCode = z.addr?.stcd??"";
                    x.PinCode = z.addr?.pncd??"";
                    x.Lattitude = z.addr?.lt??"";
                    x.Longitude = z.addr?.lg??"";
                    // Same nature-of-trade conversion as the primary place: commas become line
                    // breaks, and null stays null.
                    x.NatureofTrade = z?.ntr?.Replace(",", Environment.NewLine);
                    searchTP.lstPlaceOfBusiness.Add(x);
                }
            }
        }

        /// <summary>
        /// Writes the entity back into the JSON shape, overwriting the target's fields. Every
        /// string field defaults to "", so this method never writes null scalars.
        /// </summary>
        public static void AssignGSTINMasterToJson(JsonModels.SearchTaxpayerJson jSearchTP, SearchTaxPayerDBModel searchTP)
        {
            jSearchTP.gstin = searchTP.GSTIN??"";
            jSearchTP.lgnm = searchTP.BusinessLegalName??"";
            jSearchTP.stj = searchTP.StateJurisdiction??"";
            jSearchTP.stjCd = searchTP.StateJurisdictionCode??"";
            jSearchTP.ctjCd = searchTP.CentreJurisdictionCode??"";
            jSearchTP.ctj = searchTP.CentreJurisdiction??"";
            jSearchTP.rgdt = searchTP.RegistrationDate??"";
            jSearchTP.dty = searchTP.TaxPayerType??"";
            jSearchTP.ctb = searchTP.BusinessConstitution??"";
            jSearchTP.tradeNam = searchTP.TradeName??"";
            jSearchTP.lstupdt = searchTP.LastUpdate??"";
            // Splitting rebuilds the list made by ExtractSearchTaxPayerFromJSon. A null or empty
            // BusinessActivity gives a list holding one empty string, not an empty list. An
            // activity that itself contained a comma comes back as two entries.
            jSearchTP.nba = new System.Collections.Generic.List<string>((searchTP.BusinessActivity ?? "").Split(','));
            jSearchTP.sts = searchTP.GSTINStatus??"";
            jSearchTP.cxdt = searchTP.CancellationDate??"";
            // Only the first place whose type is exactly "Primary" (case-sensitive) is written,
            // and later primary places are ignored. When there is none, pradr keeps whatever it
            // held before.
            var primaryplace = searchTP.lstPlaceOfBusiness.FirstOrDefault(x => x.BusinessPlaceType == "Primary");
            if (primaryplace is object)
            {
                // Fresh pradr and addr objects are built each time, so no fields from an earlier
                // primary address on this JSON object survive.
                jSearchTP.pradr = new JsonModels.SearchTaxpayerJson.Pradr();
                jSearchTP.pradr.addr = new JsonModels.SearchTaxpayerJson.Pradr.Addr();
                jSearchTP.pradr.addr.bnm = primaryplace.BuildingName??"";
                jSearchTP.pradr.addr.flno = primaryplace.FloorNumber??"";
                jSearchTP.pradr.addr.bno = primaryplace.BuildingDoorNo??"";
                jSearchTP.pradr.addr.st = primaryplace.Street??"";
                jSearchTP.pradr.addr.city = primaryplace.City??"";
                jSearchTP.pradr.addr.dst = primaryplace.District??"";
                jSearchTP.pradr.addr.stcd = primaryplace.StateCode??"";
                jSearchTP.pradr.addr.pncd = primaryplace.PinCode??"";
                jSearchTP.pradr.addr.lt = primaryplace.Lattitude??"";
                jSearchTP.pradr.addr.lg = primaryplace.Longitude??"";
                jSearchTP.pradr.addr.loc = primaryplace.Location??"";
                // Line breaks added on the way in go back to commas, e.g. two lines "Retail" and
                // "Wholesale" give "Retail,Wholesale". A null value becomes "".
                jSearchTP.pradr.ntr = (primaryplace.NatureofTrade ?? "").Replace(Environment.NewLine, ",");
            }

            // Places whose type is neither "Primary" nor "Additional" appear in neither output, so
            // they are lost in this direction.
            var additionalplace = searchTP.lstPlaceOfBusiness.Where(x => x.BusinessPlaceType == "Additional").ToList();
            if (additionalplace is object)
            {
                // adadr is always replaced with a new list. With no additional places the JSON
                // gets an empty list rather than keeping old entries.
                jSearchTP.adadr = new System.Collections.Generic.List<JsonModels.SearchTaxpayerJson.Adadr>();
                foreach (SearchTaxPayerDBModel.BusinessPlace x in additionalplace)
                {
                    // A new Adadr and Addr pair is made for each place, so list entries share no
                    // objects.
                    var d = new JsonModels.SearchTaxpayerJson.Adadr();
                    d.addr = new JsonModels.SearchTaxpayerJson.Adadr.Addr();
                    d.addr.bnm = x.BuildingName??"";
                    d.addr.flno = x.FloorNumber??"";
                    d.addr.bno = x.BuildingDoorNo??"";
                    d.addr.st = x.Street??"";
                    d.addr.city = x.City??"";
                    d.addr.dst = x.District??"";
                    d.addr.stcd = x.StateCode??"";
                    d.addr.pncd = x.PinCode??"";
                    d.addr.lt = x.Lattitude??"";
                    d.addr.lg = x.Longitude??"";
                    d.addr.loc = x.Location??"";
                    d.ntr = (x.NatureofTrade ?? "").Replace(Environment.NewLine, ",");
                    jSearchTP.adadr.Add(d);
                }
            }
        }

        /// <summary>
        /// Entity mapped to the GSTINMasterCache table. Each settable property raises
        /// PropertyChanged, so bound views update while ExtractSearchTaxPayerFromJSon fills it.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("GSTINMasterCache")]
        public class SearchTaxPayerDBModel : System.ComponentModel.INotifyPropertyChanged
        {
            private int _infoId;

            /// <summary>
            /// Primary key of the cache row. The business place rows carry this value in their own
            /// InfoId to point back to it.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Key()]
            public int InfoId
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _infoId;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    // Assigning the value already held returns early and raises no notification.
                    if (_infoId == value)
                    {
                        return;
                    }

                    _infoId = value;
                    OnPropertyChanged("InfoId");
                }
            }

            private string _stateJurisdictionCode;

            public string StateJurisdictionCode
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _stateJurisdictionCode;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    // The string setters compare ordinally, so a change of letter case alone, e.g.
                    // "ab" to "AB", counts as a change and notifies. Null to null does not notify.
                    if (string.Equals(_stateJurisdictionCode, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _stateJurisdictionCode = value;
                    OnPropertyChanged("StateJurisdictionCode");
                }
            }

            private string _businessLegalName;

            public string BusinessLegalName
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _businessLegalName;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_businessLegalName, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _businessLegalName = value;
                    OnPropertyChanged("BusinessLegalName");
                }
            }

            private string _stateJurisdiction;

            public string StateJurisdiction
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _stateJurisdiction;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_stateJurisdiction, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _stateJurisdiction = value;
                    OnPropertyChanged("StateJurisdiction");
                }
            }

            private string _taxPayerType;

            public string TaxPayerType
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _taxPayerType;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_taxPayerType, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _taxPayerType = value;
                    OnPropertyChanged("TaxPayerType");
                }
            }

            private string _cancellationDate;

            public string CancellationDate
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _cancellationDate;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_cancellationDate, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _cancellationDate = value;
                    OnPropertyChanged("CancellationDate");
                }
            }

            private string _gstin;

            public string GSTIN
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _gstin;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_gstin, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _gstin = value;
                    OnPropertyChanged("GSTIN");
                }
            }

            private string _businessActivity;

            public string BusinessActivity
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _businessActivity;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_businessActivity, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _businessActivity = value;
                    OnPropertyChanged("BusinessActivity");
                }
            }

            private string _lastUpdate;

            public string LastUpdate
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _lastUpdate;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_lastUpdate, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _lastUpdate = value;
                    OnPropertyChanged("LastUpdate");
                }
            }

            private string _registrationDate;

            public string RegistrationDate
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _registrationDate;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_registrationDate, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _registrationDate = value;
                    OnPropertyChanged("RegistrationDate");
                }
            }

            private string _businessConstitution;

            public string BusinessConstitution
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _businessConstitution;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_businessConstitution, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _businessConstitution = value;
                    OnPropertyChanged("BusinessConstitution");
                }
            }

            private string _tradeName;

            public string TradeName
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _tradeName;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_tradeName, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _tradeName = value;
                    OnPropertyChanged("TradeName");
                }
            }

            private string _gstinStatus;

            public string GSTINStatus
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _gstinStatus;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_gstinStatus, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _gstinStatus = value;
                    OnPropertyChanged("GSTINStatus");
                }
            }

            private string _centreJurisdictionCode;

            public string CentreJurisdictionCode
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _centreJurisdictionCode;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_centreJurisdictionCode, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _centreJurisdictionCode = value;
                    OnPropertyChanged("CentreJurisdictionCode");
                }
            }

            private string _centreJurisdiction;

            public string CentreJurisdiction
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _centreJurisdiction;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    if (string.Equals(_centreJurisdiction, value, System.StringComparison.Ordinal))
                    {
                        return;
                    }

                    _centreJurisdiction = value;
                    OnPropertyChanged("CentreJurisdiction");
                }
            }

            private System.Collections.ObjectModel.ObservableCollection<BusinessPlace> _placesOfBusiness;

            /// <summary>
            /// Marks InfoId as the foreign key joining these places to their parent row. Being
            /// virtual, the property can be overridden by a derived proxy type.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.ForeignKey("InfoId")]
            public virtual System.Collections.ObjectModel.ObservableCollection<BusinessPlace> lstPlaceOfBusiness
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                get
                {
                    return _placesOfBusiness;
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                set
                {
                    // object.Equals on two collections compares references, so assigning a
                    // different collection with identical items still notifies.
                    if (object.Equals(_placesOfBusiness, value))
                    {
                        return;
                    }

                    _placesOfBusiness = value;
                    OnPropertyChanged("lstPlaceOfBusiness");
                }
            }

            /// <summary>
            /// Custom accessors keep subscribers in _propertyChangedHandler, which
            /// OnPropertyChanged reads.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                [System.Diagnostics.DebuggerNonUserCode()]
                add
                {
                    // Lock-free add: read the current delegate, build a combined one, and swap it
                    // in only if the field still holds what was read. If another thread changed
                    // it, CompareExchange returns the newer delegate and the loop retries with it.
                    System.ComponentModel.PropertyChangedEventHandler p = _propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler s;
                    do
                    {
                        s = p;
                        System.ComponentModel.PropertyChangedEventHandler t = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(s, value);
                        p = System.Threading.Interlocked.CompareExchange(ref _propertyChangedHandler, t, s);
                    }
                    while (p != s);
                }

                [System.Diagnostics.DebuggerNonUserCode()]
                remove
                {
                    // Same retry loop as add, using Delegate.Remove. Removing a handler that was
                    // never added leaves the invocation list unchanged.
                    System.ComponentModel.PropertyChangedEventHandler p = _propertyChangedHandler;
                    System.ComponentModel.PropertyChangedEventHandler s;
                    do
                    {
                        s = p;
                        System.ComponentModel.PropertyChangedEventHandler t = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(s, value);
                        p = System.Threading.Interlocked.CompareExchange(ref _propertyChangedHandler, t, s);
                    }
                    while (p != s);
                }
            }

            /// <summary>
            /// NonSerialized keeps subscribers out of binary serialization of the entity.
            /// </summary>
            [System.NonSerialized()]
            private System.ComponentModel.PropertyChangedEventHandler _propertyChangedHandler;

            /// <summary>
            /// Public and virtual, so callers and subclasses can raise a notification for any
            /// property name, not only from the setters above.
            /// </summary>
            [System.Diagnostics.DebuggerNonUserCode()]
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the field to a local first means a handler removed on another thread
                // after the check cannot cause a null dereference at the call.
                var eh = _propertyChangedHandler;
                var eh_isnot_nothing = eh is object;
                if (eh_isnot_nothing)
                {
                    eh(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Child rows in the GSTINMasterBusinessPlacesCache table. These are plain
            /// auto-properties, so editing a place raises no notification.
            /// </summary>
            [System.ComponentModel.DataAnnotations.Schema.Table("GSTINMasterBusinessPlacesCache")]
            public class BusinessPlace
            {
                /// <summary>
                /// Row key of the place. Neither mapping method sets it.
                /// </summary>
                [System.ComponentModel.DataAnnotations.Key()]
                public int AddressId { get; set; }

                /// <summary>
                /// Required link to the parent's InfoId. The mapping methods never set it either,
                /// so it is left to the persistence layer or caller.
                /// </summary>
                [System.ComponentModel.DataAnnotations.Required()]
                public int InfoId { get; set; }

                /// <summary>
                /// Holds "Primary" or "Additional" as written by ExtractSearchTaxPayerFromJSon.
                /// AssignGSTINMasterToJson matches on these exact strings.
                /// </summary>
                public string BusinessPlaceType { get; set; }
                /// <summary>
                /// Holds line-separated entries, converted from and back to the comma-separated
                /// JSON form by the two mapping methods.
                /// </summary>
                public string NatureofTrade { get; set; }
                public string BuildingName { get; set; }
                public string Location { get; set; }
                public string Street { get; set; }
                public string BuildingDoorNo { get; set; }
                public string StateCode { get; set; }
                public string District { get; set; }
                public string City { get; set; }
                public string FloorNumber { get; set; }
                public string Lattitude { get; set; }
                public string Longitude { get; set; }
                public string PinCode { get; set; }
            }
        }
    }

    /// <summary>
    /// Carries a GSTR3B payload to event handlers. The public field is null unless the raiser sets
    /// it.
    /// </summary>
    public class CiEntityGstr3BDataSourceEventArgs : EventArgs
    {
        public GSTR3B EntityGstr3BDataSource;
    }

    /// <summary>
    /// Event args that also implement INotifyPropertyChanged, so a handler can bind to the three
    /// fields and see later updates. Setters and notification follow the same pattern as
    /// SearchTaxPayerDBModel.
    /// </summary>
    public class CiEntitySendWhatsAppMsgEventArgs : EventArgs, System.ComponentModel.INotifyPropertyChanged
    {
        private string _base64data;

        public string base64data
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _base64data;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                // Ordinal comparison as in the entity setters, so only a real change raises the
                // event.
                if (string.Equals(_base64data, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _base64data = value;
                OnPropertyChanged("base64data");
            }
        }
        private string _whatsAppMsgText;

        public string WhatsAppMsgText
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _whatsAppMsgText;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                if (string.Equals(_whatsAppMsgText, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _whatsAppMsgText = value;
                OnPropertyChanged("WhatsAppMsgText");
            }
        }
        private string _fileName;

        public string FileName
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            get
            {
                return _fileName;
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            set
            {
                if (string.Equals(_fileName, value, System.StringComparison.Ordinal))
                {
                    return;
                }

                _fileName = value;
                OnPropertyChanged("FileName");
            }
        }

        /// <summary>
        /// Same compare-and-swap add and remove loops as the entity's PropertyChanged, retrying
        /// until no concurrent change intervened.
        /// </summary>
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
        {
            [System.Diagnostics.DebuggerNonUserCode()]
            add
            {
                System.ComponentModel.PropertyChangedEventHandler p = _propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler s;
                do
                {
                    s = p;
                    System.ComponentModel.PropertyChangedEventHandler t = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(s, value);
                    p = System.Threading.Interlocked.CompareExchange(ref _propertyChangedHandler, t, s);
                }
                while (p != s);
            }

            [System.Diagnostics.DebuggerNonUserCode()]
            remove
            {
                System.ComponentModel.PropertyChangedEventHandler p = _propertyChangedHandler;
                System.ComponentModel.PropertyChangedEventHandler s;
                do
                {
                    s = p;
                    System.ComponentModel.PropertyChangedEventHandler t = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(s, value);
                    p = System.Threading.Interlocked.CompareExchange(ref _propertyChangedHandler, t, s);
                }
                while (p != s);
            }
        }

        /// <summary>
        /// Kept out of binary serialization so subscribers are not serialized with the args.
        /// </summary>
        [System.NonSerialized()]
        private System.ComponentModel.PropertyChangedEventHandler _propertyChangedHandler;

        [System.Diagnostics.DebuggerNonUserCode()]
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy avoids a race with a concurrent unsubscribe between the check and the
            // call.
            var eh = _propertyChangedHandler;
            var eh_isnot_nothing = eh is object;
            if (eh_isnot_nothing)
            {
                eh(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    /// <summary>
    /// Passes two strings to handlers as public fields. Neither is validated or given a default
    /// here.
    /// </summary>
    public class CiEntityAdvanceRenciliation : EventArgs
    {
        public string AutoFillFY;
        public string AutoFillMonth;
    }

    /// <summary>
    /// Carries a ChallanPMT06Model to handlers. It is null unless set by the raiser.
    /// </summary>
    public class CiEntityChallanDataSourceEventArgs : EventArgs
    {
        public ChallanPMT06Model EntityChallanDataSource;
    }

    /// <summary>
    /// Carries balance-tax-payable details to handlers in a public field.
    /// </summary>
    public class CiEntityBalanceTaxPayableEventArgs : EventArgs
    {
        public SharedModel.BalanceTaxPayableDetails EntityBalanceTaxPayableDataSource;
    }

    /// <summary>
    /// Carries a TaxPayerInfo to handlers. Nothing here checks that it is set.
    /// </summary>
    public class CiEntityTPInfoExtractEventArgs : EventArgs
    {
        public SharedModel.TaxPayerInfo TaxPayerInfo;
    }

    // Delete Entity Models
    public class CiEntityDeleteEventArgs : EventArgs
    {
        /// <summary>
        /// Typed as object, so handlers must test or cast it to the entity types they know how to
        /// delete.
        /// </summary>
        public object EntityToBeDeleted;
    }

    public class CiEntityApiEnableEventArgs : EventArgs
    {
        /// <summary>
        /// A plain int, so an unset field reads as 0.
        /// </summary>
        public int TaxPayerID;
    }

    public class EntityWithDataSourceEventArgs : EventArgs
    {
        /// <summary>
        /// Untyped payload. Handlers cast it to whatever type the raiser supplied.
        /// </summary>
        public object DataSource;
    }
}
