/*
 * Defines three change-notifying record classes nested in Gstr2: ImpgDetail, ImpgSezDetail and
 * ImportService, the last two mapped to named tables through DataAnnotations attributes. Every
 * public property wraps a private field. Its setter compares the incoming value with the stored
 * one, stores it only when the two differ, and then calls OnPropertyChanged with the property's
 * name as a literal string. OnPropertyChanged then invokes the PropertyChanged subscribers, so
 * bound views or change trackers hear of each real change and never of a repeated one. No method
 * here computes, validates or derives a value: each number, date and flag is kept exactly as
 * assigned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    #region Gstr2

    public partial class Gstr2 
    {

        #region ImpgDetail

        public partial class ImpgDetail: INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for ImpgDetail start at null until a setter runs. The
            /// [DefaultValue(0)] on the matching amount properties does not change that, because
            /// that attribute only records metadata for designers and serializers and never assigns
            /// a field.
            /// </summary>
            private Nullable<System.DateTime> _billOfEntryDate;
            private Nullable<double> _taxableValue;
            private Nullable<double> _iGSTAmt;
            private Nullable<double> _cessAmt;
            private string _isBillOfEntryAmended;
            private string _ctlUploadFlag;
            private Nullable<System.DateTime> _referenceDate;
            private string _portCode;
            private string _billOfEntryNumber;
            /// <summary>
            /// [NonSerialized] keeps the subscriber list out of binary serialization, so a
            /// deserialized copy starts with no handlers and must be subscribed again. It goes
            /// directly on this field because the event below has explicit accessors and no
            /// compiler-generated field to target.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            public string ctlUploadFlag
            {
                get
                {
                    return this._ctlUploadFlag;
                }
                set
                {
                    // The ordinal comparison is case-sensitive and exact to the character. Setting
                    // "y" over "Y" counts as a change and raises the event, and so does null to an
                    // empty string. Null to null does not.
                    if ((string.Equals(this._ctlUploadFlag, value, StringComparison.Ordinal) != true))
                    {
                        this._ctlUploadFlag = value;
                        // The field is assigned before the notification, so a handler that reads
                        // ctlUploadFlag back already sees the new value.
                        this.OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }
            public Nullable<System.DateTime> ReferenceDate
            {
                get
                {
                    return this._referenceDate;
                }
                set
                {
                    // DateTime equality compares ticks and ignores Kind. Assigning a date with the
                    // same ticks but a different Kind counts as equal, so the new value is not
                    // stored and nothing is raised. Null over null is also equal.
                    if ((System.Nullable<DateTime>.Equals(this._referenceDate, value) != true))
                    {
                        this._referenceDate = value;
                        this.OnPropertyChanged("ReferenceDate");
                    }
                }
            }
            public string PortCode
            {
                get
                {
                    return this._portCode;
                }
                set
                {
                    // Same compare-then-store pattern; nothing trims or normalizes the code, so
                    // "ABC" and "ABC " are different values and switching between them raises the
                    // event.
                    if ((string.Equals(this._portCode, value, StringComparison.Ordinal) != true))
                    {
                        this._portCode = value;
                        this.OnPropertyChanged("PortCode");
                    }
                }
            }
            public string BillOfEntryNumber
            {
                get
                {
                    return this._billOfEntryNumber;
                }
                set
                {
                    // Any string is accepted as is, including empty or whitespace-only text; no
                    // format or length check happens here.
                    if ((string.Equals(this._billOfEntryNumber, value, StringComparison.Ordinal) != true))
                    {
                        this._billOfEntryNumber = value;
                        this.OnPropertyChanged("BillOfEntryNumber");
                    }
                }
            }
            public Nullable<System.DateTime> BillOfEntryDate
            {
                get
                {
                    return this._billOfEntryDate;
                }
                set
                {
                    // Same value comparison as ReferenceDate: only a change in ticks, or a change
                    // to or from null, stores the date and notifies.
                    if ((System.Nullable<DateTime>.Equals(this._billOfEntryDate, value) != true))
                    {
                        this._billOfEntryDate = value;
                        this.OnPropertyChanged("BillOfEntryDate");
                    }
                }
            }
            /// <summary>
            /// The field is not initialized by this attribute and stays null until assigned, so
            /// readers of TaxableValue must handle null rather than expect 0.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get
                {
                    return this._taxableValue;
                }
                set
                {
                    // Nullable doubles compare by value. Assigning 0 over null is a change and
                    // raises the event, 5.0 over 5.0 is not, and 0.0 and -0.0 count as equal. NaN
                    // over NaN also counts as equal under double.Equals, so it raises nothing.
                    if ((System.Nullable<double>.Equals(this._taxableValue, value) != true))
                    {
                        this._taxableValue = value;
                        this.OnPropertyChanged("TaxableValue");
                    }
                }
            }
            [DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get
                {
                    return this._iGSTAmt;
                }
                set
                {
                    // The amount is stored as given. Nothing here derives it from TaxableValue, so
                    // the two values are only consistent if callers assign them that way.
                    if ((System.Nullable<double>.Equals(this._iGSTAmt, value) != true))
                    {
                        this._iGSTAmt = value;
                        this.OnPropertyChanged("IGSTAmt");
                    }
                }
            }
            [DefaultValue(0)]
            public Nullable<double> CessAmt
            {
                get
                {
                    return this._cessAmt;
                }
                set
                {
                    if ((System.Nullable<double>.Equals(this._cessAmt, value) != true))
                    {
                        this._cessAmt = value;
                        // The literal passed must match the property name exactly. Listeners that
                        // filter on "CessAmt" would never refresh if the property were renamed and
                        // this string left behind.
                        this.OnPropertyChanged("CessAmt");
                    }
                }
            }
            public string IsBillOfEntryAmended
            {
                get
                {
                    return this._isBillOfEntryAmended;
                }
                set
                {
                    // A string rather than a bool, so any text is accepted. Values such as "Y",
                    // "y" and "Yes" are all distinct, and switching between any two of them raises
                    // the event.
                    if ((string.Equals(this._isBillOfEntryAmended, value, StringComparison.Ordinal) != true))
                    {
                        this._isBillOfEntryAmended = value;
                        this.OnPropertyChanged("IsBillOfEntryAmended");
                    }
                }
            }
            #region Entity Persistance
            /// <summary>
            /// Subscribers are kept in _propertyChanged rather than in a field-like event. OnPropertyChanged
            /// reads the same field, so both places must keep using it, or handlers would be added
            /// but never called.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // Delegate.Combine appends the handler, so subscribing the same handler twice
                    // makes it run twice per change. Combining with a null value leaves the list
                    // as it was.
                    _propertyChanged = (PropertyChangedEventHandler)Delegate.Combine(_propertyChanged, value);
                }
                remove
                {
                    // Delegate.Remove takes off the last occurrence of the handler. Removing one
                    // that was never added leaves the list unchanged, and removing the only
                    // remaining one sets the field back to null, which OnPropertyChanged treats as
                    // no subscribers.
                    _propertyChanged = (PropertyChangedEventHandler)Delegate.Remove(_propertyChanged, value);
                }
            }
            /// <summary>
            /// Virtual, so a derived class can add work around the notification. Each setter calls
            /// it only after the new value has been stored.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the field to a local first means a remove on another thread between the
                // null check and the call cannot leave a null delegate to invoke.
                PropertyChangedEventHandler handler = this._propertyChanged;

                if (handler != null)
                {
                    // Handlers run synchronously on the setter's thread, in subscription order. If
                    // one throws, the exception leaves the setter after the field has already
                    // changed, and any later handlers are not called.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion Entity Persistance
        }

        #endregion ImpgDetail



        #region ImpgSezDetail

        /// <summary>
        /// [Table] fixes the table name independently of the class name: renaming the class keeps
        /// this mapping, while editing the string remaps the class to another table.
        /// </summary>
        [Table("FormGstr2ImpgSez")]
        public class ImpgSezDetail : INotifyPropertyChanged
        {
                /// <summary>
                /// Fields start at their type defaults: 0 for the two ints and null for the
                /// strings, dates and amounts.
                /// </summary>
                private int Id_Field;
            private int Gstr2Id_Field;
            private string ActionFlag_Field;
            private string CheckSum_Field;
            private string ctlUploadFlag_Field;
            private Nullable<System.DateTime> ReferenceDate_Field;
            private string PortCode_Field;
            private string BillOfEntryNumber_Field;
            private Nullable<System.DateTime> BillOfEntryDate_Field;
            private string GstinOfSezSupplier_Field;
            private string TradeNameOfSupplier_Field;
            private Nullable<double> TaxableValue_Field;
            private Nullable<double> IGSTAmt_Field;
            private Nullable<double> CessAmt_Field;
            private string IsBillOfEntryAmended_Field;

            /// <summary>
            /// [Key] marks Id as the primary key for the DataAnnotations mapping. As a plain int it
            /// reads 0 on a new instance.
            /// </summary>
            [Key()]
            public int Id
            {
                get
                {
                    return this.Id_Field;
                }
                set
                {
                    // Ints compare with ==, so writing the same Id again raises nothing, and
                    // setting 0 on a fresh instance raises nothing either.
                    if ((this.Id_Field == value) != true)
                    {
                        this.Id_Field = value;
                        this.OnPropertyChanged("Id");
                    }
                }
            }
            public int Gstr2Id
            {
                get
                {
                    return this.Gstr2Id_Field;
                }
                set
                {
                    // A non-nullable int, so an unset value reads as 0 and cannot be told apart
                    // from an explicit 0.
                    if ((this.Gstr2Id_Field == value) != true)
                    {
                        this.Gstr2Id_Field = value;
                        this.OnPropertyChanged("Gstr2Id");
                    }
                }
            }
            public string ActionFlag
            {
                get
                {
                    return this.ActionFlag_Field;
                }
                set
                {
                    // Stored as free text and compared ordinally; no set of allowed flags is
                    // enforced here.
                    if ((string.Equals(this.ActionFlag_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.ActionFlag_Field = value;
                        this.OnPropertyChanged("ActionFlag");
                    }
                }
            }
            public string CheckSum
            {
                get
                {
                    return this.CheckSum_Field;
                }
                set
                {
                    // The checksum is kept as text and never computed here, so a value differing
                    // only in letter case is treated as a change and notified.
                    if ((string.Equals(this.CheckSum_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.CheckSum_Field = value;
                        this.OnPropertyChanged("CheckSum");
                    }
                }
            }
            public string ctlUploadFlag
            {
                get
                {
                    return this.ctlUploadFlag_Field;
                }
                set
                {
                    if ((string.Equals(this.ctlUploadFlag_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.ctlUploadFlag_Field = value;
                        this.OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }
            public Nullable<System.DateTime> ReferenceDate
            {
                get
                {
                    return this.ReferenceDate_Field;
                }
                set
                {
                    // Same tick-based comparison as ImpgDetail.ReferenceDate, so a change of Kind
                    // alone is neither stored nor notified.
                    if ((System.Nullable<DateTime>.Equals(this.ReferenceDate_Field, value) != true))
                    {
                        this.ReferenceDate_Field = value;
                        this.OnPropertyChanged("ReferenceDate");
                    }
                }
            }
            public string PortCode
            {
                get
                {
                    return this.PortCode_Field;
                }
                set
                {
                    if ((string.Equals(this.PortCode_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.PortCode_Field = value;
                        this.OnPropertyChanged("PortCode");
                    }
                }
            }
            public string BillOfEntryNumber
            {
                get
                {
                    return this.BillOfEntryNumber_Field;
                }
                set
                {
                    if ((string.Equals(this.BillOfEntryNumber_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.BillOfEntryNumber_Field = value;
                        this.OnPropertyChanged("BillOfEntryNumber");
                    }
                }
            }
            public Nullable<System.DateTime> BillOfEntryDate
            {
                get
                {
                    return this.BillOfEntryDate_Field;
                }
                set
                {
                    if ((System.Nullable<DateTime>.Equals(this.BillOfEntryDate_Field, value) != true))
                    {
                        this.BillOfEntryDate_Field = value;
                        this.OnPropertyChanged("BillOfEntryDate");
                    }
                }
            }
            /// <summary>
            /// Accepted as any string; no format, length or case check happens here, so "abc" and
            /// "ABC" are distinct stored values.
            /// </summary>
            public string GstinOfSezSupplier
            {
                get
                {
                    return this.GstinOfSezSupplier_Field;
                }
                set
                {
                    if ((string.Equals(this.GstinOfSezSupplier_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.GstinOfSezSupplier_Field = value;
                        this.OnPropertyChanged("GstinOfSezSupplier");
                    }
                }
            }
            /// <summary>
            /// Plain text, stored and notified the same way as the other string columns.
            /// </summary>
            public string TradeNameOfSupplier
            {
                get
                {
                    return this.TradeNameOfSupplier_Field;
                }
                set
                {
                    if ((string.Equals(this.TradeNameOfSupplier_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.TradeNameOfSupplier_Field = value;
                        this.OnPropertyChanged("TradeNameOfSupplier");
                    }
                }
            }
            /// <summary>
            /// As in ImpgDetail, the attribute does not initialize the field; a new record reports
            /// null here, not 0.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get
                {
                    return this.TaxableValue_Field;
                }
                set
                {
                    if ((System.Nullable<double>.Equals(this.TaxableValue_Field, value) != true))
                    {
                        this.TaxableValue_Field = value;
                        this.OnPropertyChanged("TaxableValue");
                    }
                }
            }
            /// <summary>
            /// Stored independently of TaxableValue; nothing links the two amounts.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get
                {
                    return this.IGSTAmt_Field;
                }
                set
                {
                    if ((System.Nullable<double>.Equals(this.IGSTAmt_Field, value) != true))
                    {
                        this.IGSTAmt_Field = value;
                        this.OnPropertyChanged("IGSTAmt");
                    }
                }
            }
            [DefaultValue(0)]
            public Nullable<double> CessAmt
            {
                get
                {
                    return this.CessAmt_Field;
                }
                set
                {
                    // Value comparison as for the other amounts: null to 0 notifies, 0 to 0 does
                    // not.
                    if ((System.Nullable<double>.Equals(this.CessAmt_Field, value) != true))
                    {
                        this.CessAmt_Field = value;
                        this.OnPropertyChanged("CessAmt");
                    }
                }
            }
            public string IsBillOfEntryAmended
            {
                get
                {
                    return this.IsBillOfEntryAmended_Field;
                }
                set
                {
                    // Free text like the other flags, so "Y" and "y" are two different values
                    // here.
                    if ((string.Equals(this.IsBillOfEntryAmended_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.IsBillOfEntryAmended_Field = value;
                        this.OnPropertyChanged("IsBillOfEntryAmended");
                    }
                }
            }
            #region Entity Persistance
            /// <summary>
            /// The field: target places NonSerialized on the compiler-generated backing field of
            /// this field-like event. NonSerialized applies only to fields, so it could not be
            /// placed on the event itself.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Inside the class, reading the event yields the current delegate in one read,
                // giving the same null-safe snapshot as in ImpgDetail.
                PropertyChangedEventHandler handler = this.PropertyChanged;

                if (handler != null)
                {
                    // Only the property name travels in the event args; listeners must read the
                    // new value back from the object.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion Entity Persistance
        }

        #endregion ImpgSezDetail



        #region ImportService

        /// <summary>
        /// Mapped to its own table by name, in the same way as ImpgSezDetail.
        /// </summary>
        [Table("FormGstr2ImportService")]
        public class ImportService: INotifyPropertyChanged
        {
            /// <summary>
            /// Besides the columns shared with ImpgSezDetail, this record holds invoice, rate,
            /// eligibility, total and error columns. LineNo is an int and starts at 0, while the
            /// other numbers start at null.
            /// </summary>
            private int Id_Field;
            private int Gstr2Id_Field;
            private string ActionFlag_Field;
            private string CheckSum_Field;
            private string ctlUploadFlag_Field;
            private string InvoiceNum_Field;
            private Nullable<System.DateTime> InvoiceDate_Field;
            private Nullable<double> InvoiceValue_Field;
            private string POS_Field;
            private int LineNo_Field;
            private Nullable<double> TaxableValue_Field;
            private Nullable<double> Rate_Field;
            private Nullable<double> IGSTAmt_Field;
            private Nullable<double> InvCessAmt_Field;
            private string ITCEligibilityType_Field;
            private Nullable<double> TotalITCAvailableIGST_Field;
            private Nullable<double> TotalITCAvailableCess_Field;
            private Nullable<double> TotalAmount_Field;
            private string ErrorMessage_Field;
            private string ErrorCode_Field;

            [Key()]
            public int Id
            {
                get
                {
                    return this.Id_Field;
                }
                set
                {
                    // Same int comparison as ImpgSezDetail.Id; repeated writes of one value raise
                    // nothing.
                    if ((this.Id_Field == value) != true)
                    {
                        this.Id_Field = value;
                        this.OnPropertyChanged("Id");
                    }
                }
            }
            public int Gstr2Id
            {
                get
                {
                    return this.Gstr2Id_Field;
                }
                set
                {
                    if ((this.Gstr2Id_Field == value) != true)
                    {
                        this.Gstr2Id_Field = value;
                        this.OnPropertyChanged("Gstr2Id");
                    }
                }
            }
            public string ActionFlag
            {
                get
                {
                    return this.ActionFlag_Field;
                }
                set
                {
                    if ((string.Equals(this.ActionFlag_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.ActionFlag_Field = value;
                        this.OnPropertyChanged("ActionFlag");
                    }
                }
            }
            public string CheckSum
            {
                get
                {
                    return this.CheckSum_Field;
                }
                set
                {
                    if ((string.Equals(this.CheckSum_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.CheckSum_Field = value;
                        this.OnPropertyChanged("CheckSum");
                    }
                }
            }
            public string ctlUploadFlag
            {
                get
                {
                    return this.ctlUploadFlag_Field;
                }
                set
                {
                    if ((string.Equals(this.ctlUploadFlag_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.ctlUploadFlag_Field = value;
                        this.OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }
            public string InvoiceNum
            {
                get
                {
                    return this.InvoiceNum_Field;
                }
                set
                {
                    // Ordinal comparison, so "inv-1" and "INV-1" are different invoice numbers
                    // here.
                    if ((string.Equals(this.InvoiceNum_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.InvoiceNum_Field = value;
                        this.OnPropertyChanged("InvoiceNum");
                    }
                }
            }
            public Nullable<System.DateTime> InvoiceDate
            {
                get
                {
                    return this.InvoiceDate_Field;
                }
                set
                {
                    // Compared by ticks, ignoring Kind, as for the other dates in this file.
                    if ((System.Nullable<DateTime>.Equals(this.InvoiceDate_Field, value) != true))
                    {
                        this.InvoiceDate_Field = value;
                        this.OnPropertyChanged("InvoiceDate");
                    }
                }
            }
            /// <summary>
            /// Stored independently of TaxableValue, IGSTAmt and InvCessAmt; nothing here checks
            /// that they add up.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InvoiceValue
            {
                get
                {
                    return this.InvoiceValue_Field;
                }
                set
                {
                    if ((System.Nullable<double>.Equals(this.InvoiceValue_Field, value) != true))
                    {
                        this.InvoiceValue_Field = value;
                        this.OnPropertyChanged("InvoiceValue");
                    }
                }
            }
            public string POS
            {
                get
                {
                    return this.POS_Field;
                }
                set
                {
                    // Kept as text; no list of allowed places is checked here.
                    if ((string.Equals(this.POS_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.POS_Field = value;
                        this.OnPropertyChanged("POS");
                    }
                }
            }
            /// <summary>
            /// Here [DefaultValue(0)] matches the real default, since an unassigned int is already
            /// 0. Setting LineNo to 0 on a new instance therefore raises no event.
            /// </summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get
                {
                    return this.LineNo_Field;
                }
                set
                {
                    if ((this.LineNo_Field == value) != true)
                    {
                        this.LineNo_Field = value;
                        this.OnPropertyChanged("LineNo");
                    }
                }
            }
            [DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get
                {
                    return this.TaxableValue_Field;
                }
                set
                {
                    if ((System.Nullable<double>.Equals(this.TaxableValue_Field, value) != true))
                    {
                        this.TaxableValue_Field = value;
                        this.OnPropertyChanged("TaxableValue");
                    }
                }
            }
            /// <summary>
            /// A free nullable double. Whether it holds 18 or 0.18 is not fixed by this code, and
            /// IGSTAmt is not computed from it.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> Rate
            {
                get
                {
                    return this.Rate_Field;
                }
                set
                {
                    if ((System.Nullable<double>.Equals(this.Rate_Field, value) != true))
                    {
                        this.Rate_Field = value;
                        this.OnPropertyChanged("Rate");
                    }
                }
            }
            [DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get
                {
                    return this.IGSTAmt_Field;
                }
                set
                {
                    if ((System.Nullable<double>.Equals(this.IGSTAmt_Field, value) != true))
                    {
                        this.IGSTAmt_Field = value;
                        this.OnPropertyChanged("IGSTAmt");
                    }
                }
            }
            [DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get
                {
                    return this.InvCessAmt_Field;
                }
                set
                {
                    // Value comparison as for the other amounts; assigning null over a stored 3.5
                    // is a change and notifies.
                    if ((System.Nullable<double>.Equals(this.InvCessAmt_Field, value) != true))
                    {
                        this.InvCessAmt_Field = value;
                        this.OnPropertyChanged("InvCessAmt");
                    }
                }
            }
            public string ITCEligibilityType
            {
                get
                {
                    return this.ITCEligibilityType_Field;
                }
                set
                {
                    // Free text compared ordinally; no set of eligibility types is enforced here.
                    if ((string.Equals(this.ITCEligibilityType_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.ITCEligibilityType_Field = value;
                        this.OnPropertyChanged("ITCEligibilityType");
                    }
                }
            }
            [DefaultValue(0)]
            public Nullable<double> TotalITCAvailableIGST
            {
                get
                {
                    return this.TotalITCAvailableIGST_Field;
                }
                set
                {
                    // Not derived from IGSTAmt; both are whatever callers assign.
                    if ((System.Nullable<double>.Equals(this.TotalITCAvailableIGST_Field, value) != true))
                    {
                        this.TotalITCAvailableIGST_Field = value;
                        this.OnPropertyChanged("TotalITCAvailableIGST");
                    }
                }
            }
            [DefaultValue(0)]
            public Nullable<double> TotalITCAvailableCess
            {
                get
                {
                    return this.TotalITCAvailableCess_Field;
                }
                set
                {
                    if ((System.Nullable<double>.Equals(this.TotalITCAvailableCess_Field, value) != true))
                    {
                        this.TotalITCAvailableCess_Field = value;
                        this.OnPropertyChanged("TotalITCAvailableCess");
                    }
                }
            }
            /// <summary>
            /// Not computed from other fields. With TaxableValue 1000 and IGSTAmt 180, TotalAmount
            /// stays null until a caller assigns, say, 1180.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TotalAmount
            {
                get
                {
                    return this.TotalAmount_Field;
                }
                set
                {
                    if ((System.Nullable<double>.Equals(this.TotalAmount_Field, value) != true))
                    {
                        this.TotalAmount_Field = value;
                        this.OnPropertyChanged("TotalAmount");
                    }
                }
            }
            public string ErrorMessage
            {
                get
                {
                    return this.ErrorMessage_Field;
                }
                set
                {
                    // Error text is stored and notified like any other column, so a listener that
                    // treats every change alike also sees error updates.
                    if ((string.Equals(this.ErrorMessage_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.ErrorMessage_Field = value;
                        this.OnPropertyChanged("ErrorMessage");
                    }
                }
            }
            public string ErrorCode
            {
                get
                {
                    return this.ErrorCode_Field;
                }
                set
                {
                    // Compared ordinally as text, so codes such as "E01" and "e01" are distinct.
                    if ((string.Equals(this.ErrorCode_Field, value, StringComparison.Ordinal) != true))
                    {
                        this.ErrorCode_Field = value;
                        this.OnPropertyChanged("ErrorCode");
                    }
                }
            }
            #region Entity Persistance
            /// <summary>
            /// Same serialization handling as ImpgSezDetail: the backing field is skipped, so
            /// handlers do not survive a round trip.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Local snapshot of the subscriber list, so the null check and the call see the
                // same delegate.
                PropertyChangedEventHandler handler = this.PropertyChanged;

                if (handler != null)
                {
                    // Runs synchronously in subscription order; an exception from a handler
                    // escapes the setter after the value has been stored.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
            #endregion Entity Persistance
        }

        #endregion ImportService

    }

    #endregion Gstr2

}
