using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    public partial class GSTR3B
    {
        #region ITC component classes
        public partial class Form3BOffsetLiabilityPanelModel : INotifyPropertyChanged
        {
            /// <summary>
            /// DefaultValue(0) is only metadata for designers and serializers. It never assigns the
            /// backing field, so a new instance reads null until a value is set or loaded. Code
            /// that sums these columns has to treat null as zero itself.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstAdjNegativeLiabilityOfPrevPeriod
            {
                get { return vbp; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and a null and a number as
                    // different, so clearing an already empty value raises no event. Assigning 0
                    // to a null field does raise one. Double equality applies, so 0.0 and -0.0
                    // count as the same, and NaN counts as equal to NaN here.
                    if (Nullable.Equals(vbp, value))
                    {
                        return;
                    }
                    vbp = value;
                    // The name passed here must match the property name exactly. Bindings and
                    // listeners that filter on PropertyChangedEventArgs.PropertyName will miss a
                    // misspelt string without any error. The same rule holds for every setter
                    // below.
                    OnPropertyChanged("CgstAdjNegativeLiabilityOfPrevPeriod");
                }
            }
            /// <summary>
            /// Notification fires only on a real change, so a listener that recomputes totals is
            /// not re-entered when it writes back the same value.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstNetPayable
            {
                get { return vbq; }
                set
                {
                    if (Nullable.Equals(vbq, value))
                    {
                        return;
                    }
                    vbq = value;
                    OnPropertyChanged("CgstNetPayable");
                }
            }
            [DefaultValue(0)]
            public double? CgstUtilizeCashCgst
            {
                get { return vbr; }
                set
                {
                    if (Nullable.Equals(vbr, value))
                    {
                        return;
                    }
                    vbr = value;
                    OnPropertyChanged("CgstUtilizeCashCgst");
                }
            }

            /// <summary>
            /// IGST tax credit applied against the CGST liability is kept apart from CGST credit
            /// applied against it, so the two sources can be summed or checked separately.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstUtilizeItcIgst
            {
                get { return vbs; }
                set
                {
                    if (Nullable.Equals(vbs, value))
                    {
                        return;
                    }
                    vbs = value;
                    OnPropertyChanged("CgstUtilizeItcIgst");
                }
            }


            [DefaultValue(0)]
            public double? CgstUtilizeItcCgst
            {
                get { return vbt; }
                set
                {
                    if (Nullable.Equals(vbt, value))
                    {
                        return;
                    }
                    vbt = value;
                    OnPropertyChanged("CgstUtilizeItcCgst");
                }
            }


            [DefaultValue(0)]
            public double? SgstPayable
            {
                get { return vbu; }
                set
                {
                    if (Nullable.Equals(vbu, value))
                    {
                        return;
                    }
                    vbu = value;
                    OnPropertyChanged("SgstPayable");
                }
            }

            [DefaultValue(0)]
            public double? SgstAdjNegativeLiabilityOfPrevPeriod
            {
                get { return vbv; }
                set
                {
                    if (Nullable.Equals(vbv, value))
                    {
                        return;
                    }
                    vbv = value;
                    OnPropertyChanged("SgstAdjNegativeLiabilityOfPrevPeriod");
                }
            }
            [DefaultValue(0)]
            public double? SgstNetPayable
            {
                get { return vbw; }
                set
                {
                    if (Nullable.Equals(vbw, value))
                    {
                        return;
                    }
                    vbw = value;
                    OnPropertyChanged("SgstNetPayable");
                }
            }

            [DefaultValue(0)]
            public double? SgstUtilizeCashSgst
            {
                get { return vbx; }
                set
                {
                    if (Nullable.Equals(vbx, value))
                    {
                        return;
                    }
                    vbx = value;
                    OnPropertyChanged("SgstUtilizeCashSgst");
                }
            }
            /// <summary>
            /// SGST mirrors CGST: cash, IGST credit and SGST credit are kept as separate
            /// utilisation columns.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstUtilizeItcIgst
            {
                get { return vby; }
                set
                {
                    if (Nullable.Equals(vby, value))
                    {
                        return;
                    }
                    vby = value;
                    OnPropertyChanged("SgstUtilizeItcIgst");
                }
            }

            [DefaultValue(0)]
            public double? SgstUtilizeItcSgst
            {
                get { return vbz; }
                set
                {
                    if (Nullable.Equals(vbz, value))
                    {
                        return;
                    }
                    vbz = value;
                    OnPropertyChanged("SgstUtilizeItcSgst");
                }
            }

            [DefaultValue(0)]
            public double? CessPayable
            {
                get { return vca; }
                set
                {
                    if (Nullable.Equals(vca, value))
                    {
                        return;
                    }
                    vca = value;
                    OnPropertyChanged("CessPayable");
                }
            }

            [DefaultValue(0)]
            public double? CessAdjNegativeLiabilityOfPrevPeriod
            {
                get { return vcb; }
                set
                {
                    if (Nullable.Equals(vcb, value))
                    {
                        return;
                    }
                    vcb = value;
                    OnPropertyChanged("CessAdjNegativeLiabilityOfPrevPeriod");
                }
            }
            [DefaultValue(0)]
            public double? CessNetPayable
            {
                get { return vcc; }
                set
                {
                    if (Nullable.Equals(vcc, value))
                    {
                        return;
                    }
                    vcc = value;
                    OnPropertyChanged("CessNetPayable");
                }
            }
            [DefaultValue(0)]
            public double? CessUtilizeCashCess
            {
                get { return vcd; }
                set
                {
                    if (Nullable.Equals(vcd, value))
                    {
                        return;
                    }
                    vcd = value;
                    OnPropertyChanged("CessUtilizeCashCess");
                }
            }

            /// <summary>
            /// Cess has only cash and cess credit utilisation columns, with no cross-head credit
            /// column.
            /// </summary>
            [DefaultValue(0)]
            public double? CessUtilizeItcCess
            {
                get { return vce; }
                set
                {
                    if (Nullable.Equals(vce, value))
                    {
                        return;
                    }
                    vce = value;
                    OnPropertyChanged("CessUtilizeItcCess");
                }
            }

            /// <summary>
            /// Interest and fee columns exist only as Payable and UtilizeCash pairs for each head.
            /// There are no tax credit utilisation columns for them in this table.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPayableInterest
            {
                get { return vcf; }
                set
                {
                    if (Nullable.Equals(vcf, value))
                    {
                        return;
                    }
                    vcf = value;
                    OnPropertyChanged("IgstPayableInterest");
                }
            }

            [DefaultValue(0)]
            public double? IgstUtilizeCashInterest
            {
                get { return vcg; }
                set
                {
                    if (Nullable.Equals(vcg, value))
                    {
                        return;
                    }
                    vcg = value;
                    OnPropertyChanged("IgstUtilizeCashInterest");
                }
            }

            [DefaultValue(0)]
            public double? IgstPayableFee
            {
                get { return vch; }
                set
                {
                    if (Nullable.Equals(vch, value))
                    {
                        return;
                    }
                    vch = value;
                    OnPropertyChanged("IgstPayableFee");
                }
            }
            [DefaultValue(0)]
            public double? IgstUtilizeCashFee
            {
                get { return vci; }
                set
                {
                    if (Nullable.Equals(vci, value))
                    {
                        return;
                    }
                    vci = value;
                    OnPropertyChanged("IgstUtilizeCashFee");
                }
            }


            [DefaultValue(0)]
            public double? CgstPayableInterest
            {
                get { return vcj; }
                set
                {
                    if (Nullable.Equals(vcj, value))
                    {
                        return;
                    }
                    vcj = value;
                    OnPropertyChanged("CgstPayableInterest");
                }
            }

            [DefaultValue(0)]
            public double? CgstUtilizeCashInterest
            {
                get { return vck; }
                set
                {
                    if (Nullable.Equals(vck, value))
                    {
                        return;
                    }
                    vck = value;
                    OnPropertyChanged("CgstUtilizeCashInterest");
                }
            }

            [DefaultValue(0)]
            public double? CgstPayableFee
            {
                get { return vcl; }
                set
                {
                    if (Nullable.Equals(vcl, value))
                    {
                        return;
                    }
                    vcl = value;
                    OnPropertyChanged("CgstPayableFee");
                }
            }
            [DefaultValue(0)]
            public double? CgstUtilizeCashFee
            {
                get { return vcm; }
                set
                {
                    if (Nullable.Equals(vcm, value))
                    {
                        return;
                    }
                    vcm = value;
                    OnPropertyChanged("CgstUtilizeCashFee");
                }
            }


            [DefaultValue(0)]
            public double? SgstPayableInterest
            {
                get { return vcn; }
                set
                {
                    if (Nullable.Equals(vcn, value))
                    {
                        return;
                    }
                    vcn = value;
                    OnPropertyChanged("SgstPayableInterest");
                }
            }
            [DefaultValue(0)]
            public double? SgstUtilizeCashInterest
            {
                get { return vco; }
                set
                {
                    if (Nullable.Equals(vco, value))
                    {
                        return;
                    }
                    vco = value;
                    OnPropertyChanged("SgstUtilizeCashInterest");
                }
            }
            [DefaultValue(0)]
            public double? SgstPayableFee
            {
                get { return vcp; }
                set
                {
                    if (Nullable.Equals(vcp, value))
                    {
                        return;
                    }
                    vcp = value;
                    OnPropertyChanged("SgstPayableFee");
                }
            }
            [DefaultValue(0)]
            public double? SgstUtilizeCashFee
            {
                get { return vcq; }
                set
                {
                    if (Nullable.Equals(vcq, value))
                    {
                        return;
                    }
                    vcq = value;
                    OnPropertyChanged("SgstUtilizeCashFee");
                }
            }


            [DefaultValue(0)]
            public double? CessPayableInterest
            {
                get { return vcr; }
                set
                {
                    if (Nullable.Equals(vcr, value))
                    {
                        return;
                    }
                    vcr = value;
                    OnPropertyChanged("CessPayableInterest");
                }
            }
            [DefaultValue(0)]
            public double? CessUtilizeCashInterest
            {
                get { return vcs; }
                set
                {
                    if (Nullable.Equals(vcs, value))
                    {
                        return;
                    }
                    vcs = value;
                    OnPropertyChanged("CessUtilizeCashInterest");
                }
            }
            [DefaultValue(0)]
            public double? CessPayableFee
            {
                get { return vct; }
                set
                {
                    if (Nullable.Equals(vct, value))
                    {
                        return;
                    }
                    vct = value;
                    OnPropertyChanged("CessPayableFee");
                }
            }
            [DefaultValue(0)]
            public double? CessUtilizeCashFee
            {
                get { return vcu; }
                set
                {
                    if (Nullable.Equals(vcu, value))
                    {
                        return;
                    }
                    vcu = value;
                    OnPropertyChanged("CessUtilizeCashFee");
                }
            }

            #region Non-Mapped Columns

            /// <summary>
            /// The NotMapped totals are never written to or read from the table. After a reload
            /// from the database they are null until something recomputes them, so nothing should
            /// persist or compare against them as stored figures.
            /// </summary>
            [DefaultValue(0), NotMapped]
            public double? TotalIGST
            {
                get { return vcv; }
                set
                {
                    if (Nullable.Equals(vcv, value))
                    {
                        return;
                    }
                    vcv = value;
                    OnPropertyChanged("TotalIGST");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalCGST
            {
                get { return vcw; }
                set
                {
                    if (Nullable.Equals(vcw, value))
                    {
                        return;
                    }
                    vcw = value;
                    OnPropertyChanged("TotalCGST");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalSGST
            {
                get { return vcx; }
                set
                {
                    if (Nullable.Equals(vcx, value))
                    {
                        return;
                    }
                    vcx = value;
                    OnPropertyChanged("TotalSGST");
                }
            }
            [DefaultValue(0), NotMapped]
            public double? TotalCess
            {
                get { return vcy; }
                set
                {
                    if (Nullable.Equals(vcy, value))
                    {
                        return;
                    }
                    vcy = value;
                    OnPropertyChanged("TotalCess");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalInterest
            {
                get { return vcz; }
                set
                {
                    if (Nullable.Equals(vcz, value))
                    {
                        return;
                    }
                    vcz = value;
                    OnPropertyChanged("TotalInterest");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalLateFees
            {
                get { return vda; }
                set
                {
                    if (Nullable.Equals(vda, value))
                    {
                        return;
                    }
                    vda = value;
                    OnPropertyChanged("TotalLateFees");
                }
            }

            /// <summary>
            /// The TotalRev group, like TotalBal and the plain Total group, is filled by whatever
            /// builds the screen. This class never derives one total from the others, so setting a
            /// component does not refresh any total.
            /// </summary>
            [DefaultValue(0), NotMapped]
            public double? TotalRevIGST
            {
                get { return vdb; }
                set
                {
                    if (Nullable.Equals(vdb, value))
                    {
                        return;
                    }
                    vdb = value;
                    OnPropertyChanged("TotalRevIGST");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalRevCGST
            {
                get { return vdc; }
                set
                {
                    if (Nullable.Equals(vdc, value))
                    {
                        return;
                    }
                    vdc = value;
                    OnPropertyChanged("TotalRevCGST");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalRevSGST
            {
                get { return vdd; }
                set
                {
                    if (Nullable.Equals(vdd, value))
                    {
                        return;
                    }
                    vdd = value;
                    OnPropertyChanged("TotalRevSGST");
                }
            }
            [DefaultValue(0), NotMapped]
            public double? TotalRevCess
            {
                get { return vde; }
                set
                {
                    if (Nullable.Equals(vde, value))
                    {
                        return;
                    }
                    vde = value;
                    OnPropertyChanged("TotalRevCess");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalRevInterest
            {
                get { return vdf; }
                set
                {
                    if (Nullable.Equals(vdf, value))
                    {
                        return;
                    }
                    vdf = value;
                    OnPropertyChanged("TotalRevInterest");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalRevLateFees
            {
                get { return vdg; }
                set
                {
                    if (Nullable.Equals(vdg, value))
                    {
                        return;
                    }
                    vdg = value;
                    OnPropertyChanged("TotalRevLateFees");
                }
            }

            /// <summary>
            /// The TotalBal totals follow the same rule as the other non-mapped totals. They are
            /// set from outside and raise their own change event, and they are not kept in step
            /// with the mapped columns.
            /// </summary>
            [DefaultValue(0), NotMapped]
            public double? TotalBalIGSTPayable
            {
                get { return vdh; }
                set
                {
                    if (Nullable.Equals(vdh, value))
                    {
                        return;
                    }
                    vdh = value;
                    OnPropertyChanged("TotalBalIGSTPayable");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalBalCGSTPayable
            {
                get { return vdi; }
                set
                {
                    if (Nullable.Equals(vdi, value))
                    {
                        return;
                    }
                    vdi = value;
                    OnPropertyChanged("TotalBalCGSTPayable");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalBalSGSTPayable
            {
                get { return vdj; }
                set
                {
                    if (Nullable.Equals(vdj, value))
                    {
                        return;
                    }
                    vdj = value;
                    OnPropertyChanged("TotalBalSGSTPayable");
                }
            }
            [DefaultValue(0), NotMapped]
            public double? TotalBalCessPayable
            {
                get { return vdk; }
                set
                {
                    if (Nullable.Equals(vdk, value))
                    {
                        return;
                    }
                    vdk = value;
                    OnPropertyChanged("TotalBalCessPayable");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalBalInterestPayable
            {
                get { return vdl; }
                set
                {
                    if (Nullable.Equals(vdl, value))
                    {
                        return;
                    }
                    vdl = value;
                    OnPropertyChanged("TotalBalInterestPayable");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalBalLateFeesPayable
            {
                get { return vdm; }
                set
                {
                    if (Nullable.Equals(vdm, value))
                    {
                        return;
                    }
                    vdm = value;
                    OnPropertyChanged("TotalBalLateFeesPayable");
                }
            }
            #endregion

            /// <summary>
            /// The event is declared with explicit accessors over the vdn delegate field, and
            /// OnPropertyChanged reads that same field. Subscriptions added here are therefore the
            /// ones invoked when a property changes.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                add { vdn += value; }
                remove { vdn -= value; }
            }

            /// <summary>
            /// Raises PropertyChanged for the given name. The handler is copied into a local first,
            /// so a subscriber removed on another thread between the null check and the call cannot
            /// cause a null dereference. Subclasses may override it to add side effects, and every
            /// setter in this class goes through it.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                PropertyChangedEventHandler handler = vdn;
                if (handler != null)
                {
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        #region ITC Components of balance at the end of previous tax period
        [Table("FormGstr3bITCCashBalanceDetails")]
        public partial class ITCCashBalanceDetails : INotifyPropertyChanged
        {
            private int _itcCashId;
            /// <summary>
            /// Key marks this as the primary key for Entity Framework. A change from another value
            /// still raises a notification, like any other property.
            /// </summary>
            [Key]
            public int ITCCashID
            {
                get { return _itcCashId; }
                set
                {
                    if (_itcCashId == value)
                    {
                        return;
                    }
                    _itcCashId = value;
                    OnPropertyChanged("ITCCashID");
                }
            }

            private int _gstr3BId;
            /// <summary>
            /// Required applies to a non-nullable int, which always has a value. An unset id of 0
            /// passes this check, so linking to a real return depends on the caller setting it.
            /// </summary>
            [Required]
            public int Gstr3BId
            {
                get { return _gstr3BId; }
                set
                {
                    if (_gstr3BId == value)
                    {
                        return;
                    }
                    _gstr3BId = value;
                    OnPropertyChanged("Gstr3BId");
                }
            }


            private string _gSTIN;
            public string GSTIN
            {
                get { return _gSTIN; }
                set
                {
                    // String == compares ordinally and is case-sensitive, so a GSTIN that differs
                    // only in letter case counts as a change and raises the event.
                    if (_gSTIN == value)
                    {
                        return;
                    }
                    _gSTIN = value;
                    OnPropertyChanged("GSTIN");
                }
            }

            private string _balanceAsOnDate;
            /// <summary>
            /// The date is kept as a string, so no format is enforced and no date is parsed here.
            /// Comparisons are on the text, not on the calendar date.
            /// </summary>
            public string BalanceAsOnDate
            {
                get { return _balanceAsOnDate; }
                set
                {
                    if (_balanceAsOnDate == value)
                    {
                        return;
                    }
                    _balanceAsOnDate = value;
                    OnPropertyChanged("BalanceAsOnDate");
                }
            }
        }
        #endregion
    }
}
