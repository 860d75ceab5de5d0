/*
 * Defines two row types nested in Gstr2B, each mapped by its Table attribute to its own table,
 * that hold one invoice item with tax amounts and raise change notifications. Every property
 * setter follows the same guard: compare the incoming value with the backing field, return at once
 * if they match, otherwise store it and pass the property's name to OnPropertyChanged. Strings are
 * compared ordinally and nullable dates and numbers with Nullable.Equals, so the equality rule
 * decides exactly when listeners hear of a change. DocB2baData repeats the DocB2bData shape and
 * adds original invoice number and date fields plus further status fields.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
	public partial class Gstr2B : INotifyPropertyChanged
	{
		/// <summary>
		/// Rows of this type map to the table named here, with Id as primary key; TotalAmount and
		/// Flag are NotMapped, so they live only on the in-memory object and are not stored in that
		/// table.
		/// </summary>
		[Table("FormGSTR2BDocB2bData")]
		public class DocB2bData : INotifyPropertyChanged
		{
			/// <summary>
			/// Backing fields start at CLR defaults: null for every string and nullable number or
			/// date, 0 for id, gstr2BId, itemNumber and reconcilationFlag. Because setters compare
			/// against these, assigning null to a fresh string or nullable property raises no
			/// event, while assigning 0 to Igst does, since null and 0 are not equal.
			/// </summary>
			private int id;
			private int gstr2BId;
			private string ctin;
			private string tradeName;
			private DateTime? supplierFilingDate;
			private string supplierFilingPeriod;
			private string invoiceNumber;
			private string invoiceType;
			private DateTime? invoiceDate;
			private double? invoiceValue;
			private string placeOfSupply;
			private string reverseCharge;
			private string itcAvailability;
			private string reasonItcUnavailability;
			private double? differentialPercentage;
			private int itemNumber;
			private double? rate;
			private double? taxableValue;
			private double? igst;
			private double? cgst;
			private double? sgst;
			private double? cess;
			private byte reconcilationFlag;
			private double? totalAmount;
			private string flag;
			private string invoiceSourceType;
			private string irn;
			private DateTime? irnGenDate;
			private string imsStatus;
			private string remarks;

			/// <summary>
			/// Primary key of the row. Setting the same Id again returns early without notifying;
			/// only a differing value is stored and reported.
			/// </summary>
			[Key]
			public int Id
			{
				get { return id; }
				set
				{
					if (this.id == value)
						return;
					this.id = value;
					this.OnPropertyChanged("Id");
				}
			}

			/// <summary>
			/// Required on a non-nullable int cannot reject a missing value during validation,
			/// because the field always holds a number and starts at 0.
			/// </summary>
			[Required]
			public int Gstr2BId
			{
				get { return gstr2BId; }
				set
				{
					if (this.gstr2BId == value)
						return;
					this.gstr2BId = value;
					this.OnPropertyChanged("Gstr2BId");
				}
			}

			public string Ctin
			{
				get { return ctin; }
				set
				{
					// Ordinal comparison is case-sensitive and culture-independent, and two nulls
					// count as equal: changing "ab" to "AB" raises PropertyChanged, while setting
					// null over null does not.
					if (string.Equals(this.ctin, value, StringComparison.Ordinal))
						return;
					this.ctin = value;
					this.OnPropertyChanged("Ctin");
				}
			}

			public string TradeName
			{
				get { return tradeName; }
				set
				{
					if (string.Equals(this.tradeName, value, StringComparison.Ordinal))
						return;
					this.tradeName = value;
					this.OnPropertyChanged("TradeName");
				}
			}

			public DateTime? SupplierFilingDate
			{
				get { return supplierFilingDate; }
				set
				{
					// Nullable.Equals treats two nulls as equal, null against a value as
					// different, and otherwise defers to DateTime equality, which compares ticks
					// only; two dates with the same ticks but a different DateTimeKind are treated
					// as equal and raise no event.
					if (Nullable.Equals(this.supplierFilingDate, value))
						return;
					this.supplierFilingDate = value;
					this.OnPropertyChanged("SupplierFilingDate");
				}
			}

			public string SupplierFilingPeriod
			{
				get { return supplierFilingPeriod; }
				set
				{
					if (string.Equals(this.supplierFilingPeriod, value, StringComparison.Ordinal))
						return;
					this.supplierFilingPeriod = value;
					this.OnPropertyChanged("SupplierFilingPeriod");
				}
			}

			public string InvoiceNumber
			{
				get { return invoiceNumber; }
				set
				{
					if (string.Equals(this.invoiceNumber, value, StringComparison.Ordinal))
						return;
					this.invoiceNumber = value;
					this.OnPropertyChanged("InvoiceNumber");
				}
			}

			public string InvoiceType
			{
				get { return invoiceType; }
				set
				{
					if (string.Equals(this.invoiceType, value, StringComparison.Ordinal))
						return;
					this.invoiceType = value;
					this.OnPropertyChanged("InvoiceType");
				}
			}

			public DateTime? InvoiceDate
			{
				get { return invoiceDate; }
				set
				{
					if (Nullable.Equals(this.invoiceDate, value))
						return;
					this.invoiceDate = value;
					this.OnPropertyChanged("InvoiceDate");
				}
			}

			/// <summary>
			/// DefaultValue is metadata only and does not initialize the field, so the getter
			/// returns null until a value is assigned.
			/// </summary>
			[DefaultValue(0)]
			public double? InvoiceValue
			{
				get { return invoiceValue; }
				set
				{
					// Double equality here treats NaN as equal to NaN and 0.0 as equal to -0.0, so
					// re-assigning either of those raises no notification.
					if (Nullable.Equals(this.invoiceValue, value))
						return;
					this.invoiceValue = value;
					this.OnPropertyChanged("InvoiceValue");
				}
			}

			public string PlaceOfSupply
			{
				get { return placeOfSupply; }
				set
				{
					if (string.Equals(this.placeOfSupply, value, StringComparison.Ordinal))
						return;
					this.placeOfSupply = value;
					this.OnPropertyChanged("PlaceOfSupply");
				}
			}

			public string ReverseCharge
			{
				get { return reverseCharge; }
				set
				{
					if (string.Equals(this.reverseCharge, value, StringComparison.Ordinal))
						return;
					this.reverseCharge = value;
					this.OnPropertyChanged("ReverseCharge");
				}
			}

			public string ITCAvailability
			{
				get { return itcAvailability; }
				set
				{
					if (string.Equals(this.itcAvailability, value, StringComparison.Ordinal))
						return;
					this.itcAvailability = value;
					this.OnPropertyChanged("ITCAvailability");
				}
			}

			public string ReasonItcUnavailability
			{
				get { return reasonItcUnavailability; }
				set
				{
					if (string.Equals(this.reasonItcUnavailability, value, StringComparison.Ordinal))
						return;
					this.reasonItcUnavailability = value;
					this.OnPropertyChanged("ReasonItcUnavailability");
				}
			}

			[DefaultValue(0)]
			public double? DifferentialPercentage
			{
				get { return differentialPercentage; }
				set
				{
					if (Nullable.Equals(this.differentialPercentage, value))
						return;
					this.differentialPercentage = value;
					this.OnPropertyChanged("DifferentialPercentage");
				}
			}

			/// <summary>
			/// Plain int with default 0; same early-return guard as Id.
			/// </summary>
			public int ItemNumber
			{
				get { return itemNumber; }
				set
				{
					if (this.itemNumber == value)
						return;
					this.itemNumber = value;
					this.OnPropertyChanged("ItemNumber");
				}
			}

			/// <summary>
			/// Like InvoiceValue, the DefaultValue attribute leaves the field null until set; the
			/// setter does no range check on the rate.
			/// </summary>
			[DefaultValue(0)]
			public double? Rate
			{
				get { return rate; }
				set
				{
					if (Nullable.Equals(this.rate, value))
						return;
					this.rate = value;
					this.OnPropertyChanged("Rate");
				}
			}

			[DefaultValue(0)]
			public double? TaxableValue
			{
				get { return taxableValue; }
				set
				{
					if (Nullable.Equals(this.taxableValue, value))
						return;
					this.taxableValue = value;
					this.OnPropertyChanged("TaxableValue");
				}
			}

			/// <summary>
			/// The tax amount properties below (Igst, Cgst, Sgst, Cess) are stored independently;
			/// setting one never updates another or TotalAmount.
			/// </summary>
			[DefaultValue(0)]
			public double? Igst
			{
				get { return igst; }
				set
				{
					if (Nullable.Equals(this.igst, value))
						return;
					this.igst = value;
					this.OnPropertyChanged("Igst");
				}
			}

			[DefaultValue(0)]
			public double? Cgst
			{
				get { return cgst; }
				set
				{
					if (Nullable.Equals(this.cgst, value))
						return;
					this.cgst = value;
					this.OnPropertyChanged("Cgst");
				}
			}

			[DefaultValue(0)]
			public double? Sgst
			{
				get { return sgst; }
				set
				{
					if (Nullable.Equals(this.sgst, value))
						return;
					this.sgst = value;
					this.OnPropertyChanged("Sgst");
				}
			}

			[DefaultValue(0)]
			public double? Cess
			{
				get { return cess; }
				set
				{
					if (Nullable.Equals(this.cess, value))
						return;
					this.cess = value;
					this.OnPropertyChanged("Cess");
				}
			}

			/// <summary>
			/// Held as a byte, so it ranges from 0 to 255; the setter applies no further
			/// restriction on which values are meaningful.
			/// </summary>
			public byte ReconcilationFlag
			{
				get { return reconcilationFlag; }
				set
				{
					if (this.reconcilationFlag == value)
						return;
					this.reconcilationFlag = value;
					this.OnPropertyChanged("ReconcilationFlag");
				}
			}

			/// <summary>
			/// Not persisted and not derived here: nothing in this class sums the tax or taxable
			/// amounts into it, so it holds whatever the caller last assigned, or null.
			/// </summary>
			[NotMapped]
			public double? TotalAmount
			{
				get { return totalAmount; }
				set
				{
					if (Nullable.Equals(this.totalAmount, value))
						return;
					this.totalAmount = value;
					this.OnPropertyChanged("TotalAmount");
				}
			}

			/// <summary>
			/// Also NotMapped, so a value set here is not written with the row and is null on a
			/// newly created object.
			/// </summary>
			[NotMapped]
			public string Flag
			{
				get { return flag; }
				set
				{
					if (string.Equals(this.flag, value, StringComparison.Ordinal))
						return;
					this.flag = value;
					this.OnPropertyChanged("Flag");
				}
			}

			public string InvoiceSourceType
			{
				get { return invoiceSourceType; }
				set
				{
					if (string.Equals(this.invoiceSourceType, value, StringComparison.Ordinal))
						return;
					this.invoiceSourceType = value;
					this.OnPropertyChanged("InvoiceSourceType");
				}
			}

			/// <summary>
			/// Compared ordinally like the other strings, so an identifier differing only in letter
			/// case counts as a change.
			/// </summary>
			public string IRN
			{
				get { return irn; }
				set
				{
					if (string.Equals(this.irn, value, StringComparison.Ordinal))
						return;
					this.irn = value;
					this.OnPropertyChanged("IRN");
				}
			}

			/// <summary>
			/// Uses the same Nullable.Equals rule as the other dates: clearing a set date to null
			/// raises an event, clearing an already null one does not.
			/// </summary>
			public DateTime? IrnGenDate
			{
				get { return irnGenDate; }
				set
				{
					if (Nullable.Equals(this.irnGenDate, value))
						return;
					this.irnGenDate = value;
					this.OnPropertyChanged("IrnGenDate");
				}
			}

			public string ImsStatus
			{
				get { return imsStatus; }
				set
				{
					if (string.Equals(this.imsStatus, value, StringComparison.Ordinal))
						return;
					this.imsStatus = value;
					this.OnPropertyChanged("ImsStatus");
				}
			}

			public string Remarks
			{
				get { return remarks; }
				set
				{
					if (string.Equals(this.remarks, value, StringComparison.Ordinal))
						return;
					this.remarks = value;
					this.OnPropertyChanged("Remarks");
				}
			}

			/// <summary>
			/// Null while nobody is subscribed; OnPropertyChanged checks for that before raising.
			/// </summary>
			public event PropertyChangedEventHandler PropertyChanged;

			/// <summary>
			/// Virtual so a subclass can change how notifications are raised. The handler is copied
			/// into a local first so that a subscriber removed between the null check and the call
			/// cannot cause a NullReferenceException.
			/// </summary>
			public virtual void OnPropertyChanged(string propertyName)
			{
				var handler = PropertyChanged;
				if (handler != null)
					handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}

		[Table("FormGSTR2BDocB2baData")]
		public partial class DocB2baData : INotifyPropertyChanged
		{
			/// <summary>
			/// Same layout as DocB2bData, plus original invoice number and date and extra
			/// declared-amount and status fields; its setters use the identical compare, store,
			/// notify sequence.
			/// </summary>
			private int id;
			private int gstr2BId;
			private string ctin;
			private string tradeName;
			private DateTime? supplierFilingDate;
			private string supplierFilingPeriod;
			private string originalInvoiceNumber;
			private DateTime? originalInvoiceDate;
			private string invoiceNumber;
			private string invoiceType;
			private DateTime? invoiceDate;
			private double? invoiceValue;
			private string placeOfSupply;
			private string reverseCharge;
			private string itcAvailability;
			private string reasonItcUnavailability;
			private double? differentialPercentage;
			private int itemNumber;
			private double? rate;
			private double? taxableValue;
			private double? igst;
			private double? cgst;
			private double? sgst;
			private double? cess;
			private byte reconcilationFlag;
			private double? totalAmount;
			private string flag;
			private string imsStatus;
			private string itcRedReq;
			private double? declaredIgst;
			private double? declaredCgst;
			private double? declaredSgst;
			private double? declaredCess;
			private string remarks;

			/// <summary>
			/// Primary key of this table's rows; re-assigning the current value is ignored.
			/// </summary>
			[Key]
			public int Id
			{
				get { return id; }
				set
				{
					if (this.id == value)
						return;
					this.id = value;
					this.OnPropertyChanged("Id");
				}
			}

			/// <summary>
			/// As in DocB2bData, Required on an int cannot detect an unset value, because 0 is
			/// still a value.
			/// </summary>
			[Required]
			public int Gstr2BId
			{
				get { return gstr2BId; }
				set
				{
					if (this.gstr2BId == value)
						return;
					this.gstr2BId = value;
					this.OnPropertyChanged("Gstr2BId");
				}
			}

			public string Ctin
			{
				get { return ctin; }
				set
				{
					if (string.Equals(this.ctin, value, StringComparison.Ordinal))
						return;
					this.ctin = value;
					this.OnPropertyChanged("Ctin");
				}
			}

			public string TradeName
			{
				get { return tradeName; }
				set
				{
					if (string.Equals(this.tradeName, value, StringComparison.Ordinal))
						return;
					this.tradeName = value;
					this.OnPropertyChanged("TradeName");
				}
			}

			public DateTime? SupplierFilingDate
			{
				get { return supplierFilingDate; }
				set
				{
					if (Nullable.Equals(this.supplierFilingDate, value))
						return;
					this.supplierFilingDate = value;
					this.OnPropertyChanged("SupplierFilingDate");
				}
			}

			public string SupplierFilingPeriod
			{
				get { return supplierFilingPeriod; }
				set
				{
					if (string.Equals(this.supplierFilingPeriod, value, StringComparison.Ordinal))
						return;
					this.supplierFilingPeriod = value;
					this.OnPropertyChanged("SupplierFilingPeriod");
				}
			}

			/// <summary>
			/// Kept separately from InvoiceNumber; setting one never changes the other, so a caller
			/// must assign both when both are known.
			/// </summary>
			public string OriginalInvoiceNumber
			{
				get { return originalInvoiceNumber; }
				set
				{
					if (string.Equals(this.originalInvoiceNumber, value, StringComparison.Ordinal))
						return;
					this.originalInvoiceNumber = value;
					this.OnPropertyChanged("OriginalInvoiceNumber");
				}
			}

			/// <summary>
			/// Separate from InvoiceDate and compared with Nullable.Equals, so null and a date
			/// count as different values.
			/// </summary>
			public DateTime? OriginalInvoiceDate
			{
				get { return originalInvoiceDate; }
				set
				{
					if (Nullable.Equals(this.originalInvoiceDate, value))
						return;
					this.originalInvoiceDate = value;
					this.OnPropertyChanged("OriginalInvoiceDate");
				}
			}

			public string InvoiceNumber
			{
				get { return invoiceNumber; }
				set
				{
					if (string.Equals(this.invoiceNumber, value, StringComparison.Ordinal))
						return;
					this.invoiceNumber = value;
					this.OnPropertyChanged("InvoiceNumber");
				}
			}

			public string InvoiceType
			{
				get { return invoiceType; }
				set
				{
					if (string.Equals(this.invoiceType, value, StringComparison.Ordinal))
						return;
					this.invoiceType = value;
					this.OnPropertyChanged("InvoiceType");
				}
			}

			public DateTime? InvoiceDate
			{
				get { return invoiceDate; }
				set
				{
					if (Nullable.Equals(this.invoiceDate, value))
						return;
					this.invoiceDate = value;
					this.OnPropertyChanged("InvoiceDate");
				}
			}

			/// <summary>
			/// DefaultValue does not initialize the field; InvoiceValue reads as null until it is
			/// set.
			/// </summary>
			[DefaultValue(0)]
			public double? InvoiceValue
			{
				get { return invoiceValue; }
				set
				{
					if (Nullable.Equals(this.invoiceValue, value))
						return;
					this.invoiceValue = value;
					this.OnPropertyChanged("InvoiceValue");
				}
			}

			public string PlaceOfSupply
			{
				get { return placeOfSupply; }
				set
				{
					if (string.Equals(this.placeOfSupply, value, StringComparison.Ordinal))
						return;
					this.placeOfSupply = value;
					this.OnPropertyChanged("PlaceOfSupply");
				}
			}

			public string ReverseCharge
			{
				get { return reverseCharge; }
				set
				{
					if (string.Equals(this.reverseCharge, value, StringComparison.Ordinal))
						return;
					this.reverseCharge = value;
					this.OnPropertyChanged("ReverseCharge");
				}
			}

			public string ITCAvailability
			{
				get { return itcAvailability; }
				set
				{
					if (string.Equals(this.itcAvailability, value, StringComparison.Ordinal))
						return;
					this.itcAvailability = value;
					this.OnPropertyChanged("ITCAvailability");
				}
			}

			public string ReasonItcUnavailability
			{
				get { return reasonItcUnavailability; }
				set
				{
					if (string.Equals(this.reasonItcUnavailability, value, StringComparison.Ordinal))
						return;
					this.reasonItcUnavailability = value;
					this.OnPropertyChanged("ReasonItcUnavailability");
				}
			}

			[DefaultValue(0)]
			public double? DifferentialPercentage
			{
				get { return differentialPercentage; }
				set
				{
					if (Nullable.Equals(this.differentialPercentage, value))
						return;
					this.differentialPercentage = value;
					this.OnPropertyChanged("DifferentialPercentage");
				}
			}

			/// <summary>
			/// Int defaulting to 0; only a different number raises a notification.
			/// </summary>
			public int ItemNumber
			{
				get { return itemNumber; }
				set
				{
					if (this.itemNumber == value)
						return;
					this.itemNumber = value;
					this.OnPropertyChanged("ItemNumber");
				}
			}

			[DefaultValue(0)]
			public double? Rate
			{
				get { return rate; }
				set
				{
					if (Nullable.Equals(this.rate, value))
						return;
					this.rate = value;
					this.OnPropertyChanged("Rate");
				}
			}

			[DefaultValue(0)]
			public double? TaxableValue
			{
				get { return taxableValue; }
				set
				{
					if (Nullable.Equals(this.taxableValue, value))
						return;
					this.taxableValue = value;
					this.OnPropertyChanged("TaxableValue");
				}
			}

			/// <summary>
			/// Each tax amount is stored on its own, with no cross-check between this property and
			/// Cgst, Sgst or Cess.
			/// </summary>
			[DefaultValue(0)]
			public double? Igst
			{
				get { return igst; }
				set
				{
					if (Nullable.Equals(this.igst, value))
						return;
					this.igst = value;
					this.OnPropertyChanged("Igst");
				}
			}

			[DefaultValue(0)]
			public double? Cgst
			{
				get { return cgst; }
				set
				{
					if (Nullable.Equals(this.cgst, value))
						return;
					this.cgst = value;
					this.OnPropertyChanged("Cgst");
				}
			}

			[DefaultValue(0)]
			public double? Sgst
			{
				get { return sgst; }
				set
				{
					if (Nullable.Equals(this.sgst, value))
						return;
					this.sgst = value;
					this.OnPropertyChanged("Sgst");
				}
			}

			[DefaultValue(0)]
			public double? Cess
			{
				get { return cess; }
				set
				{
					if (Nullable.Equals(this.cess, value))
						return;
					this.cess = value;
					this.OnPropertyChanged("Cess");
				}
			}

			/// <summary>
			/// Byte range 0 to 255; no check on which values are meaningful.
			/// </summary>
			public byte ReconcilationFlag
			{
				get { return reconcilationFlag; }
				set
				{
					if (this.reconcilationFlag == value)
						return;
					this.reconcilationFlag = value;
					this.OnPropertyChanged("ReconcilationFlag");
				}
			}

			/// <summary>
			/// NotMapped and never computed in this class, so it stays null until a caller assigns
			/// it and is not stored with the row.
			/// </summary>
			[NotMapped]
			public double? TotalAmount
			{
				get { return totalAmount; }
				set
				{
					if (Nullable.Equals(this.totalAmount, value))
						return;
					this.totalAmount = value;
					this.OnPropertyChanged("TotalAmount");
				}
			}

			/// <summary>
			/// In-memory only, like TotalAmount; not stored in this table.
			/// </summary>
			[NotMapped]
			public string Flag
			{
				get { return flag; }
				set
				{
					if (string.Equals(this.flag, value, StringComparison.Ordinal))
						return;
					this.flag = value;
					this.OnPropertyChanged("Flag");
				}
			}

			/// <summary>
			/// Ordinal comparison means a status differing only by case counts as a change and is
			/// reported.
			/// </summary>
			public string ImsStatus
			{
				get { return imsStatus; }
				set
				{
					if (string.Equals(this.imsStatus, value, StringComparison.Ordinal))
						return;
					this.imsStatus = value;
					this.OnPropertyChanged("ImsStatus");
				}
			}

			/// <summary>
			/// Same ordinal, null-safe equality as the other string properties: null over null is
			/// ignored, any other difference is stored and passed to OnPropertyChanged.
			/// </summary>
			public string ItcRedReq
			{
				get { return itcRedReq; }
				set
				{
					if (string.Equals(this.itcRedReq, value, StringComparison.Ordinal))
						return;
					this.itcRedReq = value;
					this.OnPropertyChanged("ItcRedReq");
				}
			}
		}
	}
}
