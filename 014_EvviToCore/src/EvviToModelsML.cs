// ReSharper disable InconsistentNaming

using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;
using System.Diagnostics.CodeAnalysis;

namespace EvviTo.Core
{
	/// <summary>
	/// Bindable summary row whose setters store the new value and raise PropertyChanged only when
	/// it differs from the stored one. Unlike the other summary models here, it has an int ID and
	/// no mismatch flags.
	/// </summary>
	public class AnxSummaryPanelModel : INotifyPropertyChanged
	{
		private int id;

		/// <summary>
		/// A new instance starts at 0, so setting 0 raises no notification. If Entity Framework
		/// maps this type, its naming convention takes a property called ID as the key.
		/// </summary>
		public int ID
		{
			get
			{
				return id;
			}
			set
			{
				if (id == value)
					return;

				id = value;

				OnPropertyChanged("ID");
			}
		}


		private string sNo;

		public string SNo
		{
			get
			{
				return sNo;
			}
			set
			{
				// Ordinal comparison is case-sensitive and ignores culture, so changing "a1" to
				// "A1" raises SNo. Assigning null to a null field, or the same text again, returns
				// before any event.
				if (String.Equals(sNo, value, StringComparison.Ordinal))
					return;

				sNo = value;

				OnPropertyChanged("SNo");
			}
		}

		private string sectionTitle;

		public string SectionTitle
		{
			get
			{
				return sectionTitle;
			}
			set
			{
				if (String.Equals(sectionTitle, value, StringComparison.Ordinal))
					return;

				sectionTitle = value;

				OnPropertyChanged("SectionTitle");
			}
		}



		private string documentType;

