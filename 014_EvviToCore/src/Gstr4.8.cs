using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Core;
using System.ComponentModel;
using EvviTo.API;

namespace EvviTo.Core
{
    public partial class Gstr4 : System.ComponentModel.INotifyPropertyChanged
    {
        public partial class CDNurA : System.ComponentModel.INotifyPropertyChanged
        {
            private string wxr;
            private int wxs;
            private System.Nullable<System.DateTime> wxt;
            private int wxu;
            private string wxv;
            private int wxw;
            private string wxx;
            private int wxy;
            [NonSerialized] private PropertyChangedEventHandler wyx;
            private string wxz;
            private int wya;
            private string wyb;
            private int wyc;
            private string wyd;
            private int wye;
            private System.Nullable<double> wyf;
            private int wyg;
            private int wyh;
            private int wxo;
            private System.Nullable<double> wyi;
            private int wyj;
            private System.Nullable<double> wyk;
            private int wyl;
            private System.Nullable<double> wym;
            private int wyn;
            private System.Nullable<double> wyo;
            private int wyp;
            private System.Nullable<double> wyq;
            private int wyr;
            private System.Nullable<double> wys;
            private System.Nullable<System.DateTime> wxp;
            private int wyt;
            private System.Nullable<double> wyu;
            private string wyv;
            private string wyw;
            private int wxq;
            /// <summary>
            /// The handlers are kept in wyx rather than in a field-like event, so OnPropertyChanged
            /// must read wyx. Subscribing and unsubscribing have to go through the same field or
            /// notifications are lost.
            /// </summary>
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    this.wyx += value;
                }
                remove
                {
                    this.wyx -= value;
                }
            }

            /// <summary>
            /// NotMapped keeps this flag out of the database, so it is 0 on every record loaded by
            /// Entity Framework and has to be set again after loading.
            /// </summary>
            [NotMapped]
            public int NoteNumValidationFlag
            {
                get
                {
                    return this.wxo;
                }
                set
                {
                    // The guard keeps the event from firing when the value is unchanged. This
                    // stops a handler that writes the same value back from looping.
                    if ((this.wxo == value))
                    {
                        return;
                    }
                    this.wxo = value;
                    // The name passed must match the property name exactly. Bindings match on this
                    // string, and a mismatch fails without any error.
                    this.OnPropertyChanged("NoteNumValidationFlag");
                }
            }

            public System.Nullable<System.DateTime> NoteDate
            {
                get
                {
                    return this.wxp;
                }
                set
                {
                    // Nullable.Equals treats two nulls as equal, so setting null again raises
                    // nothing. A null and a value compare unequal, so clearing a date raises
                    // NoteDate.
                    if (System.Nullable.Equals<System.DateTime>(this.wxp, value))
                    {
                        return;
                    }
                    this.wxp = value;
                    this.OnPropertyChanged("NoteDate");
                }
            }

            [NotMapped]
            public int NoteDateValidationFlag
            {
                get
                {
                    return this.wxq;
                }
                set
                {
                    if ((this.wxq == value))
                    {
                        return;
                    }
                    this.wxq = value;
                    this.OnPropertyChanged("NoteDateValidationFlag");
                }
            }

