/*
 * Holds one row of rate-wise reconciliation figures as a nested class inside the partial Gstr9C,
 * with a key, a parent link and forty-five nullable amounts. The amounts come in groups of five
 * (taxable value, CGST, SGST, IGST, cess) for the 5, 6, 12, 18 and 28 percent rates, and every
 * rate except 6 has a second group whose names end in RC. Every setter compares the incoming value
 * with its backing field, returns early when nothing changed, and otherwise stores the value and
 * calls OnPropertyChanged with the property name as a string literal. The data annotations only
 * describe the row to code that reads them; they do not alter what the getters and setters do.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr9C : INotifyPropertyChanged
    {
        #region Table9 - ReconciliationOfRateWiseLiabilityAndAmtPayable

        public partial class Table9ReconciliationOfRateWiseLiabilityAndAmtPayable : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for Id; the setter compares with == and calls OnPropertyChanged only
            /// when the integer differs, so assigning 7 over 7 produces no notification.
            /// </summary>
            private int id;
            /// <summary>
            /// Key marks Id as the row's primary key for frameworks that read DataAnnotations, such
            /// as Entity Framework; nothing in this class generates, checks or prevents duplicate
            /// values.
            /// </summary>
            [Key]
            public int Id { get { return id; } set { if (id == value) { return; } id = value; OnPropertyChanged("Id"); } }
            /// <summary>
            /// Holds the Id of the owning Gstr9C row; it starts at 0, so a freshly constructed row
            /// carries no real link until a caller assigns it.
            /// </summary>
            private int gstr9CId;
            /// <summary>
            /// Required never fails validation on an int, because a boxed int is never null; a row
            /// left at 0 passes this check and any parent lookup must catch it instead.
            /// </summary>
            [Required]
            public int Gstr9CId { get { return gstr9CId; } set { if (gstr9CId == value) { return; } gstr9CId = value; OnPropertyChanged("Gstr9CId"); } }

            /// <summary>
            /// Starts as null, not 0: default(double?) has no value, so an amount never assigned
            /// reads back as null, and adding it into a double? total turns that total into null.
            /// </summary>
            private double? taxableValue5Percent = default(double?);
            /// <summary>
            /// DefaultValue(0) is descriptive metadata from System.ComponentModel and does not
            /// initialize the field, so callers summing these amounts must map null themselves, for
            /// example with ?? 0.
            /// </summary>
            [DefaultValue(0)]
            public double? TaxableValue5Percent { get { return taxableValue5Percent; } set { if (Nullable.Equals(taxableValue5Percent, value)) { return; } taxableValue5Percent = value; OnPropertyChanged("TaxableValue5Percent"); } }
            /// <summary>
            /// Nullable.Equals treats two nulls as equal and null versus a value as different, so
            /// changing Cgst5Percent from null to 0 calls OnPropertyChanged once, while assigning 0
            /// a second time returns early.
            /// </summary>
            private double? cgst5Percent = default(double?);
            [DefaultValue(0)]
            public double? Cgst5Percent { get { return cgst5Percent; } set { if (Nullable.Equals(cgst5Percent, value)) { return; } cgst5Percent = value; OnPropertyChanged("Cgst5Percent"); } }
            /// <summary>
            /// The comparison falls back to double equality, where NaN equals NaN and 0.0 equals
            /// -0.0; assigning NaN over NaN, or -0.0 over 0.0, is therefore treated as no change
            /// and raises nothing.
            /// </summary>
            private double? sgst5Percent = default(double?);
            [DefaultValue(0)]
            public double? Sgst5Percent { get { return sgst5Percent; } set { if (Nullable.Equals(sgst5Percent, value)) { return; } sgst5Percent = value; OnPropertyChanged("Sgst5Percent"); } }
            /// <summary>
            /// The name passed to OnPropertyChanged is a literal that must match the property
            /// exactly; renaming the property without editing the string makes listeners hear the
            /// old name.
            /// </summary>
            private double? igst5Percent = default(double?);
            [DefaultValue(0)]
            public double? Igst5Percent { get { return igst5Percent; } set { if (Nullable.Equals(igst5Percent, value)) { return; } igst5Percent = value; OnPropertyChanged("Igst5Percent"); } }
            /// <summary>
            /// Cess closes the 5 percent group; like the other amounts it has no range check, so
            /// negative or very large values are stored as given.
            /// </summary>
            private double? cess5Percent = default(double?);
            [DefaultValue(0)]
            public double? Cess5Percent { get { return cess5Percent; } set { if (Nullable.Equals(cess5Percent, value)) { return; } cess5Percent = value; OnPropertyChanged("Cess5Percent"); } }
            /// <summary>
            /// First field of the 5 percent RC group: these five amounts have their own fields and
            /// notification names, so setting a plain 5 percent figure never touches its RC partner
            /// or the reverse.
            /// </summary>
            private double? taxableValue5PercentRC = default(double?);
            [DefaultValue(0)]
            public double? TaxableValue5PercentRC { get { return taxableValue5PercentRC; } set { if (Nullable.Equals(taxableValue5PercentRC, value)) { return; } taxableValue5PercentRC = value; OnPropertyChanged("TaxableValue5PercentRC"); } }
            /// <summary>
            /// As in the plain group, each RC setter is independent; nothing here keeps CGST, SGST
            /// or IGST consistent with the taxable value, so any cross-check must happen in calling
            /// code.
            /// </summary>
            private double? cgst5PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Cgst5PercentRC { get { return cgst5PercentRC; } set { if (Nullable.Equals(cgst5PercentRC, value)) { return; } cgst5PercentRC = value; OnPropertyChanged("Cgst5PercentRC"); } }
            private double? sgst5PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Sgst5PercentRC { get { return sgst5PercentRC; } set { if (Nullable.Equals(sgst5PercentRC, value)) { return; } sgst5PercentRC = value; OnPropertyChanged("Sgst5PercentRC"); } }
            private double? igst5PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Igst5PercentRC { get { return igst5PercentRC; } set { if (Nullable.Equals(igst5PercentRC, value)) { return; } igst5PercentRC = value; OnPropertyChanged("Igst5PercentRC"); } }
            private double? cess5PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Cess5PercentRC { get { return cess5PercentRC; } set { if (Nullable.Equals(cess5PercentRC, value)) { return; } cess5PercentRC = value; OnPropertyChanged("Cess5PercentRC"); } }
            /// <summary>
            /// The 6 percent rate has only the plain group of five; no RC group follows for it, so
            /// code that walks every rate expecting an RC set must treat 6 percent as the
            /// exception.
            /// </summary>
            private double? taxableValue6Percent = default(double?);
            [DefaultValue(0)]
            public double? TaxableValue6Percent { get { return taxableValue6Percent; } set { if (Nullable.Equals(taxableValue6Percent, value)) { return; } taxableValue6Percent = value; OnPropertyChanged("TaxableValue6Percent"); } }
            /// <summary>
            /// Same compare-then-notify pattern; a caller that copies a whole row field by field
            /// raises one notification per amount that actually differs, not one per assignment.
            /// </summary>
            private double? cgst6Percent = default(double?);
            [DefaultValue(0)]
            public double? Cgst6Percent { get { return cgst6Percent; } set { if (Nullable.Equals(cgst6Percent, value)) { return; } cgst6Percent = value; OnPropertyChanged("Cgst6Percent"); } }
            private double? sgst6Percent = default(double?);
            [DefaultValue(0)]
            public double? Sgst6Percent { get { return sgst6Percent; } set { if (Nullable.Equals(sgst6Percent, value)) { return; } sgst6Percent = value; OnPropertyChanged("Sgst6Percent"); } }
            private double? igst6Percent = default(double?);
            [DefaultValue(0)]
            public double? Igst6Percent { get { return igst6Percent; } set { if (Nullable.Equals(igst6Percent, value)) { return; } igst6Percent = value; OnPropertyChanged("Igst6Percent"); } }
            private double? cess6Percent = default(double?);
            [DefaultValue(0)]
            public double? Cess6Percent { get { return cess6Percent; } set { if (Nullable.Equals(cess6Percent, value)) { return; } cess6Percent = value; OnPropertyChanged("Cess6Percent"); } }
            /// <summary>
            /// Start of the 12 percent group, again five nullable amounts that begin as null
            /// regardless of the DefaultValue(0) annotation above each of them.
            /// </summary>
            private double? taxableValue12Percent = default(double?);
            [DefaultValue(0)]
            public double? TaxableValue12Percent { get { return taxableValue12Percent; } set { if (Nullable.Equals(taxableValue12Percent, value)) { return; } taxableValue12Percent = value; OnPropertyChanged("TaxableValue12Percent"); } }
            private double? cgst12Percent = default(double?);
            [DefaultValue(0)]
            public double? Cgst12Percent { get { return cgst12Percent; } set { if (Nullable.Equals(cgst12Percent, value)) { return; } cgst12Percent = value; OnPropertyChanged("Cgst12Percent"); } }
            private double? sgst12Percent = default(double?);
            [DefaultValue(0)]
            public double? Sgst12Percent { get { return sgst12Percent; } set { if (Nullable.Equals(sgst12Percent, value)) { return; } sgst12Percent = value; OnPropertyChanged("Sgst12Percent"); } }
            private double? igst12Percent = default(double?);
            [DefaultValue(0)]
            public double? Igst12Percent { get { return igst12Percent; } set { if (Nullable.Equals(igst12Percent, value)) { return; } igst12Percent = value; OnPropertyChanged("Igst12Percent"); } }
            private double? cess12Percent = default(double?);
            [DefaultValue(0)]
            public double? Cess12Percent { get { return cess12Percent; } set { if (Nullable.Equals(cess12Percent, value)) { return; } cess12Percent = value; OnPropertyChanged("Cess12Percent"); } }
            /// <summary>
            /// The 12 percent RC group mirrors the plain one; its notification names end in RC, so
            /// a listener keyed on Cgst12Percent does not react when Cgst12PercentRC changes.
            /// </summary>
            private double? taxableValue12PercentRC = default(double?);
            [DefaultValue(0)]
            public double? TaxableValue12PercentRC { get { return taxableValue12PercentRC; } set { if (Nullable.Equals(taxableValue12PercentRC, value)) { return; } taxableValue12PercentRC = value; OnPropertyChanged("TaxableValue12PercentRC"); } }
            private double? cgst12PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Cgst12PercentRC { get { return cgst12PercentRC; } set { if (Nullable.Equals(cgst12PercentRC, value)) { return; } cgst12PercentRC = value; OnPropertyChanged("Cgst12PercentRC"); } }
            private double? sgst12PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Sgst12PercentRC { get { return sgst12PercentRC; } set { if (Nullable.Equals(sgst12PercentRC, value)) { return; } sgst12PercentRC = value; OnPropertyChanged("Sgst12PercentRC"); } }
            private double? igst12PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Igst12PercentRC { get { return igst12PercentRC; } set { if (Nullable.Equals(igst12PercentRC, value)) { return; } igst12PercentRC = value; OnPropertyChanged("Igst12PercentRC"); } }
            private double? cess12PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Cess12PercentRC { get { return cess12PercentRC; } set { if (Nullable.Equals(cess12PercentRC, value)) { return; } cess12PercentRC = value; OnPropertyChanged("Cess12PercentRC"); } }
            /// <summary>
            /// Start of the 18 percent group; the property naming scheme, component then rate then
            /// optional RC, is the same as every other group, which lets name-based mapping treat
            /// all rates alike.
            /// </summary>
            private double? taxableValue18Percent = default(double?);
            [DefaultValue(0)]
            public double? TaxableValue18Percent { get { return taxableValue18Percent; } set { if (Nullable.Equals(taxableValue18Percent, value)) { return; } taxableValue18Percent = value; OnPropertyChanged("TaxableValue18Percent"); } }
            private double? cgst18Percent = default(double?);
            [DefaultValue(0)]
            public double? Cgst18Percent { get { return cgst18Percent; } set { if (Nullable.Equals(cgst18Percent, value)) { return; } cgst18Percent = value; OnPropertyChanged("Cgst18Percent"); } }
            private double? sgst18Percent = default(double?);
            [DefaultValue(0)]
            public double? Sgst18Percent { get { return sgst18Percent; } set { if (Nullable.Equals(sgst18Percent, value)) { return; } sgst18Percent = value; OnPropertyChanged("Sgst18Percent"); } }
            private double? igst18Percent = default(double?);
            [DefaultValue(0)]
            public double? Igst18Percent { get { return igst18Percent; } set { if (Nullable.Equals(igst18Percent, value)) { return; } igst18Percent = value; OnPropertyChanged("Igst18Percent"); } }
            private double? cess18Percent = default(double?);
            [DefaultValue(0)]
            public double? Cess18Percent { get { return cess18Percent; } set { if (Nullable.Equals(cess18Percent, value)) { return; } cess18Percent = value; OnPropertyChanged("Cess18Percent"); } }
            /// <summary>
            /// The 18 percent RC group follows its plain group directly, keeping the plain-then-RC
            /// order used for the 5, 12 and 28 percent rates.
            /// </summary>
            private double? taxableValue18PercentRC = default(double?);
            [DefaultValue(0)]
            public double? TaxableValue18PercentRC { get { return taxableValue18PercentRC; } set { if (Nullable.Equals(taxableValue18PercentRC, value)) { return; } taxableValue18PercentRC = value; OnPropertyChanged("TaxableValue18PercentRC"); } }
            private double? cgst18PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Cgst18PercentRC { get { return cgst18PercentRC; } set { if (Nullable.Equals(cgst18PercentRC, value)) { return; } cgst18PercentRC = value; OnPropertyChanged("Cgst18PercentRC"); } }
            private double? sgst18PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Sgst18PercentRC { get { return sgst18PercentRC; } set { if (Nullable.Equals(sgst18PercentRC, value)) { return; } sgst18PercentRC = value; OnPropertyChanged("Sgst18PercentRC"); } }
            private double? igst18PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Igst18PercentRC { get { return igst18PercentRC; } set { if (Nullable.Equals(igst18PercentRC, value)) { return; } igst18PercentRC = value; OnPropertyChanged("Igst18PercentRC"); } }
            private double? cess18PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Cess18PercentRC { get { return cess18PercentRC; } set { if (Nullable.Equals(cess18PercentRC, value)) { return; } cess18PercentRC = value; OnPropertyChanged("Cess18PercentRC"); } }
            /// <summary>
            /// Start of the 28 percent group; like the lower rates it stores double values, so
            /// amounts such as 0.1 plus 0.2 can carry small binary rounding differences when
            /// summed.
            /// </summary>
            private double? taxableValue28Percent = default(double?);
            [DefaultValue(0)]
            public double? TaxableValue28Percent { get { return taxableValue28Percent; } set { if (Nullable.Equals(taxableValue28Percent, value)) { return; } taxableValue28Percent = value; OnPropertyChanged("TaxableValue28Percent"); } }
            private double? cgst28Percent = default(double?);
            [DefaultValue(0)]
            public double? Cgst28Percent { get { return cgst28Percent; } set { if (Nullable.Equals(cgst28Percent, value)) { return; } cgst28Percent = value; OnPropertyChanged("Cgst28Percent"); } }
            private double? sgst28Percent = default(double?);
            [DefaultValue(0)]
            public double? Sgst28Percent { get { return sgst28Percent; } set { if (Nullable.Equals(sgst28Percent, value)) { return; } sgst28Percent = value; OnPropertyChanged("Sgst28Percent"); } }
            private double? igst28Percent = default(double?);
            [DefaultValue(0)]
            public double? Igst28Percent { get { return igst28Percent; } set { if (Nullable.Equals(igst28Percent, value)) { return; } igst28Percent = value; OnPropertyChanged("Igst28Percent"); } }
            private double? cess28Percent = default(double?);
            [DefaultValue(0)]
            public double? Cess28Percent { get { return cess28Percent; } set { if (Nullable.Equals(cess28Percent, value)) { return; } cess28Percent = value; OnPropertyChanged("Cess28Percent"); } }
            /// <summary>
            /// Last RC group, for 28 percent; with it the class holds nine groups of five amounts,
            /// forty-five in all, beside Id and Gstr9CId.
            /// </summary>
            private double? taxableValue28PercentRC = default(double?);
            [DefaultValue(0)]
            public double? TaxableValue28PercentRC { get { return taxableValue28PercentRC; } set { if (Nullable.Equals(taxableValue28PercentRC, value)) { return; } taxableValue28PercentRC = value; OnPropertyChanged("TaxableValue28PercentRC"); } }
            private double? cgst28PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Cgst28PercentRC { get { return cgst28PercentRC; } set { if (Nullable.Equals(cgst28PercentRC, value)) { return; } cgst28PercentRC = value; OnPropertyChanged("Cgst28PercentRC"); } }
            private double? sgst28PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Sgst28PercentRC { get { return sgst28PercentRC; } set { if (Nullable.Equals(sgst28PercentRC, value)) { return; } sgst28PercentRC = value; OnPropertyChanged("Sgst28PercentRC"); } }
            private double? igst28PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Igst28PercentRC { get { return igst28PercentRC; } set { if (Nullable.Equals(igst28PercentRC, value)) { return; } igst28PercentRC = value; OnPropertyChanged("Igst28PercentRC"); } }
            private double? cess28PercentRC = default(double?);
            [DefaultValue(0)]
            public double? Cess28PercentRC { get { return cess28PercentRC; } set { if (Nullable.Equals(cess28PercentRC, value)) { return; } cess28PercentRC = value; OnPropertyChanged("Cess28PercentRC"); } }

            /// <summary>
            /// The delegate holding PropertyChanged subscribers is excluded from serialization, so
            /// serializing a row writes only its data, and a deserialized copy starts with no
            /// listeners attached until subscribers hook up again.
            /// </summary>
            [field: NonSerialized]
            private PropertyChangedEventHandler propertyChanged;
        }

        #endregion Table9 - ReconciliationOfRateWiseLiabilityAndAmtPayable
    }
}