		public string DocumentType
		{
			get
			{
				return documentType;
			}
			set
			{
				if (String.Equals(documentType, value, StringComparison.Ordinal))
					return;

				documentType = value;

				OnPropertyChanged("DocumentType");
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




		private string noOfRecord;

		public string NoOfRecord
		{
			get
			{
				return noOfRecord;
			}
			set
			{
				if (String.Equals(noOfRecord, value, StringComparison.Ordinal))
					return;

				noOfRecord = value;

				OnPropertyChanged("NoOfRecord");
			}
		}

		/// <summary>
		/// Totals are compared as text, not numbers. Replacing "100.0" with "100.00" counts as a
		/// change and raises TotalInvoiceValue even though the amounts are equal, so formatting
		/// values the same way each time avoids extra refreshes.
		/// </summary>
		private string totalInvoiceValue;

		public string TotalInvoiceValue
		{
			get
			{
				return totalInvoiceValue;
			}
			set
			{
				if (String.Equals(totalInvoiceValue, value, StringComparison.Ordinal))
					return;

				totalInvoiceValue = value;

				OnPropertyChanged("TotalInvoiceValue");
			}
		}

		private string totalTaxableValue;

		public string TotalTaxableValue
		{
			get
			{
				return totalTaxableValue;
			}
			set
			{
				if (String.Equals(totalTaxableValue, value, StringComparison.Ordinal))
					return;

				totalTaxableValue = value;

				OnPropertyChanged("TotalTaxableValue");
			}
		}

		private string totalIGST;

		public string TotalIGST
		{
			get
			{
				return totalIGST;
			}
			set
			{
				if (String.Equals(totalIGST, value, StringComparison.Ordinal))
					return;

				totalIGST = value;

				OnPropertyChanged("TotalIGST");
			}
		}

		private string totalCGST;

		public string TotalCGST
		{
			get
			{
				return totalCGST;
			}
			set
			{
				if (String.Equals(totalCGST, value, StringComparison.Ordinal))
					return;

				totalCGST = value;

				OnPropertyChanged("TotalCGST");
			}
		}

		private string totalSGST;


		public string TotalSGST
		{
			get
			{
				return totalSGST;
			}
			set
			{
				if (String.Equals(totalSGST, value, StringComparison.Ordinal))
					return;

				totalSGST = value;

				OnPropertyChanged("TotalSGST");
			}
		}

		private string totalCess;

		public string TotalCess
		{
			get
			{
				return totalCess;
			}
			set
			{
				if (String.Equals(totalCess, value, StringComparison.Ordinal))
					return;

				totalCess = value;

				OnPropertyChanged("TotalCess");
			}
		}

		private string totalTax;

		public string TotalTax
		{
			get
			{
				return totalTax;
			}
			set
			{
				if (String.Equals(totalTax, value, StringComparison.Ordinal))
					return;

				totalTax = value;

				OnPropertyChanged("TotalTax");
			}
		}

		/// <summary>
		/// Flag is text that is stored as given; nothing in this class reads it or ties it to the
		/// other properties.
		/// </summary>
		private string flag;

		public string Flag
		{
			get
			{
				return flag;
			}
			set
			{
				if (String.Equals(flag, value, StringComparison.Ordinal))
					return;

				flag = value;

				OnPropertyChanged("Flag");
			}
		}

		/// <summary>
		/// The attribute targets the event's compiler-generated backing field. A serializer that
		/// honors NonSerialized therefore leaves out the subscriber list rather than serializing
		/// every listening object.
		/// </summary>
		[field: NonSerialized]

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Every setter calls this after updating its field, so listeners read the new value. The
		/// name passed must match the property name exactly or bindings to it will not refresh, so
		/// renaming a property means editing its string too.
		/// </summary>
		public virtual void OnPropertyChanged(string propertyName)
		{
			// Copying the delegate to a local first means a subscriber removed on another thread
			// between the null check and the call cannot cause a null reference.
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}//End of AnxSummaryPanelModel Class
}

namespace EvviTo.Core
{
	/// <summary>
	/// Bindable row of status counts for a section. Each int count has a byte mismatch flag beside
	/// it, and every setter keeps the compare-then-notify rule.
	/// </summary>
	public class ImsSummaryPanelModel : INotifyPropertyChanged
	{
		private string secName;

		public string SecName
		{
			get { return secName; }
			set
			{
				if (string.Equals(secName, value, StringComparison.Ordinal))
					return;

				secName = value;
				OnPropertyChanged("SecName");
			}
		}

		private string heading;

		public string Heading
		{
			get { return heading; }
			set
			{
				if (string.Equals(heading, value, StringComparison.Ordinal))
					return;

				heading = value;
				OnPropertyChanged("Heading");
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

		/// <summary>
		/// Counts are plain ints with no range check, so a negative value is stored and announced
		/// like any other.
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

		private byte noActionCountMismatchFlag;

		/// <summary>
		/// NotMapped tells Entity Framework to leave this flag out of the table mapping. It lives
		/// only in memory, and an entity loaded from the store starts with 0 here.
		/// </summary>
		[NotMapped]
		public byte NoActionCountMismatchFlag
		{
			get { return noActionCountMismatchFlag; }
			set
			{
				// Setting a flag does not touch its count, and setting a count does not reset its
				// flag; callers keep each pair consistent themselves.
				if (noActionCountMismatchFlag == value)
					return;

				noActionCountMismatchFlag = value;
				OnPropertyChanged("NoActionCountMismatchFlag");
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

		private byte rejectedCountMismatchFlag;

		[NotMapped]
		public byte RejectedCountMismatchFlag
		{
			get { return rejectedCountMismatchFlag; }
			set
			{
				if (rejectedCountMismatchFlag == value)
					return;

				rejectedCountMismatchFlag = value;
				OnPropertyChanged("RejectedCountMismatchFlag");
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


		private byte pendingCountMismatchFlag;

		[NotMapped]
		public byte PendingCountMismatchFlag
		{
			get { return pendingCountMismatchFlag; }
			set
			{
				if (pendingCountMismatchFlag == value)
					return;

				pendingCountMismatchFlag = value;
				OnPropertyChanged("PendingCountMismatchFlag");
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

		private byte acceptedCountMismatchFlag;

		[NotMapped]
		public byte AcceptedCountMismatchFlag
		{
			get { return acceptedCountMismatchFlag; }
			set
			{
				if (acceptedCountMismatchFlag == value)
					return;

				acceptedCountMismatchFlag = value;
				OnPropertyChanged("AcceptedCountMismatchFlag");
			}

		}



		private string flag;
		public string Flag
		{
			get
			{
				return flag;

			}
			set
			{
				if (String.Equals(flag, value, StringComparison.Ordinal))
					return;

				flag = value;

				OnPropertyChanged("Flag");
			}
		}

		[field: NonSerialized]

		public event PropertyChangedEventHandler PropertyChanged;

		/// <summary>
		/// Virtual, so a subclass can add work per change. An override that neither calls the base
		/// nor raises the event silences every setter in the class.
		/// </summary>
		public virtual void OnPropertyChanged(string propertyName)
		{
			var handler = PropertyChanged;
			if (handler != null)
			{
				handler(this, new PropertyChangedEventArgs(propertyName));
			}
		}
	}//End of Model Class


}//End of Namespace


// ReSharper restore InconsistentNaming
