/*
 * Defines data rows nested in Gstr2B: three summary types and one per-document type, each mapped
 * to a storage table by its Table attribute. Every property setter compares the incoming value
 * with its backing field and, only when the two differ, stores the value and calls
 * OnPropertyChanged with the property's name. OnPropertyChanged raises PropertyChanged so that
 * bound views and other listeners can react. The summary types share supplier, filing,
 * document-count and nullable tax-total columns, and two of them add a NoteType string. The
 * delegate field behind each PropertyChanged event is marked NonSerialized, so subscribers are not
 * serialized with a row.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace EvviTo.Core;

public partial class Gstr2B : INotifyPropertyChanged
{
    #region Nested type: CpItcReversalB2bRejSummy

    public partial class CpItcReversalB2bRejSummy : INotifyPropertyChanged
    {
        /// <summary>
        /// Virtual, so a derived type can add work before or after notifying. The name is forwarded
        /// unchanged, which is why callers pass nameof(...); that keeps the string in step when a
        /// property is renamed.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // Copying the delegate to a local before the null check means a subscriber removed on
            // another thread between the check and the call cannot cause a NullReferenceException.
            var handler = this.PropertyChanged;
            // With no subscribers the handler is null and nothing is raised. With several
            // subscribers, each is called in turn with this instance as sender.
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    #endregion

    #region Nested type: CpItcReversalB2baRejSummy

    /// <summary>
    /// Entity Framework maps this class to the named table instead of deriving the name from the
    /// class, so renaming the class leaves storage untouched. Editing this string points the type
    /// at a different table.
    /// </summary>
    [Table("FormGSTR2BCpItcReversalB2baRejectedSummary")]
    public class CpItcReversalB2baRejSummy : INotifyPropertyChanged
    {
        /// <summary>
        /// Each backing field is written only through its property setter in this code, so every
        /// change raises a notification. Writing a field directly would skip PropertyChanged and
        /// leave bound views showing the old value.
        /// </summary>
        private int id;
        private int gstr2BId;
        private string ctin;
        private string tradeName;
        private string supplierFilingPeriod;
        private DateTime? supplierFilingDate;
        private int totalDocuments;
        private double? totalTaxableValue;
        private double? totalIgst;
        private double? totalCgst;
        private double? totalSgst;
        private double? totalCess;

        /// <summary>
        /// Key marks Id as the primary key. Because of the equality guard, assigning 5 to an Id
        /// that is already 5 raises no event.
        /// </summary>
        [Key]
        public int Id
        {
            get => this.id;
            set
            {
                // The early return keeps repeated assignments silent, so a listener that writes
                // back the value it just received does not trigger another notification.
                if (this.id == value)
                    return;

                this.id = value;
                this.OnPropertyChanged(nameof(this.Id));
            }
        }

        /// <summary>
        /// Required is validation and mapping metadata. The setter itself accepts any int,
        /// including 0.
        /// </summary>
        [Required]
        public int Gstr2BId
        {
            get => this.gstr2BId;
            set
            {
                if (this.gstr2BId == value)
                    return;

                this.gstr2BId = value;
                this.OnPropertyChanged(nameof(this.Gstr2BId));
            }
        }

        public string Ctin
        {
            get => this.ctin;
            set
            {
                // Ordinal comparison is exact and case-sensitive: changing "ab" to "AB" raises the
                // event. Null against null counts as equal, but null against an empty string does
                // not, so assigning an empty string to a null Ctin notifies.
                if (string.Equals(this.ctin, value, StringComparison.Ordinal))
                    return;

                this.ctin = value;
                this.OnPropertyChanged(nameof(this.Ctin));
            }
        }

        public string TradeName
        {
            get => this.tradeName;
            set
            {
                if (string.Equals(this.tradeName, value, StringComparison.Ordinal))
                    return;

                this.tradeName = value;
                this.OnPropertyChanged(nameof(this.TradeName));
            }
        }

        public string SupplierFilingPeriod
        {
            get => this.supplierFilingPeriod;
            set
            {
                // Same ordinal rule as Ctin. Strings that differ only by trailing spaces or case
                // are stored and reported as changes.
                if (string.Equals(this.supplierFilingPeriod, value, StringComparison.Ordinal))
                    return;

                this.supplierFilingPeriod = value;
                this.OnPropertyChanged(nameof(this.SupplierFilingPeriod));
            }
        }

        public DateTime? SupplierFilingDate
        {
            get => this.supplierFilingDate;
            set
            {
                // Nullable.Equals treats two nulls as equal, and null against any date as
                // different. DateTime equality compares ticks only, so a value that differs solely
                // in Kind (same ticks, Local versus Utc) is not stored and raises nothing.
                if (Nullable.Equals(this.supplierFilingDate, value))
                    return;

                this.supplierFilingDate = value;
                this.OnPropertyChanged(nameof(this.SupplierFilingDate));
            }
        }

        /// <summary>
        /// TotalDocuments is a non-nullable int, so a new row reads 0 here, whereas the tax totals
        /// below read null.
        /// </summary>
        public int TotalDocuments
        {
            get => this.totalDocuments;
            set
            {
                if (this.totalDocuments == value)
                    return;

                this.totalDocuments = value;
                this.OnPropertyChanged(nameof(this.TotalDocuments));
            }
        }

        /// <summary>
        /// DefaultValue is metadata only and does not initialise the field. A new row therefore
        /// reads null here until something assigns a value.
        /// </summary>
        [DefaultValue(0)]
        public double? TotalTaxableValue
        {
            get => this.totalTaxableValue;
            set
            {
                // For double?, equality uses double.Equals. Assigning NaN to a NaN total raises
                // nothing, and switching between 0.0 and -0.0 also counts as no change.
                if (Nullable.Equals(this.totalTaxableValue, value))
                    return;

                this.totalTaxableValue = value;
                this.OnPropertyChanged(nameof(this.TotalTaxableValue));
            }
        }

        [DefaultValue(0)]
        public double? TotalIgst
        {
            get => this.totalIgst;
            set
            {
                // The same null and double rules as TotalTaxableValue apply. For example, going
                // from null to 0.0 stores the value and notifies, while 0.0 to 0.0 does nothing.
                if (Nullable.Equals(this.totalIgst, value))
                    return;

                this.totalIgst = value;
                this.OnPropertyChanged(nameof(this.TotalIgst));
            }
        }

        [DefaultValue(0)]
        public double? TotalCgst
        {
            get => this.totalCgst;
            set
            {
                if (Nullable.Equals(this.totalCgst, value))
                    return;

                this.totalCgst = value;
                this.OnPropertyChanged(nameof(this.TotalCgst));
            }
        }

        [DefaultValue(0)]
        public double? TotalSgst
        {
            get => this.totalSgst;
            set
            {
                if (Nullable.Equals(this.totalSgst, value))
                    return;

                this.totalSgst = value;
                this.OnPropertyChanged(nameof(this.TotalSgst));
            }
        }

        [DefaultValue(0)]
        public double? TotalCess
        {
            get => this.totalCess;
            set
            {
                if (Nullable.Equals(this.totalCess, value))
                    return;

                this.totalCess = value;
                this.OnPropertyChanged(nameof(this.TotalCess));
            }
        }

        /// <summary>
        /// The field: target puts NonSerialized on the event's delegate field. Binary serialization
        /// of a row then skips the subscribers instead of trying to serialize listener objects with
        /// it.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so outside code or a subclass can raise a notification for any
        /// property name. Passing null or an empty string is forwarded as given.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // The local copy guards against the last subscriber detaching between the null test
            // and the invocation.
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    #endregion

    #region Nested type: CpItcReversalCdnrRejSummy

    /// <summary>
    /// Maps to its own table. Compared with the B2ba summary it has the same columns plus NoteType,
    /// and its setters follow the same compare-store-notify pattern.
    /// </summary>
    [Table("FormGSTR2BCpItcReversalCdnrRejectedSummary")]
    public class CpItcReversalCdnrRejSummy : INotifyPropertyChanged
    {
        private int id;
        private int gstr2BId;
        private string ctin;
        private string tradeName;
        private string supplierFilingPeriod;
        private DateTime? supplierFilingDate;
        /// <summary>
        /// The extra column this summary adds. It is compared ordinally like the other strings.
        /// </summary>
        private string noteType;
        private int totalDocuments;
        private double? totalTaxableValue;
        private double? totalIgst;
        private double? totalCgst;
        private double? totalSgst;
        private double? totalCess;

        [Key]
        public int Id
        {
            get => this.id;
            set
            {
                if (this.id == value)
                    return;

                this.id = value;
                this.OnPropertyChanged(nameof(this.Id));
            }
        }

        /// <summary>
        /// As in the other rows, Required adds metadata only. The setter stores any int that
        /// differs from the current value.
        /// </summary>
        [Required]
        public int Gstr2BId
        {
            get => this.gstr2BId;
            set
            {
                if (this.gstr2BId == value)
                    return;

                this.gstr2BId = value;
                this.OnPropertyChanged(nameof(this.Gstr2BId));
            }
        }

        public string Ctin
        {
            get => this.ctin;
            set
            {
                // A null-to-value or value-to-null change always notifies, because string.Equals
                // returns true only when both sides are null or both hold the same characters.
                if (string.Equals(this.ctin, value, StringComparison.Ordinal))
                    return;

                this.ctin = value;
                this.OnPropertyChanged(nameof(this.Ctin));
            }
        }

        public string TradeName
        {
            get => this.tradeName;
            set
            {
                if (string.Equals(this.tradeName, value, StringComparison.Ordinal))
                    return;

                this.tradeName = value;
                this.OnPropertyChanged(nameof(this.TradeName));
            }
        }

        public string SupplierFilingPeriod
        {
            get => this.supplierFilingPeriod;
            set
            {
                if (string.Equals(this.supplierFilingPeriod, value, StringComparison.Ordinal))
                    return;

                this.supplierFilingPeriod = value;
                this.OnPropertyChanged(nameof(this.SupplierFilingPeriod));
            }
        }

        public DateTime? SupplierFilingDate
        {
            get => this.supplierFilingDate;
            set
            {
                // Two null dates compare equal, so clearing an already empty date raises nothing.
                if (Nullable.Equals(this.supplierFilingDate, value))
                    return;

                this.supplierFilingDate = value;
                this.OnPropertyChanged(nameof(this.SupplierFilingDate));
            }
        }

        public string NoteType
        {
            get => this.noteType;
            set
            {
                // A NoteType change from "C" to "c" is treated as different under ordinal
                // comparison and raises the event.
                if (string.Equals(this.noteType, value, StringComparison.Ordinal))
                    return;

                this.noteType = value;
                this.OnPropertyChanged(nameof(this.NoteType));
            }
        }

        public int TotalDocuments
        {
            get => this.totalDocuments;
            set
            {
                // The plain == comparison on int means any different count, including a negative
                // one, is stored and reported.
                if (this.totalDocuments == value)
                    return;

                this.totalDocuments = value;
                this.OnPropertyChanged(nameof(this.TotalDocuments));
            }
        }

        [DefaultValue(0)]
        public double? TotalTaxableValue
        {
            get => this.totalTaxableValue;
            set
            {
                // Nullable.Equals(null, 0.0) is false, so the first assignment of zero to a fresh
                // row still notifies.
                if (Nullable.Equals(this.totalTaxableValue, value))
                    return;

                this.totalTaxableValue = value;
                this.OnPropertyChanged(nameof(this.TotalTaxableValue));
            }
        }

        [DefaultValue(0)]
        public double? TotalIgst
        {
            get => this.totalIgst;
            set
            {
                if (Nullable.Equals(this.totalIgst, value))
                    return;

                this.totalIgst = value;
                this.OnPropertyChanged(nameof(this.TotalIgst));
            }
        }

        [DefaultValue(0)]
        public double? TotalCgst
        {
            get => this.totalCgst;
            set
            {
                if (Nullable.Equals(this.totalCgst, value))
                    return;

                this.totalCgst = value;
                this.OnPropertyChanged(nameof(this.TotalCgst));
            }
        }

        [DefaultValue(0)]
        public double? TotalSgst
        {
            get => this.totalSgst;
            set
            {
                // Tax totals are stored exactly as given. No rounding or sign check happens here,
                // so a value like 0.1 + 0.2 is kept with its binary rounding.
                if (Nullable.Equals(this.totalSgst, value))
                    return;

                this.totalSgst = value;
                this.OnPropertyChanged(nameof(this.TotalSgst));
            }
        }

        [DefaultValue(0)]
        public double? TotalCess
        {
            get => this.totalCess;
            set
            {
                if (Nullable.Equals(this.totalCess, value))
                    return;

                this.totalCess = value;
                this.OnPropertyChanged(nameof(this.TotalCess));
            }
        }

        /// <summary>
        /// As in the other summaries, the event's delegate storage is excluded from serialization.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raising the event runs listeners synchronously on the calling thread, so a slow handler
        /// delays the setter's return.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    #endregion

    #region Nested type: CpItcReversalCdnraRejSummy

    /// <summary>
    /// Another summary with the same column set as the Cdnr type, mapped to a separate table.
    /// Changes to one type's columns do not affect the other's mapping.
    /// </summary>
    [Table("FormGSTR2BCpItcReversalCdnraRejectedSummary")]
    public class CpItcReversalCdnraRejSummy : INotifyPropertyChanged
    {
        private int id;
        private int gstr2BId;
        private string ctin;
        private string tradeName;
        private string supplierFilingPeriod;
        private DateTime? supplierFilingDate;
        /// <summary>
        /// NoteType here behaves exactly as in the Cdnr summary: an ordinal comparison, and null is
        /// allowed.
        /// </summary>
        private string noteType;
        private int totalDocuments;
        private double? totalTaxableValue;
        private double? totalIgst;
        private double? totalCgst;
        private double? totalSgst;
        private double? totalCess;

        [Key]
        public int Id
        {
            get => this.id;
            set
            {
                if (this.id == value)
                    return;

                this.id = value;
                this.OnPropertyChanged(nameof(this.Id));
            }
        }

        [Required]
        public int Gstr2BId
        {
            get => this.gstr2BId;
            set
            {
                if (this.gstr2BId == value)
                    return;

                this.gstr2BId = value;
                this.OnPropertyChanged(nameof(this.Gstr2BId));
            }
        }

        public string Ctin
        {
            get => this.ctin;
            set
            {
                // Setters perform no validation of format or length, so any string, including
                // null, is accepted and stored.
                if (string.Equals(this.ctin, value, StringComparison.Ordinal))
                    return;

                this.ctin = value;
                this.OnPropertyChanged(nameof(this.Ctin));
            }
        }

        public string TradeName
        {
            get => this.tradeName;
            set
            {
                if (string.Equals(this.tradeName, value, StringComparison.Ordinal))
                    return;

                this.tradeName = value;
                this.OnPropertyChanged(nameof(this.TradeName));
            }
        }

        public string SupplierFilingPeriod
        {
            get => this.supplierFilingPeriod;
            set
            {
                if (string.Equals(this.supplierFilingPeriod, value, StringComparison.Ordinal))
                    return;

                this.supplierFilingPeriod = value;
                this.OnPropertyChanged(nameof(this.SupplierFilingPeriod));
            }
        }

        public DateTime? SupplierFilingDate
        {
            get => this.supplierFilingDate;
            set
            {
                // When both the old and new dates have values, only their tick counts decide
                // whether the event fires.
                if (Nullable.Equals(this.supplierFilingDate, value))
                    return;

                this.supplierFilingDate = value;
                this.OnPropertyChanged(nameof(this.SupplierFilingDate));
            }
        }

        public string NoteType
        {
            get => this.noteType;
            set
            {
                if (string.Equals(this.noteType, value, StringComparison.Ordinal))
                    return;

                this.noteType = value;
                this.OnPropertyChanged(nameof(this.NoteType));
            }
        }

        public int TotalDocuments
        {
            get => this.totalDocuments;
            set
            {
                // Setting the same count twice notifies once, on the first change.
                if (this.totalDocuments == value)
                    return;

                this.totalDocuments = value;
                this.OnPropertyChanged(nameof(this.TotalDocuments));
            }
        }

        [DefaultValue(0)]
        public double? TotalTaxableValue
        {
            get => this.totalTaxableValue;
            set
            {
                // A change from 10.5 to null stores null and notifies, because Nullable.Equals
                // reports a value and null as different.
                if (Nullable.Equals(this.totalTaxableValue, value))
                    return;

                this.totalTaxableValue = value;
                this.OnPropertyChanged(nameof(this.TotalTaxableValue));
            }
        }

        [DefaultValue(0)]
        public double? TotalIgst
        {
            get => this.totalIgst;
            set
            {
                if (Nullable.Equals(this.totalIgst, value))
                    return;

                this.totalIgst = value;
                this.OnPropertyChanged(nameof(this.TotalIgst));
            }
        }

        [DefaultValue(0)]
        public double? TotalCgst
        {
            get => this.totalCgst;
            set
            {
                if (Nullable.Equals(this.totalCgst, value))
                    return;

                this.totalCgst = value;
                this.OnPropertyChanged(nameof(this.TotalCgst));
            }
        }

        [DefaultValue(0)]
        public double? TotalSgst
        {
            get => this.totalSgst;
            set
            {
                // As with the other totals, the DefaultValue attribute above does not replace null
                // with 0 when the value is read.
                if (Nullable.Equals(this.totalSgst, value))
                    return;

                this.totalSgst = value;
                this.OnPropertyChanged(nameof(this.TotalSgst));
            }
        }

        [DefaultValue(0)]
        public double? TotalCess
        {
            get => this.totalCess;
            set
            {
                if (Nullable.Equals(this.totalCess, value))
                    return;

                this.totalCess = value;
                this.OnPropertyChanged(nameof(this.TotalCess));
            }
        }

        /// <summary>
        /// Subscribers are held by the event, so a row keeps each listener's target reachable until
        /// it unsubscribes.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name goes out unchanged in PropertyChangedEventArgs, and listeners typically switch
        /// on it, so it must match the property's actual name.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            var handler = PropertyChanged;
            handler?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    #endregion

    #region Nested type: DocItcReversalB2bData

    [Table("FormGSTR2BDocItcReversalB2bData")]
    public partial class DocItcReversalB2bData : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing state for one document row. Beyond the supplier and filing columns shared with
        /// the summaries, it carries invoice details, tax amounts and several other values, mixing
        /// nullable doubles with a non-nullable int and a byte.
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
        private string applicableTaxRate;
        private string iTCReversalEligibility;
        private double? taxableValue;
        /// <summary>
        /// itcAvailability is a non-nullable int and fss is a byte, so both start at 0 rather than
        /// null on a new row.
        /// </summary>
        private int itcAvailability;
        private double? integratedTax;
        private double? centralTax;
        private double? stateUtTax;
        private double? cessAmount;
        private double? reconPercentage;
        private double? adjustedAmount;
        private byte fss;
        private double? totalRAmt;
        private string blacklistStatus;
        private string formCreationMasterKeyId;
        private string documentCategory;
        private DateTime? lastFilingDateOfGSTR3B;
        /// <summary>
        /// An explicit delegate field marked NonSerialized does what the field: target does for the
        /// summary types: listeners are not serialized with the row.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler propertyChanged;

        /// <summary>
        /// Primary key for this table, using the same guarded setter as the summaries.
        /// </summary>
        [Key]
        public int Id
        {
            get => this.id;
            set
            {
                if (this.id == value)
                    return;

                this.id = value;
                this.OnPropertyChanged(nameof(this.Id));
            }
        }

        /// <summary>
        /// Required metadata on a non-nullable int. A default row carries 0 until assigned.
        /// </summary>
        [Required]
        public int Gstr2BId
        {
            get => this.gstr2BId;
            set
            {
                if (this.gstr2BId == value)
                    return;

                this.gstr2BId = value;
                this.OnPropertyChanged(nameof(this.Gstr2BId));
            }
        }

        public string Ctin
        {
            get => this.ctin;
            set
            {
                // Ordinal comparison, so only an exact character match skips the update and the
                // notification.
                if (string.Equals(this.ctin, value, StringComparison.Ordinal))
                    return;

                this.ctin = value;
                this.OnPropertyChanged(nameof(this.Ctin));
            }
        }

        public string TradeName
        {
            get => this.tradeName;
            set
            {
                if (string.Equals(this.tradeName, value, StringComparison.Ordinal))
                    return;

                this.tradeName = value;
                this.OnPropertyChanged(nameof(this.TradeName));
            }
        }

        public DateTime? SupplierFilingDate
        {
            get => this.supplierFilingDate;
            set
            {
                // Uses the same tick-only date comparison as the summary types.
                if (Nullable.Equals(this.supplierFilingDate, value))
                    return;

                this.supplierFilingDate = value;
                this.OnPropertyChanged(nameof(this.SupplierFilingDate));
            }
        }

        public string SupplierFilingPeriod
        {
            get => this.supplierFilingPeriod;
            set
            {
                // Assigning the same period string again is ignored, and no event reaches
                // listeners.
                if (string.Equals(this.supplierFilingPeriod, value, StringComparison.Ordinal))
                    return;

                this.supplierFilingPeriod = value;
                this.OnPropertyChanged(nameof(this.SupplierFilingPeriod));
            }
        }

        public string InvoiceNumber
        {
            get => this.invoiceNumber;
            set
            {
                // Invoice numbers are compared case-sensitively, so "inv1" and "INV1" are
                // different values and switching between them notifies.
                if (string.Equals(this.invoiceNumber, value, StringComparison.Ordinal))
                    return;

                this.invoiceNumber = value;
                this.OnPropertyChanged(nameof(this.InvoiceNumber));
            }
        }

        public string InvoiceType
        {
            get => this.invoiceType;
            set
            {
                if (string.Equals(this.invoiceType, value, StringComparison.Ordinal))
                    return;

                this.invoiceType = value;
                this.OnPropertyChanged(nameof(this.InvoiceType));
            }
        }

        public DateTime? InvoiceDate
        {
            get => this.invoiceDate;
            set
            {
                // Null against null is equal here, so resetting an already empty invoice date is
                // silent.
                if (Nullable.Equals(this.invoiceDate, value))
                    return;

                this.invoiceDate = value;
                this.OnPropertyChanged(nameof(this.InvoiceDate));
            }
        }

        /// <summary>
        /// As elsewhere, DefaultValue(0) is descriptive only. InvoiceValue stays null until set,
        /// and assigning NaN twice notifies only once.
        /// </summary>
        [DefaultValue(0)]
        public double? InvoiceValue
        {
            get => this.invoiceValue;
            set
            {
                if (Nullable.Equals(this.invoiceValue, value))
                    return;

                this.invoiceValue = value;
                this.OnPropertyChanged(nameof(this.InvoiceValue));
            }
        }
    }

    #endregion
}
