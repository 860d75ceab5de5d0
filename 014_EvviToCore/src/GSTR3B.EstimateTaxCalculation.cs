using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace EvviTo.Core
{
    public partial class GSTR3B : INotifyPropertyChanged
    {
        public partial class EstimateTaxCalculation : INotifyPropertyChanged
        {
            private double? vgc;
            private double? vgd;
            private double? vge;
            private double? vgf;
            private double? vgh;
            private double? vgi;
            private double? vgj;
            private double? vgk;
            private double? vgl;
            private double? vfv;
            private double? vgm;
            private double? vgn;
            private double? vgo;
            private double? vgp;
            private double? vgq;
            private double? vgr;
            private double? vgs;
            private double? vgt;
            private double? vgu;
            private double? vgv;
            private double? vgw;
            private double? vgx;
            private double? vgy;
            private double? vgz;
            private double? vha;
            private double? vfw;
            private double? vhb;
            private double? vhc;
            private double? vhd;
            private double? vhe;
            private double? vhf;
            private double? vhg;
            private double? vhh;
            private double? vhi;
            private double? vhj;
            private double? vfx;
            private double? vhk;
            private double? vhl;
            private double? vhm;
            private double? vhn;
            private double? vho;
            private double vhp;
            private double vhq;
            private double vhr;
            private double vhs;
            private double? vfy;
            private double vht;
            private double vhu;
            private double vhv;
            private double vhw;
            private double vhx;
            private double vhy;
            private double vhz;
            private double via;
            [NonSerialized] private PropertyChangedEventHandler vib;
            private double? vfz;
            private double? vga;
            private double? vgb;
            /// <summary>
            /// Every mapped amount below is a nullable double. Null means no value was entered,
            /// which is different from 0. A column left null stays null in the database instead of
            /// being stored as zero.
            /// </summary>
            public double? IGSTPaidThroughItcSGST
            {
                get { return vfv; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and null versus 0 as different.
                    // Clearing a field or setting it to 0 therefore still raises a change event,
                    // while writing the same value again does not. Doubles are compared exactly,
                    // so 0.1 + 0.2 does not match 0.3 and would raise an event.
                    if (Nullable.Equals(vfv, value)) return;
                    vfv = value;
                    // Every setter raises the event only after the field is stored. Handlers that
                    // read the property back will see the new value.
                    OnPropertyChanged("IGSTPaidThroughItcSGST");
                }
            }
            public double? IGSTPaidCash
            {
                get { return vfw; }
                set
                {
                    if (Nullable.Equals(vfw, value)) return;
                    vfw = value;
                    OnPropertyChanged("IGSTPaidCash");
                }
            }
            public double? IGSTInterestPaidCash
            {
                get { return vfx; }
                set
                {
                    if (Nullable.Equals(vfx, value)) return;
                    vfx = value;
                    OnPropertyChanged("IGSTInterestPaidCash");
                }
            }
            public double? IGSTBalancePayable
            {
                get { return vfy; }
                set
                {
                    if (Nullable.Equals(vfy, value)) return;
                    vfy = value;
                    OnPropertyChanged("IGSTBalancePayable");
                }
            }
            /// <summary>
            /// The CGST block repeats the IGST pattern: amount payable, parts settled from each
            /// credit head, cash, interest, fees and balance. Each amount is a separate column, and
            /// none is derived from another inside this class.
            /// </summary>
            public double? CGSTPayable
            {
                get { return vfz; }
                set
                {
                    if (Nullable.Equals(vfz, value)) return;
                    vfz = value;
                    OnPropertyChanged("CGSTPayable");
                }
            }
            public double? CGSTPaidThroughItcIGST
            {
                get { return vga; }
                set
                {
                    if (Nullable.Equals(vga, value)) return;
                    vga = value;
                    OnPropertyChanged("CGSTPaidThroughItcIGST");
                }
            }
            public double? CGSTPaidThroughItcCGST
            {
                get { return vgb; }
                set
                {
                    if (Nullable.Equals(vgb, value)) return;
                    vgb = value;
                    OnPropertyChanged("CGSTPaidThroughItcCGST");
                }
            }
            public double? CGSTPaidCash
            {
                get { return vgc; }
                set
                {
                    if (Nullable.Equals(vgc, value)) return;
                    vgc = value;
                    OnPropertyChanged("CGSTPaidCash");
                }
            }
            public double? CGSTInterestPaidCash
            {
                get { return vgd; }
                set
                {
                    if (Nullable.Equals(vgd, value)) return;
                    vgd = value;
                    OnPropertyChanged("CGSTInterestPaidCash");
                }
            }
            public double? CGSTFeesPaidCash
            {
                get { return vge; }
                set
                {
                    if (Nullable.Equals(vge, value)) return;
                    vge = value;
                    OnPropertyChanged("CGSTFeesPaidCash");
                }
            }
            public double? CGSTBalancePayable
            {
                get { return vgf; }
                set
                {
                    if (Nullable.Equals(vgf, value)) return;
                    vgf = value;
                    OnPropertyChanged("CGSTBalancePayable");
                }
            }
            /// <summary>
            /// The SGST block follows the same layout as CGST. Any column added to one block needs
            /// its twin here, or the two heads will no longer line up in the table.
            /// </summary>
            public double? SGSTPayable
            {
                get { return _sGSTPayable; }
                set
                {
                    if (Nullable.Equals(_sGSTPayable, value)) return;
                    _sGSTPayable = value;
                    OnPropertyChanged("SGSTPayable");
                }
            }
            public double? SGSTPaidThroughItcIGST
            {
                get { return vgh; }
                set
                {
                    if (Nullable.Equals(vgh, value)) return;
                    vgh = value;
                    OnPropertyChanged("SGSTPaidThroughItcIGST");
                }
            }
            public double? SGSTPaidThroughItcSGST
            {
                get { return vgi; }
                set
                {
                    if (Nullable.Equals(vgi, value)) return;
                    vgi = value;
                    OnPropertyChanged("SGSTPaidThroughItcSGST");
                }
            }
            public double? SGSTPaidCash
            {
                get { return vgj; }
                set
                {
                    if (Nullable.Equals(vgj, value)) return;
                    vgj = value;
                    OnPropertyChanged("SGSTPaidCash");
                }
            }
            public double? SGSTInterestPaidCash
            {
                get { return vgk; }
                set
                {
                    if (Nullable.Equals(vgk, value)) return;
                    vgk = value;
                    OnPropertyChanged("SGSTInterestPaidCash");
                }
            }
            public double? SGSTFeesPaidCash
            {
                get { return vgl; }
                set
                {
                    if (Nullable.Equals(vgl, value)) return;
                    vgl = value;
                    OnPropertyChanged("SGSTFeesPaidCash");
                }
            }
            public double? SGSTBalancePayable
            {
                get { return vgm; }
                set
                {
                    if (Nullable.Equals(vgm, value)) return;
                    vgm = value;
                    OnPropertyChanged("SGSTBalancePayable");
                }
            }
            /// <summary>
            /// Cess has no paid-through-IGST or paid-through-SGST columns. Its only credit source
            /// shown here is the cess credit.
            /// </summary>
            public double? CessPayable
            {
                get { return vgn; }
                set
                {
                    if (Nullable.Equals(vgn, value)) return;
                    vgn = value;
                    OnPropertyChanged("CessPayable");
                }
            }
            public double? CessPaidThroughItcCess
            {
                get { return vgo; }
                set
                {
                    if (Nullable.Equals(vgo, value)) return;
                    vgo = value;
                    OnPropertyChanged("CessPaidThroughItcCess");
                }
            }
            public double? CessPaidCash
            {
                get { return vgp; }
                set
                {
                    if (Nullable.Equals(vgp, value)) return;
                    vgp = value;
                    OnPropertyChanged("CessPaidCash");
                }
            }
            public double? CessInterestPaidCash
            {
                get { return vgq; }
                set
                {
                    if (Nullable.Equals(vgq, value)) return;
                    vgq = value;
                    OnPropertyChanged("CessInterestPaidCash");
                }
            }
            public double? CessBalancePayable
            {
                get { return vgr; }
                set
                {
                    if (Nullable.Equals(vgr, value)) return;
                    vgr = value;
                    OnPropertyChanged("CessBalancePayable");
                }
            }
            /// <summary>
            /// Remaining credit balances per head, plus the cash balance. They are stored as given;
            /// this class does not check them against the payable and paid amounts.
            /// </summary>
            public double? ITCIGSTRemBalance
            {
                get { return vgs; }
                set
                {
                    if (Nullable.Equals(vgs, value)) return;
                    vgs = value;
                    OnPropertyChanged("ITCIGSTRemBalance");
                }
            }
            public double? ITCCGSTRemBalance
            {
                get { return vgt; }
                set
                {
                    if (Nullable.Equals(vgt, value)) return;
                    vgt = value;
                    OnPropertyChanged("ITCCGSTRemBalance");
                }
            }
            public double? ITCSGSTRemBalance
            {
                get { return vgu; }
                set
                {
                    if (Nullable.Equals(vgu, value)) return;
                    vgu = value;
                    OnPropertyChanged("ITCSGSTRemBalance");
                }
            }
            public double? ITCCessRemBalance
            {
                get { return vgv; }
                set
                {
                    if (Nullable.Equals(vgv, value)) return;
                    vgv = value;
                    OnPropertyChanged("ITCCessRemBalance");
                }
            }
            public double? CashRemBalance
            {
                get { return vgw; }
                set
                {
                    if (Nullable.Equals(vgw, value)) return;
                    vgw = value;
                    OnPropertyChanged("CashRemBalance");
                }
            }
            /// <summary>
            /// Reverse-charge amounts are kept apart from the forward-charge ones above. Each head
            /// has a payable, a cash-paid and a balance column here, with no credit-paid column.
            /// </summary>
            public double? RevIGSTPayable
            {
                get { return vgx; }
                set
                {
                    if (Nullable.Equals(vgx, value)) return;
                    vgx = value;
                    OnPropertyChanged("RevIGSTPayable");
                }
            }
            public double? RevIGSTPaidInCash
            {
                get { return vgy; }
                set
                {
                    if (Nullable.Equals(vgy, value)) return;
                    vgy = value;
                    OnPropertyChanged("RevIGSTPaidInCash");
                }
            }
            public double? RevCGSTPayable
            {
                get { return vgz; }
                set
                {
                    if (Nullable.Equals(vgz, value)) return;
                    vgz = value;
                    OnPropertyChanged("RevCGSTPayable");
                }
            }
            public double? RevCGSTPaidInCash
            {
                get { return vha; }
                set
                {
                    if (Nullable.Equals(vha, value)) return;
                    vha = value;
                    OnPropertyChanged("RevCGSTPaidInCash");
                }
            }
            public double? RevSGSTPayable
            {
                get { return vhb; }
                set
                {
                    if (Nullable.Equals(vhb, value)) return;
                    vhb = value;
                    OnPropertyChanged("RevSGSTPayable");
                }
            }
            public double? RevSGSTPaidInCash
            {
                get { return vhc; }
                set
                {
                    if (Nullable.Equals(vhc, value)) return;
                    vhc = value;
                    OnPropertyChanged("RevSGSTPaidInCash");
                }
            }
            public double? RevCessPayable
            {
                get { return vhd; }
                set
                {
                    if (Nullable.Equals(vhd, value)) return;
                    vhd = value;
                    OnPropertyChanged("RevCessPayable");
                }
            }
            public double? RevCessPaidInCash
            {
                get { return vhe; }
                set
                {
                    if (Nullable.Equals(vhe, value)) return;
                    vhe = value;
                    OnPropertyChanged("RevCessPaidInCash");
                }
            }
            public double? RevIGSTBalTaxPayable
            {
                get { return vhf; }
                set
                {
                    if (Nullable.Equals(vhf, value)) return;
                    vhf = value;
                    OnPropertyChanged("RevIGSTBalTaxPayable");
                }
            }
            public double? RevCGSTBalTaxPayable
            {
                get { return vhg; }
                set
                {
                    if (Nullable.Equals(vhg, value)) return;
                    vhg = value;
                    OnPropertyChanged("RevCGSTBalTaxPayable");
                }
            }
            public double? RevSGSTBalTaxPayable
            {
                get { return vhh; }
                set
                {
                    if (Nullable.Equals(vhh, value)) return;
                    vhh = value;
                    OnPropertyChanged("RevSGSTBalTaxPayable");
                }
            }
            public double? RevCessBalTaxPayable
            {
                get { return vhi; }
                set
                {
                    if (Nullable.Equals(vhi, value)) return;
                    vhi = value;
                    OnPropertyChanged("RevCessBalTaxPayable");
                }
            }
            /// <summary>
            /// These totals are stored values, not computed properties. Whatever fills the other
            /// amounts must also set these, or they will disagree with the figures they summarise.
            /// </summary>
            public double? TotalIGST
            {
                get { return vhj; }
                set
                {
                    if (Nullable.Equals(vhj, value)) return;
                    vhj = value;
                    OnPropertyChanged("TotalIGST");
                }
            }
            public double? TotalCGST
            {
                get { return vhk; }
                set
                {
                    if (Nullable.Equals(vhk, value)) return;
                    vhk = value;
                    OnPropertyChanged("TotalCGST");
                }
            }
            public double? TotalSGST
            {
                get { return vhl; }
                set
                {
                    if (Nullable.Equals(vhl, value)) return;
                    vhl = value;
                    OnPropertyChanged("TotalSGST");
                }
            }
            public double? TotalCess
            {
                get { return vhm; }
                set
                {
                    if (Nullable.Equals(vhm, value)) return;
                    vhm = value;
                    OnPropertyChanged("TotalCess");
                }
            }
            public double? GrossTotal
            {
                get { return vhn; }
                set
                {
                    if (Nullable.Equals(vhn, value)) return;
                    vhn = value;
                    OnPropertyChanged("GrossTotal");
                }
            }
            /// <summary>
            /// TotalLiability is a separate column from GrossTotal. Neither is calculated from the
            /// other in this class.
            /// </summary>
            public double? TotalLiability
            {
                get { return vho; }
                set
                {
                    if (Nullable.Equals(vho, value)) return;
                    vho = value;
                    OnPropertyChanged("TotalLiability");
                }
            }

            /// <summary>
            /// NotMapped properties have no column. Their values exist only in memory and reset to
            /// 0 when the row is loaded again. They are plain double, not nullable, so "not set"
            /// cannot be told apart from 0.
            /// </summary>
            [NotMapped]
            public double TotalItcIgstSetOff
            {
                get { return vhp; }
                set
                {
                    // This is a plain double comparison, unlike the Nullable.Equals used for
                    // mapped columns. NaN never equals itself, so setting NaN raises the event on
                    // every write.
                    if (vhp == value) return;
                    vhp = value;
                    OnPropertyChanged("TotalItcIgstSetOff");
                }
            }
            [NotMapped]
            public double TotalItcCgstSetOff
            {
                get { return vhq; }
                set
                {
                    if (vhq == value) return;
                    vhq = value;
                    OnPropertyChanged("TotalItcCgstSetOff");
                }
            }
            [NotMapped]
            public double TotalItcSgstSetOff
            {
                get { return vhr; }
                set
                {
                    if (vhr == value) return;
                    vhr = value;
                    OnPropertyChanged("TotalItcSgstSetOff");
                }
            }
            [NotMapped]
            public double TotalItcCessSetOff
            {
                get { return vhs; }
                set
                {
                    if (vhs == value) return;
                    vhs = value;
                    OnPropertyChanged("TotalItcCessSetOff");
                }
            }
            /// <summary>
            /// Balance after set-off is held separately from the set-off total. Nothing here keeps
            /// the two in step; the caller sets both.
            /// </summary>
            [NotMapped]
            public double TotalItcIgstBalanceAfterSetOff
            {
                get { return vht; }
                set
                {
                    if (vht == value) return;
                    vht = value;
                    OnPropertyChanged("TotalItcIgstBalanceAfterSetOff");
                }
            }
            [NotMapped]
            public double TotalItcCgstBalanceAfterSetOff
            {
                get { return vhu; }
                set
                {
                    if (vhu == value) return;
                    vhu = value;
                    OnPropertyChanged("TotalItcCgstBalanceAfterSetOff");
                }
            }
            [NotMapped]
            public double TotalItcSgstBalanceAfterSetOff
            {
                get { return vhv; }
                set
                {
                    if (vhv == value) return;
                    vhv = value;
                    OnPropertyChanged("TotalItcSgstBalanceAfterSetOff");
                }
            }
            [NotMapped]
            public double TotalItcCessBalanceAfterSetOff
            {
                get { return vhw; }
                set
                {
                    if (vhw == value) return;
                    vhw = value;
                    OnPropertyChanged("TotalItcCessBalanceAfterSetOff");
                }
            }
            /// <summary>
            /// The amounts used in the return are likewise in memory only. They are recomputed per
            /// session, not read from storage.
            /// </summary>
            [NotMapped]
            public double TotalItcIgstUtilizedInReturn
            {
                get { return vhx; }
                set
                {
                    if (vhx == value) return;
                    vhx = value;
                    OnPropertyChanged("TotalItcIgstUtilizedInReturn");
                }
            }
            [NotMapped]
            public double TotalItcCgstUtilizedInReturn
            {
                get { return vhy; }
                set
                {
                    if (vhy == value) return;
                    vhy = value;
                    OnPropertyChanged("TotalItcCgstUtilizedInReturn");
                }
            }
            [NotMapped]
            public double TotalItcSgstUtilizedInReturn
            {
                get { return vhz; }
                set
                {
                    if (vhz == value) return;
                    vhz = value;
                    OnPropertyChanged("TotalItcSgstUtilizedInReturn");
                }
            }
            [NotMapped]
            public double TotalItcCessUtilizedInReturn
            {
                get { return via; }
                set
                {
                    if (via == value) return;
                    via = value;
                    OnPropertyChanged("TotalItcCessUtilizedInReturn");
                }
            }

            /// <summary>
            /// Explicit add and remove accessors route subscriptions to a private delegate field.
            /// That lets the field itself be marked or handled apart from the event.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { vib += value; }
                remove { vib -= value; }
            }

            /// <summary>
            /// This is virtual so a derived type can hook every change notification in one place.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The delegate is copied to a local first. If the last handler unsubscribes on
                // another thread between the null check and the call, the local copy still holds
                // the list, so no NullReferenceException is thrown.
                PropertyChangedEventHandler handler = vib;
                if (handler != null)
                    handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
