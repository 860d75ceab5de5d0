/*
 * Defines two nested record classes of the partial Gstr1 class. Each class maps to its own
 * database table and exposes every column as a property that raises a change notification when its
 * value actually changes. Each property setter routes through a private generic SetProperty
 * helper. That helper compares the old and new value, stores the new one first and only then
 * announces the property name. In the first class, most data columns have an in-memory int
 * companion ending in ValidationFlag, and PayLoadGeneratedFlag is likewise held only in memory.
 * Both classes also carry ErrorMessage and ErrorCode columns.
 */
namespace EvviTo.Core
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.ComponentModel.DataAnnotations;
    using System.ComponentModel.DataAnnotations.Schema;

    public partial class Gstr1 : INotifyPropertyChanged
    {
        /// <summary>
        /// The Table attribute fixes the table name used by the database mapping, so renaming the
        /// class does not change which table the rows are read from or written to.
        /// </summary>
        [Table("FormGSTR1CDNURA")]
        public class CreditDebitUnRegistredDealerAmedment : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for the properties below. Reference and nullable fields start as null
            /// and int fields start as 0. The value only changes through the property setters,
            /// which is what keeps change notifications in step with the stored data.
            /// </summary>
            private int cdnId;
            private int gstr1Id;
            private string uploadFlag;
            private string actionFlag;
            /// <summary>
            /// Each int field ending in ValidationFlag sits beside the data field it is named
            /// after. The code here only stores it and never compares it with that data field, so
            /// any meaning of its values is set by whoever assigns them.
            /// </summary>
            private int actionFlagValidationFlag;
            private string checkSum;
            private string originalNoteNum;
            private int originalNoteNumValidationFlag;
            private Nullable<System.DateTime> originalNoteDate;
            private int originalNoteDateValidationFlag;
            private string type;
            private int typeValidationFlag;
            private string noteType;
            private int noteTypeValidationFlag;
            private string noteNum;
            private int noteNumValidationFlag;
            private Nullable<System.DateTime> noteDate;
            private int noteDateValidationFlag;
            private string reasonCode;
            private int reasonCodeValidationFlag;
            private string preGSTRegime;
            private int preGSTRegimeValidationFlag;
            private string orginalInvoiceNum;
            private int orginalInvoiceNumValidationFlag;
            private Nullable<System.DateTime> orginalInvoiceDate;
            private int orginalInvoiceDateValidationFlag;
            private string placeOfSupply;
            private int placeOfSupplyValidationFlag;
            private string delinkFlag;
            private Nullable<double> totalNoteValue;
            private int totalNoteValueValidationFlag;
            private Nullable<double> differentialPercent;
            private int differentialPercentValidationFlag;
            private Nullable<int> lineNo;
            private int lineNoValidationFlag;
            private Nullable<double> rate;
            private int rateValidationFlag;
            private Nullable<double> taxableValue;
            private int taxableValueValidationFlag;
            private Nullable<double> igstAmt;
            private int igstAmtValidationFlag;
            private Nullable<double> invCessAmt;
            private int invCessAmtValidationFlag;
            private Nullable<double> totalAmount;
            private string errorMessage;
            private string errorCode;
            private int payLoadGeneratedFlag;

            /// <summary>
            /// The attribute applies to the compiler-generated delegate field behind the event, so
            /// subscribers are left out when the object is serialized with the runtime's binary
            /// serialization.
            /// </summary>
            [field: NonSerialized]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Key marks CdnId as the primary key of the mapped table.
            /// </summary>
            [Key]
            public int CdnId
            {
                get { return cdnId; }
                set { SetProperty(ref cdnId, value, "CdnId"); }
            }

            /// <summary>
            /// Required marks the value as mandatory for data-annotation validation. Because the
            /// type is a non-nullable int, it always holds a value, which is 0 until assigned.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get { return gstr1Id; }
                set { SetProperty(ref gstr1Id, value, "Gstr1Id"); }
            }

            /// <summary>
            /// The property name differs from its backing field uploadFlag. The string passed to
            /// SetProperty must match the property name, not the field name, or bound listeners
            /// will not recognise the change.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return uploadFlag; }
                set { SetProperty(ref uploadFlag, value, "ctlUploadFlag"); }
            }

            public string ActionFlag
            {
                get { return actionFlag; }
                set { SetProperty(ref actionFlag, value, "ActionFlag"); }
            }

            /// <summary>
            /// NotMapped keeps this flag out of the table, so it lives only on the object in
            /// memory. A freshly loaded row has it at 0, and it still raises notifications so bound
            /// views can react to it.
            /// </summary>
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get { return actionFlagValidationFlag; }
                set { SetProperty(ref actionFlagValidationFlag, value, "ActionFlagValidationFlag"); }
            }

            public string CheckSum
            {
                get { return checkSum; }
                set { SetProperty(ref checkSum, value, "CheckSum"); }
            }

            public string OriginalNoteNum
            {
                get { return originalNoteNum; }
                set { SetProperty(ref originalNoteNum, value, "OriginalNoteNum"); }
            }

            [NotMapped]
            public int OriginalNoteNumValidationFlag
            {
                get { return originalNoteNumValidationFlag; }
                set { SetProperty(ref originalNoteNumValidationFlag, value, "OriginalNoteNumValidationFlag"); }
            }

            /// <summary>
            /// A nullable DateTime lets the column be empty. Setting it from null to a date raises
            /// a notification, and setting it back to null raises one again.
            /// </summary>
            public Nullable<System.DateTime> OriginalNoteDate
            {
                get { return originalNoteDate; }
                set { SetProperty(ref originalNoteDate, value, "OriginalNoteDate"); }
            }

            [NotMapped]
            public int OriginalNoteDateValidationFlag
            {
                get { return originalNoteDateValidationFlag; }
                set { SetProperty(ref originalNoteDateValidationFlag, value, "OriginalNoteDateValidationFlag"); }
            }

            public string Type
            {
                get { return type; }
                set { SetProperty(ref type, value, "Type"); }
            }

            [NotMapped]
            public int TypeValidationFlag
            {
                get { return typeValidationFlag; }
                set { SetProperty(ref typeValidationFlag, value, "TypeValidationFlag"); }
            }

            public string NoteType
            {
                get { return noteType; }
                set { SetProperty(ref noteType, value, "NoteType"); }
            }

            [NotMapped]
            public int NoteTypeValidationFlag
            {
                get { return noteTypeValidationFlag; }
                set { SetProperty(ref noteTypeValidationFlag, value, "NoteTypeValidationFlag"); }
            }

            public string NoteNum
            {
                get { return noteNum; }
                set { SetProperty(ref noteNum, value, "NoteNum"); }
            }

            [NotMapped]
            public int NoteNumValidationFlag
            {
                get { return noteNumValidationFlag; }
                set { SetProperty(ref noteNumValidationFlag, value, "NoteNumValidationFlag"); }
            }

            public Nullable<System.DateTime> NoteDate
            {
                get { return noteDate; }
                set { SetProperty(ref noteDate, value, "NoteDate"); }
            }

            [NotMapped]
            public int NoteDateValidationFlag
            {
                get { return noteDateValidationFlag; }
                set { SetProperty(ref noteDateValidationFlag, value, "NoteDateValidationFlag"); }
            }

            public string ReasonCode
            {
                get { return reasonCode; }
                set { SetProperty(ref reasonCode, value, "ReasonCode"); }
            }

            [NotMapped]
            public int ReasonCodeValidationFlag
            {
                get { return reasonCodeValidationFlag; }
                set { SetProperty(ref reasonCodeValidationFlag, value, "ReasonCodeValidationFlag"); }
            }

            public string PreGSTRegime
            {
                get { return preGSTRegime; }
                set { SetProperty(ref preGSTRegime, value, "PreGSTRegime"); }
            }

            [NotMapped]
            public int PreGSTRegimeValidationFlag
            {
                get { return preGSTRegimeValidationFlag; }
                set { SetProperty(ref preGSTRegimeValidationFlag, value, "PreGSTRegimeValidationFlag"); }
            }

            /// <summary>
            /// The property and field spell the name as OrginalInvoiceNum, and the string passed to
            /// SetProperty uses the same spelling. Any rename has to change the property and that
            /// string together, or notifications will name a property that does not exist.
            /// </summary>
            public string OrginalInvoiceNum
            {
                get { return orginalInvoiceNum; }
                set { SetProperty(ref orginalInvoiceNum, value, "OrginalInvoiceNum"); }
            }

            [NotMapped]
            public int OrginalInvoiceNumValidationFlag
            {
                get { return orginalInvoiceNumValidationFlag; }
                set { SetProperty(ref orginalInvoiceNumValidationFlag, value, "OrginalInvoiceNumValidationFlag"); }
            }

            public Nullable<System.DateTime> OrginalInvoiceDate
            {
                get { return orginalInvoiceDate; }
                set { SetProperty(ref orginalInvoiceDate, value, "OrginalInvoiceDate"); }
            }

            [NotMapped]
            public int OrginalInvoiceDateValidationFlag
            {
                get { return orginalInvoiceDateValidationFlag; }
                set { SetProperty(ref orginalInvoiceDateValidationFlag, value, "OrginalInvoiceDateValidationFlag"); }
            }

            public string PlaceOfSupply
            {
                get { return placeOfSupply; }
                set { SetProperty(ref placeOfSupply, value, "PlaceOfSupply"); }
            }

            [NotMapped]
            public int PlaceOfSupplyValidationFlag
            {
                get { return placeOfSupplyValidationFlag; }
                set { SetProperty(ref placeOfSupplyValidationFlag, value, "PlaceOfSupplyValidationFlag"); }
            }

            public string DelinkFlag
            {
                get { return delinkFlag; }
                set { SetProperty(ref delinkFlag, value, "DelinkFlag"); }
            }

            /// <summary>
            /// DefaultValueAttribute from System.ComponentModel is only metadata and never assigns
            /// the field. TotalNoteValue therefore reads null until a value is set, not 0.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public Nullable<double> TotalNoteValue
            {
                get { return totalNoteValue; }
                set { SetProperty(ref totalNoteValue, value, "TotalNoteValue"); }
            }

            [NotMapped]
            public int TotalNoteValueValidationFlag
            {
                get { return totalNoteValueValidationFlag; }
                set { SetProperty(ref totalNoteValueValidationFlag, value, "TotalNoteValueValidationFlag"); }
            }

            [System.ComponentModel.DefaultValue(0)]
            public Nullable<double> DifferentialPercent
            {
                get { return differentialPercent; }
                set { SetProperty(ref differentialPercent, value, "DifferentialPercent"); }
            }

            [NotMapped]
            public int DifferentialPercentValidationFlag
            {
                get { return differentialPercentValidationFlag; }
                set { SetProperty(ref differentialPercentValidationFlag, value, "DifferentialPercentValidationFlag"); }
            }

            /// <summary>
            /// LineNo is a nullable int, unlike the other nullable doubles. Storing 0 and storing
            /// null are different values here, and each raises its own notification.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public Nullable<int> LineNo
            {
                get { return lineNo; }
                set { SetProperty(ref lineNo, value, "LineNo"); }
            }

            [NotMapped]
            public int LineNoValidationFlag
            {
                get { return lineNoValidationFlag; }
                set { SetProperty(ref lineNoValidationFlag, value, "LineNoValidationFlag"); }
            }

            [System.ComponentModel.DefaultValue(0)]
            public Nullable<double> Rate
            {
                get { return rate; }
                set { SetProperty(ref rate, value, "Rate"); }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get { return rateValidationFlag; }
                set { SetProperty(ref rateValidationFlag, value, "RateValidationFlag"); }
            }

            [System.ComponentModel.DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get { return taxableValue; }
                set { SetProperty(ref taxableValue, value, "TaxableValue"); }
            }

            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return taxableValueValidationFlag; }
                set { SetProperty(ref taxableValueValidationFlag, value, "TaxableValueValidationFlag"); }
            }

            [System.ComponentModel.DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get { return igstAmt; }
                set { SetProperty(ref igstAmt, value, "IGSTAmt"); }
            }

            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return igstAmtValidationFlag; }
                set { SetProperty(ref igstAmtValidationFlag, value, "IGSTAmtValidationFlag"); }
            }

            [System.ComponentModel.DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get { return invCessAmt; }
                set { SetProperty(ref invCessAmt, value, "InvCessAmt"); }
            }

            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return invCessAmtValidationFlag; }
                set { SetProperty(ref invCessAmtValidationFlag, value, "InvCessAmtValidationFlag"); }
            }

            /// <summary>
            /// Unlike the other amount columns, TotalAmount has no companion ValidationFlag
            /// property. The setter stores the value as given, and nothing in this class computes
            /// it from the other amounts.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public Nullable<double> TotalAmount
            {
                get { return totalAmount; }
                set { SetProperty(ref totalAmount, value, "TotalAmount"); }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode are ordinary mapped string columns, so whatever is
            /// assigned to them is persisted with the row.
            /// </summary>
            public string ErrorMessage
            {
                get { return errorMessage; }
                set { SetProperty(ref errorMessage, value, "ErrorMessage"); }
            }

            public string ErrorCode
            {
                get { return errorCode; }
                set { SetProperty(ref errorCode, value, "ErrorCode"); }
            }

            /// <summary>
            /// PayLoadGeneratedFlag is excluded from the mapping, so it is not saved. Every
            /// instance starts with it at 0, including one just read back from the table.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return payLoadGeneratedFlag; }
                set { SetProperty(ref payLoadGeneratedFlag, value, "PayLoadGeneratedFlag"); }
            }

            /// <summary>
            /// The handler is copied to a local before the null check, so an unsubscribe on another
            /// thread between the check and the call cannot leave a null delegate being invoked.
            /// The method is virtual, so a derived class can override it to add its own reaction to
            /// every property change.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = PropertyChanged;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }

            /// <summary>
            /// Returns without doing anything when the new value equals the stored one according to
            /// EqualityComparer&lt;T&gt;.Default. For example, with Rate at 18, assigning 18 raises
            /// nothing, while assigning null or 12 raises "Rate". Strings compare by content and
            /// case, so changing "a" to "A" counts as a change. The field is written before
            /// OnPropertyChanged is called, so any handler reading the property sees the new value.
            /// </summary>
            private void SetProperty<T>(ref T field, T value, string propertyName)
            {
                if (EqualityComparer<T>.Default.Equals(field, value))
                {
                    return;
                }
                field = value;
                OnPropertyChanged(propertyName);
            }
        }

        [Table("FormGSTR1NilSupply")]
        public partial class NilSupply : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for NilSupply. The three amounts are nullable doubles that start as
            /// null, and only PayLoadGeneratedFlag is kept out of the mapping.
            /// </summary>
            private int nilId;
            private int gstr1Id;
            private string uploadFlag;
            private string actionFlag;
            private string checkSum;
            private Nullable<double> nilRatedOutSuppAmount;
            private Nullable<double> exemptedOutSuppAmount;
            private Nullable<double> nonGstOutSuppAmount;
            private string supplyType;
            private string errorMessage;
            private string errorCode;
            private int payLoadGeneratedFlag;

            /// <summary>
            /// NilId is the primary key of this table, so its values are separate from the CdnId
            /// values of the other class.
            /// </summary>
            [Key]
            public int NilId
            {
                get { return nilId; }
                set { SetProperty(ref nilId, value, "NilId"); }
            }

            /// <summary>
            /// As in the other class, Required on a non-nullable int always sees a value, which is
            /// 0 until assigned.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get { return gstr1Id; }
                set { SetProperty(ref gstr1Id, value, "Gstr1Id"); }
            }

            public string ctlUploadFlag
            {
                get { return uploadFlag; }
                set { SetProperty(ref uploadFlag, value, "ctlUploadFlag"); }
            }

            public string ActionFlag
            {
                get { return actionFlag; }
                set { SetProperty(ref actionFlag, value, "ActionFlag"); }
            }

            public string CheckSum
            {
                get { return checkSum; }
                set { SetProperty(ref checkSum, value, "CheckSum"); }
            }

            /// <summary>
            /// The DefaultValue attribute here is metadata only. NilRatedOutSuppAmount,
            /// ExemptedOutSuppAmount and NonGstOutSuppAmount each start as null, so code that sums
            /// them must treat null separately from 0.
            /// </summary>
            [System.ComponentModel.DefaultValue(0)]
            public Nullable<double> NilRatedOutSuppAmount
            {
                get { return nilRatedOutSuppAmount; }
                set { SetProperty(ref nilRatedOutSuppAmount, value, "NilRatedOutSuppAmount"); }
            }
            [System.ComponentModel.DefaultValue(0)]
            public Nullable<double> ExemptedOutSuppAmount
            {
                get { return exemptedOutSuppAmount; }
                set { SetProperty(ref exemptedOutSuppAmount, value, "ExemptedOutSuppAmount"); }
            }
            [System.ComponentModel.DefaultValue(0)]
            public Nullable<double> NonGstOutSuppAmount
            {
                get { return nonGstOutSuppAmount; }
                set { SetProperty(ref nonGstOutSuppAmount, value, "NonGstOutSuppAmount"); }
            }
            /// <summary>
            /// SupplyType is a free string. Nothing in this class restricts which values it may
            /// hold.
            /// </summary>
            public string SupplyType
            {
                get { return supplyType; }
                set { SetProperty(ref supplyType, value, "SupplyType"); }
            }
            public string ErrorMessage
            {
                get { return errorMessage; }
                set { SetProperty(ref errorMessage, value, "ErrorMessage"); }
            }
            public string ErrorCode
            {
                get { return errorCode; }
                set { SetProperty(ref errorCode, value, "ErrorCode"); }
            }
            /// <summary>
            /// PayLoadGeneratedFlag is in-memory only, as in the other class. It is 0 on every new
            /// or loaded instance until code sets it.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return payLoadGeneratedFlag; }
                set { SetProperty(ref payLoadGeneratedFlag, value, "PayLoadGeneratedFlag"); }
            }

            /// <summary>
            /// Uses the same rule as the other class's helper: equal values are ignored and a
            /// changed value is stored before the name is passed to OnPropertyChanged. For example,
            /// with NonGstOutSuppAmount at 0, assigning 0 raises nothing, while assigning null
            /// raises "NonGstOutSuppAmount" because null and 0 are not equal for a nullable double.
            /// </summary>
            private void SetProperty<T>(ref T field, T value, string propertyName)
            {
                if (EqualityComparer<T>.Default.Equals(field, value))
                {
                    return;
                }
                field = value;
                OnPropertyChanged(propertyName);
            }
        }
    }
}
