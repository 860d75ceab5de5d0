/*
 * Holds two nested model classes of GSTR3B that carry amounts and balance details for data binding
 * and storage. Form3BOffsetLiabilityPanelModel exposes nullable double amounts per tax head, split
 * into payable, prior-period negative liability adjustment, net payable, cash and credit
 * utilization, interest and fee, plus blocks of totals that are left out of database mapping.
 * ITCCashBalanceDetails is an entity mapped to a named table, keyed by an integer id and tied to a
 * return by Gstr3BId. In both classes every setter ignores a value equal to the stored one;
 * otherwise it stores the new value and then raises PropertyChanged with the property's own name,
 * so listeners hear only of real changes.
 */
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
            /// DefaultValue(0) is metadata for designers, serializers and similar readers, and the
            /// attribute itself assigns nothing at construction. Any starting value therefore comes
            /// from the backing field, not from this attribute, and the same holds for every
            /// double? property in this class.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstAdjNegativeLiabilityOfPrevPeriod
            {
                // The getter returns the stored value untouched, null included, so consumers must
                // handle null as well as numbers.
                get { return _cgstAdjNegativeLiabilityOfPrevPeriod; }
                set
                {
                    // Nullable.Equals treats two nulls as equal, a null and any number as
                    // different, and two numbers by double.Equals. Setting null over null, or 5
                    // over 5, returns early with no event, while setting 0 over null raises one.
                    // double.Equals also counts NaN as equal to NaN and 0.0 as equal to -0.0, so
                    // neither of those repeats is announced.
                    if (Nullable.Equals(_cgstAdjNegativeLiabilityOfPrevPeriod, value))
                    {
                        return;
                    }
                    // The field is written before OnPropertyChanged runs, so a handler that reads
                    // CgstAdjNegativeLiabilityOfPrevPeriod during the event already sees the new
                    // value.
                    _cgstAdjNegativeLiabilityOfPrevPeriod = value;
                    // The name string must match the property name exactly, because listeners such
                    // as data bindings match it against property names. A renamed property with a
                    // stale string would stop updating them, and the compiler would not report it.
                    OnPropertyChanged("CgstAdjNegativeLiabilityOfPrevPeriod");
                }
            }
            /// <summary>
            /// No range or sign check is made, so a negative, NaN or null amount is stored and
            /// announced like any other. Any limits have to be enforced by whoever sets the value.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstNetPayable
            {
                get { return _cgstNetPayable; }
                set
                {
                    if (Nullable.Equals(_cgstNetPayable, value))
                    {
                        return;
                    }
                    _cgstNetPayable = value;
                    OnPropertyChanged("CgstNetPayable");
                }
            }
            /// <summary>
            /// CgstUtilizeCashCgst, CgstUtilizeItcIgst and CgstUtilizeItcCgst are independent
            /// fields. Each setter here touches only its own field, so changing a utilization
            /// amount does not update CgstNetPayable or any total; the caller must recompute
            /// dependent values.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstUtilizeCashCgst
            {
                get { return _cgstUtilizeCashCgst; }
                set
                {
                    if (Nullable.Equals(_cgstUtilizeCashCgst, value))
                    {
                        return;
                    }
                    _cgstUtilizeCashCgst = value;
                    OnPropertyChanged("CgstUtilizeCashCgst");
                }
            }

            [DefaultValue(0)]
            public double? CgstUtilizeItcIgst
            {
                get { return _cgstUtilizeItcIgst; }
                set
                {
                    if (Nullable.Equals(_cgstUtilizeItcIgst, value))
                    {
                        return;
                    }
                    _cgstUtilizeItcIgst = value;
                    OnPropertyChanged("CgstUtilizeItcIgst");
                }
            }


            [DefaultValue(0)]
            public double? CgstUtilizeItcCgst
            {
                get { return _cgstUtilizeItcCgst; }
                set
                {
                    if (Nullable.Equals(_cgstUtilizeItcCgst, value))
                    {
                        return;
                    }
                    _cgstUtilizeItcCgst = value;
                    OnPropertyChanged("CgstUtilizeItcCgst");
                }
            }


            /// <summary>
            /// The SGST properties repeat the CGST set, with SgstPayable added, and follow the same
            /// compare, store and notify steps. A change to that pattern has to be made in each
            /// setter separately.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstPayable
            {
                get { return _sgstPayable; }
                set
                {
                    if (Nullable.Equals(_sgstPayable, value))
                    {
                        return;
                    }
                    _sgstPayable = value;
                    OnPropertyChanged("SgstPayable");
                }
            }

            [DefaultValue(0)]
            public double? SgstAdjNegativeLiabilityOfPrevPeriod
            {
                get { return _sgstAdjNegativeLiabilityOfPrevPeriod; }
                set
                {
                    if (Nullable.Equals(_sgstAdjNegativeLiabilityOfPrevPeriod, value))
                    {
                        return;
                    }
                    _sgstAdjNegativeLiabilityOfPrevPeriod = value;
                    OnPropertyChanged("SgstAdjNegativeLiabilityOfPrevPeriod");
                }
            }
            [DefaultValue(0)]
            public double? SgstNetPayable
            {
                get { return _sgstNetPayable; }
                set
                {
                    if (Nullable.Equals(_sgstNetPayable, value))
                    {
                        return;
                    }
                    _sgstNetPayable = value;
                    OnPropertyChanged("SgstNetPayable");
                }
            }

            [DefaultValue(0)]
            public double? SgstUtilizeCashSgst
            {
                get { return _sgstUtilizeCashSgst; }
                set
                {
                    if (Nullable.Equals(_sgstUtilizeCashSgst, value))
                    {
                        return;
                    }
                    _sgstUtilizeCashSgst = value;
                    OnPropertyChanged("SgstUtilizeCashSgst");
                }
            }
            /// <summary>
            /// Like CgstUtilizeItcIgst, this value is stored on its own; no setter in this class
            /// adjusts one from the other.
            /// </summary>
            [DefaultValue(0)]
            public double? SgstUtilizeItcIgst
            {
                get { return _sgstUtilizeItcIgst; }
                set
                {
                    if (Nullable.Equals(_sgstUtilizeItcIgst, value))
                    {
                        return;
                    }
                    _sgstUtilizeItcIgst = value;
                    OnPropertyChanged("SgstUtilizeItcIgst");
                }
            }

            [DefaultValue(0)]
            public double? SgstUtilizeItcSgst
            {
                get { return _sgstUtilizeItcSgst; }
                set
                {
                    if (Nullable.Equals(_sgstUtilizeItcSgst, value))
                    {
                        return;
                    }
                    _sgstUtilizeItcSgst = value;
                    OnPropertyChanged("SgstUtilizeItcSgst");
                }
            }

            /// <summary>
            /// The Cess properties have cash and credit utilization entries but no IGST-credit
            /// entry, unlike the CGST and SGST blocks. The setter pattern is otherwise unchanged.
            /// </summary>
            [DefaultValue(0)]
            public double? CessPayable
            {
                get { return _cessPayable; }
                set
                {
                    if (Nullable.Equals(_cessPayable, value))
                    {
                        return;
                    }
                    _cessPayable = value;
                    OnPropertyChanged("CessPayable");
                }
            }

            [DefaultValue(0)]
            public double? CessAdjNegativeLiabilityOfPrevPeriod
            {
                get { return _cessAdjNegativeLiabilityOfPrevPeriod; }
                set
                {
                    if (Nullable.Equals(_cessAdjNegativeLiabilityOfPrevPeriod, value))
                    {
                        return;
                    }
                    _cessAdjNegativeLiabilityOfPrevPeriod = value;
                    OnPropertyChanged("CessAdjNegativeLiabilityOfPrevPeriod");
                }
            }
            [DefaultValue(0)]
            public double? CessNetPayable
            {
                get { return _cessNetPayable; }
                set
                {
                    if (Nullable.Equals(_cessNetPayable, value))
                    {
                        return;
                    }
                    _cessNetPayable = value;
                    OnPropertyChanged("CessNetPayable");
                }
            }
            /// <summary>
            /// Cash and credit utilization for Cess are kept as two fields, and their sum is not
            /// checked against CessNetPayable or CessPayable.
            /// </summary>
            [DefaultValue(0)]
            public double? CessUtilizeCashCess
            {
                get { return _cessUtilizeCashCess; }
                set
                {
                    if (Nullable.Equals(_cessUtilizeCashCess, value))
                    {
                        return;
                    }
                    _cessUtilizeCashCess = value;
                    OnPropertyChanged("CessUtilizeCashCess");
                }
            }

            [DefaultValue(0)]
            public double? CessUtilizeItcCess
            {
                get { return _cessUtilizeItcCess; }
                set
                {
                    if (Nullable.Equals(_cessUtilizeItcCess, value))
                    {
                        return;
                    }
                    _cessUtilizeItcCess = value;
                    OnPropertyChanged("CessUtilizeItcCess");
                }
            }

            /// <summary>
            /// Interest and fee amounts come as payable and cash-utilization pairs for each of
            /// IGST, CGST, SGST and Cess. Each pair is two separate stored values, and nothing here
            /// keeps the utilized amount at or below the payable one.
            /// </summary>
            [DefaultValue(0)]
            public double? IgstPayableInterest
            {
                get { return _igstPayableInterest; }
                set
                {
                    if (Nullable.Equals(_igstPayableInterest, value))
                    {
                        return;
                    }
                    _igstPayableInterest = value;
                    OnPropertyChanged("IgstPayableInterest");
                }
            }

            [DefaultValue(0)]
            public double? IgstUtilizeCashInterest
            {
                get { return _igstUtilizeCashInterest; }
                set
                {
                    if (Nullable.Equals(_igstUtilizeCashInterest, value))
                    {
                        return;
                    }
                    _igstUtilizeCashInterest = value;
                    OnPropertyChanged("IgstUtilizeCashInterest");
                }
            }

            [DefaultValue(0)]
            public double? IgstPayableFee
            {
                get { return _igstPayableFee; }
                set
                {
                    if (Nullable.Equals(_igstPayableFee, value))
                    {
                        return;
                    }
                    _igstPayableFee = value;
                    OnPropertyChanged("IgstPayableFee");
                }
            }
            [DefaultValue(0)]
            public double? IgstUtilizeCashFee
            {
                get { return _igstUtilizeCashFee; }
                set
                {
                    if (Nullable.Equals(_igstUtilizeCashFee, value))
                    {
                        return;
                    }
                    _igstUtilizeCashFee = value;
                    OnPropertyChanged("IgstUtilizeCashFee");
                }
            }


            /// <summary>
            /// The CGST interest and fee pair repeats the IGST pair. Because each setter raises
            /// only its own name, a view that shows a sum of these values must listen for each of
            /// them.
            /// </summary>
            [DefaultValue(0)]
            public double? CgstPayableInterest
            {
                get { return _cgstPayableInterest; }
                set
                {
                    if (Nullable.Equals(_cgstPayableInterest, value))
                    {
                        return;
                    }
                    _cgstPayableInterest = value;
                    OnPropertyChanged("CgstPayableInterest");
                }
            }

            [DefaultValue(0)]
            public double? CgstUtilizeCashInterest
            {
                get { return _cgstUtilizeCashInterest; }
                set
                {
                    if (Nullable.Equals(_cgstUtilizeCashInterest, value))
                    {
                        return;
                    }
                    _cgstUtilizeCashInterest = value;
                    OnPropertyChanged("CgstUtilizeCashInterest");
                }
            }

            [DefaultValue(0)]
            public double? CgstPayableFee
            {
                get { return _cgstPayableFee; }
                set
                {
                    if (Nullable.Equals(_cgstPayableFee, value))
                    {
                        return;
                    }
                    _cgstPayableFee = value;
                    OnPropertyChanged("CgstPayableFee");
                }
            }
            [DefaultValue(0)]
            public double? CgstUtilizeCashFee
            {
                get { return _cgstUtilizeCashFee; }
                set
                {
                    if (Nullable.Equals(_cgstUtilizeCashFee, value))
                    {
                        return;
                    }
                    _cgstUtilizeCashFee = value;
                    OnPropertyChanged("CgstUtilizeCashFee");
                }
            }


            [DefaultValue(0)]
            public double? SgstPayableInterest
            {
                get { return _sgstPayableInterest; }
                set
                {
                    if (Nullable.Equals(_sgstPayableInterest, value))
                    {
                        return;
                    }
                    _sgstPayableInterest = value;
                    OnPropertyChanged("SgstPayableInterest");
                }
            }
            [DefaultValue(0)]
            public double? SgstUtilizeCashInterest
            {
                get { return _sgstUtilizeCashInterest; }
                set
                {
                    if (Nullable.Equals(_sgstUtilizeCashInterest, value))
                    {
                        return;
                    }
                    _sgstUtilizeCashInterest = value;
                    OnPropertyChanged("SgstUtilizeCashInterest");
                }
            }
            [DefaultValue(0)]
            public double? SgstPayableFee
            {
                get { return _sgstPayableFee; }
                set
                {
                    if (Nullable.Equals(_sgstPayableFee, value))
                    {
                        return;
                    }
                    _sgstPayableFee = value;
                    OnPropertyChanged("SgstPayableFee");
                }
            }
            [DefaultValue(0)]
            public double? SgstUtilizeCashFee
            {
                get { return _sgstUtilizeCashFee; }
                set
                {
                    if (Nullable.Equals(_sgstUtilizeCashFee, value))
                    {
                        return;
                    }
                    _sgstUtilizeCashFee = value;
                    OnPropertyChanged("SgstUtilizeCashFee");
                }
            }


            [DefaultValue(0)]
            public double? CessPayableInterest
            {
                get { return _cessPayableInterest; }
                set
                {
                    if (Nullable.Equals(_cessPayableInterest, value))
                    {
                        return;
                    }
                    _cessPayableInterest = value;
                    OnPropertyChanged("CessPayableInterest");
                }
            }
            [DefaultValue(0)]
            public double? CessUtilizeCashInterest
            {
                get { return _cessUtilizeCashInterest; }
                set
                {
                    if (Nullable.Equals(_cessUtilizeCashInterest, value))
                    {
                        return;
                    }
                    _cessUtilizeCashInterest = value;
                    OnPropertyChanged("CessUtilizeCashInterest");
                }
            }
            [DefaultValue(0)]
            public double? CessPayableFee
            {
                get { return _cessPayableFee; }
                set
                {
                    if (Nullable.Equals(_cessPayableFee, value))
                    {
                        return;
                    }
                    _cessPayableFee = value;
                    OnPropertyChanged("CessPayableFee");
                }
            }
            [DefaultValue(0)]
            public double? CessUtilizeCashFee
            {
                get { return _cessUtilizeCashFee; }
                set
                {
                    if (Nullable.Equals(_cessUtilizeCashFee, value))
                    {
                        return;
                    }
                    _cessUtilizeCashFee = value;
                    OnPropertyChanged("CessUtilizeCashFee");
                }
            }

            #region Non-Mapped Columns

            /// <summary>
            /// NotMapped tells the data-annotation mapper to leave this property out of the table.
            /// TotalIGST and every other property in this region is therefore not persisted and
            /// will not come back when the entity is reloaded from the database, unlike the
            /// properties above, which carry no such attribute.
            /// </summary>
            [DefaultValue(0), NotMapped]
            public double? TotalIGST
            {
                get { return _totalIGST; }
                set
                {
                    // Change notification still applies here: these values are excluded from
                    // storage, not from binding, so setting them updates bound views.
                    if (Nullable.Equals(_totalIGST, value))
                    {
                        return;
                    }
                    _totalIGST = value;
                    OnPropertyChanged("TotalIGST");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalCGST
            {
                get { return _totalCGST; }
                set
                {
                    if (Nullable.Equals(_totalCGST, value))
                    {
                        return;
                    }
                    _totalCGST = value;
                    OnPropertyChanged("TotalCGST");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalSGST
            {
                get { return _totalSGST; }
                set
                {
                    if (Nullable.Equals(_totalSGST, value))
                    {
                        return;
                    }
                    _totalSGST = value;
                    OnPropertyChanged("TotalSGST");
                }
            }
            [DefaultValue(0), NotMapped]
            public double? TotalCess
            {
                get { return _totalCess; }
                set
                {
                    if (Nullable.Equals(_totalCess, value))
                    {
                        return;
                    }
                    _totalCess = value;
                    OnPropertyChanged("TotalCess");
                }
            }

            /// <summary>
            /// TotalInterest and TotalLateFees group amounts by charge type rather than by head.
            /// Each is still a single stored value with no link to the per-head interest and fee
            /// fields above.
            /// </summary>
            [DefaultValue(0), NotMapped]
            public double? TotalInterest
            {
                get { return _totalInterest; }
                set
                {
                    if (Nullable.Equals(_totalInterest, value))
                    {
                        return;
                    }
                    _totalInterest = value;
                    OnPropertyChanged("TotalInterest");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalLateFees
            {
                get { return _totalLateFees; }
                set
                {
                    if (Nullable.Equals(_totalLateFees, value))
                    {
                        return;
                    }
                    _totalLateFees = value;
                    OnPropertyChanged("TotalLateFees");
                }
            }

            /// <summary>
            /// The Rev totals form a second set parallel to the Total set, covering the same six
            /// groups: IGST, CGST, SGST, Cess, interest and late fees. They are separate fields, so
            /// filling one set leaves the other unchanged.
            /// </summary>
            [DefaultValue(0), NotMapped]
            public double? TotalRevIGST
            {
                get { return _totalRevIGST; }
                set
                {
                    if (Nullable.Equals(_totalRevIGST, value))
                    {
                        return;
                    }
                    _totalRevIGST = value;
                    OnPropertyChanged("TotalRevIGST");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalRevCGST
            {
                get { return _totalRevCGST; }
                set
                {
                    if (Nullable.Equals(_totalRevCGST, value))
                    {
                        return;
                    }
                    _totalRevCGST = value;
                    OnPropertyChanged("TotalRevCGST");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalRevSGST
            {
                get { return _totalRevSGST; }
                set
                {
                    if (Nullable.Equals(_totalRevSGST, value))
                    {
                        return;
                    }
                    _totalRevSGST = value;
                    OnPropertyChanged("TotalRevSGST");
                }
            }
            [DefaultValue(0), NotMapped]
            public double? TotalRevCess
            {
                get { return _totalRevCess; }
                set
                {
                    if (Nullable.Equals(_totalRevCess, value))
                    {
                        return;
                    }
                    _totalRevCess = value;
                    OnPropertyChanged("TotalRevCess");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalRevInterest
            {
                get { return _totalRevInterest; }
                set
                {
                    if (Nullable.Equals(_totalRevInterest, value))
                    {
                        return;
                    }
                    _totalRevInterest = value;
                    OnPropertyChanged("TotalRevInterest");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalRevLateFees
            {
                get { return _totalRevLateFees; }
                set
                {
                    if (Nullable.Equals(_totalRevLateFees, value))
                    {
                        return;
                    }
                    _totalRevLateFees = value;
                    OnPropertyChanged("TotalRevLateFees");
                }
            }

            /// <summary>
            /// The TotalBal properties are a third parallel set of six. Nothing in these setters
            /// derives one set from another, so each TotalBal value holds exactly what was last
            /// assigned.
            /// </summary>
            [DefaultValue(0), NotMapped]
            public double? TotalBalIGSTPayable
            {
                get { return _totalBalIGSTPayable; }
                set
                {
                    if (Nullable.Equals(_totalBalIGSTPayable, value))
                    {
                        return;
                    }
                    _totalBalIGSTPayable = value;
                    OnPropertyChanged("TotalBalIGSTPayable");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalBalCGSTPayable
            {
                get { return _totalBalCGSTPayable; }
                set
                {
                    if (Nullable.Equals(_totalBalCGSTPayable, value))
                    {
                        return;
                    }
                    _totalBalCGSTPayable = value;
                    OnPropertyChanged("TotalBalCGSTPayable");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalBalSGSTPayable
            {
                get { return _totalBalSGSTPayable; }
                set
                {
                    if (Nullable.Equals(_totalBalSGSTPayable, value))
                    {
                        return;
                    }
                    _totalBalSGSTPayable = value;
                    OnPropertyChanged("TotalBalSGSTPayable");
                }
            }
            [DefaultValue(0), NotMapped]
            public double? TotalBalCessPayable
            {
                get { return _totalBalCessPayable; }
                set
                {
                    if (Nullable.Equals(_totalBalCessPayable, value))
                    {
                        return;
                    }
                    _totalBalCessPayable = value;
                    OnPropertyChanged("TotalBalCessPayable");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalBalInterestPayable
            {
                get { return _totalBalInterestPayable; }
                set
                {
                    if (Nullable.Equals(_totalBalInterestPayable, value))
                    {
                        return;
                    }
                    _totalBalInterestPayable = value;
                    OnPropertyChanged("TotalBalInterestPayable");
                }
            }

            [DefaultValue(0), NotMapped]
            public double? TotalBalLateFeesPayable
            {
                get { return _totalBalLateFeesPayable; }
                set
                {
                    if (Nullable.Equals(_totalBalLateFeesPayable, value))
                    {
                        return;
                    }
                    _totalBalLateFeesPayable = value;
                    OnPropertyChanged("TotalBalLateFeesPayable");
                }
            }
            #endregion

            /// <summary>
            /// The event is declared with explicit accessors over the _propertyChanged delegate field, and
            /// OnPropertyChanged reads that same field. Subscriptions added here are therefore the
            /// ones invoked when a property changes.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Adding with += builds a new multicast delegate and stores it in
                // _propertyChanged. The same handler added twice is invoked twice per change.
                add { _propertyChanged += value; }
                // Removing with -= drops only the last occurrence of that handler. Removing a
                // handler that was never added leaves the field unchanged, and removing the last
                // one sets it to null, which OnPropertyChanged checks for.
                remove { _propertyChanged -= value; }
            }

            /// <summary>
            /// Virtual, so a derived class can extend what happens on a change while the setters
            /// keep calling it by name. An override that skips the base call stops the event from
            /// firing.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The field is copied into a local first, so a handler removed on another thread
                // between the null check and the call cannot turn the call into a null
                // dereference. The snapshot may still invoke a handler that was removed just then.
                PropertyChangedEventHandler handler = _propertyChanged;
                // With no subscribers the field is null and the method does nothing, so setters
                // cost only the comparison and assignment before any listener attaches.
                if (handler != null)
                {
                    // Handlers run synchronously on the caller's thread, inside the property
                    // setter. An exception thrown by a handler propagates out of the setter after
                    // the field has already been changed.
                    handler(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        #endregion

        #region ITC Components of balance at the end of previous tax period
        [Table("FormGstr3bITCCashBalanceDetails")]
        public partial class ITCCashBalanceDetails : INotifyPropertyChanged
        {
            /// <summary>
            /// Backing field for the key. It has no initializer, so a new instance reports
            /// ITCCashID as 0 until an id is assigned.
            /// </summary>
            private int _itcCashId;
            /// <summary>
            /// Key marks ITCCashID as the primary key of the FormGstr3bITCCashBalanceDetails table.
            /// </summary>
            [Key]
            public int ITCCashID
            {
                get { return _itcCashId; }
                set
                {
                    // Plain integer comparison, so assigning the current id raises no event. The
                    // first assignment of 0 on a new instance is also silent, because the field
                    // already holds 0.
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
            /// Required on a non-nullable int adds no runtime check, since an int always has a
            /// value. A Gstr3BId of 0 passes this validation.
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


            /// <summary>
            /// GSTIN is kept as a plain string, and this setter checks neither its format nor its
            /// length.
            /// </summary>
            private string _gSTIN;
            public string GSTIN
            {
                get { return _gSTIN; }
                set
                {
                    // String == compares by ordinal value, and null equals only null. Setting
                    // identical text again is silent, while text that differs only in letter case
                    // raises the event, and so does replacing null with any string.
                    if (_gSTIN == value)
                    {
                        return;
                    }
                    _gSTIN = value;
                    OnPropertyChanged("GSTIN");
                }
            }

            /// <summary>
            /// BalanceAsOnDate holds the date as text and nothing here parses it, so any ordering
            /// or range check on dates must convert it first.
            /// </summary>
            private string _balanceAsOnDate;
            public string BalanceAsOnDate
            {
                get { return _balanceAsOnDate; }
                set
                {
                    // As with GSTIN, the comparison is by exact text, so two spellings of the same
                    // date count as a change and raise the event.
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
