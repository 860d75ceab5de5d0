/*
 * Defines change-notifying data records nested in Gstr4: a partial B2BUrA type carrying a total
 * amount and error fields, an ImportService row, and an ImportServiceAmedment row that holds an
 * original and a replacement invoice number and date side by side. Every setter compares the
 * incoming value with the stored one and, only when they differ, stores it and raises
 * PropertyChanged with the property's name, so bound views refresh only on real changes. The
 * Table, Key and NotMapped attributes tell Entity Framework which table each row type uses, which
 * property is the primary key, and which int validation flags stay in memory only. Subscriber
 * lists are changed with a lock-free compare-and-swap loop, and notifications are raised from a
 * local copy of the handler.
 */
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
	public partial class Gstr4 : INotifyPropertyChanged
	{
		public partial class B2BUrA : INotifyPropertyChanged
		{
		    /// <summary>
		    /// Holds the combined subscriber delegate for this instance; NonSerialized keeps
		    /// listeners out of binary serialization, so a deserialized copy starts with no
		    /// subscribers and a null field.
		    /// </summary>
		    [System.NonSerialized] private PropertyChangedEventHandler _propertyChanged;
			/// <summary>
			/// DefaultValue(0) is only metadata for designers and serializers; it does not
			/// initialize the backing value, so a fresh instance reads null here until something
			/// assigns it.
			/// </summary>
			[DefaultValue(0)]
			public double? TotalAmount
			{
				get
				{
					return this.totalAmount;
				}
				set
				{
					// Nullable.Equals treats two nulls as equal and null versus a value as
					// different. So changing null to 0.0 raises "TotalAmount", while assigning
					// 12.5 over 12.5 raises nothing.
					if (System.Nullable.Equals(this.totalAmount, value))
					{
						return;
					}
                    this.totalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
				}
			}


			public string ErrorMessage
			{
				get
				{
					return this.errorMessage;
				}
				set
				{
					// The comparison is ordinal and case-sensitive, so "abc" replaced by "ABC"
					// counts as a change and notifies. Null replaced by null does not, but null
					// replaced by an empty string does.
					if (string.Equals(this.errorMessage, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
				}
			}


			public string ErrorCode
			{
				get
				{
					return this.errorCode;
				}
				set
				{
					if (string.Equals(this.errorCode, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
				}
			}

            /// <summary>
            /// Custom add and remove accessors replace the compiler's default event storage so that
            /// subscribe and unsubscribe work on the _propertyChanged field without taking a lock.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler = this._propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler value2;
                    do
                    {
                        value2 = propertyChangedEventHandler;
                        System.ComponentModel.PropertyChangedEventHandler value3 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(value2, value);
                        // CompareExchange writes the combined list only if the field still holds
                        // the snapshot taken in value2, and it returns whatever it found there. If
                        // another thread subscribed in between, that return differs from value2,
                        // and the loop retries with the newer list so neither subscription is
                        // lost.
                        propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this._propertyChanged, value3, value2);
                    }
                    while (propertyChangedEventHandler != value2);
                }
                remove
                {
                    System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler = this._propertyChanged;
                    System.ComponentModel.PropertyChangedEventHandler value2;
                    do
                    {
                        value2 = propertyChangedEventHandler;
                        // Delegate.Remove drops the last matching occurrence of the handler. It
                        // returns the list unchanged when the handler was never added, and returns
                        // null when the last subscriber leaves, which is why raisers must check
                        // for null.
                        System.ComponentModel.PropertyChangedEventHandler value3 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(value2, value);
                        propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this._propertyChanged, value3, value2);
                    }
                    while (propertyChangedEventHandler != value2);
                }
            }
            /// <summary>
            /// The field is copied to a local before the null test, so a concurrent unsubscribe
            /// that sets the field to null between the test and the call cannot cause a
            /// NullReferenceException. Being virtual, a derived type can intercept or extend every
            /// notification.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
			{
				System.ComponentModel.PropertyChangedEventHandler propertyChanged = this._propertyChanged;
				if (propertyChanged != null)
				{
					propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
				}
			}
		}



		/// <summary>
		/// The Table attribute maps this row type to the named table for Entity Framework. Every
		/// public property without NotMapped becomes a column, and each one uses the same
		/// compare-then-notify setter pattern.
		/// </summary>
		[Table("FormGstr4ImportService")]
		public class ImportService : INotifyPropertyChanged
		{
			/// <summary>
			/// Key makes Id the primary key. Because it is an int, a row that has not been assigned
			/// one reads 0 rather than null.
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
					if (this.id == value)
					{
						return;
					}
                    this.id = value;
                    this.OnPropertyChanged("Id");
				}
			}
            
			/// <summary>
			/// Plain int, so there is no way to express "no parent"; an unset value is 0 and
			/// assigning 0 to a fresh instance raises no notification.
			/// </summary>
			public int Gstr4Id
			{
				get
				{
					return this.gstr4Id;
				}
				set
				{
					if (this.gstr4Id == value)
					{
						return;
					}
                    this.gstr4Id = value;
                    this.OnPropertyChanged("Gstr4Id");
				}
			}

            /// <summary>
            /// The backing field is uploadFlag, but the notification string must match the property
            /// name "ctlUploadFlag" exactly, or binding engines that match by name would ignore the
            /// change.
            /// </summary>
            public string ctlUploadFlag
			{
				get
				{
					return this.uploadFlag;
				}
				set
				{
					if (string.Equals(this.uploadFlag, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.uploadFlag = value;
                    this.OnPropertyChanged("ctlUploadFlag");
				}
			}


			/// <summary>
			/// Stored as free text with ordinal comparison; nothing in this class restricts which
			/// values are accepted.
			/// </summary>
			public string ActionFlag
			{
				get
				{
					return this.actionFlag;
				}
				set
				{
					if (string.Equals(this.actionFlag, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.actionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
				}
			}


			/// <summary>
			/// NotMapped keeps this flag out of the table, so it lives only in memory: a row loaded
			/// from the database starts at 0 whatever the flag was before saving. It notifies under
			/// its own name, separately from ActionFlag.
			/// </summary>
			[NotMapped]
			public int ActionFlagValidationFlag
			{
				get
				{
					return this.actionFlagValidationFlag;
				}
				set
				{
					if (this.actionFlagValidationFlag == value)
					{
						return;
					}
                    this.actionFlagValidationFlag = value;
                    this.OnPropertyChanged("ActionFlagValidationFlag");
				}
			}


			/// <summary>
			/// Stored exactly as assigned; nothing in this class computes or verifies it against
			/// the other fields, so editing InvoiceNum or the amounts leaves it unchanged.
			/// </summary>
			public string CheckSum
			{
				get
				{
					return this.checkSum;
				}
				set
				{
					if (string.Equals(this.checkSum, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.checkSum = value;
                    this.OnPropertyChanged("CheckSum");
				}
			}


			/// <summary>
			/// Ordinal comparison means trailing spaces or a case change count as a new value and
			/// raise "InvoiceNum".
			/// </summary>
			public string InvoiceNum
			{
				get
				{
					return this.invoiceNum;
				}
				set
				{
					if (string.Equals(this.invoiceNum, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.invoiceNum = value;
                    this.OnPropertyChanged("InvoiceNum");
				}
			}


			[NotMapped]
			public int InvoiceNumValidationFlag
			{
				get
				{
					return this.invoiceNumValidationFlag;
				}
				set
				{
					if (this.invoiceNumValidationFlag == value)
					{
						return;
					}
                    this.invoiceNumValidationFlag = value;
                    this.OnPropertyChanged("InvoiceNumValidationFlag");
				}
			}

            /// <summary>
            /// The lifted == on DateTime? compares the full ticks, so the same calendar day with a
            /// different time of day counts as a change. Null against null is equal, so clearing an
            /// already empty date is silent.
            /// </summary>
            public System.Nullable<System.DateTime> InvoiceDate
            {
                get
                {
                    return this.invoiceDate;
                }
                set
                {
                    if (this.invoiceDate == value)
                    {
                        return;
                    }
                    this.invoiceDate = value;
                    this.OnPropertyChanged("InvoiceDate");
                }
            }


			[NotMapped]
			public int InvoiceDateValidationFlag
			{
				get
				{
					return this.invoiceDateValidationFlag;
				}
				set
				{
					if (this.invoiceDateValidationFlag == value)
					{
						return;
					}
                    this.invoiceDateValidationFlag = value;
                    this.OnPropertyChanged("InvoiceDateValidationFlag");
				}
			}


			/// <summary>
			/// Nullable, so "not entered" (null) is kept distinct from an entered zero; the
			/// DefaultValue attribute does not change that starting null.
			/// </summary>
			[DefaultValue(0)]
            public System.Nullable<double> InvoiceValue
			{
				get
				{
					return this.invoiceValue;
				}
				set
				{
					if (System.Nullable.Equals(this.invoiceValue, value))
					{
						return;
					}
                    this.invoiceValue = value;
                    this.OnPropertyChanged("InvoiceValue");
				}
			}


			[NotMapped]
			public int InvoiceValueValidationFlag
			{
				get
				{
					return this.invoiceValueValidationFlag;
				}
				set
				{
					if (this.invoiceValueValidationFlag == value)
					{
						return;
					}
                    this.invoiceValueValidationFlag = value;
                    this.OnPropertyChanged("InvoiceValueValidationFlag");
				}
			}


			/// <summary>
			/// Kept as a string with ordinal comparison, so "07" and "7" are different values here.
			/// </summary>
			public string POS
			{
				get
				{
					return this.pos;
				}
				set
				{
					if (string.Equals(this.pos, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.pos = value;
                    this.OnPropertyChanged("POS");
				}
			}


			[NotMapped]
			public int POSValidationFlag
			{
				get
				{
					return this.posValidationFlag;
				}
				set
				{
					if (this.posValidationFlag == value)
					{
						return;
					}
                    this.posValidationFlag = value;
                    this.OnPropertyChanged("POSValidationFlag");
				}
			}


			/// <summary>
			/// Unlike the amount fields this is a non-nullable int, so it reads 0 on a fresh
			/// instance and the DefaultValue attribute matches that real starting value.
			/// </summary>
			[DefaultValue(0)]
			public int LineNo
			{
				get
				{
					return this.lineNo;
				}
				set
				{
					if (this.lineNo == value)
					{
						return;
					}
                    this.lineNo = value;
                    this.OnPropertyChanged("LineNo");
				}
			}


			/// <summary>
			/// Each amount is set on its own; changing TaxableValue does not recompute IGSTAmt,
			/// InvCessAmt or TotalAmount in this class.
			/// </summary>
			[DefaultValue(0)]
            public System.Nullable<double> TaxableValue
			{
				get
				{
					return this.taxableValue;
				}
				set
				{
					if (System.Nullable.Equals(this.taxableValue, value))
					{
						return;
					}
                    this.taxableValue = value;
                    this.OnPropertyChanged("TaxableValue");
				}
			}


			[NotMapped]
			public int TaxableValueValidationFlag
			{
				get
				{
					return this.taxableValueValidationFlag;
				}
				set
				{
					if (this.taxableValueValidationFlag == value)
					{
						return;
					}
                    this.taxableValueValidationFlag = value;
                    this.OnPropertyChanged("TaxableValueValidationFlag");
				}
			}


			/// <summary>
			/// Rate is stored as entered; no setter here multiplies it against TaxableValue, so a
			/// caller that changes it must update any dependent amounts itself.
			/// </summary>
			[DefaultValue(0)]
            public System.Nullable<double> Rate
			{
				get
				{
					return this.rate;
				}
				set
				{
					if (System.Nullable.Equals(this.rate, value))
					{
						return;
					}
                    this.rate = value;
                    this.OnPropertyChanged("Rate");
				}
			}


			[NotMapped]
			public int RateValidationFlag
			{
				get
				{
					return this.rateValidationFlag;
				}
				set
				{
					if (this.rateValidationFlag == value)
					{
						return;
					}
                    this.rateValidationFlag = value;
                    this.OnPropertyChanged("RateValidationFlag");
				}
			}


			/// <summary>
			/// Nullable.Equals on double uses double.Equals, which treats NaN as equal to NaN. So
			/// assigning NaN twice notifies only once, even though NaN == NaN is false.
			/// </summary>
			[DefaultValue(0)]
            public System.Nullable<double> IGSTAmt
			{
				get
				{
					return this.igstAmt;
				}
				set
				{
					if (System.Nullable.Equals(this.igstAmt, value))
					{
						return;
					}
                    this.igstAmt = value;
                    this.OnPropertyChanged("IGSTAmt");
				}
			}


			[NotMapped]
			public int IGSTAmtValidationFlag
			{
				get
				{
					return this.igstAmtValidationFlag;
				}
				set
				{
					if (this.igstAmtValidationFlag == value)
					{
						return;
					}
                    this.igstAmtValidationFlag = value;
                    this.OnPropertyChanged("IGSTAmtValidationFlag");
				}
			}


			/// <summary>
			/// Same nullable, notify-on-change pattern as the other amounts; a null here is
			/// persisted as a null column, not as 0.
			/// </summary>
			[DefaultValue(0)]
            public System.Nullable<double> InvCessAmt
			{
				get
				{
					return this.invCessAmt;
				}
				set
				{
					if (System.Nullable.Equals(this.invCessAmt, value))
					{
						return;
					}
                    this.invCessAmt = value;
                    this.OnPropertyChanged("InvCessAmt");
				}
			}

			[NotMapped]
			public int InvCessAmtValidationFlag
			{
				get
				{
					return this.invCessAmtValidationFlag;
				}
				set
				{
					if (this.invCessAmtValidationFlag == value)
					{
						return;
					}
                    this.invCessAmtValidationFlag = value;
                    this.OnPropertyChanged("InvCessAmtValidationFlag");
				}
			}

			/// <summary>
			/// Held independently of the line amounts. For example, TaxableValue 1000 and IGSTAmt
			/// 180 do not make this 1180 unless a caller assigns it.
			/// </summary>
			[DefaultValue(0)]
            public System.Nullable<double> TotalAmount
			{
				get
				{
					return this.totalAmount;
				}
				set
				{
					if (System.Nullable.Equals(this.totalAmount, value))
					{
						return;
					}
                    this.totalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
				}
			}


			/// <summary>
			/// Unlike the validation flags, ErrorMessage and ErrorCode carry no NotMapped
			/// attribute, so Entity Framework treats them as columns and they survive a save and
			/// reload.
			/// </summary>
			public string ErrorMessage
			{
				get
				{
					return this.errorMessage;
				}
				set
				{
					if (string.Equals(this.errorMessage, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.errorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
				}
			}


			public string ErrorCode
			{
				get
				{
					return this.errorCode;
				}
				set
				{
					if (string.Equals(this.errorCode, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.errorCode = value;
                    this.OnPropertyChanged("ErrorCode");
				}
			}


            /// <summary>
            /// Subscriber storage for this row; NonSerialized excludes listeners from binary
            /// serialization, so they are never carried along with the data.
            /// </summary>
            [System.NonSerialized]
            private System.ComponentModel.PropertyChangedEventHandler propertyChangedHandler;
            /// <summary>
            /// Backing fields start at language defaults: ints at 0, strings and nullable numbers
            /// or dates at null. Each public property reads and writes exactly one of them.
            /// </summary>
            private int id;
            private int gstr4Id;
            private string uploadFlag;
            private string actionFlag;
            private int actionFlagValidationFlag;
            private string checkSum;
            private string invoiceNum;
            private int invoiceNumValidationFlag;
            private System.Nullable<System.DateTime> invoiceDate;
            private int invoiceDateValidationFlag;
            private System.Nullable<double> invoiceValue;
            private int invoiceValueValidationFlag;
            private string pos;
            private int posValidationFlag;
            private int lineNo;
            private System.Nullable<double> taxableValue;
            private int taxableValueValidationFlag;
            private System.Nullable<double> rate;
            private int rateValidationFlag;
            private System.Nullable<double> igstAmt;
            private int igstAmtValidationFlag;
            private System.Nullable<double> invCessAmt;
            private int invCessAmtValidationFlag;
            private System.Nullable<double> totalAmount;
            private string errorMessage;
            private string errorCode;
            /// <summary>
            /// Same lock-free subscribe and unsubscribe loop as in B2BUrA, here over
            /// propertyChangedHandler. Concurrent add and remove calls retry until their
            /// compare-and-swap lands on an unchanged list.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
			{
				add
				{
					System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChangedHandler;
					System.ComponentModel.PropertyChangedEventHandler value2;
					do
					{
						value2 = propertyChangedEventHandler;
						System.ComponentModel.PropertyChangedEventHandler value3 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Combine(value2, value);
						propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.propertyChangedHandler, value3, value2);
					}
					while (propertyChangedEventHandler != value2);
				}
				remove
				{
					System.ComponentModel.PropertyChangedEventHandler propertyChangedEventHandler = this.propertyChangedHandler;
					System.ComponentModel.PropertyChangedEventHandler value2;
					do
					{
						value2 = propertyChangedEventHandler;
						System.ComponentModel.PropertyChangedEventHandler value3 = (System.ComponentModel.PropertyChangedEventHandler)System.Delegate.Remove(value2, value);
						propertyChangedEventHandler = System.Threading.Interlocked.CompareExchange<System.ComponentModel.PropertyChangedEventHandler>(ref this.propertyChangedHandler, value3, value2);
					}
					while (propertyChangedEventHandler != value2);
				}
			}
            /// <summary>
            /// Raises the event with this row as sender. Taking a snapshot of
            /// propertyChangedHandler first means handlers added or removed while notifications run
            /// affect only later calls.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
			{
				System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.propertyChangedHandler;
				if (propertyChanged != null)
				{
					propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
				}
			}
		}

		[Table("FormGstr4ImportServiceAmedment")]
		public partial class ImportServiceAmedment : INotifyPropertyChanged
		{
			/// <summary>
			/// Primary key for the amendment table, which is separate from the ImportService table,
			/// so an amendment row's Id numbering is independent of the row it amends.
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
					if (this.id == value)
					{
						return;
					}
                    this.id = value;
                    this.OnPropertyChanged("Id");
				}
			}


			public int Gstr4Id
			{
				get
				{
					return this.gstr4Id;
				}
				set
				{
					if (this.gstr4Id == value)
					{
						return;
					}
                    this.gstr4Id = value;
                    this.OnPropertyChanged("Gstr4Id");
				}
			}


			/// <summary>
			/// The notification name "ctlUploadFlag" differs from the backing field name, so a
			/// rename must change the property name and this string together.
			/// </summary>
			public string ctlUploadFlag
			{
				get
				{
					return this.uploadFlag;
				}
				set
				{
					if (string.Equals(this.uploadFlag, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.uploadFlag = value;
                    this.OnPropertyChanged("ctlUploadFlag");
				}
			}


			public string ActionFlag
			{
				get
				{
					return this.actionFlag;
				}
				set
				{
					if (string.Equals(this.actionFlag, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.actionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
				}
			}


			[NotMapped]
			public int ActionFlagValidationFlag
			{
				get
				{
					return this.actionFlagValidationFlag;
				}
				set
				{
					if (this.actionFlagValidationFlag == value)
					{
						return;
					}
                    this.actionFlagValidationFlag = value;
                    this.OnPropertyChanged("ActionFlagValidationFlag");
				}
			}


			public string CheckSum
			{
				get
				{
					return this.checkSum;
				}
				set
				{
					if (string.Equals(this.checkSum, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.checkSum = value;
                    this.OnPropertyChanged("CheckSum");
				}
			}


			/// <summary>
			/// Holds the invoice number being amended, while InvoiceNum below holds the
			/// replacement. The two are compared and notified independently, so changing one never
			/// touches the other.
			/// </summary>
			public string OriginalInvoiceNum
			{
				get
				{
					return this.originalInvoiceNum;
				}
				set
				{
					if (string.Equals(this.originalInvoiceNum, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.originalInvoiceNum = value;
                    this.OnPropertyChanged("OriginalInvoiceNum");
				}
			}


			/// <summary>
			/// Not stored in the database, so it resets to 0 whenever the row is rebuilt from
			/// storage.
			/// </summary>
			[NotMapped]
			public int OriginalInvoiceNumValidationFlag
			{
				get
				{
					return this.originalInvoiceNumValidationFlag;
				}
				set
				{
					if (this.originalInvoiceNumValidationFlag == value)
					{
						return;
					}
                    this.originalInvoiceNumValidationFlag = value;
                    this.OnPropertyChanged("OriginalInvoiceNumValidationFlag");
				}
			}

            /// <summary>
            /// Compared with the lifted == operator, the same as InvoiceDate, so a differing time
            /// of day on the same date still raises "OriginalInvoiceDate".
            /// </summary>
            public System.Nullable<System.DateTime> OriginalInvoiceDate
            {
                get
                {
                    return this.originalInvoiceDate;
                }
                set
                {
                    if (this.originalInvoiceDate == value)
                    {
                        return;
                    }
                    this.originalInvoiceDate = value;
                    this.OnPropertyChanged("OriginalInvoiceDate");
                }
            }


			[NotMapped]
			public int OriginalInvoiceDateValidationFlag
			{
				get
				{
					return this.originalInvoiceDateValidationFlag;
				}
				set
				{
					if (this.originalInvoiceDateValidationFlag == value)
					{
						return;
					}
                    this.originalInvoiceDateValidationFlag = value;
                    this.OnPropertyChanged("OriginalInvoiceDateValidationFlag");
				}
			}


			/// <summary>
			/// The replacement invoice number. Ordinal comparison means a change only in letter
			/// case is still reported as a change.
			/// </summary>
			public string InvoiceNum
			{
				get
				{
					return this.invoiceNum;
				}
				set
				{
					if (string.Equals(this.invoiceNum, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.invoiceNum = value;
                    this.OnPropertyChanged("InvoiceNum");
				}
			}


			[NotMapped]
			public int InvoiceNumValidationFlag
			{
				get
				{
					return this.invoiceNumValidationFlag;
				}
				set
				{
					if (this.invoiceNumValidationFlag == value)
					{
						return;
					}
                    this.invoiceNumValidationFlag = value;
                    this.OnPropertyChanged("InvoiceNumValidationFlag");
				}
			}

            /// <summary>
            /// Independent of OriginalInvoiceDate; nothing here requires it to be later than or
            /// equal to the original date.
            /// </summary>
            public System.Nullable<System.DateTime> InvoiceDate
            {
                get
                {
                    return this.invoiceDate;
                }
                set
                {
                    if (this.invoiceDate == value)
                    {
                        return;
                    }
                    this.invoiceDate = value;
                    this.OnPropertyChanged("InvoiceDate");
                }
            }



			[NotMapped]
			public int InvoiceDateValidationFlag
			{
				get
				{
					return this.invoiceDateValidationFlag;
				}
				set
				{
					if (this.invoiceDateValidationFlag == value)
					{
						return;
					}
                    this.invoiceDateValidationFlag = value;
                    this.OnPropertyChanged("InvoiceDateValidationFlag");
				}
			}


			/// <summary>
			/// Nullable with a DefaultValue(0) attribute that does not initialize it, so an
			/// amendment that never sets it keeps a null value here.
			/// </summary>
			[DefaultValue(0)]
            public System.Nullable<double> InvoiceValue
			{
				get
				{
					return this.invoiceValue;
				}
				set
				{
					if (System.Nullable.Equals(this.invoiceValue, value))
					{
						return;
					}
                    this.invoiceValue = value;
                    this.OnPropertyChanged("InvoiceValue");
				}
			}


			[NotMapped]
			public int InvoiceValueValidationFlag
			{
				get
				{
					return this.invoiceValueValidationFlag;
				}
				set
				{
					if (this.invoiceValueValidationFlag == value)
					{
						return;
					}
                    this.invoiceValueValidationFlag = value;
                    this.OnPropertyChanged("InvoiceValueValidationFlag");
				}
			}


			/// <summary>
			/// Place of supply kept as text; ordinal comparison, so differing formats of the same
			/// code are treated as different values.
			/// </summary>
			public string POS
			{
				get
				{
					return this.pos;
				}
				set
				{
					if (string.Equals(this.pos, value, System.StringComparison.Ordinal))
					{
						return;
					}
                    this.pos = value;
                    this.OnPropertyChanged("POS");
				}
			}


			[NotMapped]
			public int POSValidationFlag
			{
				get
				{
					return this.posValidationFlag;
				}
				set
				{
					if (this.posValidationFlag == value)
					{
						return;
					}
                    this.posValidationFlag = value;
                    this.OnPropertyChanged("POSValidationFlag");
				}
			}


			/// <summary>
			/// Non-nullable int, so the line number reads 0 until assigned and assigning 0 to a
			/// fresh instance raises nothing.
			/// </summary>
			[DefaultValue(0)]
			public int LineNo
			{
				get
				{
					return this.lineNo;
				}
				set
				{
					if (this.lineNo == value)
					{
						return;
					}
                    this.lineNo = value;
                    this.OnPropertyChanged("LineNo");
				}
			}


			/// <summary>
			/// Stored as entered, with no link to Rate or the tax amounts; callers that edit it
			/// must keep the derived amounts consistent themselves.
			/// </summary>
			[DefaultValue(0)]
            public System.Nullable<double> TaxableValue
			{
				get
				{
					return this.taxableValue;
				}
				set
				{
					if (System.Nullable.Equals(this.taxableValue, value))
					{
						return;
					}
                    this.taxableValue = value;
                    this.OnPropertyChanged("TaxableValue");
				}
			}


			[NotMapped]
			public int TaxableValueValidationFlag
			{
				get
				{
					return this.taxableValueValidationFlag;
				}
				set
				{
					if (this.taxableValueValidationFlag == value)
					{
						return;
					}
                    this.taxableValueValidationFlag = value;
                    this.OnPropertyChanged("TaxableValueValidationFlag");
				}
			}

			/// <summary>
			/// A plain stored value, not a computed one; NaN assigned over NaN is treated as
			/// unchanged because Nullable.Equals defers to double.Equals.
			/// </summary>
			[DefaultValue(0)]
            public System.Nullable<double> Rate
			{
				get
				{
					return this.rate;
				}
				set
				{
					if (System.Nullable.Equals(this.rate, value))
					{
						return;
					}
                    this.rate = value;
                    this.OnPropertyChanged("Rate");
				}
			}


			[NotMapped]
			public int RateValidationFlag
			{
				get
				{
					return this.rateValidationFlag;
				}
				set
				{
					if (this.rateValidationFlag == value)
					{
						return;
					}
                    this.rateValidationFlag = value;
                    this.OnPropertyChanged("RateValidationFlag");
				}
			}

			/// <summary>
			/// Nullable, so a missing tax amount stays null instead of becoming 0, and changing
			/// null to 0 does raise "IGSTAmt".
			/// </summary>
			[DefaultValue(0)]
            public System.Nullable<double> IGSTAmt
			{
				get
				{
					return this.igstAmt;
				}
				set
				{
					if (System.Nullable.Equals(this.igstAmt, value))
					{
						return;
					}
                    this.igstAmt = value;
                    this.OnPropertyChanged("IGSTAmt");
				}
			}


			[NotMapped]
			public int IGSTAmtValidationFlag
			{
				get
				{
					return this.igstAmtValidationFlag;
				}
				set
				{
					if (this.igstAmtValidationFlag == value)
					{
						return;
					}
                    this.igstAmtValidationFlag = value;
                    this.OnPropertyChanged("IGSTAmtValidationFlag");
				}
			}


			/// <summary>
			/// Same notify-on-change rule as the other amounts: only an actual difference in value,
			/// including between null and a number, raises "InvCessAmt".
			/// </summary>
			[DefaultValue(0)]
            public System.Nullable<double> InvCessAmt
			{
				get
				{
					return this.invCessAmt;
				}
				set
				{
					if (System.Nullable.Equals(this.invCessAmt, value))
					{
						return;
					}
                    this.invCessAmt = value;
                    this.OnPropertyChanged("InvCessAmt");
				}
			}


			[NotMapped]
			public int InvCessAmtValidationFlag
			{
				get
				{
					return this.invCessAmtValidationFlag;
				}
				set
				{
					if (this.invCessAmtValidationFlag == value)
					{
						return;
					}
                    this.invCessAmtValidationFlag = value;
                    this.OnPropertyChanged("InvCessAmtValidationFlag");
				}
			}


            /// <summary>
            /// Subscriber list that the amendment row's setters notify through; NonSerialized keeps
            /// listeners out of binary serialization.
            /// </summary>
            [System.NonSerialized]
            private System.ComponentModel.PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// Backing fields for the amendment properties, holding language defaults (0 or null)
            /// until a setter runs. The validation flag fields exist only in memory because their
            /// properties are NotMapped.
            /// </summary>
            private int id;
            private int gstr4Id;
            private string uploadFlag;
            private string actionFlag;
            private int actionFlagValidationFlag;
            private string checkSum;
            private string originalInvoiceNum;
            private int originalInvoiceNumValidationFlag;
            private System.Nullable<System.DateTime> originalInvoiceDate;
            private int originalInvoiceDateValidationFlag;
            private string invoiceNum;
            private int invoiceNumValidationFlag;
            private System.Nullable<System.DateTime> invoiceDate;
            private int invoiceDateValidationFlag;
            private System.Nullable<double> invoiceValue;
            private int invoiceValueValidationFlag;
            private string pos;
            private int posValidationFlag;
            private int lineNo;
            private System.Nullable<double> taxableValue;
            private int taxableValueValidationFlag;
            private System.Nullable<double> rate;
            private int rateValidationFlag;
            private System.Nullable<double> igstAmt;
            private int igstAmtValidationFlag;
            private System.Nullable<double> invCessAmt;
            private int invCessAmtValidationFlag;
            private System.Nullable<double> _totalAmount;
            private string _errorMessage;
            private string _errorCode;
		}
	}
}
