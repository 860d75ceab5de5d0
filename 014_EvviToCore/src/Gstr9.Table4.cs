using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Threading;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.CompilerServices;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {

        public partial class Table4DetailsOfAdvInOutDuringFyTaxPayable : INotifyPropertyChanged
        {
            private double? aaed;
            private double? aaeg;
            private double? aaeh;
            private double? aaei;
            private double? aaej;
            private double? aaek;
            private double? aael;
            private double? aaem;
            private double? aaen;
            private double? aaeo;
            private double? aaep;
            private double? aady;
            private double? aaeq;
            private double? aaer;
            private double? aaes;
            private double? aaet;
            private double? aaeu;
            private double? aaev;
            private double? aaew;
            private double? aaex;
            private double? aaey;
            private double? aaez;
            private double? aafa;
            private double? aafb;
            private double? aafc;
            private double? aafd;
            private double? aafe;
            private double? aaff;
            private double? aadz;
            private double? aafg;
            private double? aafh;
            private double? aafi;
            private double? aafj;
            private double? aafk;
            private double? aafl;
            private double? aafm;
            private double? aafn;
            private double? aafo;
            private double? aafp;
            private double? aafq;
            private double? aafr;
            private double? aaea;
            private double? aafs;
            private double? aaft;
            private double? aafu;
            private double? aafv;
            private double? aafw;
            private double? aafx;
            private double? aafy;
            private double? aafz;
            private double? aaga;
            private double? aagb;
            private double? aagc;
            private double? aagd;
            private string aage;
            private string aagf;
            [NonSerialized] private PropertyChangedEventHandler aagg;
            private double? aaec;

            /// <summary>
            /// DefaultValue is only metadata read by designers and serializers. It does not
            /// initialise the field, so the property reads null until something assigns it. The
            /// attribute holds an int 0 while the property is double?, so a consumer comparing the
            /// two by type may not treat a stored 0.0 as the default.
            /// </summary>
            [DefaultValue(0)]
            public double? SezTaxableValue
            {
                get { return aady; }
                set
                {
                    // Object.Equals boxes both nullable values. Two nulls count as equal, and null
                    // against a number does not. Double.Equals treats NaN as equal to NaN and 0.0
                    // as equal to -0.0, so neither case raises an event. Any other difference
                    // raises one, even one as small as 5 against 5.0000001. Setting the same value
                    // again raises nothing, which stops feedback loops with two-way bindings.
                    if (System.Object.Equals(aady, value))
                        return;
                    // The field is assigned before the event is raised, so a handler reading the
                    // property already sees the new value.
                    aady = value;
                    // The name string has to stay in step with the property name if the property
                    // is renamed. Listeners match on this text.
                    OnPropertyChanged("SezTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? SezIgst
            {
                get { return aadz; }
                set
                {
                    // Same equality rule as SezTaxableValue: no event for equal values, nulls or
                    // NaN.
                    if (System.Object.Equals(aadz, value))
                        return;
                    aadz = value;
                    OnPropertyChanged("SezIgst");
                }
            }

            [DefaultValue(0)]
            public double? SezCess
            {
                get { return aaea; }
                set
                {
                    // Same rule; a zero replacing null still notifies, since null and 0 are not
                    // equal.
                    if (System.Object.Equals(aaea, value))
                        return;
                    aaea = value;
                    OnPropertyChanged("SezCess");
                }
            }

            [DefaultValue(0)]
            public double? DeemedExportTaxableValue
            {
                get { return deemedExportTaxableValue; }
                set
                {
                    if (System.Object.Equals(deemedExportTaxableValue, value))
                        return;
                    deemedExportTaxableValue = value;
                    OnPropertyChanged("DeemedExportTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? DeemedExportCgst
            {
                get { return aaec; }
                set
                {
                    if (System.Object.Equals(aaec, value))
                        return;
                    aaec = value;
                    OnPropertyChanged("DeemedExportCgst");
                }
            }

            [DefaultValue(0)]
            public double? DeemedExportSgst
            {
                get { return aaed; }
                set
                {
                    if (System.Object.Equals(aaed, value))
                        return;
                    aaed = value;
                    OnPropertyChanged("DeemedExportSgst");
                }
            }

            [DefaultValue(0)]
            public double? DeemedExportIgst
            {
                get { return deemedExportIgst; }
                set
                {
                    if (System.Object.Equals(deemedExportIgst, value))
                        return;
                    deemedExportIgst = value;
                    OnPropertyChanged("DeemedExportIgst");
                }
            }

            [DefaultValue(0)]
            public double? DeemedExportCess
            {
                get { return deemedExportCess; }
                set
                {
                    if (System.Object.Equals(deemedExportCess, value))
                        return;
                    deemedExportCess = value;
                    OnPropertyChanged("DeemedExportCess");
                }
            }

            [DefaultValue(0)]
            public double? AdvTaxTaxableValue
            {
                get { return aaeg; }
                set
                {
                    if (System.Object.Equals(aaeg, value))
                        return;
                    aaeg = value;
                    OnPropertyChanged("AdvTaxTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? AdvTaxCgst
            {
                get { return aaeh; }
                set
                {
                    if (System.Object.Equals(aaeh, value))
                        return;
                    aaeh = value;
                    OnPropertyChanged("AdvTaxCgst");
                }
            }

            [DefaultValue(0)]
            public double? AdvTaxSgst
            {
                get { return aaei; }
                set
                {
                    if (System.Object.Equals(aaei, value))
                        return;
                    aaei = value;
                    OnPropertyChanged("AdvTaxSgst");
                }
            }

            [DefaultValue(0)]
            public double? AdvTaxIgst
            {
                get { return aaej; }
                set
                {
                    if (System.Object.Equals(aaej, value))
                        return;
                    aaej = value;
                    OnPropertyChanged("AdvTaxIgst");
                }
            }

            [DefaultValue(0)]
            public double? AdvTaxCess
            {
                get { return aaek; }
                set
                {
                    if (System.Object.Equals(aaek, value))
                        return;
                    aaek = value;
                    OnPropertyChanged("AdvTaxCess");
                }
            }

            [DefaultValue(0)]
            public double? ReverseChargTaxableValue
            {
                get { return aael; }
                set
                {
                    if (System.Object.Equals(aael, value))
                        return;
                    aael = value;
                    OnPropertyChanged("ReverseChargTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? ReverseChargCgst
            {
                get { return aaem; }
                set
                {
                    if (System.Object.Equals(aaem, value))
                        return;
                    aaem = value;
                    OnPropertyChanged("ReverseChargCgst");
                }
            }

            [DefaultValue(0)]
            public double? ReverseChargSgst
            {
                get { return aaen; }
                set
                {
                    if (System.Object.Equals(aaen, value))
                        return;
                    aaen = value;
                    OnPropertyChanged("ReverseChargSgst");
                }
            }

            [DefaultValue(0)]
            public double? ReverseChargIgst
            {
                get { return aaeo; }
                set
                {
                    if (System.Object.Equals(aaeo, value))
                        return;
                    aaeo = value;
                    OnPropertyChanged("ReverseChargIgst");
                }
            }

            [DefaultValue(0)]
            public double? ReverseChargCess
            {
                get { return aaep; }
                set
                {
                    if (System.Object.Equals(aaep, value))
                        return;
                    aaep = value;
                    OnPropertyChanged("ReverseChargCess");
                }
            }

            [DefaultValue(0)]
            public double? EcomTaxableValue
            {
                get { return aaeq; }
                set
                {
                    if (System.Object.Equals(aaeq, value))
                        return;
                    aaeq = value;
                    OnPropertyChanged("EcomTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? EcomCgst
            {
                get { return aaer; }
                set
                {
                    if (System.Object.Equals(aaer, value))
                        return;
                    aaer = value;
                    OnPropertyChanged("EcomCgst");
                }
            }

            [DefaultValue(0)]
            public double? EcomSgst
            {
                get { return aaes; }
                set
                {
                    if (System.Object.Equals(aaes, value))
                        return;
                    aaes = value;
                    OnPropertyChanged("EcomSgst");
                }
            }

            [DefaultValue(0)]
            public double? EcomIgst
            {
                get { return aaet; }
                set
                {
                    if (System.Object.Equals(aaet, value))
                        return;
                    aaet = value;
                    OnPropertyChanged("EcomIgst");
                }
            }

            [DefaultValue(0)]
            public double? EcomCess
            {
                get { return aaeu; }
                set
                {
                    if (System.Object.Equals(aaeu, value))
                        return;
                    aaeu = value;
                    OnPropertyChanged("EcomCess");
                }
            }

            /// <summary>
            /// This subtotal is stored, not computed here. Changing a part such as SezTaxableValue
            /// does not update it, and nothing in this class keeps the two in agreement. Whoever
            /// sets the parts must also set the subtotal.
            /// </summary>
            [DefaultValue(0)]
            public double? SubTotalAtoGTaxableValue
            {
                get { return aaev; }
                set
                {
                    if (System.Object.Equals(aaev, value))
                        return;
                    aaev = value;
                    OnPropertyChanged("SubTotalAtoGTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalAtoGCgst
            {
                get { return aaew; }
                set
                {
                    if (System.Object.Equals(aaew, value))
                        return;
                    aaew = value;
                    OnPropertyChanged("SubTotalAtoGCgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalAtoGSgst
            {
                get { return aaex; }
                set
                {
                    if (System.Object.Equals(aaex, value))
                        return;
                    aaex = value;
                    OnPropertyChanged("SubTotalAtoGSgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalAtoGIgst
            {
                get { return aaey; }
                set
                {
                    if (System.Object.Equals(aaey, value))
                        return;
                    aaey = value;
                    OnPropertyChanged("SubTotalAtoGIgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalAtoGCess
            {
                get { return aaez; }
                set
                {
                    if (System.Object.Equals(aaez, value))
                        return;
                    aaez = value;
                    OnPropertyChanged("SubTotalAtoGCess");
                }
            }

            /// <summary>
            /// This property carries no DefaultValue attribute, unlike its neighbours. Tools that
            /// read that attribute treat it differently from the other columns, for example when
            /// deciding whether to write a zero out.
            /// </summary>
            public double? CreditNoteTaxableValue
            {
                get { return aafa; }
                set
                {
                    // Same rule; a value of null is allowed and notifies when it replaces a
                    // number.
                    if (System.Object.Equals(aafa, value))
                        return;
                    aafa = value;
                    OnPropertyChanged("CreditNoteTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? CreditNoteCgst
            {
                get { return aafb; }
                set
                {
                    if (System.Object.Equals(aafb, value))
                        return;
                    aafb = value;
                    OnPropertyChanged("CreditNoteCgst");
                }
            }

            [DefaultValue(0)]
            public double? CreditNoteSgst
            {
                get { return aafc; }
                set
                {
                    if (System.Object.Equals(aafc, value))
                        return;
                    aafc = value;
                    OnPropertyChanged("CreditNoteSgst");
                }
            }

            [DefaultValue(0)]
            public double? CreditNoteIgst
            {
                get { return aafd; }
                set
                {
                    if (System.Object.Equals(aafd, value))
                        return;
                    aafd = value;
                    OnPropertyChanged("CreditNoteIgst");
                }
            }

            [DefaultValue(0)]
            public double? CreditNoteCess
            {
                get { return aafe; }
                set
                {
                    if (System.Object.Equals(aafe, value))
                        return;
                    aafe = value;
                    OnPropertyChanged("CreditNoteCess");
                }
            }

            [DefaultValue(0)]
            public double? DebitNoteTaxableValue
            {
                get { return aaff; }
                set
                {
                    if (System.Object.Equals(aaff, value))
                        return;
                    aaff = value;
                    OnPropertyChanged("DebitNoteTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? DebitNoteCgst
            {
                get { return aafg; }
                set
                {
                    if (System.Object.Equals(aafg, value))
                        return;
                    aafg = value;
                    OnPropertyChanged("DebitNoteCgst");
                }
            }

            [DefaultValue(0)]
            public double? DebitNoteSgst
            {
                get { return aafh; }
                set
                {
                    if (System.Object.Equals(aafh, value))
                        return;
                    aafh = value;
                    OnPropertyChanged("DebitNoteSgst");
                }
            }

            [DefaultValue(0)]
            public double? DebitNoteIgst
            {
                get { return aafi; }
                set
                {
                    if (System.Object.Equals(aafi, value))
                        return;
                    aafi = value;
                    OnPropertyChanged("DebitNoteIgst");
                }
            }

            [DefaultValue(0)]
            public double? DebitNoteCess
            {
                get { return aafj; }
                set
                {
                    if (System.Object.Equals(aafj, value))
                        return;
                    aafj = value;
                    OnPropertyChanged("DebitNoteCess");
                }
            }

            [DefaultValue(0)]
            public double? PositiveAmendmentTaxableValue
            {
                get { return aafk; }
                set
                {
                    if (System.Object.Equals(aafk, value))
                        return;
                    aafk = value;
                    OnPropertyChanged("PositiveAmendmentTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? PositiveAmendmentCgst
            {
                get { return aafl; }
                set
                {
                    if (System.Object.Equals(aafl, value))
                        return;
                    aafl = value;
                    OnPropertyChanged("PositiveAmendmentCgst");
                }
            }

            [DefaultValue(0)]
            public double? PositiveAmendmentSgst
            {
                get { return aafm; }
                set
                {
                    if (System.Object.Equals(aafm, value))
                        return;
                    aafm = value;
                    OnPropertyChanged("PositiveAmendmentSgst");
                }
            }

            [DefaultValue(0)]
            public double? PositiveAmendmentIgst
            {
                get { return aafn; }
                set
                {
                    if (System.Object.Equals(aafn, value))
                        return;
                    aafn = value;
                    OnPropertyChanged("PositiveAmendmentIgst");
                }
            }

            [DefaultValue(0)]
            public double? PositiveAmendmentCess
            {
                get { return aafo; }
                set
                {
                    if (System.Object.Equals(aafo, value))
                        return;
                    aafo = value;
                    OnPropertyChanged("PositiveAmendmentCess");
                }
            }

            [DefaultValue(0)]
            public double? NegativeAmendmentTaxableValue
            {
                get { return aafp; }
                set
                {
                    if (System.Object.Equals(aafp, value))
                        return;
                    aafp = value;
                    OnPropertyChanged("NegativeAmendmentTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? NegativeAmendmentCgst
            {
                get { return aafq; }
                set
                {
                    if (System.Object.Equals(aafq, value))
                        return;
                    aafq = value;
                    OnPropertyChanged("NegativeAmendmentCgst");
                }
            }

            [DefaultValue(0)]
            public double? NegativeAmendmentSgst
            {
                get { return aafr; }
                set
                {
                    if (System.Object.Equals(aafr, value))
                        return;
                    aafr = value;
                    OnPropertyChanged("NegativeAmendmentSgst");
                }
            }

            [DefaultValue(0)]
            public double? NegativeAmendmentIgst
            {
                get { return aafs; }
                set
                {
                    if (System.Object.Equals(aafs, value))
                        return;
                    aafs = value;
                    OnPropertyChanged("NegativeAmendmentIgst");
                }
            }

            [DefaultValue(0)]
            public double? NegativeAmendmentCess
            {
                get { return aaft; }
                set
                {
                    if (System.Object.Equals(aaft, value))
                        return;
                    aaft = value;
                    OnPropertyChanged("NegativeAmendmentCess");
                }
            }

            /// <summary>
            /// Stored like the first subtotal. Credit and debit notes and amendments feed it only
            /// if the caller does that sum.
            /// </summary>
            [DefaultValue(0)]
            public double? SubTotalItoLTaxableValue
            {
                get { return aafu; }
                set
                {
                    if (System.Object.Equals(aafu, value))
                        return;
                    aafu = value;
                    OnPropertyChanged("SubTotalItoLTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalItoLCgst
            {
                get { return aafv; }
                set
                {
                    if (System.Object.Equals(aafv, value))
                        return;
                    aafv = value;
                    OnPropertyChanged("SubTotalItoLCgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalItoLSgst
            {
                get { return aafw; }
                set
                {
                    if (System.Object.Equals(aafw, value))
                        return;
                    aafw = value;
                    OnPropertyChanged("SubTotalItoLSgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalItoLIgst
            {
                get { return aafx; }
                set
                {
                    if (System.Object.Equals(aafx, value))
                        return;
                    aafx = value;
                    OnPropertyChanged("SubTotalItoLIgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalItoLCess
            {
                get { return aafy; }
                set
                {
                    if (System.Object.Equals(aafy, value))
                        return;
                    aafy = value;
                    OnPropertyChanged("SubTotalItoLCess");
                }
            }

            /// <summary>
            /// Also a stored value. This class does not combine the two subtotals into it, so it
            /// can disagree with them if only one side is updated.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalSuppliesAndAdvanceTaxableValue
            {
                get { return aafz; }
                set
                {
                    if (System.Object.Equals(aafz, value))
                        return;
                    aafz = value;
                    OnPropertyChanged("TotalSuppliesAndAdvanceTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? TotalSuppliesAndAdvanceCgst
            {
                get { return aaga; }
                set
                {
                    if (System.Object.Equals(aaga, value))
                        return;
                    aaga = value;
                    OnPropertyChanged("TotalSuppliesAndAdvanceCgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalSuppliesAndAdvanceSgst
            {
                get { return aagb; }
                set
                {
                    if (System.Object.Equals(aagb, value))
                        return;
                    aagb = value;
                    OnPropertyChanged("TotalSuppliesAndAdvanceSgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalSuppliesAndAdvanceIgst
            {
                get { return aagc; }
                set
                {
                    if (System.Object.Equals(aagc, value))
                        return;
                    aagc = value;
                    OnPropertyChanged("TotalSuppliesAndAdvanceIgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalSuppliesAndAdvanceCess
            {
                get { return aagd; }
                set
                {
                    if (System.Object.Equals(aagd, value))
                        return;
                    aagd = value;
                    OnPropertyChanged("TotalSuppliesAndAdvanceCess");
                }
            }
            /// <summary>
            /// Kept beside the figures so a row can carry the outcome of a failed check or
            /// submission. Setting it raises PropertyChanged like any figure, so bound screens can
            /// show the message.
            /// </summary>
            public string ErrorMessage
            {
                get { return aage; }
                set
                {
                    // Comparison is ordinal, so a change in letter case alone raises an event.
                    // Null and an empty string count as different values, so switching between
                    // them notifies.
                    if (System.String.Equals(aage, value, System.StringComparison.Ordinal))
                        return;
                    aage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
            /// <summary>
            /// Stored as text, not a number, so codes with letters or leading zeros keep their
            /// exact form. The same ordinal rule applies as for ErrorMessage.
            /// </summary>
            public string ErrorCode
            {
                get { return aagf; }
                set
                {
                    if (System.String.Equals(aagf, value, System.StringComparison.Ordinal))
                        return;
                    aagf = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// Subscription is lock-free. Each add or remove builds a new delegate from the
            /// snapshot and publishes it only if aagg still holds that snapshot. If another thread
            /// changed aagg in between, CompareExchange returns the newer value and the loop
            /// retries with it. This way no concurrent subscription is lost, and neither thread
            /// needs a lock.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Handlers are kept in the single multicast delegate aagg, and every property
                // setter raises through it.
                add
                {
                    PropertyChangedEventHandler current = aagg;
                    PropertyChangedEventHandler expected;
                    do
                    {
                        expected = current;
                        // Delegate.Combine never changes the delegates passed in; it returns a new
                        // one. That is why the snapshot stays valid for the comparison below. With
                        // an empty list (null), it simply returns value.
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(expected, value);
                        // CompareExchange returns what aagg held before the call. The write
                        // happened only when that equals expected, so the loop ends exactly when
                        // this thread's combined delegate was stored.
                        current = Interlocked.CompareExchange(ref aagg, combined, expected);
                    } while (current != expected);
                }
                // Mirrors add. Unsubscribing during a raise does not stop that raise, because it
                // uses the copy it already took.
                remove
                {
                    PropertyChangedEventHandler current = aagg;
                    PropertyChangedEventHandler expected;
                    do
                    {
                        expected = current;
                        // Delegate.Remove takes off the last matching occurrence only. A handler
                        // added twice needs two removes. Removing a handler that was never added
                        // leaves the list as it was, and removing the last one gives null.
                        PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(expected, value);
                        // Same retry rule as in add. A lost race means aagg was changed by another
                        // thread, so the removal is redone on the newer list.
                        current = Interlocked.CompareExchange(ref aagg, reduced, expected);
                    } while (current != expected);
                }
            }

            /// <summary>
            /// Virtual so a derived class can add work on every change, such as recomputing totals.
            /// An override that skips this base call stops all notifications. The name passed in
            /// must match the property name exactly, or bound screens will not refresh that field.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // The handler list is copied to a local before the null check. If another thread
                // removes the last subscriber between the check and the call, the local still
                // holds the old delegate, so the call cannot hit null.
                PropertyChangedEventHandler handler = aagg;
                // Handlers run synchronously on the thread that set the property. An exception in
                // a handler propagates out of the setter, after the backing field has already been
                // changed.
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }

    }
}
