/*
 * Holds one summary row for a panel as values a view can bind to. Each setter stores the new value
 * and raises PropertyChanged with the property's name only when the value differs, using ordinal
 * comparison for strings. Each count and total kept as text has a byte mismatch flag beside it,
 * marked NotMapped so Entity Framework leaves it out of the mapping. The four int counts have no
 * flags. OnPropertyChanged is the single path every setter uses to notify listeners.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace EvviTo.Core
{
    /// <summary>
    /// Unlike AnxSummaryPanelModel it has no ID, and unlike ImsSummaryPanelModel its four counts
    /// carry no flags; the flags sit beside the text totals instead.
    /// </summary>
    public class GSTRSummaryPanelModel : INotifyPropertyChanged 
	{
		private string sectionTitle;

		public string SectionTitle
		{
			get { return sectionTitle; }
			set
			{
				// A null field and a null value compare equal, so clearing an already-null title
				// raises nothing. "Title" to "title" does raise, because ordinal comparison is
				// case-sensitive.
				if (string.Equals(sectionTitle, value, StringComparison.Ordinal))
					return;

				sectionTitle = value;
				OnPropertyChanged("SectionTitle");
			}

		}

		private string viewMode;

		public string ViewMode
		{
			get
			{
				return viewMode;
			}
			set
			{
				if (String.Equals(viewMode, value, StringComparison.Ordinal))
					return;

				viewMode = value;

				OnPropertyChanged("ViewMode");
			}
		}

		private string noOfSupplier;

		/// <summary>
		/// The supplier count is text, not an int like the counts below. So "5" and "05" are
		/// different values, and changing one to the other notifies.
		/// </summary>
		public string NoOfSupplier
		{
			get { return noOfSupplier; }
			set
			{
				if (string.Equals(noOfSupplier, value, StringComparison.Ordinal))
					return;

				noOfSupplier = value;
				OnPropertyChanged("NoOfSupplier");
			}

		}

		private byte noOfSupplierMismatchFlag;

		/// <summary>
		/// Each mismatch flag is a byte (0–255, default 0) left out of Entity Framework mapping. No
		/// setter here derives a flag from the value it sits beside; whoever assigns the flag
		/// decides it.
		/// </summary>
		[NotMapped]
		public byte NoOfSupplierMismatchFlag
		{
			get { return noOfSupplierMismatchFlag; }
			set
			{
				if (noOfSupplierMismatchFlag == value)
					return;

				noOfSupplierMismatchFlag = value;
				OnPropertyChanged("NoOfSupplierMismatchFlag");
			}

		}

		private string noOfRecords;

		public string NoOfRecords
		{
			get { return noOfRecords; }
			set
			{
				if (string.Equals(noOfRecords, value, StringComparison.Ordinal))
					return;

				noOfRecords = value;
				OnPropertyChanged("NoOfRecords");
			}

		}

		private byte noOfRecordsMismatchFlag;

		[NotMapped]
		public byte NoOfRecordsMismatchFlag
		{
			get { return noOfRecordsMismatchFlag; }
			set
			{
				if (noOfRecordsMismatchFlag == value)
					return;

				noOfRecordsMismatchFlag = value;
				OnPropertyChanged("NoOfRecordsMismatchFlag");
			}

		}

		private string totalInvoiceNoteVoucherValue;
		public string TotalInvoiceNoteVoucherValue
		{
			get { return totalInvoiceNoteVoucherValue; }
			set
			{
				if (string.Equals(totalInvoiceNoteVoucherValue, value, StringComparison.Ordinal))
					return;

				totalInvoiceNoteVoucherValue = value;
				OnPropertyChanged("TotalInvoiceNoteVoucherValue");
			}

		}

		private byte totalInvoiceNoteVoucherValueMismatchFlag;

		[NotMapped]
		public byte TotalInvoiceNoteVoucherValueMismatchFlag
		{
			get { return totalInvoiceNoteVoucherValueMismatchFlag; }
			set
			{
				// The early return means setting 1 over 1 raises nothing, while 1 to 0 raises
				// TotalInvoiceNoteVoucherValueMismatchFlag.
				if (totalInvoiceNoteVoucherValueMismatchFlag == value)
					return;

				totalInvoiceNoteVoucherValueMismatchFlag = value;
				OnPropertyChanged("TotalInvoiceNoteVoucherValueMismatchFlag");
			}

		}

		private string totalTaxableValue;
		public string TotalTaxableValue
		{
			get { return totalTaxableValue; }
			set
			{
				if (string.Equals(totalTaxableValue, value, StringComparison.Ordinal))
					return;

				totalTaxableValue = value;
				OnPropertyChanged("TotalTaxableValue");
			}

		}

		private byte totalTaxableValueMismatchFlag;

		[NotMapped]
		public byte TotalTaxableValueMismatchFlag
		{
			get { return totalTaxableValueMismatchFlag; }
			set
			{
				if (totalTaxableValueMismatchFlag == value)
					return;

				totalTaxableValueMismatchFlag = value;
				OnPropertyChanged("TotalTaxableValueMismatchFlag");
			}

		}

		private string totalIGST;

		public string TotalIGST
		{
			get { return totalIGST; }
			set
			{
				if (string.Equals(totalIGST, value, StringComparison.Ordinal))
					return;

				totalIGST = value;
				OnPropertyChanged("TotalIGST");
			}

		}

		private byte totalIGSTMismatchFlag;

		[NotMapped]
		public byte TotalIGSTMismatchFlag
		{
			get { return totalIGSTMismatchFlag; }
			set
			{
				if (totalIGSTMismatchFlag == value)
					return;

				totalIGSTMismatchFlag = value;
				OnPropertyChanged("TotalIGSTMismatchFlag");
			}

		}

		private string totalCGST;

		public string TotalCGST
		{
			get { return totalCGST; }
			set
			{
				if (string.Equals(totalCGST, value, StringComparison.Ordinal))
					return;

				totalCGST = value;
				OnPropertyChanged("TotalCGST");
			}

		}


		private byte totalCGSTMismatchFlag;

		[NotMapped]
		public byte TotalCGSTMismatchFlag
		{
			get { return totalCGSTMismatchFlag; }
			set
			{
				if (totalCGSTMismatchFlag == value)
					return;

				totalCGSTMismatchFlag = value;
				OnPropertyChanged("TotalCGSTMismatchFlag");
			}

		}

		private string totalSGST;

		public string TotalSGST
		{
			get { return totalSGST; }
			set
			{
				if (string.Equals(totalSGST, value, StringComparison.Ordinal))
					return;

				totalSGST = value;
				OnPropertyChanged("TotalSGST");
			}

		}

		private byte totalSGSTMismatchFlag;

		[NotMapped]
		public byte TotalSGSTMismatchFlag
		{
			get { return totalSGSTMismatchFlag; }
			set
			{
				if (totalSGSTMismatchFlag == value)
					return;

				totalSGSTMismatchFlag = value;
				OnPropertyChanged("TotalSGSTMismatchFlag");
			}

		}

		private string totalCess;

		public string TotalCess
		{
			get { return totalCess; }
			set
			{
				if (string.Equals(totalCess, value, StringComparison.Ordinal))
					return;

				totalCess = value;
				OnPropertyChanged("TotalCess");
			}

		}

		private byte totalCessMismatchFlag;

		[NotMapped]
		public byte TotalCessMismatchFlag
		{
			get { return totalCessMismatchFlag; }
			set
			{
				if (totalCessMismatchFlag == value)
					return;

				totalCessMismatchFlag = value;
				OnPropertyChanged("TotalCessMismatchFlag");
			}

		}

		/// <summary>
		/// TotalTax is stored separately from IGST, CGST, SGST and Cess. Nothing here sums them, so
		/// the figures agree only if the caller sets them that way.
		/// </summary>
		private string totalTax;

		public string TotalTax
		{
			get { return totalTax; }
			set
			{
				if (string.Equals(totalTax, value, StringComparison.Ordinal))
					return;

				totalTax = value;
				OnPropertyChanged("TotalTax");
			}

		}



		private byte totalTaxMismatchFlag;

		[NotMapped]
		public byte TotalTaxMismatchFlag
		{
			get { return totalTaxMismatchFlag; }
			set
			{
				if (totalTaxMismatchFlag == value)
					return;

				totalTaxMismatchFlag = value;
				OnPropertyChanged("TotalTaxMismatchFlag");
			}

		}


		/// <summary>
		/// This Flag is a free string, separate from the byte mismatch flags, and nothing in the
		/// class reads it.
		/// </summary>
		private string flag;

		public string Flag
		{
			get { return flag; }
			set
			{
				if (string.Equals(flag, value, StringComparison.Ordinal))
					return;

				flag = value;
				OnPropertyChanged("Flag");
			}

		}

		/// <summary>
		/// These counts are ints compared by value, so setting 5 over 5 is a no-op. Negative
		/// numbers are accepted without a check.
		/// </summary>
		private int noActionCount;
		public int NoActionCount
		{
			get
			{
				return noActionCount;
			}
			set
			{
				if (noActionCount == value)
					return;

				noActionCount = value;

				OnPropertyChanged("NoActionCount");
			}
		}

		private int rejectedCount;

		public int RejectedCount
		{
			get
			{
				return rejectedCount;
			}
			set
			{
				if (rejectedCount == value)
					return;

				rejectedCount = value;

				OnPropertyChanged("RejectedCount");
			}
		}

		private int pendingCount;

		public int PendingCount
		{
			get
			{
				return pendingCount;
			}
			set
			{
				if (pendingCount == value)
					return;

				pendingCount = value;

				OnPropertyChanged("PendingCount");
			}
		}

		private int acceptedCount;
		public int AcceptedCount
		{
			get
			{
				return acceptedCount;

			}
			set
			{
				if (acceptedCount == value)
					return;

				acceptedCount = value;

				OnPropertyChanged("AcceptedCount");
			}
		}



		/// <summary>
		/// The event's backing field is marked NonSerialized, so listeners are not carried along if
		/// the model is serialized.
		/// </summary>
		[field: NonSerialized]

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Listeners receive this instance as the sender and the literal property name. That name
		/// must stay in step with the property if either is renamed, or bound views stop
		/// refreshing.
		/// </summary>
		public virtual void OnPropertyChanged(string propertyName)
		{
			// Reading the event into a local before the null check stops a concurrent unsubscribe
			// from nulling it between the test and the call.
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}//End of GSTRSummaryPanelModel Class
}//End of Namespace
