using System;
using System.Collections.Generic;
using System.Threading;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    [System.ComponentModel.DataAnnotations.Schema.Table("FormGSTR9C")]
    public partial class Gstr9C : INotifyPropertyChanged
    {

        [System.ComponentModel.DataAnnotations.Schema.Table("FormGstr9CTable9ReconciliationOfRateWiseLiabilityAndAmtPayable")]
        public partial class Table9ReconciliationOfRateWiseLiabilityAndAmtPayable : INotifyPropertyChanged
        {
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            private double? zgv;
            private double? zgw;
            private double? zgx;
            private double? zgy;
            private double? zgz;
            private double? zha;
            private double? zhb;
            private double? zhc;
            private double? zhd;
            private double? zgr;
            private double? zhe;
            private double? zhf;
            private double? zhg;
            private double? zhh;
            private double? zhi;
            private double? zhj;
            private double? zhk;
            private double? zhl;
            private double? zhm;
            private double? zhn;
            private double? zho;
            private double? zhp;
            private double? zhq;
            private double? zhr;
            private double? zhs;
            private double? zht;
            private double? zhu;
            private double? zgs;
            private double? zhv;
            private double? zhw;
            private double? zhx;
            private double? zhy;
            private double? zhz;
            private double? zia;
            private double? zib;
            private double? zic;
            private double? zid;
            private double? zie;
            private double? zgt;
            private double? zif;
            private double? zig;
            private double? zih;
            private double? zii;
            private double? zij;
            private double? zik;
            private double? zil;
            private double? zim;
            private double? zin;
            private double? zgu;
            private double? zio;
            private double? zip;
            private double? ziq;
            private string zir;
            private string zis;
            // 3% Rate
            [DefaultValue(0)]
            public double? TaxableValue3Percent
            {
                // Each property in this class follows one pattern: read the backing field, and on
                // set store and notify only when the value truly differs. This spares bound
                // screens redundant refreshes.
                get
                {
                    return this.zgr;
                }
                set
                {
                    // Nullable equality treats two nulls as equal and null versus any number as
                    // different, so clearing a set value or setting a cleared one still raises a
                    // change. The match is exact, so 0.1 + 0.2 stored over 0.3 counts as a change.
                    // Double.NaN equals itself here, so setting NaN twice raises only once.
                    if ((this.zgr.Equals(value) != true))
                    {
                        // The field is stored before the event is raised, so a handler that reads
                        // TaxableValue3Percent back sees the new value and not the old one.
                        this.zgr = value;
                        this.OnPropertyChanged("TaxableValue3Percent");
                    }
                }
            }

            /// <summary>
            /// DefaultValue is metadata only and never assigns the field. A new instance reads null
            /// here until something sets it. The attribute holds an int 0, not a double, so a
            /// reader comparing it with a double value by Equals will not get a match.
            /// </summary>
            [DefaultValue(0)]
            public double? Cgst3Percent
            {
                get
                {
                    return this.zgs;
                }
                set
                {
                    if ((this.zgs.Equals(value) != true))
                    {
                        this.zgs = value;
                        this.OnPropertyChanged("Cgst3Percent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? Sgst3Percent
            {
                get
                {
                    return this.zgt;
                }
                set
                {
                    if ((this.zgt.Equals(value) != true))
                    {
                        this.zgt = value;
                        this.OnPropertyChanged("Sgst3Percent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? Igst3Percent
            {
                get
                {
                    return this.zgu;
                }
                set
                {
                    if ((this.zgu.Equals(value) != true))
                    {
                        this.zgu = value;
                        this.OnPropertyChanged("Igst3Percent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? Cess3Percent
            {
                get
                {
                    return this.zgv;
                }
                set
                {
                    if ((this.zgv.Equals(value) != true))
                    {
                        this.zgv = value;
                        this.OnPropertyChanged("Cess3Percent");
                    }
                }
            }

            // 0.25% Rate
            [DefaultValue(0)]
            public double? TaxableValuePt25Percent
            {
                get
                {
                    return this.zgw;
                }
                set
                {
                    if ((this.zgw.Equals(value) != true))
                    {
                        this.zgw = value;
                        this.OnPropertyChanged("TaxableValuePt25Percent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? CgstPt25Percent
            {
                get
                {
                    return this.zgx;
                }
                set
                {
                    if ((this.zgx.Equals(value) != true))
                    {
                        this.zgx = value;
                        this.OnPropertyChanged("CgstPt25Percent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? SgstPt25Percent
            {
                get
                {
                    return this.zgy;
                }
                set
                {
                    if ((this.zgy.Equals(value) != true))
                    {
                        this.zgy = value;
                        this.OnPropertyChanged("SgstPt25Percent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? IgstPt25Percent
            {
                get
                {
                    return this.zgz;
                }
                set
                {
                    if ((this.zgz.Equals(value) != true))
                    {
                        this.zgz = value;
                        this.OnPropertyChanged("IgstPt25Percent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? CessPt25Percent
            {
                get
                {
                    return this.zha;
                }
                set
                {
                    if ((this.zha.Equals(value) != true))
                    {
                        this.zha = value;
                        this.OnPropertyChanged("CessPt25Percent");
                    }
                }
            }

            // 0.1% Rate
            [DefaultValue(0)]
            public double? TaxableValuePt10Percent
            {
                get
                {
                    return this.zhb;
                }
                set
                {
                    if ((this.zhb.Equals(value) != true))
                    {
                        this.zhb = value;
                        this.OnPropertyChanged("TaxableValuePt10Percent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? CgstPt10Percent
            {
                get
                {
                    return this.zhc;
                }
                set
                {
                    if ((this.zhc.Equals(value) != true))
                    {
                        this.zhc = value;
                        this.OnPropertyChanged("CgstPt10Percent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? SgstPt10Percent
            {
                get
                {
                    return this.zhd;
                }
                set
                {
                    if ((this.zhd.Equals(value) != true))
                    {
                        this.zhd = value;
                        this.OnPropertyChanged("SgstPt10Percent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? IgstPt10Percent
            {
                get
                {
                    return this.zhe;
                }
                set
                {
                    if ((this.zhe.Equals(value) != true))
                    {
                        this.zhe = value;
                        this.OnPropertyChanged("IgstPt10Percent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? CessPt10Percent
            {
                get
                {
                    return this.zhf;
                }
                set
                {
                    if ((this.zhf.Equals(value) != true))
                    {
                        this.zhf = value;
                        this.OnPropertyChanged("CessPt10Percent");
                    }
                }
            }

            // Other Rate
            [DefaultValue(0)]
            public double? TaxableValueOtherPercent
            {
                get
                {
                    return this.zhg;
                }
                set
                {
                    if ((this.zhg.Equals(value) != true))
                    {
                        this.zhg = value;
                        this.OnPropertyChanged("TaxableValueOtherPercent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? CgstOtherPercent
            {
                get
                {
                    return this.zhh;
                }
                set
                {
                    if ((this.zhh.Equals(value) != true))
                    {
                        this.zhh = value;
                        this.OnPropertyChanged("CgstOtherPercent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? SgstOtherPercent
            {
                get
                {
                    return this.zhi;
                }
                set
                {
                    if ((this.zhi.Equals(value) != true))
                    {
                        this.zhi = value;
                        this.OnPropertyChanged("SgstOtherPercent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? IgstOtherPercent
            {
                get
                {
                    return this.zhj;
                }
                set
                {
                    if ((this.zhj.Equals(value) != true))
                    {
                        this.zhj = value;
                        this.OnPropertyChanged("IgstOtherPercent");
                    }
                }
            }

            [DefaultValue(0)]
            public double? CessOtherPercent
            {
                get
                {
                    return this.zhk;
                }
                set
                {
                    if ((this.zhk.Equals(value) != true))
                    {
                        this.zhk = value;
                        this.OnPropertyChanged("CessOtherPercent");
                    }
                }
            }

            // Interest/ Late fee/ Pelnalty/ Other liabilities due to Dis-allowance of def. credit
            // Interest
            [DefaultValue(0)]
            public double? InterestCgst
            {
                get
                {
                    return this.zhl;
                }
                set
                {
                    if ((this.zhl.Equals(value) != true))
                    {
                        this.zhl = value;
                        this.OnPropertyChanged("InterestCgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? InterestSgst
            {
                get
                {
                    return this.zhm;
                }
                set
                {
                    if ((this.zhm.Equals(value) != true))
                    {
                        this.zhm = value;
                        this.OnPropertyChanged("InterestSgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? InterestIgst
            {
                get
                {
                    return this.zhn;
                }
                set
                {
                    if ((this.zhn.Equals(value) != true))
                    {
                        this.zhn = value;
                        this.OnPropertyChanged("InterestIgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? InterestCess
            {
                get
                {
                    return this.zho;
                }
                set
                {
                    if ((this.zho.Equals(value) != true))
                    {
                        this.zho = value;
                        this.OnPropertyChanged("InterestCess");
                    }
                }
            }

            // Late Fee
            [DefaultValue(0)]
            public double? LateFeeCgst
            {
                get
                {
                    return this.zhp;
                }
                set
                {
                    if ((this.zhp.Equals(value) != true))
                    {
                        this.zhp = value;
                        this.OnPropertyChanged("LateFeeCgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? LateFeeSgst
            {
                get
                {
                    return this.zhq;
                }
                set
                {
                    if ((this.zhq.Equals(value) != true))
                    {
                        this.zhq = value;
                        this.OnPropertyChanged("LateFeeSgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? LateFeeIgst
            {
                get
                {
                    return this.zhr;
                }
                set
                {
                    if ((this.zhr.Equals(value) != true))
                    {
                        this.zhr = value;
                        this.OnPropertyChanged("LateFeeIgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? LateFeeCess
            {
                get
                {
                    return this.zhs;
                }
                set
                {
                    if ((this.zhs.Equals(value) != true))
                    {
                        this.zhs = value;
                        this.OnPropertyChanged("LateFeeCess");
                    }
                }
            }

            // Penalty
            [DefaultValue(0)]
            public double? PenaltyCgst
            {
                get
                {
                    return this.zht;
                }
                set
                {
                    if ((this.zht.Equals(value) != true))
                    {
                        this.zht = value;
                        this.OnPropertyChanged("PenaltyCgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? PenaltySgst
            {
                get
                {
                    return this.zhu;
                }
                set
                {
                    if ((this.zhu.Equals(value) != true))
                    {
                        this.zhu = value;
                        this.OnPropertyChanged("PenaltySgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? PenaltyIgst
            {
                get
                {
                    return this.zhv;
                }
                set
                {
                    if ((this.zhv.Equals(value) != true))
                    {
                        this.zhv = value;
                        this.OnPropertyChanged("PenaltyIgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? PenaltyCess
            {
                get
                {
                    return this.zhw;
                }
                set
                {
                    if ((this.zhw.Equals(value) != true))
                    {
                        this.zhw = value;
                        this.OnPropertyChanged("PenaltyCess");
                    }
                }
            }

            // Others on dis-allowance of def. credit
            [DefaultValue(0)]
            public double? OthersCgst
            {
                get
                {
                    return this.zhx;
                }
                set
                {
                    if ((this.zhx.Equals(value) != true))
                    {
                        this.zhx = value;
                        this.OnPropertyChanged("OthersCgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? OthersSgst
            {
                get
                {
                    return this.zhy;
                }
                set
                {
                    if ((this.zhy.Equals(value) != true))
                    {
                        this.zhy = value;
                        this.OnPropertyChanged("OthersSgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? OthersIgst
            {
                get
                {
                    return this.zhz;
                }
                set
                {
                    if ((this.zhz.Equals(value) != true))
                    {
                        this.zhz = value;
                        this.OnPropertyChanged("OthersIgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? OthersCess
            {
                get
                {
                    return this.zia;
                }
                set
                {
                    if ((this.zia.Equals(value) != true))
                    {
                        this.zia = value;
                        this.OnPropertyChanged("OthersCess");
                    }
                }
            }

            // Total Amt. to be paid
            [DefaultValue(0)]
            public double? TotalAmtTobePaidCgst
            {
                get
                {
                    return this.zib;
                }
                set
                {
                    if ((this.zib.Equals(value) != true))
                    {
                        this.zib = value;
                        this.OnPropertyChanged("TotalAmtTobePaidCgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? TotalAmtTobePaidSgst
            {
                get
                {
                    return this.zic;
                }
                set
                {
                    if ((this.zic.Equals(value) != true))
                    {
                        this.zic = value;
                        this.OnPropertyChanged("TotalAmtTobePaidSgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? TotalAmtTobePaidIgst
            {
                get
                {
                    return this.zid;
                }
                set
                {
                    if ((this.zid.Equals(value) != true))
                    {
                        this.zid = value;
                        this.OnPropertyChanged("TotalAmtTobePaidIgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? TotalAmtTobePaidCess
            {
                get
                {
                    return this.zie;
                }
                set
                {
                    if ((this.zie.Equals(value) != true))
                    {
                        this.zie = value;
                        this.OnPropertyChanged("TotalAmtTobePaidCess");
                    }
                }
            }

            // Total Amt. Paid
            [DefaultValue(0)]
            public double? TotalAmtPaidCgst
            {
                get
                {
                    return this.zif;
                }
                set
                {
                    if ((this.zif.Equals(value) != true))
                    {
                        this.zif = value;
                        this.OnPropertyChanged("TotalAmtPaidCgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? TotalAmtPaidSgst
            {
                get
                {
                    return this.zig;
                }
                set
                {
                    if ((this.zig.Equals(value) != true))
                    {
                        this.zig = value;
                        this.OnPropertyChanged("TotalAmtPaidSgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? TotalAmtPaidIgst
            {
                get
                {
                    return this.zih;
                }
                set
                {
                    if ((this.zih.Equals(value) != true))
                    {
                        this.zih = value;
                        this.OnPropertyChanged("TotalAmtPaidIgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? TotalAmtPaidCess
            {
                get
                {
                    return this.zii;
                }
                set
                {
                    if ((this.zii.Equals(value) != true))
                    {
                        this.zii = value;
                        this.OnPropertyChanged("TotalAmtPaidCess");
                    }
                }
            }

            // Un-reconciled payment of tax, charges,
            // Interest, fee or any other amount for earlier years
            [DefaultValue(0)]
            public double? UnReconciledPaymentCgst
            {
                get
                {
                    return this.zij;
                }
                set
                {
                    if ((this.zij.Equals(value) != true))
                    {
                        this.zij = value;
                        this.OnPropertyChanged("UnReconciledPaymentCgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? UnReconciledPaymentSgst
            {
                get
                {
                    return this.zik;
                }
                set
                {
                    if ((this.zik.Equals(value) != true))
                    {
                        this.zik = value;
                        this.OnPropertyChanged("UnReconciledPaymentSgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? UnReconciledPaymentIgst
            {
                get
                {
                    return this.zil;
                }
                set
                {
                    if ((this.zil.Equals(value) != true))
                    {
                        this.zil = value;
                        this.OnPropertyChanged("UnReconciledPaymentIgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? UnReconciledPaymentCess
            {
                get
                {
                    return this.zim;
                }
                set
                {
                    if ((this.zim.Equals(value) != true))
                    {
                        this.zim = value;
                        this.OnPropertyChanged("UnReconciledPaymentCess");
                    }
                }
            }

            // Others
            [DefaultValue(0)]
            public double? Oth_EcomCgst
            {
                get
                {
                    return this.zin;
                }
                set
                {
                    if ((this.zin.Equals(value) != true))
                    {
                        this.zin = value;
                        this.OnPropertyChanged("Oth_EcomCgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? Oth_EcomSgst
            {
                get
                {
                    return this.zio;
                }
                set
                {
                    if ((this.zio.Equals(value) != true))
                    {
                        this.zio = value;
                        this.OnPropertyChanged("Oth_EcomSgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? Oth_EcomIgst
            {
                get
                {
                    return this.zip;
                }
                set
                {
                    if ((this.zip.Equals(value) != true))
                    {
                        this.zip = value;
                        this.OnPropertyChanged("Oth_EcomIgst");
                    }
                }
            }

            [DefaultValue(0)]
            public double? Oth_EcomCess
            {
                get
                {
                    return this.ziq;
                }
                set
                {
                    if ((this.ziq.Equals(value) != true))
                    {
                        this.ziq = value;
                        this.OnPropertyChanged("Oth_EcomCess");
                    }
                }
            }

            /// <summary>
            /// These two strings carry no DataAnnotations and are mapped like the numeric columns.
            /// They notify on change in the same way, so bound screens can show them as they are
            /// set.
            /// </summary>
            public string ErrorMessage
            {
                get
                {
                    return this.zir;
                }
                set
                {
                    // The comparison is ordinal, so a change only in letter case counts as a
                    // change and raises the event. Null and an empty string are different, so
                    // swapping one for the other also raises.
                    if ((string.Equals(this.zir, value, StringComparison.Ordinal) != true))
                    {
                        this.zir = value;
                        this.OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            public string ErrorCode
            {
                get
                {
                    return this.zis;
                }
                set
                {
                    if ((string.Equals(this.zis, value, StringComparison.Ordinal) != true))
                    {
                        this.zis = value;
                        this.OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// Handlers are added and removed without a lock. Each attempt builds a new delegate
            /// list from the snapshot it read, and CompareExchange installs it only if the field
            /// still holds that snapshot. If another thread changed the field in between, the loop
            /// retries with the newer list, so no concurrent add or remove is lost.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add
                {
                    // The current list is read once before the loop. Each retry reuses the value
                    // CompareExchange returned instead of reading the field again.
                    PropertyChangedEventHandler current = this._propertyChanged;
                    PropertyChangedEventHandler expected;
                    do
                    {
                        expected = current;
                        // Combining with a null snapshot yields just the new handler, so the first
                        // subscription needs no special case. Combining a null handler leaves the
                        // list unchanged.
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(expected, value);
                        // CompareExchange returns the value it found. The loop ends only when that
                        // equals the snapshot the new list was built from, which means the swap
                        // took effect.
                        current = Interlocked.CompareExchange(ref this._propertyChanged, combined, expected);
                    }
                    while (current != expected);
                }
                remove
                {
                    PropertyChangedEventHandler current = this._propertyChanged;
                    PropertyChangedEventHandler expected;
                    do
                    {
                        expected = current;
                        // Removing a handler that is not subscribed returns the list unchanged and
                        // the swap still succeeds. Removing the last handler leaves null. If the
                        // same handler was added twice, only its last occurrence is removed.
                        PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(expected, value);
                        current = Interlocked.CompareExchange(ref this._propertyChanged, reduced, expected);
                    }
                    while (current != expected);
                }
            }

            /// <summary>
            /// Every setter in this class calls this after storing a changed value and passes its
            /// own property name as a literal. A renamed property must have its string renamed too,
            /// or bound screens will listen for a name that never arrives. Being virtual, an
            /// override can intercept or extend every notification, so an override should call back
            /// here to keep subscribers informed.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The handler list is read once into a local. A concurrent removal that sets the
                // field to null between the check and the call therefore cannot make this call
                // fail. Handlers removed after this read may still get this one notification.
                PropertyChangedEventHandler handler = this._propertyChanged;
                if ((handler != null))
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Each reason is its own row in this table, linked to its statement through Gstr9CId, so a
        /// statement may hold any number of reasons, including none.
        /// </summary>
        [System.ComponentModel.DataAnnotations.Schema.Table("FormGstr9CTable10ReasonsForReconcile")]
        public class Table10ReasonsForReconcile : INotifyPropertyChanged
        {

            /// <summary>
            /// The backing fields start at 0 and null. Setting Id or Gstr9CId to 0 on a new
            /// instance therefore raises nothing.
            /// </summary>
            private int id;

            private int gstr9CId;

            private string reasonNo;

            private string reasonsDescription;

            /// <summary>
            /// Key marks Id as the row identity for Entity Framework. Assigning the value it
            /// already holds returns early and raises nothing.
            /// </summary>
            [Key]
            public int Id
            {
                get
                {
                    return this.id;
                }
                set
                {
                    // An early return on an equal value keeps a redundant assignment, such as one
                    // made when values are loaded back into the row, from raising a change.
                    if ((this.id == value))
                    {
                        return;
                    }
                    this.id = value;
                    this.OnPropertyChanged("Id");
                }
            }

            /// <summary>
            /// Gstr9CId ties this reason to its parent statement row. Because int cannot be null,
            /// Required is always satisfied, and an unset value of 0 still passes validation.
            /// </summary>
            [Required()]
            public int Gstr9CId
            {
                get
                {
                    return this.gstr9CId;
                }
                set
                {
                    if ((this.gstr9CId == value))
                    {
                        return;
                    }
                    this.gstr9CId = value;
                    this.OnPropertyChanged("Gstr9CId");
                }
            }

            public string ReasonNo
            {
                get
                {
                    return this.reasonNo;
                }
                set
                {
                    // ReasonNo is a string, so numbering is compared as text: "2" and "02" are
                    // different values and both raise a change. Nothing here checks that reason
                    // numbers are unique within a statement.
                    if ((string.Equals(this.reasonNo, value, System.StringComparison.Ordinal) != true))
                    {
                        this.reasonNo = value;
                        this.OnPropertyChanged("ReasonNo");
                    }
                }
            }

            public string ReasonsDescription
            {
                get
                {
                    return this.reasonsDescription;
                }
                set
                {
                    if ((string.Equals(this.reasonsDescription, value, System.StringComparison.Ordinal) != true))
                    {
                        this.reasonsDescription = value;
                        this.OnPropertyChanged("ReasonsDescription");
                    }
                }
            }

            /// <summary>
            /// NonSerialized on the backing field of the event keeps subscribed handlers, often
            /// screen objects, out of any serialized copy of a reason row. A deserialized row
            /// starts with no subscribers.
            /// </summary>
            [field: NonSerialized()]
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Unlike the Table9 class, this reads the event field directly and raises only when at
            /// least one handler is attached. It is called after the new value has been stored.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if ((this.PropertyChanged != null))
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
