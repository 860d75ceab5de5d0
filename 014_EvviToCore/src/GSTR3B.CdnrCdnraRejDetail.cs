/*
 * Nests four row classes inside the partial GSTR3B class, each holding one rejected amendment
 * detail line: B2BARejInv, CDNRRejDetail, CDNRARejDetail and EcomaRejInv. Three of them carry a
 * Table attribute that maps the class to a named database table, and B2BARejInv and EcomaRejInv
 * are declared partial. Every setter shown follows the same path. It compares the incoming value
 * with the backing field and returns if they are equal. Otherwise it stores the value and then
 * calls OnPropertyChanged with the property name, so subscribed views refresh. The records share
 * no state, and each instance keeps its own subscriber list, so notifications from one row never
 * reach listeners on another.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class GSTR3B : INotifyPropertyChanged
    {
        #region GSTR3B Amendment rejected details


       
        #region For Rejected part table FormGstr3bB2baRejectedDetail:- B2BA

        public partial class B2BARejInv : INotifyPropertyChanged
        {
            /// <summary>
            /// Holds the combined delegate of every subscriber to PropertyChanged. It is null until
            /// the first handler is added and becomes null again once the last one is removed,
            /// which is why OnPropertyChanged tests it before calling.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            #region Properties

            /// <summary>
            /// This nested record is partial, and the fields named here are declared in another
            /// part of the class. Every setter returns early when the value is unchanged, so bound
            /// views are refreshed only on a real change.
            /// </summary>
            public string TradeName
            {
                get
                {
                    // The getter returns the backing field as stored, with no default put in its
                    // place, so a record whose trade name was never assigned reads null.
                    return this._tradeName;
                }

                set
                {
                    // The ordinal comparison is case-sensitive, so changing only the letter case
                    // still counts as a change and raises PropertyChanged; null and empty are also
                    // treated as different.
                    if (String.Equals(this._tradeName, value, StringComparison.Ordinal))
                        return;

                    this._tradeName = value;

                    // The literal must match the property name exactly, because data binding
                    // matches notifications by this string. Renaming TradeName without changing it
                    // would leave bound views showing the old value.
                    this.OnPropertyChanged("TradeName");
                }
            }

            /// <summary>
            /// String.Equals returns true for two nulls, so assigning null to InvoiceType on a
            /// fresh record is skipped and raises no notification.
            /// </summary>
            public string InvoiceType
            {
                get
                {
                    return this._invoiceType;
                }

                set
                {
                    if (String.Equals(this._invoiceType, value, StringComparison.Ordinal))
                        return;

                    this._invoiceType = value;

                    this.OnPropertyChanged("InvoiceType");
                }
            }

            /// <summary>
            /// DefaultValue(0) is metadata only and does not initialize the field, so a new record
            /// reads null until something assigns it.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InvoiceValue
            {
                get
                {
                    return this._invoiceValue;
                }

                set
                {
                    // Nullable.Equals treats two nulls as equal and null as different from 0, so
                    // clearing a value to null from 0 does raise a notification.
                    if (Nullable.Equals(this._invoiceValue, value))
                        return;

                    this._invoiceValue = value;

                    // Only InvoiceValue is named here. No property in this record is derived from
                    // another, so no total is recomputed or notified alongside it.
                    this.OnPropertyChanged("InvoiceValue");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get
                {
                    return this._taxableValue;
                }

                set
                {
                    // Nullable.Equals compares doubles with double.Equals, which treats 0.0 and
                    // -0.0 as equal. Assigning -0.0 over a stored 0.0 is therefore ignored, and
                    // the field keeps its original sign.
                    if (Nullable.Equals(this._taxableValue, value))
                        return;

                    this._taxableValue = value;

                    this.OnPropertyChanged("TaxableValue");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Igst
            {
                get
                {
                    return this._igst;
                }

                set
                {
                    // double.Equals treats NaN as equal to NaN, so assigning double.NaN a second
                    // time is skipped. Only the first NaN assignment stores the value and
                    // notifies.
                    if (Nullable.Equals(this._igst, value))
                        return;

                    this._igst = value;

                    this.OnPropertyChanged("Igst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Cgst
            {
                get
                {
                    return this._cgst;
                }

                set
                {
                    // The comparison is exact with no tolerance. A stored 0.3 and an incoming 0.1
                    // + 0.2, which evaluates to 0.30000000000000004, are unequal, so the field is
                    // overwritten and Cgst is notified.
                    if (Nullable.Equals(this._cgst, value))
                        return;

                    this._cgst = value;

                    this.OnPropertyChanged("Cgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Sgst
            {
                get
                {
                    return this._sgst;
                }

                set
                {
                    // The field is stored before handlers run. If a PropertyChanged handler
                    // throws, the exception leaves this setter, but Sgst already holds the new
                    // value.
                    if (Nullable.Equals(this._sgst, value))
                        return;

                    this._sgst = value;

                    this.OnPropertyChanged("Sgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Cess
            {
                get
                {
                    return this._cess;
                }

                set
                {
                    // No range check is applied, so negative or very large amounts are stored and
                    // notified exactly as given.
                    if (Nullable.Equals(this._cess, value))
                        return;

                    this._cess = value;

                    this.OnPropertyChanged("Cess");
                }
            }

            public string Remarks
            {
                get
                {
                    return this._remarks;
                }

                set
                {
                    // Remarks is stored untrimmed. "ok" and "ok " are different ordinal strings,
                    // so adding a trailing space raises a notification.
                    if (String.Equals(this._remarks, value, StringComparison.Ordinal))
                        return;

                    this._remarks = value;

                    this.OnPropertyChanged("Remarks");
                }
            }

            public string SupplyPeriod
            {
                get
                {
                    return this._supplyPeriod;
                }

                set
                {
                    // SupplyPeriod is a plain string that is not parsed or format-checked here, so
                    // any text is accepted as long as it differs from the current value.
                    if (String.Equals(this._supplyPeriod, value, StringComparison.Ordinal))
                        return;

                    this._supplyPeriod = value;

                    this.OnPropertyChanged("SupplyPeriod");
                }
            }

            public string FormType
            {
                get
                {
                    return this._formType;
                }

                set
                {
                    // FormType follows the same compare, store, notify order as the other string
                    // properties. Only the name passed to OnPropertyChanged differs between them.
                    if (String.Equals(this._formType, value, StringComparison.Ordinal))
                        return;

                    this._formType = value;

                    this.OnPropertyChanged("FormType");
                }
            }
            /// <summary>
            /// Together with OrgInvoiceNo, this pairs the amended invoice with the invoice it
            /// replaces.
            /// </summary>
            public string InvoiceNo
            {
                get
                {
                    return this._invoiceNo;
                }

                set
                {
                    // An empty string and null count as different values here, so changing
                    // InvoiceNo from null to empty still raises a notification.
                    if (String.Equals(this._invoiceNo, value, StringComparison.Ordinal))
                        return;

                    this._invoiceNo = value;

                    this.OnPropertyChanged("InvoiceNo");
                }
            }


            /// <summary>
            /// The format applies only where DisplayFormat is honoured for display; the stored
            /// value keeps its full date and time.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> InvoiceDate
            {
                get
                {
                    return this._invoiceDate;
                }

                set
                {
                    // The comparison covers the whole DateTime, including the time of day. Moving
                    // the same day from midnight to 10:00 therefore notifies, even though the
                    // dd-MM-yyyy format would show no visible change.
                    if (Nullable.Equals(this._invoiceDate, value))
                        return;

                    this._invoiceDate = value;

                    this.OnPropertyChanged("InvoiceDate");
                }
            }



            /// <summary>
            /// OrgInvoiceNo and OrgInvoiceDate identify the invoice being amended, while InvoiceNo
            /// and InvoiceDate hold the amended invoice.
            /// </summary>
            public string OrgInvoiceNo
            {
                get
                {
                    return this._orgInvoiceNo;
                }

                set
                {
                    // Nothing here requires OrgInvoiceNo to differ from InvoiceNo. The two setters
                    // are independent, and each raises only its own property name.
                    if (String.Equals(this._orgInvoiceNo, value, StringComparison.Ordinal))
                        return;

                    this._orgInvoiceNo = value;

                    this.OnPropertyChanged("OrgInvoiceNo");
                }
            }

            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> OrgInvoiceDate
            {
                get
                {
                    return this._orgInvoiceDate;
                }

                set
                {
                    // OrgInvoiceDate can be null while InvoiceDate holds a value, and the reverse.
                    // Each nullable date is checked only against its own field.
                    if (Nullable.Equals(this._orgInvoiceDate, value))
                        return;

                    this._orgInvoiceDate = value;

                    this.OnPropertyChanged("OrgInvoiceDate");
                }
            }
            


            
            #endregion Properties
            #region Event PropertyChanged

            /// <summary>
            /// Delegate addition registers a handler once per add. Subscribing the same handler
            /// twice makes it run twice on every change, and one remove then takes away only one of
            /// the two.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Adding and removing go straight to the private delegate _propertyChanged, so
                    // OnPropertyChanged below must read that same field for subscribers to be
                    // reached.
                    this._propertyChanged += value;
                }

                remove
                {
                    // Removing a handler that was never added leaves the delegate unchanged rather
                    // than throwing.
                    this._propertyChanged -= value;
                }
            }

            /// <summary>
            /// Every setter calls this only after storing the new value, so handlers that read the
            /// property see the updated value.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The delegate is copied to a local first so that a handler removed on another
                // thread between the null check and the call cannot cause a null dereference.
                PropertyChangedEventHandler handler = this._propertyChanged;
                // Handlers run synchronously on the thread that called the setter, in the order
                // they subscribed. If one throws, the handlers after it are not called for that
                // change.
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion Event PropertyChanged
        }

        #endregion For Rejected part table FormGstr3bB2baRejectedDetail:- B2BA 

        #region For Rejected Inv CDNR:- FormGstr3bCdnrRejectedDetail

        /// <summary>
        /// The table name is given explicitly, so renaming this class does not change which table
        /// Entity Framework maps it to.
        /// </summary>
        [Table("FormGstr3bCdnrRejectedDetail")]
        public class CDNRRejDetail : INotifyPropertyChanged
        {
            #region Member Variables

            /// <summary>
            /// Fields start at their type defaults: 0 for the ints, null for the strings and
            /// nullable amounts, and DateTime.MinValue for the note date.
            /// </summary>
            private int id;
            private int gstr3bid;
            private string ctin;
            private string tradename;
            private string invoicetype;
            private Nullable<double> invoicevalue;
            private Nullable<double> taxablevalue;
            private Nullable<double> igst;
            private Nullable<double> cgst;
            private Nullable<double> sgst;
            private Nullable<double> cess;
            private string remarks;
            private string supplyperiod;
            private string formtype;
            private string noteno;
            private DateTime notedate;
            private string notetype;
            #endregion Member Variables
            #region Properties

            /// <summary>
            /// Id is the entity key; because the setter skips equal values, assigning the same Id
            /// again raises no notification.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return this.id;
                }

                set
                {
                    // int equality is exact, so Id changes and notifies only when the new number
                    // differs. A new record starts with Id 0, the default int.
                    if (this.id == value)
                        return;

                    this.id = value;

                    this.OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Required on an int cannot catch a missing value, since an unset Gstr3BId is 0 rather
            /// than null.
            /// </summary>
            [Required]
            public int Gstr3BId
            {
                get
                {
                    return this.gstr3bid;
                }

                set
                {
                    // Assigning 0 to a fresh record is skipped, since the field already holds 0
                    // and the equality check returns early.
                    if (this.gstr3bid == value)
                        return;

                    this.gstr3bid = value;

                    this.OnPropertyChanged("Gstr3BId");
                }
            }

            public string Ctin
            {
                get
                {
                    return this.ctin;
                }

                set
                {
                    // Ctin is compared ordinally and stored as given. Surrounding whitespace is
                    // not trimmed, so "x" and " x" are distinct values and both changes notify.
                    if (String.Equals(this.ctin, value, StringComparison.Ordinal))
                        return;

                    this.ctin = value;

                    this.OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get
                {
                    return this.tradename;
                }

                set
                {
                    if (String.Equals(this.tradename, value, StringComparison.Ordinal))
                        return;

                    this.tradename = value;

                    this.OnPropertyChanged("TradeName");
                }
            }

            public string InvoiceType
            {
                get
                {
                    return this.invoicetype;
                }

                set
                {
                    if (String.Equals(this.invoicetype, value, StringComparison.Ordinal))
                        return;

                    this.invoicetype = value;

                    this.OnPropertyChanged("InvoiceType");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> InvoiceValue
            {
                get
                {
                    return this.invoicevalue;
                }

                set
                {
                    // Nullable.Equals returns false when exactly one side is null, so setting
                    // InvoiceValue from null to 0 counts as a change and notifies.
                    if (Nullable.Equals(this.invoicevalue, value))
                        return;

                    this.invoicevalue = value;

                    this.OnPropertyChanged("InvoiceValue");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get
                {
                    return this.taxablevalue;
                }

                set
                {
                    if (Nullable.Equals(this.taxablevalue, value))
                        return;

                    this.taxablevalue = value;

                    this.OnPropertyChanged("TaxableValue");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Igst
            {
                get
                {
                    return this.igst;
                }

                set
                {
                    if (Nullable.Equals(this.igst, value))
                        return;

                    this.igst = value;

                    this.OnPropertyChanged("Igst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Cgst
            {
                get
                {
                    return this.cgst;
                }

                set
                {
                    if (Nullable.Equals(this.cgst, value))
                        return;

                    this.cgst = value;

                    this.OnPropertyChanged("Cgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Sgst
            {
                get
                {
                    return this.sgst;
                }

                set
                {
                    if (Nullable.Equals(this.sgst, value))
                        return;

                    this.sgst = value;

                    this.OnPropertyChanged("Sgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Cess
            {
                get
                {
                    return this.cess;
                }

                set
                {
                    // Cess, like the other tax amounts, is independent of TaxableValue and
                    // InvoiceValue. Setting it does not recompute or check any total.
                    if (Nullable.Equals(this.cess, value))
                        return;

                    this.cess = value;

                    this.OnPropertyChanged("Cess");
                }
            }

            public string Remarks
            {
                get
                {
                    return this.remarks;
                }

                set
                {
                    // Remarks has no length limit in this setter, so text of any length is kept
                    // unchanged in the field.
                    if (String.Equals(this.remarks, value, StringComparison.Ordinal))
                        return;

                    this.remarks = value;

                    this.OnPropertyChanged("Remarks");
                }
            }

            public string SupplyPeriod
            {
                get
                {
                    return this.supplyperiod;
                }

                set
                {
                    if (String.Equals(this.supplyperiod, value, StringComparison.Ordinal))
                        return;

                    this.supplyperiod = value;

                    this.OnPropertyChanged("SupplyPeriod");
                }
            }

            public string FormType
            {
                get
                {
                    return this.formtype;
                }

                set
                {
                    if (String.Equals(this.formtype, value, StringComparison.Ordinal))
                        return;

                    this.formtype = value;

                    this.OnPropertyChanged("FormType");
                }
            }
            /// <summary>
            /// NoteNo is free text, and this setter enforces no uniqueness or format rule, so two
            /// records can carry the same note number.
            /// </summary>
            public string NoteNo
            {
                get
                {
                    return this.noteno;
                }

                set
                {
                    if (String.Equals(this.noteno, value, StringComparison.Ordinal))
                        return;

                    this.noteno = value;

                    this.OnPropertyChanged("NoteNo");
                }
            }


            /// <summary>
            /// The attribute affects only display, and NoteDate itself keeps its time of day.
            /// ApplyFormatInEditMode is not set, so editors that honour DisplayFormat show the
            /// unformatted value while editing.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime NoteDate
            {
                get
                {
                    return this.notedate;
                }

                set
                {
                    // NoteDate is a non-nullable DateTime, so an unset record holds
                    // DateTime.MinValue rather than null; a setter that assigns MinValue on a
                    // fresh object raises no change notification.
                    if (EqualityComparer<DateTime>.Default.Equals(this.notedate, value))
                        return;

                    this.notedate = value;

                    this.OnPropertyChanged("NoteDate");
                }
            }

            public string NoteType
            {
                get
                {
                    return this.notetype;
                }

                set
                {
                    // NoteType is an unchecked string, so any text is accepted. No set of allowed
                    // note types is enforced here.
                    if (String.Equals(this.notetype, value, StringComparison.Ordinal))
                        return;

                    this.notetype = value;

                    this.OnPropertyChanged("NoteType");
                }
            }


            

            #endregion Properties
            #region Event PropertyChanged

            /// <summary>
            /// The field: target puts NonSerialized on the compiler-generated backing delegate, so
            /// subscribers such as bound views are not serialized along with the record.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Being virtual, this lets a derived record change how notifications are raised; every
            /// property setter goes through it.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The delegate is copied to a local before the null check so that a concurrent
                // unsubscribe cannot leave it null at the moment of the call.
                PropertyChangedEventHandler handler = PropertyChanged;
                // When no view is subscribed the method does nothing, so setting properties on a
                // record that nobody observes costs only the comparison and the store.
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion Event PropertyChanged
        }

        /// <summary>
        /// This is the amended counterpart of the credit/debit note record. It maps to its own
        /// table and adds the original note number and date.
        /// </summary>
        [Table("FormGstr3bCdnraRejectedDetail")]
        public class CDNRARejDetail : INotifyPropertyChanged
        {
            #region Member Variables

            /// <summary>
            /// The field list repeats CDNRRejDetail member for member and adds orgnoteno and
            /// orgnotedate at the end. The two classes share no base type, so a change made to one
            /// is not picked up by the other.
            /// </summary>
            private int id;
            private int gstr3bid;
            private string ctin;
            private string tradename;
            private string invoicetype;
            private Nullable<double> invoicevalue;
            private Nullable<double> taxablevalue;
            private Nullable<double> igst;
            private Nullable<double> cgst;
            private Nullable<double> sgst;
            private Nullable<double> cess;
            private string remarks;
            private string supplyperiod;
            private string formtype;
            private string noteno;
            private DateTime notedate;
            private string notetype;
            private string orgnoteno;
            /// <summary>
            /// orgnotedate defaults to DateTime.MinValue, the same as notedate, so on a freshly
            /// created record both dates are equal until one of them is set.
            /// </summary>
            private DateTime orgnotedate;
            #endregion Member Variables
            #region Properties

            [Key]
            public int Id
            {
                get
                {
                    return this.id;
                }

                set
                {
                    // Only a different number triggers the store and the Id notification, so
                    // re-assigning the key loaded for a row is a silent no-op.
                    if (this.id == value)
                        return;

                    this.id = value;

                    this.OnPropertyChanged("Id");
                }
            }

            [Required]
            public int Gstr3BId
            {
                get
                {
                    return this.gstr3bid;
                }

                set
                {
                    if (this.gstr3bid == value)
                        return;

                    this.gstr3bid = value;

                    this.OnPropertyChanged("Gstr3BId");
                }
            }

            public string Ctin
            {
                get
                {
                    return this.ctin;
                }

                set
                {
                    if (String.Equals(this.ctin, value, StringComparison.Ordinal))
                        return;

                    this.ctin = value;

                    this.OnPropertyChanged("Ctin");
                }
            }

            public string TradeName
            {
                get
                {
                    return this.tradename;
                }

                set
                {
                    if (String.Equals(this.tradename, value, StringComparison.Ordinal))
                        return;

                    this.tradename = value;

                    this.OnPropertyChanged("TradeName");
                }
            }

            public string InvoiceType
            {
                get
                {
                    return this.invoicetype;
                }

                set
                {
                    if (String.Equals(this.invoicetype, value, StringComparison.Ordinal))
                        return;

                    this.invoicetype = value;

                    this.OnPropertyChanged("InvoiceType");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> InvoiceValue
            {
                get
                {
                    return this.invoicevalue;
                }

                set
                {
                    if (Nullable.Equals(this.invoicevalue, value))
                        return;

                    this.invoicevalue = value;

                    this.OnPropertyChanged("InvoiceValue");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get
                {
                    return this.taxablevalue;
                }

                set
                {
                    if (Nullable.Equals(this.taxablevalue, value))
                        return;

                    this.taxablevalue = value;

                    this.OnPropertyChanged("TaxableValue");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Igst
            {
                get
                {
                    return this.igst;
                }

                set
                {
                    if (Nullable.Equals(this.igst, value))
                        return;

                    this.igst = value;

                    this.OnPropertyChanged("Igst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Cgst
            {
                get
                {
                    return this.cgst;
                }

                set
                {
                    if (Nullable.Equals(this.cgst, value))
                        return;

                    this.cgst = value;

                    this.OnPropertyChanged("Cgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Sgst
            {
                get
                {
                    return this.sgst;
                }

                set
                {
                    if (Nullable.Equals(this.sgst, value))
                        return;

                    this.sgst = value;

                    this.OnPropertyChanged("Sgst");
                }
            }

            [DefaultValue(0)]
            public Nullable<double> Cess
            {
                get
                {
                    return this.cess;
                }

                set
                {
                    if (Nullable.Equals(this.cess, value))
                        return;

                    this.cess = value;

                    this.OnPropertyChanged("Cess");
                }
            }

            public string Remarks
            {
                get
                {
                    return this.remarks;
                }

                set
                {
                    if (String.Equals(this.remarks, value, StringComparison.Ordinal))
                        return;

                    this.remarks = value;

                    this.OnPropertyChanged("Remarks");
                }
            }

            public string SupplyPeriod
            {
                get
                {
                    return this.supplyperiod;
                }

                set
                {
                    if (String.Equals(this.supplyperiod, value, StringComparison.Ordinal))
                        return;

                    this.supplyperiod = value;

                    this.OnPropertyChanged("SupplyPeriod");
                }
            }

            public string FormType
            {
                get
                {
                    return this.formtype;
                }

                set
                {
                    if (String.Equals(this.formtype, value, StringComparison.Ordinal))
                        return;

                    this.formtype = value;

                    this.OnPropertyChanged("FormType");
                }
            }
            public string NoteNo
            {
                get
                {
                    return this.noteno;
                }

                set
                {
                    if (String.Equals(this.noteno, value, StringComparison.Ordinal))
                        return;

                    this.noteno = value;

                    this.OnPropertyChanged("NoteNo");
                }
            }


            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime NoteDate
            {
                get
                {
                    return this.notedate;
                }

                set
                {
                    // As with NoteDate, DateTime compares by its ticks only, so two values at the
                    // same instant that differ only in Kind count as equal and raise no
                    // notification.
                    if (EqualityComparer<DateTime>.Default.Equals(this.notedate, value))
                        return;

                    this.notedate = value;

                    this.OnPropertyChanged("NoteDate");
                }
            }

            public string NoteType
            {
                get
                {
                    return this.notetype;
                }

                set
                {
                    if (String.Equals(this.notetype, value, StringComparison.Ordinal))
                        return;

                    this.notetype = value;

                    this.OnPropertyChanged("NoteType");
                }
            }

            /// <summary>
            /// OrgNoteNo and OrgNoteDate identify the note being amended; NoteNo and NoteDate
            /// describe the amended note.
            /// </summary>
            public string OrgNoteNo
            {
                get
                {
                    return this.orgnoteno;
                }

                set
                {
                    // The original note number is set independently of NoteNo. Assigning it raises
                    // only OrgNoteNo, so views bound to NoteNo are not refreshed.
                    if (String.Equals(this.orgnoteno, value, StringComparison.Ordinal))
                        return;

                    this.orgnoteno = value;

                    this.OnPropertyChanged("OrgNoteNo");
                }
            }

            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public DateTime OrgNoteDate
            {
                get
                {
                    return this.orgnotedate;
                }

                set
                {
                    // OrgNoteDate is non-nullable as well, so an original note with no date is
                    // stored as DateTime.MinValue, whereas the amended invoice records use a
                    // nullable date.
                    if (EqualityComparer<DateTime>.Default.Equals(this.orgnotedate, value))
                        return;

                    this.orgnotedate = value;

                    this.OnPropertyChanged("OrgNoteDate");
                }
            }


            #endregion Properties
            #region Event PropertyChanged

            /// <summary>
            /// Each instance gets its own subscriber list, so copying property values into another
            /// record does not carry the subscribers across.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Every setter here returns early when the value is unchanged, so this runs only for
            /// real changes.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The delegate is copied to a local before testing so that the check and the call
                // see the same list of subscribers.
                PropertyChangedEventHandler handler = PropertyChanged;
                // A null handler means nobody has subscribed or every handler has been removed. In
                // that case the change is stored silently.
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }

            #endregion Event PropertyChanged
        }

        #endregion For Rejected Inv CDNR:- FormGstr3bCdnrRejectedDetail

        #region For Rejected Inv ECOM:-FormGstr3bEcomaRejectedDetail

        [Table("FormGstr3bEcomaRejectedDetail")]
        public partial class EcomaRejInv : INotifyPropertyChanged
        {
            #region Member Variables

            /// <summary>
            /// Only fields appear here, so the properties and event for this table record must be
            /// declared in another part of this partial class.
            /// </summary>
            private int id;
            /// <summary>
            /// The field order differs from the note records, with the amounts placed before the
            /// strings. The order of private fields does not change any property name or value.
            /// </summary>
            private int gstr3bid;
            private Nullable<double> taxablevalue;
            private Nullable<double> igst;
            private Nullable<double> cgst;
            private Nullable<double> sgst;
            private Nullable<double> cess;
            private string tradename;
            private string ctin;
            /// <summary>
            /// etin sits beside ctin, and among the four records only this one has such a field.
            /// Both are plain strings with no format check.
            /// </summary>
            private string etin;
            private string invoicetype;
            private string remarks;
            private string supplyperiod;
            private string formtype;
            /// <summary>
            /// invoiceno and orginvoiceno follow the B2BARejInv pairing: the current invoice number
            /// and the number of the invoice it amends.
            /// </summary>
            private string invoiceno;
            /// <summary>
            /// Unlike the note records, the invoice dates here are nullable, so a missing date is
            /// stored as null rather than DateTime.MinValue.
            /// </summary>
            private Nullable<DateTime> invoicedate;
            private string orginvoiceno;
            /// <summary>
            /// orginvoicedate is nullable like invoicedate, so either date can be null
            /// independently of the other.
            /// </summary>
            private Nullable<DateTime> orginvoicedate;

            /// <summary>
            /// NonSerialized keeps the subscriber list out of serialization, so a serialized record
            /// carries no references to views or other listeners.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler propertychanged;

            #endregion Member Variables
        }

        #endregion For Rejected Inv ECOM:-FormGstr3bEcomaRejectedDetail


        #endregion GSTR3B Amendment rejected details


    }



}