            public string InvoiceNum
            {
                get
                {
                    return this.wxr;
                }
                set
                {
                    // String == compares contents ordinally. "abc" over "abc" raises nothing, but
                    // "ABC" over "abc" and "" over null both raise.
                    if ((this.wxr == value))
                    {
                        return;
                    }
                    this.wxr = value;
                    this.OnPropertyChanged("InvoiceNum");
                }
            }

            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get
                {
                    return this.wxs;
                }
                set
                {
                    if ((this.wxs == value))
                    {
                        return;
                    }
                    this.wxs = value;
                    this.OnPropertyChanged("InvoiceNumValidationFlag");
                }
            }

            public System.Nullable<System.DateTime> InvoiceDate
            {
                get
                {
                    return this.wxt;
                }
                set
                {
                    if (System.Nullable.Equals<System.DateTime>(this.wxt, value))
                    {
                        return;
                    }
                    this.wxt = value;
                    this.OnPropertyChanged("InvoiceDate");
                }
            }

            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get
                {
                    return this.wxu;
                }
                set
                {
                    if ((this.wxu == value))
                    {
                        return;
                    }
                    this.wxu = value;
                    this.OnPropertyChanged("InvoiceDateValidationFlag");
                }
            }

            public string PreGSTRegime
            {
                get
                {
                    return this.wxv;
                }
                set
                {
                    if ((this.wxv == value))
                    {
                        return;
                    }
                    this.wxv = value;
                    this.OnPropertyChanged("PreGSTRegime");
                }
            }

            [NotMapped]
            public int PreGSTRegimeValidationFlag
            {
                get
                {
                    return this.wxw;
                }
                set
                {
                    if ((this.wxw == value))
                    {
                        return;
                    }
                    this.wxw = value;
                    this.OnPropertyChanged("PreGSTRegimeValidationFlag");
                }
            }

            public string NoteType
            {
                get
                {
                    return this.wxx;
                }
                set
                {
                    if ((this.wxx == value))
                    {
                        return;
                    }
                    this.wxx = value;
                    this.OnPropertyChanged("NoteType");
                }
            }

            [NotMapped]
            public int NoteTypeValidationFlag
            {
                get
                {
                    return this.wxy;
                }
                set
                {
                    if ((this.wxy == value))
                    {
                        return;
                    }
                    this.wxy = value;
                    this.OnPropertyChanged("NoteTypeValidationFlag");
                }
            }

            public string Reason
            {
                get
                {
                    return this.wxz;
                }
                set
                {
                    if ((this.wxz == value))
                    {
                        return;
                    }
                    this.wxz = value;
                    this.OnPropertyChanged("Reason");
                }
            }

            [NotMapped]
            public int ReasonValidationFlag
            {
                get
                {
                    return this.wya;
                }
                set
                {
                    if ((this.wya == value))
                    {
                        return;
                    }
                    this.wya = value;
                    this.OnPropertyChanged("ReasonValidationFlag");
                }
            }

            public string InvoiceType
            {
                get
                {
                    return this.wyb;
                }
                set
                {
                    if ((this.wyb == value))
                    {
                        return;
                    }
                    this.wyb = value;
                    this.OnPropertyChanged("InvoiceType");
                }
            }

            [NotMapped]
            public int InvoiceTypeValidationFlag
            {
                get
                {
                    return this.wyc;
                }
                set
                {
                    if ((this.wyc == value))
                    {
                        return;
                    }
                    this.wyc = value;
                    this.OnPropertyChanged("InvoiceTypeValidationFlag");
                }
            }

            public string SupplyType
            {
                get
                {
                    return this.wyd;
                }
                set
                {
                    if ((this.wyd == value))
                    {
                        return;
                    }
                    this.wyd = value;
                    this.OnPropertyChanged("SupplyType");
                }
            }

            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get
                {
                    return this.wye;
                }
                set
                {
                    if ((this.wye == value))
                    {
                        return;
                    }
                    this.wye = value;
                    this.OnPropertyChanged("SupplyTypeValidationFlag");
                }
            }

            public System.Nullable<double> NoteValue
            {
                get
                {
                    return this.wyf;
                }
                set
                {
                    // Nullable.Equals compares with double.Equals. Setting 0.0 over -0.0 raises
                    // nothing, and setting NaN over NaN raises nothing because NaN equals itself
                    // here. Setting 0 over null does raise, so callers can tell "zero" apart from
                    // "not entered".
                    if (System.Nullable.Equals<double>(this.wyf, value))
                    {
                        return;
                    }
                    this.wyf = value;
                    this.OnPropertyChanged("NoteValue");
                }
            }

            [NotMapped]
            public int NoteValueValidationFlag
            {
                get
                {
                    return this.wyg;
                }
                set
                {
                    if ((this.wyg == value))
                    {
                        return;
                    }
                    this.wyg = value;
                    this.OnPropertyChanged("NoteValueValidationFlag");
                }
            }

            /// <summary>
            /// DefaultValue is metadata only and does not set the field. LineNo starts at 0 because
            /// that is the int default.
            /// </summary>
            [DefaultValue(0)]
            public int LineNo
            {
                get
                {
                    return this.wyh;
                }
                set
                {
                    if ((this.wyh == value))
                    {
                        return;
                    }
                    this.wyh = value;
                    this.OnPropertyChanged("LineNo");
                }
            }

            /// <summary>
            /// DefaultValue(0) does not initialise the field, so Rate is null on a new instance
            /// until something assigns it.
            /// </summary>
            [DefaultValue(0)]
            public System.Nullable<double> Rate
            {
                get
                {
                    return this.wyi;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this.wyi, value))
                    {
                        return;
                    }
                    this.wyi = value;
                    this.OnPropertyChanged("Rate");
                }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get
                {
                    return this.wyj;
                }
                set
                {
                    if ((this.wyj == value))
                    {
                        return;
                    }
                    this.wyj = value;
                    this.OnPropertyChanged("RateValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> TaxableValue
            {
                get
                {
                    return this.wyk;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this.wyk, value))
                    {
                        return;
                    }
                    this.wyk = value;
                    this.OnPropertyChanged("TaxableValue");
                }
            }

            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get
                {
                    return this.wyl;
                }
                set
                {
                    if ((this.wyl == value))
                    {
                        return;
                    }
                    this.wyl = value;
                    this.OnPropertyChanged("TaxableValueValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> IGSTAmt
            {
                get
                {
                    return this.wym;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this.wym, value))
                    {
                        return;
                    }
                    this.wym = value;
                    this.OnPropertyChanged("IGSTAmt");
                }
            }

            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get
                {
                    return this.wyn;
                }
                set
                {
                    if ((this.wyn == value))
                    {
                        return;
                    }
                    this.wyn = value;
                    this.OnPropertyChanged("IGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> CGSTAmt
            {
                get
                {
                    return this.wyo;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this.wyo, value))
                    {
                        return;
                    }
                    this.wyo = value;
                    this.OnPropertyChanged("CGSTAmt");
                }
            }

            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return this.wyp;
                }
                set
                {
                    if ((this.wyp == value))
                    {
                        return;
                    }
                    this.wyp = value;
                    this.OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> SGSTAmt
            {
                get
                {
                    return this.wyq;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this.wyq, value))
                    {
                        return;
                    }
                    this.wyq = value;
                    this.OnPropertyChanged("SGSTAmt");
                }
            }

            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return this.wyr;
                }
                set
                {
                    if ((this.wyr == value))
                    {
                        return;
                    }
                    this.wyr = value;
                    this.OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> InvCessAmt
            {
                get
                {
                    return this.wys;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this.wys, value))
                    {
                        return;
                    }
                    this.wys = value;
                    this.OnPropertyChanged("InvCessAmt");
                }
            }

            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get
                {
                    return this.wyt;
                }
                set
                {
                    if ((this.wyt == value))
                    {
                        return;
                    }
                    this.wyt = value;
                    this.OnPropertyChanged("InvCessAmtValidationFlag");
                }
            }

            /// <summary>
            /// TotalAmount is stored as assigned. Nothing here adds up the tax amounts, so changing
            /// IGSTAmt, CGSTAmt, SGSTAmt or InvCessAmt leaves it as it was. It also has no
            /// validation flag, unlike the amounts.
            /// </summary>
            [DefaultValue(0)]
            public System.Nullable<double> TotalAmount
            {
                get
                {
                    return this.wyu;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this.wyu, value))
                    {
                        return;
                    }
                    this.wyu = value;
                    this.OnPropertyChanged("TotalAmount");
                }
            }

            /// <summary>
            /// ErrorMessage and ErrorCode carry no NotMapped, so unlike the validation flags they
            /// are saved with the record.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return this.wyv;
                }
                set
                {
                    if ((this.wyv == value))
                    {
                        return;
                    }
                    this.wyv = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get
                {
                    return this.wyw;
                }
                set
                {
                    if ((this.wyw == value))
                    {
                        return;
                    }
                    this.wyw = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// Every setter calls this only after the backing field holds the new value, so a
            /// handler that reads the property back sees the updated value. Overrides should raise
            /// the event or call the base, or bound views stop refreshing.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the delegate to a local before the null test means a handler removed on
                // another thread between the test and the call cannot leave the call with a null
                // delegate.
                System.ComponentModel.PropertyChangedEventHandler handler = this.wyx;
                if ((handler != null))
                {
                    handler(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
        
        /// <summary>
        /// The table name is fixed here, so renaming the class does not move its rows to another
        /// table.
        /// </summary>
        [Table("FormGSTR4TaxOutSupply")]
        public class TXOS : System.ComponentModel.INotifyPropertyChanged
        {
            private int _Id;

            private int _Gstr4Id;

            private string _ctlUploadFlag;

            private string _ActionFlag;

            private int _ActionFlagValidationFlag;

            private string _CheckSum;

            private System.Nullable<double> _Rate;

            private int _RateValidationFlag;

            private System.Nullable<double> _Turnover;

            private System.Nullable<double> _CGSTAmt;

            private int _CGSTAmtValidationFlag;

            private System.Nullable<double> _SGSTAmt;

            private int _SGSTAmtValidationFlag;

            private System.Nullable<double> _TotalAmount;

            private string _ErrorMessage;

            private string _ErrorCode;

            /// <summary>
            /// field: places NonSerialized on the compiler-generated delegate field, so subscribed
            /// handlers are not carried along when the object is binary-serialized.
            /// </summary>
            [field: NonSerialized]
            public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Key marks Id as the primary key. The guard means that re-assigning the same Id
            /// raises no notification.
            /// </summary>
            [Key()]
            public int Id
            {
                get
                {
                    return this._Id;
                }
                set
                {
                    if ((this._Id == value))
                    {
                        return;
                    }
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Gstr4Id holds the parent return's id as a plain int. It is 0 until assigned, because
            /// it is not nullable.
            /// </summary>
            public int Gstr4Id
            {
                get
                {
                    return this._Gstr4Id;
                }
                set
                {
                    if ((this._Gstr4Id == value))
                    {
                        return;
                    }
                    this._Gstr4Id = value;
                    this.OnPropertyChanged("Gstr4Id");
                }
            }

            public string ctlUploadFlag
            {
                get
                {
                    return this._ctlUploadFlag;
                }
                set
                {
                    if ((this._ctlUploadFlag == value))
                    {
                        return;
                    }
                    this._ctlUploadFlag = value;
                    this.OnPropertyChanged("ctlUploadFlag");
                }
            }

            public string ActionFlag
            {
                get
                {
                    return this._ActionFlag;
                }
                set
                {
                    if ((this._ActionFlag == value))
                    {
                        return;
                    }
                    this._ActionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            /// <summary>
            /// This flag is not persisted, so it only lives on the in-memory object.
            /// </summary>
            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get
                {
                    return this._ActionFlagValidationFlag;
                }
                set
                {
                    if ((this._ActionFlagValidationFlag == value))
                    {
                        return;
                    }
                    this._ActionFlagValidationFlag = value;
                    this.OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            public string CheckSum
            {
                get
                {
                    return this._CheckSum;
                }
                set
                {
                    if ((this._CheckSum == value))
                    {
                        return;
                    }
                    this._CheckSum = value;
                    this.OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// A null Rate and a 0 Rate are different values here. DefaultValue does not turn null
            /// into 0.
            /// </summary>
            [DefaultValue(0)]
            public System.Nullable<double> Rate
            {
                get
                {
                    return this._Rate;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this._Rate, value))
                    {
                        return;
                    }
                    this._Rate = value;
                    this.OnPropertyChanged("Rate");
                }
            }

            [NotMapped]
            public int RateValidationFlag
            {
                get
                {
                    return this._RateValidationFlag;
                }
                set
                {
                    if ((this._RateValidationFlag == value))
                    {
                        return;
                    }
                    this._RateValidationFlag = value;
                    this.OnPropertyChanged("RateValidationFlag");
                }
            }

            /// <summary>
            /// Turnover has no matching validation flag, unlike Rate and the tax amounts.
            /// </summary>
            [DefaultValue(0)]
            public System.Nullable<double> Turnover
            {
                get
                {
                    return this._Turnover;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this._Turnover, value))
                    {
                        return;
                    }
                    this._Turnover = value;
                    this.OnPropertyChanged("Turnover");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> CGSTAmt
            {
                get
                {
                    return this._CGSTAmt;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this._CGSTAmt, value))
                    {
                        return;
                    }
                    this._CGSTAmt = value;
                    this.OnPropertyChanged("CGSTAmt");
                }
            }

            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get
                {
                    return this._CGSTAmtValidationFlag;
                }
                set
                {
                    if ((this._CGSTAmtValidationFlag == value))
                    {
                        return;
                    }
                    this._CGSTAmtValidationFlag = value;
                    this.OnPropertyChanged("CGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> SGSTAmt
            {
                get
                {
                    return this._SGSTAmt;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this._SGSTAmt, value))
                    {
                        return;
                    }
                    this._SGSTAmt = value;
                    this.OnPropertyChanged("SGSTAmt");
                }
            }

            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get
                {
                    return this._SGSTAmtValidationFlag;
                }
                set
                {
                    if ((this._SGSTAmtValidationFlag == value))
                    {
                        return;
                    }
                    this._SGSTAmtValidationFlag = value;
                    this.OnPropertyChanged("SGSTAmtValidationFlag");
                }
            }

            [DefaultValue(0)]
            public System.Nullable<double> TotalAmount
            {
                get
                {
                    return this._TotalAmount;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this._TotalAmount, value))
                    {
                        return;
                    }
                    this._TotalAmount = value;
                    this.OnPropertyChanged("TotalAmount");
                }
            }

            public string ErrorMessage
            {
                get
                {
                    return this._ErrorMessage;
                }
                set
                {
                    if ((this._ErrorMessage == value))
                    {
                        return;
                    }
                    this._ErrorMessage = value;
                    this.OnPropertyChanged("ErrorMessage");
                }
            }

            public string ErrorCode
            {
                get
                {
                    return this._ErrorCode;
                }
                set
                {
                    if ((this._ErrorCode == value))
                    {
                        return;
                    }
                    this._ErrorCode = value;
                    this.OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// The event is read twice here, once for the test and once for the call. Unlike the
            /// copy-to-local pattern in CDNurA, a handler removed between the two reads takes
            /// effect before the call.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if ((this.PropertyChanged != null))
                {
                    this.PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
                }
            }
        }
        
        [Table("FormGSTR4TaxOutSupplyAmedment")]
        public partial class TXOSA : System.ComponentModel.INotifyPropertyChanged
        {
            private int _Id;

            private int _Gstr4Id;

            private string _ctlUploadFlag;

            private string _ActionFlag;

            private int _ActionFlagValidationFlag;

            private string _CheckSum;

            private string _OriginalReturnPeriod;

            private int _OriginalReturnPeriodValidationFlag;

            private System.Nullable<double> _OriginalRate;

            private int _OriginalRateValidationFlag;

            private System.Nullable<double> _Rate;

            private int _RateValidationFlag;

            private System.Nullable<double> _Turnover;

            private System.Nullable<double> _CGSTAmt;

            private int _CGSTAmtValidationFlag;

            private System.Nullable<double> _SGSTAmt;

            private int _SGSTAmtValidationFlag;

            private System.Nullable<double> _TotalAmount;

            private string _ErrorMessage;

            private string _ErrorCode;

            /// <summary>
            /// NonSerialized on this delegate field keeps handlers out of binary serialization of
            /// the record.
            /// </summary>
            [NonSerialized]
            private System.ComponentModel.PropertyChangedEventHandler _PropertyChanged;

            [Key()]
            public int Id
            {
                get
                {
                    return this._Id;
                }
                set
                {
                    if ((this._Id == value))
                    {
                        return;
                    }
                    this._Id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            public int Gstr4Id
            {
                get
                {
                    return this._Gstr4Id;
                }
                set
                {
                    if ((this._Gstr4Id == value))
                    {
                        return;
                    }
                    this._Gstr4Id = value;
                    this.OnPropertyChanged("Gstr4Id");
                }
            }

            public string ctlUploadFlag
            {
                get
                {
                    return this._ctlUploadFlag;
                }
                set
                {
                    if ((this._ctlUploadFlag == value))
                    {
                        return;
                    }
                    this._ctlUploadFlag = value;
                    this.OnPropertyChanged("ctlUploadFlag");
                }
            }

            public string ActionFlag
            {
                get
                {
                    return this._ActionFlag;
                }
                set
                {
                    if ((this._ActionFlag == value))
                    {
                        return;
                    }
                    this._ActionFlag = value;
                    this.OnPropertyChanged("ActionFlag");
                }
            }

            [NotMapped]
            public int ActionFlagValidationFlag
            {
                get
                {
                    return this._ActionFlagValidationFlag;
                }
                set
                {
                    if ((this._ActionFlagValidationFlag == value))
                    {
                        return;
                    }
                    this._ActionFlagValidationFlag = value;
                    this.OnPropertyChanged("ActionFlagValidationFlag");
                }
            }

            public string CheckSum
            {
                get
                {
                    return this._CheckSum;
                }
                set
                {
                    if ((this._CheckSum == value))
                    {
                        return;
                    }
                    this._CheckSum = value;
                    this.OnPropertyChanged("CheckSum");
                }
            }

            /// <summary>
            /// Each change, including to or from null, raises OriginalReturnPeriod. The value is
            /// stored as given, with no parsing or format check here.
            /// </summary>
            public string OriginalReturnPeriod
            {
                get
                {
                    return this._OriginalReturnPeriod;
                }
                set
                {
                    if ((this._OriginalReturnPeriod == value))
                    {
                        return;
                    }
                    this._OriginalReturnPeriod = value;
                    this.OnPropertyChanged("OriginalReturnPeriod");
                }
            }

            /// <summary>
            /// Like the other flags, this is not saved and is 0 after loading.
            /// </summary>
            [NotMapped]
            public int OriginalReturnPeriodValidationFlag
            {
                get
                {
                    return this._OriginalReturnPeriodValidationFlag;
                }
                set
                {
                    if ((this._OriginalReturnPeriodValidationFlag == value))
                    {
                        return;
                    }
                    this._OriginalReturnPeriodValidationFlag = value;
                    this.OnPropertyChanged("OriginalReturnPeriodValidationFlag");
                }
            }

            /// <summary>
            /// Nullable.Equals means re-assigning the same OriginalRate, or null over null, raises
            /// no event. DefaultValue(0) leaves a new instance at null.
            /// </summary>
            [DefaultValue(0)]
            public System.Nullable<double> OriginalRate
            {
                get
                {
                    return this._OriginalRate;
                }
                set
                {
                    if (System.Nullable.Equals<double>(this._OriginalRate, value))
                    {
                        return;
                    }
                    this._OriginalRate = value;
                    this.OnPropertyChanged("OriginalRate");
                }
            }
        }
    }
}
