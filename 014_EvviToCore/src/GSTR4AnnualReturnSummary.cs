/*
 * Holds an annual return summary as a root record with ten collections of nested row types, and
 * lets a user interface bind to it while a data layer maps it to tables through its Table, Key,
 * Required and ForeignKey attributes. Every property uses the same setter: it compares the
 * incoming value with the stored one, writes the field only when they differ, and then raises
 * PropertyChanged with the property's name as a string literal. Nested rows point back to the root
 * through their own Gstr4ReturnSummaryId value. No member computes, totals or cross-checks any
 * amount, so every figure is stored exactly as a caller assigns it. Changes made inside a
 * collection, or on a nested row, are not reported through the root's event; each type has its own
 * PropertyChanged.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
	/// <summary>
	/// The Table attribute fixes the table name to the given literal instead of one derived from
	/// the class name. Implementing INotifyPropertyChanged lets bound views refresh when a setter
	/// reports a change.
	/// </summary>
	[Table("FormGSTR4AnnualReturnSummary")]
	public class GSTR4AnnualReturnSummary : INotifyPropertyChanged
	{
		/// <summary>
		/// Backing field for the primary key; it starts at 0 until the data layer or a caller
		/// assigns it.
		/// </summary>
		private int _gstr4ReturnSummaryId;
		/// <summary>
		/// Key marks this as the root's primary key. The nested rows' Gstr4ReturnSummaryId values
		/// are meant to hold this number.
		/// </summary>
		[Key]
		public int Gstr4ReturnSummaryId
		{

			get { return _gstr4ReturnSummaryId; }
			set
			{
				// Plain integer comparison. Assigning 5 when the field already holds 5 does
				// nothing, so repeated identical assignments raise the event only once.
				if (_gstr4ReturnSummaryId != value)
				{
					_gstr4ReturnSummaryId = value;
					// The event fires after the field is written, so a handler that reads the
					// property sees the new value. The literal must match the property name
					// exactly, or listeners that filter by name will miss the change.
					OnPropertyChanged("Gstr4ReturnSummaryId");
				}
			}
		}

		private int _gstr4AnnualId;
		/// <summary>
		/// Required on a non-nullable int always passes validation, because an int can never be
		/// null. An unassigned Gstr4AnnualId is therefore stored as 0 without any error.
		/// </summary>
		[Required]
		public int Gstr4AnnualId
		{

			get { return _gstr4AnnualId; }
			set
			{
				if (_gstr4AnnualId != value)
				{
					_gstr4AnnualId = value;
					OnPropertyChanged("Gstr4AnnualId");
				}
			}
		}

		private string _gstIN;
		public string GSTIN
		{

			get { return _gstIN; }
			set
			{
				// Ordinal comparison is case- and culture-sensitive. Changing "ab" to "AB" raises
				// the event, null to null does not, and null to "" does, because the two values
				// differ.
				if (!string.Equals(_gstIN, value, StringComparison.Ordinal))
				{
					_gstIN = value;
					OnPropertyChanged("GSTIN");
				}
			}
		}

		private string _filingPeriod;
		/// <summary>
		/// Stored as free text; nothing here checks its format or length.
		/// </summary>
		public string FilingPeriod
		{

			get { return _filingPeriod; }
			set
			{
				if (!string.Equals(_filingPeriod, value, StringComparison.Ordinal))
				{
					_filingPeriod = value;
					OnPropertyChanged("FilingPeriod");
				}
			}
		}

		private string _checksum;
		/// <summary>
		/// Only stored and reported. No member computes or verifies this value against the data it
		/// accompanies.
		/// </summary>
		public string Checksum
		{

			get { return _checksum; }
			set
			{
				if (!string.Equals(_checksum, value, StringComparison.Ordinal))
				{
					_checksum = value;
					OnPropertyChanged("Checksum");
				}
			}
		}

		private string _isNil;
		/// <summary>
		/// A string rather than a bool, so any text is accepted, and "Y" and "y" count as different
		/// values under the ordinal check below.
		/// </summary>
		public string IsNil
		{

			get { return _isNil; }
			set
			{
				if (!string.Equals(_isNil, value, StringComparison.Ordinal))
				{
					_isNil = value;
					OnPropertyChanged("IsNil");
				}
			}
		}

		private double _aggregateTurnover;
		/// <summary>
		/// A non-nullable double, so an unassigned turnover reads as 0 rather than null, unlike the
		/// nullable amounts on the nested rows.
		/// </summary>
		public double AggregateTurnover
		{

			get { return _aggregateTurnover; }
			set
			{
				// Uses the double != operator. NaN is never equal to itself, so assigning NaN
				// again raises the event every time. Tiny rounding differences also count as
				// changes: 0.1 + 0.2 differs from 0.3.
				if (_aggregateTurnover != value)
				{
					_aggregateTurnover = value;
					OnPropertyChanged("AggregateTurnover");
				}
			}
		}

		private string _arn;
		public string Arn
		{

			get { return _arn; }
			set
			{
				if (!string.Equals(_arn, value, StringComparison.Ordinal))
				{
					_arn = value;
					OnPropertyChanged("Arn");
				}
			}
		}

		private DateTime? _arnDate;
		/// <summary>
		/// Nullable, so a record can exist with no acknowledgement date.
		/// </summary>
		public DateTime? ArnDate
		{

			get { return _arnDate; }
			set
			{
				// The lifted != treats null and null as equal, and null against any date as
				// different. DateTime equality compares only ticks, so the same ticks with a
				// different Kind raise no event.
				if (_arnDate != value)
				{
					_arnDate = value;
					OnPropertyChanged("ArnDate");
				}
			}
		}

		/// <summary>
		/// Starts as null, because nothing in this class creates the collection. A caller must
		/// assign one before adding rows.
		/// </summary>
		private ObservableCollection<ImpSupSmry> _impSupSummary;
		/// <summary>
		/// ForeignKey on the collection names the dependent rows' Gstr4ReturnSummaryId as the link
		/// column. Only this collection carries the attribute; the other nine have none here.
		/// </summary>
		[ForeignKey("Gstr4ReturnSummaryId")]
		public virtual ObservableCollection<ImpSupSmry> ImpSupSummary
		{

			get { return _impSupSummary; }
			set
			{
				// ObservableCollection does not override Equals, so this is a reference check.
				// Reassigning the same instance is silent, while a new instance holding identical
				// items still raises the event.
				if (!object.Equals(_impSupSummary, value))
				{
					_impSupSummary = value;
					// Only replacing the whole collection is reported here. Add or Remove on the
					// collection raise its own CollectionChanged event instead.
					OnPropertyChanged("ImpSupSummary");
				}
			}
		}

		private ObservableCollection<CmpSmry> _cmpSummary;
		/// <summary>
		/// Declared virtual, like the other collection properties, so a derived type can override
		/// the getter and setter.
		/// </summary>
		public virtual ObservableCollection<CmpSmry> CmpSummary
		{

			get { return _cmpSummary; }
			set
			{
				if (!object.Equals(_cmpSummary, value))
				{
					_cmpSummary = value;
					OnPropertyChanged("CmpSummary");
				}
			}
		}

		private ObservableCollection<InOutSupplySmry> _inOutSupplySummary;
		/// <summary>
		/// The backing field's name differs from the property's name. The event below uses the
		/// property name, because that is what binding listeners compare against.
		/// </summary>
		public virtual ObservableCollection<InOutSupplySmry> InwardOutwardSupplySummary
		{

			get { return _inOutSupplySummary; }
			set
			{
				if (!object.Equals(_inOutSupplySummary, value))
				{
					_inOutSupplySummary = value;
					// The event name must stay "InwardOutwardSupplySummary" if the property keeps
					// its name; the field's shorter name plays no part in notification.
					OnPropertyChanged("InwardOutwardSupplySummary");
				}
			}
		}

		private ObservableCollection<TdsTcsSmry> _tdsTcsSummary;
		/// <summary>
		/// Holds TdsTcsSmry rows, which carry only CGST and SGST amounts plus a gross value.
		/// </summary>
		public virtual ObservableCollection<TdsTcsSmry> TdsTcsSummary
		{

			get { return _tdsTcsSummary; }
			set
			{
				if (!object.Equals(_tdsTcsSummary, value))
				{
					_tdsTcsSummary = value;
					OnPropertyChanged("TdsTcsSummary");
				}
			}
		}

		private ObservableCollection<TaxPaySmry> _taxPaymentSummary;
		/// <summary>
		/// Holds TaxPaySmry rows, keyed by TransactionCode. Duplicate codes are not prevented at
		/// this level.
		/// </summary>
		public virtual ObservableCollection<TaxPaySmry> TaxPaymentSummary
		{

			get { return _taxPaymentSummary; }
			set
			{
				if (!object.Equals(_taxPaymentSummary, value))
				{
					_taxPaymentSummary = value;
					OnPropertyChanged("TaxPaymentSummary");
				}
			}
		}

		private ObservableCollection<CmpPaymentSmry> _cmpPaymentSummary;
		/// <summary>
		/// Same row shape as TaxPaymentSummary but a separate type and table, so rows cannot be
		/// moved between the two collections without copying them.
		/// </summary>
		public virtual ObservableCollection<CmpPaymentSmry> CmpPaymentSummary
		{

			get { return _cmpPaymentSummary; }
			set
			{
				if (!object.Equals(_cmpPaymentSummary, value))
				{
					_cmpPaymentSummary = value;
					OnPropertyChanged("CmpPaymentSummary");
				}
			}
		}

		private ObservableCollection<NegLiabSmry> _negativeLiabilitySummary;
		/// <summary>
		/// Holds NegLiabSmry rows. Their amounts have no sign check, so a negative or positive
		/// figure is stored as given.
		/// </summary>
		public virtual ObservableCollection<NegLiabSmry> NegativeLiabilitySummary
		{

			get { return _negativeLiabilitySummary; }
			set
			{
				if (!object.Equals(_negativeLiabilitySummary, value))
				{
					_negativeLiabilitySummary = value;
					OnPropertyChanged("NegativeLiabilitySummary");
				}
			}
		}

		private ObservableCollection<BalPaySmry> _balancePayableSummary;
		/// <summary>
		/// Holds BalPaySmry rows, each of which carries its own TransactionDate.
		/// </summary>
		public virtual ObservableCollection<BalPaySmry> BalancePayableSummary
		{

			get { return _balancePayableSummary; }
			set
			{
				if (!object.Equals(_balancePayableSummary, value))
				{
					_balancePayableSummary = value;
					OnPropertyChanged("BalancePayableSummary");
				}
			}
		}

		private ObservableCollection<BalPaidSmry> _balancePaidSummary;
		/// <summary>
		/// Holds BalPaidSmry rows, which add interest figures and a DebitId to the payable shape.
		/// </summary>
		public virtual ObservableCollection<BalPaidSmry> BalancePaidSummary
		{

			get { return _balancePaidSummary; }
			set
			{
				if (!object.Equals(_balancePaidSummary, value))
				{
					_balancePaidSummary = value;
					OnPropertyChanged("BalancePaidSummary");
				}
			}
		}

		private ObservableCollection<OffsetDtls> _offsetDetails;
		/// <summary>
		/// Holds OffsetDtls rows, the widest row type, with payable, paid and balance figures for
		/// each tax head.
		/// </summary>
		public virtual ObservableCollection<OffsetDtls> OffsetDetails
		{

			get { return _offsetDetails; }
			set
			{
				if (!object.Equals(_offsetDetails, value))
				{
					_offsetDetails = value;
					OnPropertyChanged("OffsetDetails");
				}
			}
		}


		#region Notify Property Changed
		/// <summary>
		/// The field: target puts NonSerialized on the event's backing delegate field, so runtime
		/// serialization skips the subscriber list. Without it, serializing the record would also
		/// try to serialize every listener, such as a view.
		/// </summary>
		[field:NonSerializedAttribute()]
		public event PropertyChangedEventHandler PropertyChanged;
	
		/// <summary>
		/// Public and virtual, so any caller or subclass can raise the event for any name. Names
		/// are not checked against real properties.
		/// </summary>
		public virtual void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate into a local keeps the value seen at the null check. A
			// subscriber removed on another thread between the check and the call cannot then
			// leave a null to invoke.
			PropertyChangedEventHandler handler = PropertyChanged;
			if (handler != null)
			{
				// Handlers run synchronously on the setter's thread before the setter returns. An
				// exception thrown by a handler leaves the field already updated.
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
		#endregion

		#region Helper Entities

		/// <summary>
		/// Nested entity with its own table and key. Its Gstr4ReturnSummaryId is the column named
		/// by the ForeignKey on the root's ImpSupSummary.
		/// </summary>
		[Table("FormGSTR4AnnualReturnImpSupSummary")]
		public class ImpSupSmry: INotifyPropertyChanged
		{
			private int _id;
			/// <summary>
			/// Primary key of this row, independent of the root's key; it starts at 0.
			/// </summary>
			[Key]
			public int Id
			{

				get { return _id; }
				set
				{
					if (_id != value)
					{
						_id = value;
						OnPropertyChanged("Id");
					}
				}
			}

			private int _gstr4ReturnSummaryId;
			/// <summary>
			/// Required on an int passes even for 0, so an unlinked row carries 0 until a caller or
			/// the data layer sets it.
			/// </summary>
			[Required]
			public int Gstr4ReturnSummaryId
			{

				get { return _gstr4ReturnSummaryId; }
				set
				{
					if (_gstr4ReturnSummaryId != value)
					{
						_gstr4ReturnSummaryId = value;
						OnPropertyChanged("Gstr4ReturnSummaryId");
					}
				}
			}

			private string _sectionName;
			/// <summary>
			/// Free text with no check that it matches any fixed set of section names.
			/// </summary>
			public string SectionName
			{

				get { return _sectionName; }
				set
				{
					if (!string.Equals(_sectionName, value, StringComparison.Ordinal))
					{
						_sectionName = value;
						OnPropertyChanged("SectionName");
					}
				}
			}

			private string _checkSum;
			public string CheckSum
			{

				get { return _checkSum; }
				set
				{
					if (!string.Equals(_checkSum, value, StringComparison.Ordinal))
					{
						_checkSum = value;
						OnPropertyChanged("CheckSum");
					}
				}
			}

			private int _totalRecordCount;
			/// <summary>
			/// Stored as given and never counted from actual rows, so it can disagree with any data
			/// it summarises.
			/// </summary>
			public int TotalRecordCount
			{

				get { return _totalRecordCount; }
				set
				{
					if (_totalRecordCount != value)
					{
						_totalRecordCount = value;
						OnPropertyChanged("TotalRecordCount");
					}
				}
			}

			private double? _totalRecordValue;
			/// <summary>
			/// DefaultValue is metadata only and does not initialize the field. _totalRecordValue
			/// starts as null, and the getter returns null until something assigns it. The same
			/// holds for every DefaultValue(0) amount below.
			/// </summary>
			[DefaultValue(0)]
			public double? TotalRecordValue
			{

				get { return _totalRecordValue; }
				set
				{
					// Nullable.Equals treats null and null as equal, and null against 0 as
					// different, so setting 0 on a fresh row raises the event. It compares values
					// with double.Equals, so NaN equals NaN: assigning NaN twice raises the event
					// once.
					if (!Nullable.Equals(_totalRecordValue, value))
					{
						_totalRecordValue = value;
						OnPropertyChanged("TotalRecordValue");
					}
				}
			}

			private double? _totalIgst;
			[DefaultValue(0)]
			public double? TotalIgst
			{

				get { return _totalIgst; }
				set
				{
					if (!Nullable.Equals(_totalIgst, value))
					{
						_totalIgst = value;
						OnPropertyChanged("TotalIgst");
					}
				}
			}

			private double? _totalCgst;
			[DefaultValue(0)]
			public double? TotalCgst
			{

				get { return _totalCgst; }
				set
				{
					if (!Nullable.Equals(_totalCgst, value))
					{
						_totalCgst = value;
						OnPropertyChanged("TotalCgst");
					}
				}
			}

			private double? _totalSgst;
			[DefaultValue(0)]
			public double? TotalSgst
			{

				get { return _totalSgst; }
				set
				{
					if (!Nullable.Equals(_totalSgst, value))
					{
						_totalSgst = value;
						OnPropertyChanged("TotalSgst");
					}
				}
			}

			private double? _totalCess;
			[DefaultValue(0)]
			public double? TotalCess
			{

				get { return _totalCess; }
				set
				{
					if (!Nullable.Equals(_totalCess, value))
					{
						_totalCess = value;
						OnPropertyChanged("TotalCess");
					}
				}
			}


			#region Notify Property Changed
			/// <summary>
			/// Each nested type keeps its own event. Subscribing to the root's PropertyChanged does
			/// not report edits made to rows inside its collections.
			/// </summary>
			[field:NonSerializedAttribute()]
			public event PropertyChangedEventHandler PropertyChanged;
		
			/// <summary>
			/// Same pattern as the root's method: it copies the delegate locally, then invokes it
			/// with this row as the sender.
			/// </summary>
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion
		}

		/// <summary>
		/// Row type with a row-level IsNil and Checksum in addition to its taxable value and four
		/// tax amounts.
		/// </summary>
		[Table("FormGSTR4AnnualReturnCmpSummary")]
		public class CmpSmry: INotifyPropertyChanged
		{
			private int _id;
			[Key]
			public int Id
			{

				get { return _id; }
				set
				{
					if (_id != value)
					{
						_id = value;
						OnPropertyChanged("Id");
					}
				}
			}

			private int _gstr4ReturnSummaryId;
			[Required]
			public int Gstr4ReturnSummaryId
			{

				get { return _gstr4ReturnSummaryId; }
				set
				{
					if (_gstr4ReturnSummaryId != value)
					{
						_gstr4ReturnSummaryId = value;
						OnPropertyChanged("Gstr4ReturnSummaryId");
					}
				}
			}

			private string _isNil;
			/// <summary>
			/// Independent of the root's IsNil; no member keeps the two in step.
			/// </summary>
			public string IsNil
			{

				get { return _isNil; }
				set
				{
					if (!string.Equals(_isNil, value, StringComparison.Ordinal))
					{
						_isNil = value;
						OnPropertyChanged("IsNil");
					}
				}
			}

			private string _checksum;
			public string Checksum
			{

				get { return _checksum; }
				set
				{
					if (!string.Equals(_checksum, value, StringComparison.Ordinal))
					{
						_checksum = value;
						OnPropertyChanged("Checksum");
					}
				}
			}

			private string _sectionDescription;
			public string SectionDescription
			{

				get { return _sectionDescription; }
				set
				{
					if (!string.Equals(_sectionDescription, value, StringComparison.Ordinal))
					{
						_sectionDescription = value;
						OnPropertyChanged("SectionDescription");
					}
				}
			}

			private double? _taxableValue;
			/// <summary>
			/// Nullable with no range check, so negative values are stored as given, and null means
			/// never assigned, not zero.
			/// </summary>
			[DefaultValue(0)]
			public double? TaxableValue
			{

				get { return _taxableValue; }
				set
				{
					if (!Nullable.Equals(_taxableValue, value))
					{
						_taxableValue = value;
						OnPropertyChanged("TaxableValue");
					}
				}
			}

			private double? _igstAmount;
			[DefaultValue(0)]
			public double? IgstAmount
			{

				get { return _igstAmount; }
				set
				{
					if (!Nullable.Equals(_igstAmount, value))
					{
						_igstAmount = value;
						OnPropertyChanged("IgstAmount");
					}
				}
			}

			private double? _cgstAmount;
			[DefaultValue(0)]
			public double? CgstAmount
			{

				get { return _cgstAmount; }
				set
				{
					if (!Nullable.Equals(_cgstAmount, value))
					{
						_cgstAmount = value;
						OnPropertyChanged("CgstAmount");
					}
				}
			}

			private double? _sgstAmount;
			[DefaultValue(0)]
			public double? SgstAmount
			{

				get { return _sgstAmount; }
				set
				{
					if (!Nullable.Equals(_sgstAmount, value))
					{
						_sgstAmount = value;
						OnPropertyChanged("SgstAmount");
					}
				}
			}

			private double? _cessAmount;
			[DefaultValue(0)]
			public double? CessAmount
			{

				get { return _cessAmount; }
				set
				{
					if (!Nullable.Equals(_cessAmount, value))
					{
						_cessAmount = value;
						OnPropertyChanged("CessAmount");
					}
				}
			}


			#region Notify Property Changed
			[field:NonSerializedAttribute()]
			public event PropertyChangedEventHandler PropertyChanged;
		
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion
		}

		/// <summary>
		/// Same amount fields as CmpSmry, but with no IsNil or Checksum.
		/// </summary>
		[Table("FormGSTR4AnnualReturnInOutSupplySummary")]
		public class InOutSupplySmry: INotifyPropertyChanged
		{
			private int _id;
			[Key]
			public int Id
			{

				get { return _id; }
				set
				{
					if (_id != value)
					{
						_id = value;
						OnPropertyChanged("Id");
					}
				}
			}

			private int _gstr4ReturnSummaryId;
			[Required]
			public int Gstr4ReturnSummaryId
			{

				get { return _gstr4ReturnSummaryId; }
				set
				{
					if (_gstr4ReturnSummaryId != value)
					{
						_gstr4ReturnSummaryId = value;
						OnPropertyChanged("Gstr4ReturnSummaryId");
					}
				}
			}

			private string _sectionDescription;
			public string SectionDescription
			{

				get { return _sectionDescription; }
				set
				{
					if (!string.Equals(_sectionDescription, value, StringComparison.Ordinal))
					{
						_sectionDescription = value;
						OnPropertyChanged("SectionDescription");
					}
				}
			}

			private double? _taxableValue;
			[DefaultValue(0)]
			public double? TaxableValue
			{

				get { return _taxableValue; }
				set
				{
					if (!Nullable.Equals(_taxableValue, value))
					{
						_taxableValue = value;
						OnPropertyChanged("TaxableValue");
					}
				}
			}

			private double? _igstAmount;
			[DefaultValue(0)]
			public double? IgstAmount
			{

				get { return _igstAmount; }
				set
				{
					if (!Nullable.Equals(_igstAmount, value))
					{
						_igstAmount = value;
						OnPropertyChanged("IgstAmount");
					}
				}
			}

			private double? _cgstAmount;
			[DefaultValue(0)]
			public double? CgstAmount
			{

				get { return _cgstAmount; }
				set
				{
					if (!Nullable.Equals(_cgstAmount, value))
					{
						_cgstAmount = value;
						OnPropertyChanged("CgstAmount");
					}
				}
			}

			private double? _sgstAmount;
			[DefaultValue(0)]
			public double? SgstAmount
			{

				get { return _sgstAmount; }
				set
				{
					if (!Nullable.Equals(_sgstAmount, value))
					{
						_sgstAmount = value;
						OnPropertyChanged("SgstAmount");
					}
				}
			}

			private double? _cessAmount;
			[DefaultValue(0)]
			public double? CessAmount
			{

				get { return _cessAmount; }
				set
				{
					if (!Nullable.Equals(_cessAmount, value))
					{
						_cessAmount = value;
						OnPropertyChanged("CessAmount");
					}
				}
			}


			#region Notify Property Changed
			[field:NonSerializedAttribute()]
			public event PropertyChangedEventHandler PropertyChanged;
		
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion
		}

		/// <summary>
		/// Carries a record count and gross value, but tax amounts only for CGST and SGST, with no
		/// IGST or cess fields.
		/// </summary>
		[Table("FormGSTR4AnnualReturnTdsTcsSummary")]
		public class TdsTcsSmry: INotifyPropertyChanged
		{
			private int _id;
			[Key]
			public int Id
			{

				get { return _id; }
				set
				{
					if (_id != value)
					{
						_id = value;
						OnPropertyChanged("Id");
					}
				}
			}

			private int _gstr4ReturnSummaryId;
			[Required]
			public int Gstr4ReturnSummaryId
			{

				get { return _gstr4ReturnSummaryId; }
				set
				{
					if (_gstr4ReturnSummaryId != value)
					{
						_gstr4ReturnSummaryId = value;
						OnPropertyChanged("Gstr4ReturnSummaryId");
					}
				}
			}

			private string _checksum;
			public string Checksum
			{

				get { return _checksum; }
				set
				{
					if (!string.Equals(_checksum, value, StringComparison.Ordinal))
					{
						_checksum = value;
						OnPropertyChanged("Checksum");
					}
				}
			}

			private int _totalRecordCount;
			/// <summary>
			/// A plain int, so an unassigned count reads 0. Unlike the nullable amounts, it cannot
			/// record "not given".
			/// </summary>
			public int TotalRecordCount
			{

				get { return _totalRecordCount; }
				set
				{
					if (_totalRecordCount != value)
					{
						_totalRecordCount = value;
						OnPropertyChanged("TotalRecordCount");
					}
				}
			}

			private double? _grossValue;
			/// <summary>
			/// Nullable gross value; it is not derived from the CGST and SGST amounts, nor checked
			/// against them.
			/// </summary>
			[DefaultValue(0)]
			public double? GrossValue
			{

				get { return _grossValue; }
				set
				{
					if (!Nullable.Equals(_grossValue, value))
					{
						_grossValue = value;
						OnPropertyChanged("GrossValue");
					}
				}
			}

			private double? _cgstAmount;
			[DefaultValue(0)]
			public double? CgstAmount
			{

				get { return _cgstAmount; }
				set
				{
					if (!Nullable.Equals(_cgstAmount, value))
					{
						_cgstAmount = value;
						OnPropertyChanged("CgstAmount");
					}
				}
			}

			private double? _sgstAmount;
			[DefaultValue(0)]
			public double? SgstAmount
			{

				get { return _sgstAmount; }
				set
				{
					if (!Nullable.Equals(_sgstAmount, value))
					{
						_sgstAmount = value;
						OnPropertyChanged("SgstAmount");
					}
				}
			}


			#region Notify Property Changed
			[field:NonSerializedAttribute()]
			public event PropertyChangedEventHandler PropertyChanged;
		
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion
		}

		/// <summary>
		/// Row type pairing an integer TransactionCode with a description and four tax amounts.
		/// </summary>
		[Table("FormGSTR4AnnualReturnTaxPaymentSummary")]
		public class TaxPaySmry: INotifyPropertyChanged
		{
			private int _id;
			[Key]
			public int Id
			{

				get { return _id; }
				set
				{
					if (_id != value)
					{
						_id = value;
						OnPropertyChanged("Id");
					}
				}
			}

			private int _gstr4ReturnSummaryId;
			[Required]
			public int Gstr4ReturnSummaryId
			{

				get { return _gstr4ReturnSummaryId; }
				set
				{
					if (_gstr4ReturnSummaryId != value)
					{
						_gstr4ReturnSummaryId = value;
						OnPropertyChanged("Gstr4ReturnSummaryId");
					}
				}
			}

			private int _transactionCode;
			/// <summary>
			/// Any integer is accepted, including 0 for an unassigned row; no list of valid codes
			/// is enforced.
			/// </summary>
			public int TransactionCode
			{

				get { return _transactionCode; }
				set
				{
					if (_transactionCode != value)
					{
						_transactionCode = value;
						OnPropertyChanged("TransactionCode");
					}
				}
			}

			private string _transactionDescription;
			/// <summary>
			/// Kept separately from TransactionCode, so the two can disagree; nothing derives one
			/// from the other.
			/// </summary>
			public string TransactionDescription
			{

				get { return _transactionDescription; }
				set
				{
					if (!string.Equals(_transactionDescription, value, StringComparison.Ordinal))
					{
						_transactionDescription = value;
						OnPropertyChanged("TransactionDescription");
					}
				}
			}

			private double? _igst;
			[DefaultValue(0)]
			public double? Igst
			{

				get { return _igst; }
				set
				{
					if (!Nullable.Equals(_igst, value))
					{
						_igst = value;
						OnPropertyChanged("Igst");
					}
				}
			}

			private double? _cgst;
			[DefaultValue(0)]
			public double? Cgst
			{

				get { return _cgst; }
				set
				{
					if (!Nullable.Equals(_cgst, value))
					{
						_cgst = value;
						OnPropertyChanged("Cgst");
					}
				}
			}

			private double? _sgst;
			[DefaultValue(0)]
			public double? Sgst
			{

				get { return _sgst; }
				set
				{
					if (!Nullable.Equals(_sgst, value))
					{
						_sgst = value;
						OnPropertyChanged("Sgst");
					}
				}
			}

			private double? _cess;
			[DefaultValue(0)]
			public double? Cess
			{

				get { return _cess; }
				set
				{
					if (!Nullable.Equals(_cess, value))
					{
						_cess = value;
						OnPropertyChanged("Cess");
					}
				}
			}


			#region Notify Property Changed
			[field:NonSerializedAttribute()]
			public event PropertyChangedEventHandler PropertyChanged;
		
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion
		}

		/// <summary>
		/// Same members as TaxPaySmry but a distinct type mapped to its own table.
		/// </summary>
		[Table("FormGSTR4AnnualReturnCmpPaymentSummary")]
		public class CmpPaymentSmry: INotifyPropertyChanged
		{
			private int _id;
			[Key]
			public int Id
			{

				get { return _id; }
				set
				{
					if (_id != value)
					{
						_id = value;
						OnPropertyChanged("Id");
					}
				}
			}

			private int _gstr4ReturnSummaryId;
			[Required]
			public int Gstr4ReturnSummaryId
			{

				get { return _gstr4ReturnSummaryId; }
				set
				{
					if (_gstr4ReturnSummaryId != value)
					{
						_gstr4ReturnSummaryId = value;
						OnPropertyChanged("Gstr4ReturnSummaryId");
					}
				}
			}

			private int _transactionCode;
			public int TransactionCode
			{

				get { return _transactionCode; }
				set
				{
					if (_transactionCode != value)
					{
						_transactionCode = value;
						OnPropertyChanged("TransactionCode");
					}
				}
			}

			private string _transactionDescription;
			public string TransactionDescription
			{

				get { return _transactionDescription; }
				set
				{
					if (!string.Equals(_transactionDescription, value, StringComparison.Ordinal))
					{
						_transactionDescription = value;
						OnPropertyChanged("TransactionDescription");
					}
				}
			}

			private double? _igst;
			[DefaultValue(0)]
			public double? Igst
			{

				get { return _igst; }
				set
				{
					if (!Nullable.Equals(_igst, value))
					{
						_igst = value;
						OnPropertyChanged("Igst");
					}
				}
			}

			private double? _cgst;
			[DefaultValue(0)]
			public double? Cgst
			{

				get { return _cgst; }
				set
				{
					if (!Nullable.Equals(_cgst, value))
					{
						_cgst = value;
						OnPropertyChanged("Cgst");
					}
				}
			}

			private double? _sgst;
			[DefaultValue(0)]
			public double? Sgst
			{

				get { return _sgst; }
				set
				{
					if (!Nullable.Equals(_sgst, value))
					{
						_sgst = value;
						OnPropertyChanged("Sgst");
					}
				}
			}

			private double? _cess;
			[DefaultValue(0)]
			public double? Cess
			{

				get { return _cess; }
				set
				{
					if (!Nullable.Equals(_cess, value))
					{
						_cess = value;
						OnPropertyChanged("Cess");
					}
				}
			}


			#region Notify Property Changed
			[field:NonSerializedAttribute()]
			public event PropertyChangedEventHandler PropertyChanged;
		
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion
		}

		/// <summary>
		/// Same members as TaxPaySmry. Whether an amount here should be negative is not enforced;
		/// any double, or null, is stored.
		/// </summary>
		[Table("FormGSTR4AnnualReturnNegativeLiabilitySummary")]
		public class NegLiabSmry: INotifyPropertyChanged
		{
			private int _id;
			[Key]
			public int Id
			{

				get { return _id; }
				set
				{
					if (_id != value)
					{
						_id = value;
						OnPropertyChanged("Id");
					}
				}
			}

			private int _gstr4ReturnSummaryId;
			[Required]
			public int Gstr4ReturnSummaryId
			{

				get { return _gstr4ReturnSummaryId; }
				set
				{
					if (_gstr4ReturnSummaryId != value)
					{
						_gstr4ReturnSummaryId = value;
						OnPropertyChanged("Gstr4ReturnSummaryId");
					}
				}
			}

			private int _transactionCode;
			public int TransactionCode
			{

				get { return _transactionCode; }
				set
				{
					if (_transactionCode != value)
					{
						_transactionCode = value;
						OnPropertyChanged("TransactionCode");
					}
				}
			}

			private string _transactionDescription;
			public string TransactionDescription
			{

				get { return _transactionDescription; }
				set
				{
					if (!string.Equals(_transactionDescription, value, StringComparison.Ordinal))
					{
						_transactionDescription = value;
						OnPropertyChanged("TransactionDescription");
					}
				}
			}

			private double? _igst;
			[DefaultValue(0)]
			public double? Igst
			{

				get { return _igst; }
				set
				{
					if (!Nullable.Equals(_igst, value))
					{
						_igst = value;
						OnPropertyChanged("Igst");
					}
				}
			}

			private double? _cgst;
			[DefaultValue(0)]
			public double? Cgst
			{

				get { return _cgst; }
				set
				{
					if (!Nullable.Equals(_cgst, value))
					{
						_cgst = value;
						OnPropertyChanged("Cgst");
					}
				}
			}

			private double? _sgst;
			[DefaultValue(0)]
			public double? Sgst
			{

				get { return _sgst; }
				set
				{
					if (!Nullable.Equals(_sgst, value))
					{
						_sgst = value;
						OnPropertyChanged("Sgst");
					}
				}
			}

			private double? _cess;
			[DefaultValue(0)]
			public double? Cess
			{

				get { return _cess; }
				set
				{
					if (!Nullable.Equals(_cess, value))
					{
						_cess = value;
						OnPropertyChanged("Cess");
					}
				}
			}


			#region Notify Property Changed
			[field:NonSerializedAttribute()]
			public event PropertyChangedEventHandler PropertyChanged;
		
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion
		}

		/// <summary>
		/// Replaces the description with a TransactionDate and adds CGST and SGST late fees, with
		/// no IGST or cess late fee.
		/// </summary>
		[Table("FormGSTR4AnnualReturnBalancePayableSummary")]
		public class BalPaySmry: INotifyPropertyChanged
		{
			private int _id;
			[Key]
			public int Id
			{

				get { return _id; }
				set
				{
					if (_id != value)
					{
						_id = value;
						OnPropertyChanged("Id");
					}
				}
			}

			private int _gstr4ReturnSummaryId;
			[Required]
			public int Gstr4ReturnSummaryId
			{

				get { return _gstr4ReturnSummaryId; }
				set
				{
					if (_gstr4ReturnSummaryId != value)
					{
						_gstr4ReturnSummaryId = value;
						OnPropertyChanged("Gstr4ReturnSummaryId");
					}
				}
			}

			private int _transactionCode;
			public int TransactionCode
			{

				get { return _transactionCode; }
				set
				{
					if (_transactionCode != value)
					{
						_transactionCode = value;
						OnPropertyChanged("TransactionCode");
					}
				}
			}

			private DateTime? _transactionDate;
			/// <summary>
			/// Nullable date compared with the lifted != operator. As with ArnDate, the same ticks
			/// with a different Kind raise no event.
			/// </summary>
			public DateTime? TransactionDate
			{

				get { return _transactionDate; }
				set
				{
					if (_transactionDate != value)
					{
						_transactionDate = value;
						OnPropertyChanged("TransactionDate");
					}
				}
			}

			private double? _igst;
			[DefaultValue(0)]
			public double? Igst
			{

				get { return _igst; }
				set
				{
					if (!Nullable.Equals(_igst, value))
					{
						_igst = value;
						OnPropertyChanged("Igst");
					}
				}
			}

			private double? _cgst;
			[DefaultValue(0)]
			public double? Cgst
			{

				get { return _cgst; }
				set
				{
					if (!Nullable.Equals(_cgst, value))
					{
						_cgst = value;
						OnPropertyChanged("Cgst");
					}
				}
			}

			private double? _sgst;
			[DefaultValue(0)]
			public double? Sgst
			{

				get { return _sgst; }
				set
				{
					if (!Nullable.Equals(_sgst, value))
					{
						_sgst = value;
						OnPropertyChanged("Sgst");
					}
				}
			}

			private double? _cess;
			[DefaultValue(0)]
			public double? Cess
			{

				get { return _cess; }
				set
				{
					if (!Nullable.Equals(_cess, value))
					{
						_cess = value;
						OnPropertyChanged("Cess");
					}
				}
			}

			private double? _sgstLateFee;
			/// <summary>
			/// Nullable and unchecked, like the other amounts; null and 0 are distinct states under
			/// Nullable.Equals.
			/// </summary>
			[DefaultValue(0)]
			public double? SgstLateFee
			{

				get { return _sgstLateFee; }
				set
				{
					if (!Nullable.Equals(_sgstLateFee, value))
					{
						_sgstLateFee = value;
						OnPropertyChanged("SgstLateFee");
					}
				}
			}

			private double? _cgstLateFee;
			[DefaultValue(0)]
			public double? CgstLateFee
			{

				get { return _cgstLateFee; }
				set
				{
					if (!Nullable.Equals(_cgstLateFee, value))
					{
						_cgstLateFee = value;
						OnPropertyChanged("CgstLateFee");
					}
				}
			}


			#region Notify Property Changed
			[field:NonSerializedAttribute()]
			public event PropertyChangedEventHandler PropertyChanged;
		
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion
		}

		/// <summary>
		/// Extends the payable shape with interest for each of the four heads and a DebitId string.
		/// </summary>
		[Table("FormGSTR4AnnualReturnBalancePaidSummary")]
		public class BalPaidSmry: INotifyPropertyChanged
		{
			private int _id;
			[Key]
			public int Id
			{

				get { return _id; }
				set
				{
					if (_id != value)
					{
						_id = value;
						OnPropertyChanged("Id");
					}
				}
			}

			private int _gstr4ReturnSummaryId;
			[Required]
			public int Gstr4ReturnSummaryId
			{

				get { return _gstr4ReturnSummaryId; }
				set
				{
					if (_gstr4ReturnSummaryId != value)
					{
						_gstr4ReturnSummaryId = value;
						OnPropertyChanged("Gstr4ReturnSummaryId");
					}
				}
			}

			private int _transactionCode;
			public int TransactionCode
			{

				get { return _transactionCode; }
				set
				{
					if (_transactionCode != value)
					{
						_transactionCode = value;
						OnPropertyChanged("TransactionCode");
					}
				}
			}

			private DateTime? _transactionDate;
			public DateTime? TransactionDate
			{

				get { return _transactionDate; }
				set
				{
					if (_transactionDate != value)
					{
						_transactionDate = value;
						OnPropertyChanged("TransactionDate");
					}
				}
			}

			private double? _igst;
			[DefaultValue(0)]
			public double? Igst
			{

				get { return _igst; }
				set
				{
					if (!Nullable.Equals(_igst, value))
					{
						_igst = value;
						OnPropertyChanged("Igst");
					}
				}
			}

			private double? _cgst;
			[DefaultValue(0)]
			public double? Cgst
			{

				get { return _cgst; }
				set
				{
					if (!Nullable.Equals(_cgst, value))
					{
						_cgst = value;
						OnPropertyChanged("Cgst");
					}
				}
			}

			private double? _sgst;
			[DefaultValue(0)]
			public double? Sgst
			{

				get { return _sgst; }
				set
				{
					if (!Nullable.Equals(_sgst, value))
					{
						_sgst = value;
						OnPropertyChanged("Sgst");
					}
				}
			}

			private double? _cess;
			[DefaultValue(0)]
			public double? Cess
			{

				get { return _cess; }
				set
				{
					if (!Nullable.Equals(_cess, value))
					{
						_cess = value;
						OnPropertyChanged("Cess");
					}
				}
			}

			private double? _igstInterest;
			/// <summary>
			/// Interest is held apart from the base IGST amount; no member adds the two together.
			/// </summary>
			[DefaultValue(0)]
			public double? IgstInterest
			{

				get { return _igstInterest; }
				set
				{
					if (!Nullable.Equals(_igstInterest, value))
					{
						_igstInterest = value;
						OnPropertyChanged("IgstInterest");
					}
				}
			}

			private double? _cgstInterest;
			[DefaultValue(0)]
			public double? CgstInterest
			{

				get { return _cgstInterest; }
				set
				{
					if (!Nullable.Equals(_cgstInterest, value))
					{
						_cgstInterest = value;
						OnPropertyChanged("CgstInterest");
					}
				}
			}

			private double? _sgstInterest;
			[DefaultValue(0)]
			public double? SgstInterest
			{

				get { return _sgstInterest; }
				set
				{
					if (!Nullable.Equals(_sgstInterest, value))
					{
						_sgstInterest = value;
						OnPropertyChanged("SgstInterest");
					}
				}
			}

			private double? _cessInterest;
			[DefaultValue(0)]
			public double? CessInterest
			{

				get { return _cessInterest; }
				set
				{
					if (!Nullable.Equals(_cessInterest, value))
					{
						_cessInterest = value;
						OnPropertyChanged("CessInterest");
					}
				}
			}

			private double? _sgstLateFee;
			[DefaultValue(0)]
			public double? SgstLateFee
			{

				get { return _sgstLateFee; }
				set
				{
					if (!Nullable.Equals(_sgstLateFee, value))
					{
						_sgstLateFee = value;
						OnPropertyChanged("SgstLateFee");
					}
				}
			}

			private double? _cgstLateFee;
			[DefaultValue(0)]
			public double? CgstLateFee
			{

				get { return _cgstLateFee; }
				set
				{
					if (!Nullable.Equals(_cgstLateFee, value))
					{
						_cgstLateFee = value;
						OnPropertyChanged("CgstLateFee");
					}
				}
			}

			private string _debitId;
			/// <summary>
			/// Free-text identifier compared ordinally, so values differing only in case count as
			/// different. Nothing checks that it is unique across rows.
			/// </summary>
			public string DebitId
			{

				get { return _debitId; }
				set
				{
					if (!string.Equals(_debitId, value, StringComparison.Ordinal))
					{
						_debitId = value;
						OnPropertyChanged("DebitId");
					}
				}
			}


			#region Notify Property Changed
			[field:NonSerializedAttribute()]
			public event PropertyChangedEventHandler PropertyChanged;
		
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion
		}

		/// <summary>
		/// Per-row offset figures: for each of IGST, CGST, SGST and cess, five amounts, plus
		/// interest pairs and CGST and SGST late-fee pairs. None is derived from another. Setting
		/// IgstPayable to 100 and IgstAlreadyPaid to 30 leaves IgstBalancePayable at whatever it
		/// held, null by default.
		/// </summary>
		[Table("FormGSTR4AnnualReturnOffsetDetails")]
		public class OffsetDtls: INotifyPropertyChanged
		{
			private int _id;
			[Key]
			public int Id
			{

				get { return _id; }
				set
				{
					if (_id != value)
					{
						_id = value;
						OnPropertyChanged("Id");
					}
				}
			}

			private int _gstr4ReturnSummaryId;
			[Required]
			public int Gstr4ReturnSummaryId
			{

				get { return _gstr4ReturnSummaryId; }
				set
				{
					if (_gstr4ReturnSummaryId != value)
					{
						_gstr4ReturnSummaryId = value;
						OnPropertyChanged("Gstr4ReturnSummaryId");
					}
				}
			}

			private int _transactionCode;
			public int TransactionCode
			{

				get { return _transactionCode; }
				set
				{
					if (_transactionCode != value)
					{
						_transactionCode = value;
						OnPropertyChanged("TransactionCode");
					}
				}
			}

			private string _transactionDescription;
			public string TransactionDescription
			{

				get { return _transactionDescription; }
				set
				{
					if (!string.Equals(_transactionDescription, value, StringComparison.Ordinal))
					{
						_transactionDescription = value;
						OnPropertyChanged("TransactionDescription");
					}
				}
			}

			private DateTime? _transactionDate;
			/// <summary>
			/// Optional date; a null value raises the event only when it replaces a non-null date.
			/// </summary>
			public DateTime? TransactionDate
			{

				get { return _transactionDate; }
				set
				{
					if (_transactionDate != value)
					{
						_transactionDate = value;
						OnPropertyChanged("TransactionDate");
					}
				}
			}

			private double? _igstPayable;
			/// <summary>
			/// Each payable figure is independent of its paid, negative-liability and balance
			/// counterparts. A caller that changes one must update the others itself.
			/// </summary>
			[DefaultValue(0)]
			public double? IgstPayable
			{

				get { return _igstPayable; }
				set
				{
					if (!Nullable.Equals(_igstPayable, value))
					{
						_igstPayable = value;
						OnPropertyChanged("IgstPayable");
					}
				}
			}

			private double? _igstAlreadyPaid;
			[DefaultValue(0)]
			public double? IgstAlreadyPaid
			{

				get { return _igstAlreadyPaid; }
				set
				{
					if (!Nullable.Equals(_igstAlreadyPaid, value))
					{
						_igstAlreadyPaid = value;
						OnPropertyChanged("IgstAlreadyPaid");
					}
				}
			}

			private double? _igstNegativeLiability;
			[DefaultValue(0)]
			public double? IgstNegativeLiability
			{

				get { return _igstNegativeLiability; }
				set
				{
					if (!Nullable.Equals(_igstNegativeLiability, value))
					{
						_igstNegativeLiability = value;
						OnPropertyChanged("IgstNegativeLiability");
					}
				}
			}

			private double? _igstBalancePayable;
			/// <summary>
			/// Stored, not calculated; it can disagree with payable minus paid, because no member
			/// computes or checks it.
			/// </summary>
			[DefaultValue(0)]
			public double? IgstBalancePayable
			{

				get { return _igstBalancePayable; }
				set
				{
					if (!Nullable.Equals(_igstBalancePayable, value))
					{
						_igstBalancePayable = value;
						OnPropertyChanged("IgstBalancePayable");
					}
				}
			}

			private double? _igstPaid;
			[DefaultValue(0)]
			public double? IgstPaid
			{

				get { return _igstPaid; }
				set
				{
					if (!Nullable.Equals(_igstPaid, value))
					{
						_igstPaid = value;
						OnPropertyChanged("IgstPaid");
					}
				}
			}

			private double? _cgstPayable;
			[DefaultValue(0)]
			public double? CgstPayable
			{

				get { return _cgstPayable; }
				set
				{
					if (!Nullable.Equals(_cgstPayable, value))
					{
						_cgstPayable = value;
						OnPropertyChanged("CgstPayable");
					}
				}
			}

			private double? _cgstAlreadyPaid;
			[DefaultValue(0)]
			public double? CgstAlreadyPaid
			{

				get { return _cgstAlreadyPaid; }
				set
				{
					if (!Nullable.Equals(_cgstAlreadyPaid, value))
					{
						_cgstAlreadyPaid = value;
						OnPropertyChanged("CgstAlreadyPaid");
					}
				}
			}

			private double? _cgstNegativeLiability;
			[DefaultValue(0)]
			public double? CgstNegativeLiability
			{

				get { return _cgstNegativeLiability; }
				set
				{
					if (!Nullable.Equals(_cgstNegativeLiability, value))
					{
						_cgstNegativeLiability = value;
						OnPropertyChanged("CgstNegativeLiability");
					}
				}
			}

			private double? _cgstBalancePayable;
			[DefaultValue(0)]
			public double? CgstBalancePayable
			{

				get { return _cgstBalancePayable; }
				set
				{
					if (!Nullable.Equals(_cgstBalancePayable, value))
					{
						_cgstBalancePayable = value;
						OnPropertyChanged("CgstBalancePayable");
					}
				}
			}

			private double? _cgstPaid;
			[DefaultValue(0)]
			public double? CgstPaid
			{

				get { return _cgstPaid; }
				set
				{
					if (!Nullable.Equals(_cgstPaid, value))
					{
						_cgstPaid = value;
						OnPropertyChanged("CgstPaid");
					}
				}
			}

			private double? _sgstPayable;
			[DefaultValue(0)]
			public double? SgstPayable
			{

				get { return _sgstPayable; }
				set
				{
					if (!Nullable.Equals(_sgstPayable, value))
					{
						_sgstPayable = value;
						OnPropertyChanged("SgstPayable");
					}
				}
			}

			private double? _sgstAlreadyPaid;
			[DefaultValue(0)]
			public double? SgstAlreadyPaid
			{

				get { return _sgstAlreadyPaid; }
				set
				{
					if (!Nullable.Equals(_sgstAlreadyPaid, value))
					{
						_sgstAlreadyPaid = value;
						OnPropertyChanged("SgstAlreadyPaid");
					}
				}
			}

			private double? _sgstNegativeLiability;
			[DefaultValue(0)]
			public double? SgstNegativeLiability
			{

				get { return _sgstNegativeLiability; }
				set
				{
					if (!Nullable.Equals(_sgstNegativeLiability, value))
					{
						_sgstNegativeLiability = value;
						OnPropertyChanged("SgstNegativeLiability");
					}
				}
			}

			private double? _sgstBalancePayable;
			[DefaultValue(0)]
			public double? SgstBalancePayable
			{

				get { return _sgstBalancePayable; }
				set
				{
					if (!Nullable.Equals(_sgstBalancePayable, value))
					{
						_sgstBalancePayable = value;
						OnPropertyChanged("SgstBalancePayable");
					}
				}
			}

			private double? _sgstPaid;
			[DefaultValue(0)]
			public double? SgstPaid
			{

				get { return _sgstPaid; }
				set
				{
					if (!Nullable.Equals(_sgstPaid, value))
					{
						_sgstPaid = value;
						OnPropertyChanged("SgstPaid");
					}
				}
			}

			private double? _cessPayable;
			/// <summary>
			/// Cess follows the same five-field pattern as the other heads, each one nullable and
			/// set independently.
			/// </summary>
			[DefaultValue(0)]
			public double? CessPayable
			{

				get { return _cessPayable; }
				set
				{
					if (!Nullable.Equals(_cessPayable, value))
					{
						_cessPayable = value;
						OnPropertyChanged("CessPayable");
					}
				}
			}

			private double? _cessAlreadyPaid;
			[DefaultValue(0)]
			public double? CessAlreadyPaid
			{

				get { return _cessAlreadyPaid; }
				set
				{
					if (!Nullable.Equals(_cessAlreadyPaid, value))
					{
						_cessAlreadyPaid = value;
						OnPropertyChanged("CessAlreadyPaid");
					}
				}
			}

			private double? _cessNegativeLiability;
			[DefaultValue(0)]
			public double? CessNegativeLiability
			{

				get { return _cessNegativeLiability; }
				set
				{
					if (!Nullable.Equals(_cessNegativeLiability, value))
					{
						_cessNegativeLiability = value;
						OnPropertyChanged("CessNegativeLiability");
					}
				}
			}

			private double? _cessBalancePayable;
			[DefaultValue(0)]
			public double? CessBalancePayable
			{

				get { return _cessBalancePayable; }
				set
				{
					if (!Nullable.Equals(_cessBalancePayable, value))
					{
						_cessBalancePayable = value;
						OnPropertyChanged("CessBalancePayable");
					}
				}
			}

			private double? _cessPaid;
			[DefaultValue(0)]
			public double? CessPaid
			{

				get { return _cessPaid; }
				set
				{
					if (!Nullable.Equals(_cessPaid, value))
					{
						_cessPaid = value;
						OnPropertyChanged("CessPaid");
					}
				}
			}

			private double? _igstInterestPayable;
			/// <summary>
			/// Interest is tracked as a payable and paid pair for each head, without a balance
			/// field.
			/// </summary>
			[DefaultValue(0)]
			public double? IgstInterestPayable
			{

				get { return _igstInterestPayable; }
				set
				{
					if (!Nullable.Equals(_igstInterestPayable, value))
					{
						_igstInterestPayable = value;
						OnPropertyChanged("IgstInterestPayable");
					}
				}
			}

			private double? _igstInterestPaid;
			[DefaultValue(0)]
			public double? IgstInterestPaid
			{

				get { return _igstInterestPaid; }
				set
				{
					if (!Nullable.Equals(_igstInterestPaid, value))
					{
						_igstInterestPaid = value;
						OnPropertyChanged("IgstInterestPaid");
					}
				}
			}

			private double? _cgstInterestPayable;
			[DefaultValue(0)]
			public double? CgstInterestPayable
			{

				get { return _cgstInterestPayable; }
				set
				{
					if (!Nullable.Equals(_cgstInterestPayable, value))
					{
						_cgstInterestPayable = value;
						OnPropertyChanged("CgstInterestPayable");
					}
				}
			}

			private double? _cgstInterestPaid;
			[DefaultValue(0)]
			public double? CgstInterestPaid
			{

				get { return _cgstInterestPaid; }
				set
				{
					if (!Nullable.Equals(_cgstInterestPaid, value))
					{
						_cgstInterestPaid = value;
						OnPropertyChanged("CgstInterestPaid");
					}
				}
			}

			private double? _sgstInterestPayable;
			[DefaultValue(0)]
			public double? SgstInterestPayable
			{

				get { return _sgstInterestPayable; }
				set
				{
					if (!Nullable.Equals(_sgstInterestPayable, value))
					{
						_sgstInterestPayable = value;
						OnPropertyChanged("SgstInterestPayable");
					}
				}
			}

			private double? _sgstInterestPaid;
			[DefaultValue(0)]
			public double? SgstInterestPaid
			{

				get { return _sgstInterestPaid; }
				set
				{
					if (!Nullable.Equals(_sgstInterestPaid, value))
					{
						_sgstInterestPaid = value;
						OnPropertyChanged("SgstInterestPaid");
					}
				}
			}

			private double? _cessInterestPayable;
			[DefaultValue(0)]
			public double? CessInterestPayable
			{

				get { return _cessInterestPayable; }
				set
				{
					if (!Nullable.Equals(_cessInterestPayable, value))
					{
						_cessInterestPayable = value;
						OnPropertyChanged("CessInterestPayable");
					}
				}
			}

			private double? _cessInterestPaid;
			[DefaultValue(0)]
			public double? CessInterestPaid
			{

				get { return _cessInterestPaid; }
				set
				{
					if (!Nullable.Equals(_cessInterestPaid, value))
					{
						_cessInterestPaid = value;
						OnPropertyChanged("CessInterestPaid");
					}
				}
			}

			private double? _cgstLateFeePayable;
			/// <summary>
			/// Late fees exist only for CGST and SGST, matching the late-fee fields on BalPaySmry
			/// and BalPaidSmry.
			/// </summary>
			[DefaultValue(0)]
			public double? CgstLateFeePayable
			{

				get { return _cgstLateFeePayable; }
				set
				{
					if (!Nullable.Equals(_cgstLateFeePayable, value))
					{
						_cgstLateFeePayable = value;
						OnPropertyChanged("CgstLateFeePayable");
					}
				}
			}

			private double? _cgstLateFeePaid;
			[DefaultValue(0)]
			public double? CgstLateFeePaid
			{

				get { return _cgstLateFeePaid; }
				set
				{
					if (!Nullable.Equals(_cgstLateFeePaid, value))
					{
						_cgstLateFeePaid = value;
						OnPropertyChanged("CgstLateFeePaid");
					}
				}
			}

			private double? _sgstLateFeePayable;
			[DefaultValue(0)]
			public double? SgstLateFeePayable
			{

				get { return _sgstLateFeePayable; }
				set
				{
					if (!Nullable.Equals(_sgstLateFeePayable, value))
					{
						_sgstLateFeePayable = value;
						OnPropertyChanged("SgstLateFeePayable");
					}
				}
			}

			private double? _sgstLateFeePaid;
			[DefaultValue(0)]
			public double? SgstLateFeePaid
			{

				get { return _sgstLateFeePaid; }
				set
				{
					if (!Nullable.Equals(_sgstLateFeePaid, value))
					{
						_sgstLateFeePaid = value;
						OnPropertyChanged("SgstLateFeePaid");
					}
				}
			}


			#region Notify Property Changed
			/// <summary>
			/// This row's own event, separate from the root's event and from every other row's
			/// event.
			/// </summary>
			[field:NonSerializedAttribute()]
			public event PropertyChangedEventHandler PropertyChanged;
		
			/// <summary>
			/// Same handler-copy pattern as the root. Names come from literals in the setters, so
			/// renaming a property without editing its literal silently breaks name-filtered
			/// listeners.
			/// </summary>
			public virtual void OnPropertyChanged(string propertyName)
			{
				PropertyChangedEventHandler handler = PropertyChanged;
				if (handler != null)
				{
					handler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
			#endregion
		}

		#endregion
	}
}
