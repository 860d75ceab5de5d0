/*
 * Holds one row of the FormGSTR2XTCS table as a record nested in Gstr2x and tied to its parent
 * through Gstr2xId. Each setter compares the incoming value with its backing field. Only when they
 * differ does it store the value and call OnPropertyChanged with the property's name, which raises
 * PropertyChanged for any listener. Strings compare ordinally, ints with != and the nullable
 * amounts with Object.Equals, so an assignment of null over null, or of an equal value, raises
 * nothing. TradeName and PayLoadGeneratedFlag are left out of the table mapping and live only on
 * the in-memory object.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using EvviTo.Core;

namespace EvviTo.Core
{
    public partial class Gstr2x
    {


        /// <summary>
        /// Mapped to FormGSTR2XTCS. No value here is computed from another: the gross values,
        /// NetAmountLiableForTCS and the three tax amounts are each stored exactly as assigned, and
        /// changing one raises a notification only for itself.
        /// </summary>
        [Table("FormGSTR2XTCS")]
        public class TcsCreditReceived : System.ComponentModel.INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for the primary key; as an int, a new instance holds 0 until a value
            /// is assigned.
            /// </summary>
            private int id;
            /// <summary>
            /// Key of the owning Gstr2x row, which exposes its own key under the same name,
            /// Gstr2xId.
            /// </summary>
            private int gstr2xId;
            /// <summary>
            /// Backs the property ctlUploadFlag, so the field and property names differ.
            /// </summary>
            private string uploadFlag;
            private string errorMessage;
            private string errorCode;
            private string actionFlag;
            private string checksum;
            private string ctin;
            private string tradeName;
            private string pOS;
            private string returnMonth;
            /// <summary>
            /// The nullable amount fields start as null on a new instance; the DefaultValue(0)
            /// attributes on their properties are only metadata and assign nothing.
            /// </summary>
            private double? grossValueOfSuppliesMade;
            private double? grossValueOfSuppliesReturn;
            private double? grossValueofSuppliesMadeToUnRegisterReceiver;
            private double? grossValueSuppliesReturnedByUnRegisterReceiver;
            private double? netAmountLiableForTCS;
            private double? igstAmount;
            private double? cgstAmount;
            private double? sgstAmount;
            /// <summary>
            /// Starts at 0. Because its property is NotMapped, it is neither stored with the row
            /// nor read back from the table.
            /// </summary>
            private int payLoadGeneratedFlag;
            private string remark;
            private string comment;


            /// <summary>
            /// invoke when property changes
            /// </summary>
            [field: NonSerialized]
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            // invokes the handler with a new PropertyChangedEventArgs instance when the value of a property changes 
            /// <summary>
            /// invoke property changed... 
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // With no subscribers the event is null and the call does nothing. Otherwise every
                // handler receives this object as sender and the given name, which is passed
                // through unchecked.
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
            /// <summary>
            /// Primary key of the row. The int setters compare with !=, so assigning 7 over 7
            /// raises nothing, while 8 over 7 stores 8 and raises PropertyChanged for "Id".
            /// </summary>
            [Key]

            public int Id
            {
                get { return id; }
                set
                {

                    if (id != value)
                    {
                        id = value;

                        OnPropertyChanged("Id");
                    }
                }
            }

            /// <summary>
            /// Required on a non-nullable int: the value can never be null, so a row whose Gstr2xId
            /// was never set still holds 0 and passes that check.
            /// </summary>
            [Required]

            public int Gstr2xId
            {
                get { return gstr2xId; }
                set
                {

                    if (gstr2xId != value)
                    {
                        gstr2xId = value;

                        OnPropertyChanged("Gstr2xId");
                    }
                }
            }

            /// <summary>
            /// The literal "ctlUploadFlag" has to match the property name exactly for listeners to
            /// refresh, so renaming the property means renaming the string too. Ordinal comparison
            /// treats "u" over "U" as a change, and likewise an empty string over null.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return uploadFlag; }
                set
                {

                    if (!string.Equals(uploadFlag, value, StringComparison.Ordinal))
                    {
                        uploadFlag = value;

                        OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            public string ErrorMessage
            {
                get { return errorMessage; }
                set
                {

                    if (!string.Equals(errorMessage, value, StringComparison.Ordinal))
                    {
                        errorMessage = value;

                        OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            public string ErrorCode
            {
                get { return errorCode; }
                set
                {

                    if (!string.Equals(errorCode, value, StringComparison.Ordinal))
                    {
                        errorCode = value;

                        OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// Any string, null included, is accepted; no set of allowed flag values is checked
            /// here.
            /// </summary>
            public string ActionFlag
            {
                get { return actionFlag; }
                set
                {

                    if (!string.Equals(actionFlag, value, StringComparison.Ordinal))
                    {
                        actionFlag = value;

                        OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>
            /// Stored as assigned; nothing in this class computes it or verifies it against the
            /// other fields.
            /// </summary>
            public string Checksum
            {
                get { return checksum; }
                set
                {

                    if (!string.Equals(checksum, value, StringComparison.Ordinal))
                    {
                        checksum = value;

                        OnPropertyChanged("Checksum");
                    }
                }
            }

            /// <summary>
            /// No format or length check is made, and a value differing only in letter case from
            /// the stored one still counts as a change.
            /// </summary>
            public string Ctin
            {
                get { return ctin; }
                set
                {

                    if (!string.Equals(ctin, value, StringComparison.Ordinal))
                    {
                        ctin = value;

                        OnPropertyChanged("Ctin");
                    }
                }
            }
            /// <summary>
            /// NotMapped keeps this value on the in-memory object only; it is not saved with the
            /// row.
            /// </summary>
            [NotMappedAttribute()]
            public string TradeName
            {
                get { return tradeName; }
                set
                {

                    if (!string.Equals(tradeName, value, StringComparison.Ordinal))
                    {
                        tradeName = value;

                        OnPropertyChanged("TradeName");
                    }
                }
            }

            public string POS
            {
                get { return pOS; }
                set
                {

                    if (!string.Equals(pOS, value, StringComparison.Ordinal))
                    {
                        pOS = value;

                        OnPropertyChanged("POS");
                    }
                }
            }

            /// <summary>
            /// Held as free text; the setter neither parses it nor checks that it names a month.
            /// </summary>
            public string ReturnMonth
            {
                get { return returnMonth; }
                set
                {

                    if (!string.Equals(returnMonth, value, StringComparison.Ordinal))
                    {
                        returnMonth = value;

                        OnPropertyChanged("ReturnMonth");
                    }
                }
            }

            /// <summary>
            /// Object.Equals boxes both nullable values before comparing. So null over null and
            /// 1500.0 over 1500.0 return early without notifying, while 0 over null is a change and
            /// raises PropertyChanged. The early return has the same effect as the if-block used by
            /// the string setters.
            /// </summary>
            [DefaultValue(0)]
            public double? GrossValueOfSuppliesMade
            {
                get { return grossValueOfSuppliesMade; }
                set
                {

                    if (Object.Equals(grossValueOfSuppliesMade, value))
                    {
                        return;
                    }

                    grossValueOfSuppliesMade = value;

                    OnPropertyChanged("GrossValueOfSuppliesMade");
                }
            }
            /// <summary>
            /// TcsaCreditReceived names its matching property GrossValueSuppliesReturn, so copying
            /// between the two types by property name will not pair these two.
            /// </summary>
            [DefaultValue(0)]
            public double? GrossValueOfSuppliesReturn
            {
                get { return grossValueOfSuppliesReturn; }
                set
                {

                    if (Object.Equals(grossValueOfSuppliesReturn, value))
                    {
                        return;
                    }

                    grossValueOfSuppliesReturn = value;

                    OnPropertyChanged("GrossValueOfSuppliesReturn");
                }
            }
            /// <summary>
            /// Spelled with a lower-case "of". The field, property and notification literal all use
            /// that spelling, and any binding or column must match it exactly.
            /// </summary>
            [DefaultValue(0)]
            public double? GrossValueofSuppliesMadeToUnRegisterReceiver
            {
                get { return grossValueofSuppliesMadeToUnRegisterReceiver; }
                set
                {

                    if (Object.Equals(grossValueofSuppliesMadeToUnRegisterReceiver, value))
                    {
                        return;
                    }

                    grossValueofSuppliesMadeToUnRegisterReceiver = value;

                    OnPropertyChanged("GrossValueofSuppliesMadeToUnRegisterReceiver");
                }
            }
            /// <summary>
            /// The amended class calls this value
            /// GrossValueOfSuppliesReturnedFromUnRegisterReceiver, with "From" in place of "By".
            /// </summary>
            [DefaultValue(0)]
            public double? GrossValueSuppliesReturnedByUnRegisterReceiver
            {
                get { return grossValueSuppliesReturnedByUnRegisterReceiver; }
                set
                {

                    if (Object.Equals(grossValueSuppliesReturnedByUnRegisterReceiver, value))
                    {
                        return;
                    }

                    grossValueSuppliesReturnedByUnRegisterReceiver = value;

                    OnPropertyChanged("GrossValueSuppliesReturnedByUnRegisterReceiver");
                }
            }
            /// <summary>
            /// Independent of the four gross values above: changing any of them leaves this amount
            /// and its notification untouched.
            /// </summary>
            [DefaultValue(0)]
            public double? NetAmountLiableForTCS
            {
                get { return netAmountLiableForTCS; }
                set
                {

                    if (Object.Equals(netAmountLiableForTCS, value))
                    {
                        return;
                    }

                    netAmountLiableForTCS = value;

                    OnPropertyChanged("NetAmountLiableForTCS");
                }
            }
            /// <summary>
            /// Object.Equals on boxed doubles uses Double.Equals. So 0.0 over -0.0 counts as
            /// unchanged, and so does NaN over NaN; neither raises PropertyChanged.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstAmount
            {
                get { return igstAmount; }
                set
                {

                    if (Object.Equals(igstAmount, value))
                    {
                        return;
                    }

                    igstAmount = value;

                    OnPropertyChanged("IgstAmount");
                }
            }
            [DefaultValue(0)]
            public double? CgstAmount
            {
                get { return cgstAmount; }
                set
                {

                    if (Object.Equals(cgstAmount, value))
                    {
                        return;
                    }

                    cgstAmount = value;

                    OnPropertyChanged("CgstAmount");
                }
            }
            [DefaultValue(0)]
            public double? SgstAmount
            {
                get { return sgstAmount; }
                set
                {

                    if (Object.Equals(sgstAmount, value))
                    {
                        return;
                    }

                    sgstAmount = value;

                    OnPropertyChanged("SgstAmount");
                }
            }
            /// <summary>
            /// Excluded from the table. The setter notifies only on a different value, so 0 to 1
            /// raises PropertyChanged and 1 to 1 does not.
            /// </summary>
            [NotMappedAttribute()]
            public int PayLoadGeneratedFlag
            {
                get { return payLoadGeneratedFlag; }
                set
                {

                    if (payLoadGeneratedFlag != value)
                    {
                        payLoadGeneratedFlag = value;

                        OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }

            /// <summary>
            /// Remark and Comment are separate mapped strings; setting one never touches the other.
            /// </summary>
            public string Remark
            {
                get { return remark; }
                set
                {

                    if (!string.Equals(remark, value, StringComparison.Ordinal))
                    {
                        remark = value;

                        OnPropertyChanged("Remark");
                    }
                }
            }

            public string Comment
            {
                get { return comment; }
                set
                {

                    if (!string.Equals(comment, value, StringComparison.Ordinal))
                    {
                        comment = value;

                        OnPropertyChanged("Comment");
                    }
                }
            }

            /// <summary>
            /// default constructor
            /// </summary>
            public TcsCreditReceived()
            {
            }
        }
    }
}
