/*
 * Defines three record types nested in Gstr1. Each one holds a set of values: ids, ETIN strings,
 * amounts as double?, and error and status strings. Most values also carry a byte mismatch flag
 * and an int validation flag. Every public property sits on a private backing field. Its setter
 * returns early when the new value equals the stored one; otherwise it stores the value and calls
 * OnPropertyChanged with the property's name, so bound views and other listeners see each real
 * change once. Table, Key and Required mark what a mapper stores. NotMapped marks values that live
 * only in memory. No call order is required: instances start from a parameterless constructor and
 * are filled one property at a time.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class Gstr1 : INotifyPropertyChanged
    {
        public partial class DBSupEcoSec9Of5Detail: INotifyPropertyChanged
        {
            /// <summary>
            /// These backing fields are read and written by the properties below. Writing through
            /// the property rather than the field is what raises PropertyChanged.
            /// </summary>
            private byte _reconcilationFlag;
            private string _flag;
            private string _viewMode;
            private double? _invCessAmt;
            /// <summary>
            /// NonSerialized keeps the subscriber list out of serialization. A copied or restored
            /// record therefore starts with no listeners, and the serializer never tries to walk
            /// into the subscribers' objects.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            private byte _invCessAmtMismatchFlag;
            private int _invCessAmtValidationFlag;
            /// <summary>
            /// DefaultValue is only metadata and does not initialise anything. The backing field
            /// starts as null, so the getter returns null until something assigns a value.
            /// </summary>
            [DefaultValue(0)]
            /// <summary>
            /// User Input, Normally Be 0
            /// </summary>
            public double? InvCessAmt
            {
                get
                {
                    return _invCessAmt;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal. Assigning null to a null field
                    // raises nothing, while changing null to 0 does raise InvCessAmt. 5.0 over 5.0
                    // is skipped. Because double.Equals counts NaN as equal to NaN, storing NaN
                    // twice also raises only once.
                    if (Nullable.Equals(_invCessAmt, value)) return;
                    _invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }

            /// <summary>
            /// NotMapped keeps this flag out of any table mapping. It exists only on the in-memory
            /// object and is back to 0 whenever a fresh instance is built.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0-Hidden, 1- No Mismatch 2- Mismatch
            /// </summary> 
            public byte InvCessAmtMismatchFlag
            {
                get
                {
                    return _invCessAmtMismatchFlag;
                }
                set
                {
                    // The early return on an equal byte stops redundant notifications. A handler
                    // that writes the same value back therefore does not trigger another round of
                    // events.
                    if (_invCessAmtMismatchFlag == value) return;
                    _invCessAmtMismatchFlag = value;
                    OnPropertyChanged("InvCessAmtMismatchFlag");
                }
            }

            /// <summary>
            /// Validation flags use int while mismatch flags use byte. Both still compare by value,
            /// so assigning the current number raises nothing.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0 Not Matched, 1 Partial Mismatch, 2- Full Mismatch
            /// </summary>
            public int InvCessAmtValidationFlag
            {
                get
                {
                    return _invCessAmtValidationFlag;
                }
                set
                {
                    if (_invCessAmtValidationFlag == value) return;
                    _invCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// Same pattern as InvCessAmt. It starts at null despite DefaultValue(0), and a change
            /// from null to 0 counts as a change.
            /// </summary>
            [DefaultValue(0)]
            /// <summary>
            /// User Input, Normally Be 0
            /// </summary>
            public double? TotalAmount
            {
                get
                {
                    return _TotalAmount;
                }
                set
                {
                    // Nullable.Equals compares presence first, then value. Null against 12.5 is
                    // unequal, so the event fires; 12.5 against 12.5 is skipped.
                    if (Nullable.Equals(_TotalAmount, value)) return;
                    _TotalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }

            [NotMapped]
            /// <summary>
            /// 0-Hidden, 1- No Mismatch 2- Mismatch
            /// </summary> 
            public byte TotalAmountMismatchFlag
            {
                get
                {
                    return _TotalAmountMismatchFlag;
                }
                set
                {
                    if (_TotalAmountMismatchFlag == value) return;
                    _TotalAmountMismatchFlag = value;
                    OnPropertyChanged("TotalAmountMismatchFlag");
                }
            }

            /// <summary>
            /// Unlike the flags around it, ErrorMessage carries no NotMapped attribute. A mapper
            /// that reads these attributes treats it as stored data.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return _ErrorMessage;
                }
                set
                {
                    // String == compares contents with case and ordinal rules. "abc" to "ABC"
                    // raises ErrorMessage, and so does null to "", because null and the empty
                    // string are not equal.
                    if (_ErrorMessage == value) return;
                    _ErrorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get
                {
                    return _ErrorCode;
                }
                set
                {
                    // Same content comparison as ErrorMessage. Reassigning an identical code
                    // string raises no event.
                    if (_ErrorCode == value) return;
                    _ErrorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// Held as an int and not mapped. After a reload it reads 0 until code sets it again.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0 If Payload is not generated, 1 If Payload is generated
            /// </summary>
            public int PayLoadGeneratedFlag
            {
                get
                {
                    return _payLoadGeneratedFlag;
                }
                set
                {
                    // Writing 1 twice notifies once. Toggling between 0 and 1 notifies on every
                    // switch.
                    if (_payLoadGeneratedFlag == value) return;
                    _payLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }

            /// <summary>
            /// A byte, so any value from 0 to 255 is accepted. No check limits it to the three
            /// meanings in its summary.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0- None, 1- GSTR1 v GSTR3B, 2- GSTR3B v GSTR1
            /// </summary>
            public byte ReconcilationFlag
            {
                get
                {
                    return _reconcilationFlag;
                }
                set
                {
                    // Equal bytes return early, so only an actual switch between reconciliation
                    // modes reaches OnPropertyChanged.
                    if (_reconcilationFlag == value) return;
                    _reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }

            /// <summary>
            /// Represents added,Deleted,Edited and None state of record.
            /// Entering Table When Value Changed at Elevant Column Except Itc/Itc Rec
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get
                {
                    return _flag;
                }
                set
                {
                    // Case-sensitive comparison: changing "Add" to "add" counts as a change and
                    // raises Flag.
                    if (_flag == value) return;
                    _flag = value;
                    OnPropertyChanged("Flag");
                }
            }


            /// <summary>
            /// ViewMode is a NotMapped string like Flag. It follows the same compare-then-notify
            /// setter.
            /// </summary>
            [NotMapped]
            public string ViewMode
            {
                get
                {
                    return _viewMode;
                }
                set
                {
                    if (_viewMode == value) return;
                    _viewMode = value;
                    OnPropertyChanged("ViewMode");
                }
            }
            #region Constructor
            /// <summary>
            /// The empty constructor lets mappers, serializers and binding code create an instance
            /// before setting properties. Every field starts at its type default: null for strings
            /// and double?, 0 for bytes and ints.
            /// </summary>
            public DBSupEcoSec9Of5Detail()
            {

            }
            #endregion
            /// <summary>
            /// Explicit accessors route subscriptions into the private delegate _propertyChanged. Adding to a
            /// null delegate is valid in C#, so the first subscriber needs no setup.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    _propertyChanged += value;
                }
                remove
                {
                    _propertyChanged -= value;
                }
            }
            /// <summary>
            /// Each setter passes its own property name as a literal. The string must match the
            /// property exactly for bindings to react, so a rename has to update both. Copying
            /// _propertyChanged into a local first means a subscriber removed between the null
            /// check and the call cannot leave the invocation on a null delegate. Because the
            /// method is virtual, a derived type can hook every property change in one place.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = _propertyChanged;
                if (handler != null)
                {
                    // A new PropertyChangedEventArgs is built on each raise, and this is passed as
                    // the sender so listeners can tell which record changed.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        /// <summary>
        /// Table names the storage table for this record type. Its stored columns are the
        /// properties without NotMapped, from Id down to ErrorCode.
        /// </summary>
        [Table("FormGSTR1SupEcoSec52Detail")]
        public class DBSupEcoSec52Detail: INotifyPropertyChanged
        {
            /// <summary>
            /// Key marks Id as the primary key. Its setter still notifies, so a view sees an id
            /// that is assigned after the row is saved.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return id;
                }
                set
                {
                    if (id == value) return;
                    id = value;
                    OnPropertyChanged("Id");
                }
            }
            private int id;

            /// <summary>
            /// Required marks Gstr1Id as a required column for validation and mapping. It follows
            /// the same equal-value early return as Id.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get
                {
                    return gstr1Id;
                }
                set
                {
                    if (gstr1Id == value) return;
                    gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }
            private int gstr1Id;

            /// <summary>
            /// The property name starts with a lowercase c, and the raised name "ctlUploadFlag"
            /// matches the property, not its backing field ctlUploadflag. A rename must keep that
            /// string in step.
            /// </summary>
            public string ctlUploadFlag
            {
                get
                {
                    return ctlUploadflag;
                }
                set
                {
                    if (ctlUploadflag == value) return;
                    ctlUploadflag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }
            private string ctlUploadflag;

            /// <summary>
            /// ETIN is a stored string. Its setter compares contents case-sensitively, so a change
            /// of letter case alone raises ETIN.
            /// </summary>
            public string ETIN
            {
                get
                {
                    return etin;
                }
                set
                {
                    if (etin == value) return;
                    etin = value;
                    OnPropertyChanged("ETIN");
                }
            }
            private string etin;
            /// <summary>
            /// The ETIN mismatch flag is kept only in memory and starts at 0.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0-Hidden, 1- No Mismatch 2- Mismatch
            /// </summary> 
            public byte ETINMismatchFlag
            {
                get
                {
                    return etinMismatchFlag;
                }
                set
                {
                    if (etinMismatchFlag == value) return;
                    etinMismatchFlag = value;
                    OnPropertyChanged("ETINMismatchFlag");
                }
            }
            private byte etinMismatchFlag;
            /// <summary>
            /// ETIN's validation result is held as an int and is not stored in the table.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0 Not Matched, 1 Partial Mismatch, 2- Full Mismatch
            /// </summary>
            public int ETINValidationFlag
            {
                get
                {
                    return etinValidationFlag;
                }
                set
                {
                    if (etinValidationFlag == value) return;
                    etinValidationFlag = value;
                    OnPropertyChanged("ETINValidationFlag");
                }
            }
            private int etinValidationFlag;

            /// <summary>
            /// ETINTradeName is NotMapped, so a name filled in at run time is not written back with
            /// the row.
            /// </summary>
            [NotMapped]
            public string ETINTradeName
            {
                get
                {
                    return etinTradeName;
                }
                set
                {
                    if (etinTradeName == value) return;
                    etinTradeName = value;
                    OnPropertyChanged("ETINTradeName");
                }
            }
            private string etinTradeName;

            /// <summary>
            /// ActionFlag is a stored string, while Flag further down is NotMapped. Each raises its
            /// own event and neither setter touches the other.
            /// </summary>
            public string ActionFlag
            {
                get
                {
                    return actionFlag;
                }
                set
                {
                    if (actionFlag == value) return;
                    actionFlag = value;
                    OnPropertyChanged("ActionFlag");
                }
            }
            private string actionFlag;

            public double? SupplierVal
            {
                get
                {
                    return supplierVal;
                }
                set
                {
                    // Nullable.Equals lets an unset value (null) be told apart from a supplied 0.
                    // Clearing 0 back to null raises SupplierVal.
                    if (Nullable.Equals(supplierVal, value)) return;
                    supplierVal = value;
                    OnPropertyChanged("SupplierVal");
                }
            }
            private double? supplierVal;
            /// <summary>
            /// The mismatch state for SupplierVal is held in memory only.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0-Hidden, 1- No Mismatch 2- Mismatch
            /// </summary> 
            public byte SupplierValMismatchFlag
            {
                get
                {
                    return supplierValMismatchFlag;
                }
                set
                {
                    if (supplierValMismatchFlag == value) return;
                    supplierValMismatchFlag = value;
                    OnPropertyChanged("SupplierValMismatchFlag");
                }
            }
            private byte supplierValMismatchFlag;
            /// <summary>
            /// The validation state for SupplierVal is an in-memory int.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0 Not Matched, 1 Partial Mismatch, 2- Full Mismatch
            /// </summary>
            public int SupplierValValidationFlag
            {
                get
                {
                    return supplierValValidationFlag;
                }
                set
                {
                    if (supplierValValidationFlag == value) return;
                    supplierValValidationFlag = value;
                    OnPropertyChanged("SupplierValValidationFlag");
                }
            }
            private int supplierValValidationFlag;


            /// <summary>
            /// Like every DefaultValue(0) amount here, IGSTAmt begins as null because the attribute
            /// assigns nothing. Code that sums amounts has to handle null.
            /// </summary>
            [DefaultValue(0)]
            /// <summary>
            /// User Input, Normally Be 0
            /// </summary>
            public double? IGSTAmt
            {
                get
                {
                    return igstAmt;
                }
                set
                {
                    // IGSTAmt notifies only when presence or value changes. For example, 100.0
                    // over 100.0 is skipped, and 100.0 to null fires.
                    if (Nullable.Equals(igstAmt, value)) return;
                    igstAmt = value;
                    OnPropertyChanged("IGSTAmt");
                }
            }
            private double? igstAmt;
            /// <summary>
            /// Each amount in this class comes with a byte mismatch flag and an int validation
            /// flag, each with its own backing field and event name.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0-Hidden, 1- No Mismatch 2- Mismatch
            /// </summary> 
            public byte IGSTAmtMismatchFlag
            {
                get
                {
                    return igstAmtMismatchFlag;
                }
                set
                {
                    if (igstAmtMismatchFlag == value) return;
                    igstAmtMismatchFlag = value;
                    OnPropertyChanged("IGSTAmtMismatchFlag");
                }
            }
            private byte igstAmtMismatchFlag;
            [NotMapped]
            /// <summary>
            /// 0 Not Matched, 1 Partial Mismatch, 2- Full Mismatch
            /// </summary>
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return igstAmtValidationFlag;
                }
                set
                {
                    if (igstAmtValidationFlag == value) return;
                    igstAmtValidationFlag = value;
                    OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }
            private int igstAmtValidationFlag;


            /// <summary>
            /// CGSTAmt follows the IGSTAmt pattern: nullable, null at start, and notifying on any
            /// real change.
            /// </summary>
            [DefaultValue(0)]
            /// <summary>
            /// User Input, Normally Be 0
            /// </summary>
            public double? CGSTAmt
            {
                get
                {
                    return cgstAmt;
                }
                set
                {
                    if (Nullable.Equals(cgstAmt, value)) return;
                    cgstAmt = value;
                    OnPropertyChanged("CGSTAmt");
                }
            }
            private double? cgstAmt;
            /// <summary>
            /// The CGST mismatch flag is not stored and starts at 0 on every new instance.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0-Hidden, 1- No Mismatch 2- Mismatch
            /// </summary> 
            public byte CGSTAmtMismatchFlag
            {
                get
                {
                    return cgstAmtMismatchFlag;
                }
                set
                {
                    if (cgstAmtMismatchFlag == value) return;
                    cgstAmtMismatchFlag = value;
                    OnPropertyChanged("CGSTAmtMismatchFlag");
                }
            }
            private byte cgstAmtMismatchFlag;
            /// <summary>
            /// The CGST validation flag is an in-memory int.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0 Not Matched, 1 Partial Mismatch, 2- Full Mismatch
            /// </summary>
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return cgstAmtValidationFlag;
                }
                set
                {
                    if (cgstAmtValidationFlag == value) return;
                    cgstAmtValidationFlag = value;
                    OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }
            private int cgstAmtValidationFlag;


            /// <summary>
            /// SGSTAmt is nullable and starts as null. A setter call with its current value raises
            /// nothing.
            /// </summary>
            [DefaultValue(0)]
            /// <summary>
            /// User Input, Normally Be 0
            /// </summary>
            public double? SGSTAmt
            {
                get
                {
                    return sgstAmt;
                }
                set
                {
                    if (Nullable.Equals(sgstAmt, value)) return;
                    sgstAmt = value;
                    OnPropertyChanged("SGSTAmt");
                }
            }
            private double? sgstAmt;
            /// <summary>
            /// The SGST mismatch flag is kept in memory only.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0-Hidden, 1- No Mismatch 2- Mismatch
            /// </summary> 
            public byte SGSTAmtMismatchFlag
            {
                get
                {
                    return sgstAmtMismatchFlag;
                }
                set
                {
                    if (sgstAmtMismatchFlag == value) return;
                    sgstAmtMismatchFlag = value;
                    OnPropertyChanged("SGSTAmtMismatchFlag");
                }
            }
            private byte sgstAmtMismatchFlag;
            /// <summary>
            /// The SGST validation flag is an in-memory int.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0 Not Matched, 1 Partial Mismatch, 2- Full Mismatch
            /// </summary>
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return sgstAmtValidationFlag;
                }
                set
                {
                    if (sgstAmtValidationFlag == value) return;
                    sgstAmtValidationFlag = value;
                    OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }
            private int sgstAmtValidationFlag;

            /// <summary>
            /// InvCessAmt here uses a lowercase backing field, but its getter, setter and event
            /// name match the property of the same name in DBSupEcoSec9Of5Detail.
            /// </summary>
            [DefaultValue(0)]
            /// <summary>
            /// User Input, Normally Be 0
            /// </summary>
            public double? InvCessAmt
            {
                get
                {
                    return invCessAmt;
                }
                set
                {
                    if (Nullable.Equals(invCessAmt, value)) return;
                    invCessAmt = value;
                    OnPropertyChanged("InvCessAmt");
                }
            }
            private double? invCessAmt;

            /// <summary>
            /// The mismatch flag for InvCessAmt is not stored.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0-Hidden, 1- No Mismatch 2- Mismatch
            /// </summary> 
            public byte InvCessAmtMismatchFlag
            {
                get
                {
                    return invCessAmtMismatchFlag;
                }
                set
                {
                    if (invCessAmtMismatchFlag == value) return;
                    invCessAmtMismatchFlag = value;
                    OnPropertyChanged("InvCessAmtMismatchFlag");
                }
            }
            private byte invCessAmtMismatchFlag;

            /// <summary>
            /// The validation flag for InvCessAmt is an in-memory int.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0 Not Matched, 1 Partial Mismatch, 2- Full Mismatch
            /// </summary>
            public int InvCessAmtValidationFlag
            {
                get
                {
                    return invCessAmtValidationFlag;
                }
                set
                {
                    if (invCessAmtValidationFlag == value) return;
                    invCessAmtValidationFlag = value;
                    OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }
            private int invCessAmtValidationFlag;

            /// <summary>
            /// TotalAmount is stored as given and is not computed from the IGST, CGST, SGST and
            /// cess amounts. Updating one of them leaves TotalAmount unchanged.
            /// </summary>
            [DefaultValue(0)]
            /// <summary>
            /// User Input, Normally Be 0
            /// </summary>
            public double? TotalAmount
            {
                get
                {
                    return totalAmount;
                }
                set
                {
                    if (Nullable.Equals(totalAmount, value)) return;
                    totalAmount = value;
                    OnPropertyChanged("TotalAmount");
                }
            }
            private double? totalAmount;

            /// <summary>
            /// The TotalAmount mismatch flag lives only on the object. TotalAmount has no
            /// validation flag in this class.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0-Hidden, 1- No Mismatch 2- Mismatch
            /// </summary> 
            public byte TotalAmountMismatchFlag
            {
                get
                {
                    return totalAmountMismatchFlag;
                }
                set
                {
                    if (totalAmountMismatchFlag == value) return;
                    totalAmountMismatchFlag = value;
                    OnPropertyChanged("TotalAmountMismatchFlag");
                }
            }
            private byte totalAmountMismatchFlag;

            /// <summary>
            /// ErrorMessage is a stored string with a content comparison. Null and "" are treated
            /// as different values.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return errorMessage;
                }
                set
                {
                    if (errorMessage == value) return;
                    errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
            private string errorMessage;

            /// <summary>
            /// ErrorCode is stored and is independent of ErrorMessage; setting one never raises the
            /// other's event.
            /// </summary>
            public string ErrorCode
            {
                get
                {
                    return errorCode;
                }
                set
                {
                    if (errorCode == value) return;
                    errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }
            private string errorCode;

            /// <summary>
            /// The payload flag is an in-memory int, reset to 0 whenever a new instance is created.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0 If Payload is not generated, 1 If Payload is generated
            /// </summary>
            public int PayLoadGeneratedFlag
            {
                get
                {
                    return payLoadGeneratedFlag;
                }
                set
                {
                    if (payLoadGeneratedFlag == value) return;
                    payLoadGeneratedFlag = value;
                    OnPropertyChanged("PayLoadGeneratedFlag");
                }
            }
            private int payLoadGeneratedFlag;

            /// <summary>
            /// This byte accepts any value from 0 to 255, and only the three values in its summary
            /// carry a meaning.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0- None, 1- GSTR1 v GSTR3B, 2- GSTR3B v GSTR1
            /// </summary>
            public byte ReconcilationFlag
            {
                get
                {
                    return reconcilationFlag;
                }
                set
                {
                    if (reconcilationFlag == value) return;
                    reconcilationFlag = value;
                    OnPropertyChanged("ReconcilationFlag");
                }
            }
            private byte reconcilationFlag;//0- None, 1- GSTR1 v GSTR3B, 2- GSTR3B v GSTR1

            /// <summary>
            /// Represents added,Deleted,Edited and None state of record.
            /// Entering Table When Value Changed at Elevant Column Except Itc/Itc Rec
            /// </summary>
            [NotMapped]
            public string Flag
            {
                get
                {
                    return flag;
                }
                set
                {
                    if (flag == value) return;
                    flag = value;
                    OnPropertyChanged("Flag");
                }
            }
            private string flag;//Add Edit Delete


            /// <summary>
            /// ViewMode is NotMapped and uses the same case-sensitive compare as the other strings.
            /// </summary>
            [NotMapped]
            public string ViewMode
            {
                get
                {
                    return viewMode;
                }
                set
                {
                    if (viewMode == value) return;
                    viewMode = value;
                    OnPropertyChanged("ViewMode");
                }
            }
            private string viewMode;//Preview,Upload,OfflineTool

            #region Constructor
            /// <summary>
            /// The parameterless constructor lets a mapper build instances from rows. Every
            /// property then begins at null or 0.
            /// </summary>
            public DBSupEcoSec52Detail()
            {

            }
            #endregion

            /// <summary>
            /// A field-like event stores its subscribers in the class itself, unlike the explicit
            /// accessors with a separate delegate field in DBSupEcoSec9Of5Detail.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;
            /// <summary>
            /// Reads PropertyChanged, and if any handler is attached, calls it with this as the
            /// sender and the given name. Being virtual, it can be overridden to react to every
            /// property change.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
        [Table("FormGSTR1SupEcoASec9Of5Detail")]
        public partial class DBSupEcoASec9Of5Detail: INotifyPropertyChanged
        {
            /// <summary>
            /// Backing fields for this partial class. The amount fields are double?, so null (not
            /// entered) differs from 0. The mismatch fields are byte and the validation fields int,
            /// matching the flag types used elsewhere in this file.
            /// </summary>
            private string _eTINTradeName;
            private string qre;
            private double? qrf;
            private byte qrg;
            private int qrh;
            private double? _iGSTAmt;
            private byte _iGSTAmtMismatchFlag;
            private int _iGSTAmtValidationFlag;
            private double? _cGSTAmt;
            private byte _cGSTAmtMismatchFlag;
            private int _cGSTAmtValidationFlag;
            private double? _sGSTAmt;
            private byte _sGSTAmtMismatchFlag;
            private int _sGSTAmtValidationFlag;
            private double? qrr;
            private byte qrs;
            private int qrt;
            private double? qru;
            private byte qrv;
            private string qrw;
            private string qrx;
            private int qry;
            private byte qrz;
            private string qsa;
            private string qsb;
            /// <summary>
            /// The month value is held as a string and its validation flag as an int, the same
            /// string-plus-int pairing used for the other validated values.
            /// </summary>
            private string _orginalMonth;
            private int _orginalMonthValidationFlag;
            /// <summary>
            /// Keeps the change subscribers out of serialization, so a deserialized record starts
            /// with no listeners attached.
            /// </summary>
            [NonSerialized]
            private PropertyChangedEventHandler _propertyChanged;

            /// <summary>
            /// Key makes Id the primary key of FormGSTR1SupEcoASec9Of5Detail. Assigning the same id
            /// again raises nothing.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return id;
                }
                set
                {
                    if (id == value) return;
                    id = value;
                    OnPropertyChanged("Id");
                }
            }
            private int id;

            /// <summary>
            /// Required marks Gstr1Id as needed by validation and mapping. The setter follows the
            /// equal-value early return.
            /// </summary>
            [Required]
            public int Gstr1Id
            {
                get
                {
                    return gstr1Id;
                }
                set
                {
                    if (gstr1Id == value) return;
                    gstr1Id = value;
                    OnPropertyChanged("Gstr1Id");
                }
            }
            private int gstr1Id;

            /// <summary>
            /// As in DBSupEcoSec52Detail, the event string is "ctlUploadFlag" (the property), not
            /// the field name ctlUploadflag.
            /// </summary>
            public string ctlUploadFlag
            {
                get
                {
                    return ctlUploadflag;
                }
                set
                {
                    if (ctlUploadflag == value) return;
                    ctlUploadflag = value;
                    OnPropertyChanged("ctlUploadFlag");
                }
            }
            private string ctlUploadflag;


            /// <summary>
            /// OrginalEtin is stored, having no NotMapped attribute. Its name is used as spelled in
            /// both the property and the event string.
            /// </summary>
            public string OrginalEtin
            {
                get
                {
                    return orginalEtin;
                }
                set
                {
                    if (orginalEtin == value) return;
                    orginalEtin = value;
                    OnPropertyChanged("OrginalEtin");
                }
            }
            private string orginalEtin;
            /// <summary>
            /// The OrginalEtin mismatch flag is in memory only, separate from ETINMismatchFlag
            /// below.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0-Hidden, 1- No Mismatch 2- Mismatch
            /// </summary> 
            public byte OrginalEtinMismatchFlag
            {
                get
                {
                    return orginalEtinMismatchFlag;
                }
                set
                {
                    if (orginalEtinMismatchFlag == value) return;
                    orginalEtinMismatchFlag = value;
                    OnPropertyChanged("OrginalEtinMismatchFlag");
                }
            }
            private byte orginalEtinMismatchFlag;
            /// <summary>
            /// The validation result for OrginalEtin is kept apart from ETIN's, so each can be
            /// marked on its own.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0 Not Matched, 1 Partial Mismatch, 2- Full Mismatch
            /// </summary>
            public int OrginalEtinValidationFlag
            {
                get
                {
                    return orginalEtinValidationFlag;
                }
                set
                {
                    if (orginalEtinValidationFlag == value) return;
                    orginalEtinValidationFlag = value;
                    OnPropertyChanged("OrginalEtinValidationFlag");
                }
            }
            private int orginalEtinValidationFlag;

            /// <summary>
            /// The trade name for OrginalEtin is not stored. It is set on the object only while it
            /// is in use.
            /// </summary>
            [NotMapped]
            public string OrginalEtinTradeName
            {
                get
                {
                    return orginalEtinTradeName;
                }
                set
                {
                    if (orginalEtinTradeName == value) return;
                    orginalEtinTradeName = value;
                    OnPropertyChanged("OrginalEtinTradeName");
                }
            }
            private string orginalEtinTradeName;

            /// <summary>
            /// ETIN sits next to OrginalEtin as a separate stored string. Changing one raises only
            /// its own event.
            /// </summary>
            public string ETIN
            {
                get
                {
                    return etin;
                }
                set
                {
                    if (etin == value) return;
                    etin = value;
                    OnPropertyChanged("ETIN");
                }
            }
            private string etin;
            /// <summary>
            /// The ETIN mismatch flag is in memory and starts at 0.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0-Hidden, 1- No Mismatch 2- Mismatch
            /// </summary> 
            public byte ETINMismatchFlag
            {
                get
                {
                    return etinMismatchFlag;
                }
                set
                {
                    if (etinMismatchFlag == value) return;
                    etinMismatchFlag = value;
                    OnPropertyChanged("ETINMismatchFlag");
                }
            }
            private byte etinMismatchFlag;
            /// <summary>
            /// ETIN's validation flag is an int that is not mapped to any column.
            /// </summary>
            [NotMapped]
            /// <summary>
            /// 0 Not Matched, 1 Partial Mismatch, 2- Full Mismatch
            /// </summary>
            public int ETINValidationFlag
            {
                get
                {
                    return etinValidationFlag;
                }
                set
                {
                    if (etinValidationFlag == value) return;
                    etinValidationFlag = value;
                    OnPropertyChanged("ETINValidationFlag");
                }
            }
            private int etinValidationFlag;
        }
    }
}
