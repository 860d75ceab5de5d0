using System;
using System.ComponentModel;
using EvviTo.Core;
using EvviTo.API;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace EvviTo.Core
{
    public partial class Gstr9 : INotifyPropertyChanged
    {
        // TABLE 6 : DETAILS OF ITC AVAILED DURING THE FINANCIAL YEAR

        public partial class Table6DetailsOfItcAvailedDuringFY : INotifyPropertyChanged
        {
            private double? aaia;
            private double? aaib;
            private double? aaic;
            private double? aaid;
            private double? aaie;
            private double? aaif;
            private double? aaig;
            private double? aaih;
            private double? aaii;
            private double? aaij;
            private double? aaik;
            private double? aail;
            private double? aaim;
            private double? aain;
            private double? aaio;
            private double? aaip;
            private double? aaiq;
            private double? aair;
            private double? aais;
            private double? aait;
            private double? aaiu;
            private double? aaiv;
            private double? aaiw;
            private double? aaix;
            private double? aaiy;
            private double? aaiz;
            private double? aaja;
            private double? aajb;
            private double? aajc;
            private double? aajd;
            private double? aaje;
            private double? aahx;
            private double? aajf;
            private double? aajg;
            private double? aajh;
            private double? aaji;
            private double? aajj;
            private double? aajk;
            private double? aajl;
            private double? aajm;
            private double? aajn;
            private double? aajo;
            private double? aajp;
            private double? aajq;
            private double? aajr;
            private double? aahy;
            private double? aajs;
            private double? aajt;
            private double? aaju;
            private double? aajv;
            private double? aajw;
            private double? aajx;
            private double? aajy;
            private double? aajz;
            private double? aaka;
            private double? aahz;
            private double? aakb;
            private double? aakc;
            private double? aakd;
            private double? aake;
            private double? aakf;
            private double? aakg;
            private double? aakh;
            private double? aaki;
            /// <summary>
            /// DefaultValue(0) is only metadata for designers and serializers. It does not set the
            /// backing field, so a new instance reads null here until something assigns a value.
            /// </summary>
            [DefaultValue(0)]
            public double? NetItcFYCess
            {
                // The getter returns the stored value exactly as it is. Nothing is rounded or
                // computed on read, so null stays null and never turns into 0.
                get { return _netItcFYCess; }
                set
                {
                    // Nullable.Equals treats two nulls as equal and compares non-null values with
                    // double.Equals. Assigning the same value again therefore raises no event.
                    // Under double.Equals, NaN equals NaN, so a repeated NaN is also skipped. A
                    // change from null to 0 counts as a change and does notify.
                    if (Nullable.Equals(_netItcFYCess, value))
                        return;
                    // The field is written before the event fires, so a handler that reads the
                    // property back sees the new value.
                    _netItcFYCess = value;
                    // The name passed here must match the property name exactly. Bindings compare
                    // it as a string, so renaming the property without renaming this literal
                    // silently breaks change updates.
                    OnPropertyChanged("NetItcFYCess");
                }
            }

            /// <summary>
            /// Every property below follows the same pattern: compare, return early if nothing
            /// changed, store, then notify. Keep that order in any new property so that no event
            /// fires for a no-op and handlers never see a stale value.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppNonRchrgInputsCgst
            {
                get { return aahx; }
                set
                {
                    // With the early return, writing back an unchanged value, for example on a
                    // reload that copies every column, raises nothing. This also keeps bindings
                    // from looping when a handler writes the same value back.
                    if (Nullable.Equals(aahx, value))
                        return;
                    aahx = value;
                    // Each property raises only its own name. No sum or subtotal property is
                    // notified when a component changes.
                    OnPropertyChanged("SuppNonRchrgInputsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgInputsSgst
            {
                get { return aahy; }
                set
                {
                    if (Nullable.Equals(aahy, value))
                        return;
                    aahy = value;
                    OnPropertyChanged("SuppNonRchrgInputsSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgInputsIgst
            {
                get { return aahz; }
                set
                {
                    if (Nullable.Equals(aahz, value))
                        return;
                    aahz = value;
                    OnPropertyChanged("SuppNonRchrgInputsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgInputsCess
            {
                get { return aaia; }
                set
                {
                    if (Nullable.Equals(aaia, value))
                        return;
                    aaia = value;
                    OnPropertyChanged("SuppNonRchrgInputsCess");
                }
            }

            /// <summary>
            /// Capital goods rows carry all four heads, CGST, SGST, IGST and cess, in the same
            /// order as the inputs rows above.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppNonRchrgCapitalGoodsCgst
            {
                get { return aaib; }
                set
                {
                    if (Nullable.Equals(aaib, value))
                        return;
                    aaib = value;
                    OnPropertyChanged("SuppNonRchrgCapitalGoodsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgCapitalGoodsSgst
            {
                get { return aaic; }
                set
                {
                    if (Nullable.Equals(aaic, value))
                        return;
                    aaic = value;
                    OnPropertyChanged("SuppNonRchrgCapitalGoodsSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgCapitalGoodsIgst
            {
                get { return aaid; }
                set
                {
                    if (Nullable.Equals(aaid, value))
                        return;
                    aaid = value;
                    OnPropertyChanged("SuppNonRchrgCapitalGoodsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgCapitalGoodsCess
            {
                get { return aaie; }
                set
                {
                    if (Nullable.Equals(aaie, value))
                        return;
                    aaie = value;
                    OnPropertyChanged("SuppNonRchrgCapitalGoodsCess");
                }
            }

            /// <summary>
            /// Input services rows complete the non-reverse-charge group. That group has three
            /// kinds, inputs, capital goods and input services, each with four heads, for twelve
            /// properties in all.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppNonRchrgInputServicesCgst
            {
                get { return aaif; }
                set
                {
                    if (Nullable.Equals(aaif, value))
                        return;
                    aaif = value;
                    OnPropertyChanged("SuppNonRchrgInputServicesCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgInputServicesSgst
            {
                get { return aaig; }
                set
                {
                    if (Nullable.Equals(aaig, value))
                        return;
                    aaig = value;
                    OnPropertyChanged("SuppNonRchrgInputServicesSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgInputServicesIgst
            {
                get { return aaih; }
                set
                {
                    if (Nullable.Equals(aaih, value))
                        return;
                    aaih = value;
                    OnPropertyChanged("SuppNonRchrgInputServicesIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppNonRchrgInputServicesCess
            {
                get { return aaii; }
                set
                {
                    if (Nullable.Equals(aaii, value))
                        return;
                    aaii = value;
                    OnPropertyChanged("SuppNonRchrgInputServicesCess");
                }
            }

            /// <summary>
            /// The reverse-charge rows for unregistered suppliers repeat the same three kinds and
            /// four heads as the non-reverse-charge rows. They are stored separately and are never
            /// merged with them here.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppRchrgUnregInputsCgst
            {
                get { return aaij; }
                set
                {
                    if (Nullable.Equals(aaij, value))
                        return;
                    aaij = value;
                    OnPropertyChanged("SuppRchrgUnregInputsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputsSgst
            {
                get { return aaik; }
                set
                {
                    if (Nullable.Equals(aaik, value))
                        return;
                    aaik = value;
                    OnPropertyChanged("SuppRchrgUnregInputsSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputsIgst
            {
                get { return aail; }
                set
                {
                    if (Nullable.Equals(aail, value))
                        return;
                    aail = value;
                    OnPropertyChanged("SuppRchrgUnregInputsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputsCess
            {
                get { return aaim; }
                set
                {
                    if (Nullable.Equals(aaim, value))
                        return;
                    aaim = value;
                    OnPropertyChanged("SuppRchrgUnregInputsCess");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregCapitalGoodsCgst
            {
                get { return aain; }
                set
                {
                    if (Nullable.Equals(aain, value))
                        return;
                    aain = value;
                    OnPropertyChanged("SuppRchrgUnregCapitalGoodsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregCapitalGoodsSgst
            {
                get { return aaio; }
                set
                {
                    if (Nullable.Equals(aaio, value))
                        return;
                    aaio = value;
                    OnPropertyChanged("SuppRchrgUnregCapitalGoodsSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregCapitalGoodsIgst
            {
                get { return aaip; }
                set
                {
                    if (Nullable.Equals(aaip, value))
                        return;
                    aaip = value;
                    OnPropertyChanged("SuppRchrgUnregCapitalGoodsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregCapitalGoodsCess
            {
                get { return aaiq; }
                set
                {
                    if (Nullable.Equals(aaiq, value))
                        return;
                    aaiq = value;
                    OnPropertyChanged("SuppRchrgUnregCapitalGoodsCess");
                }
            }

            /// <summary>
            /// Input services under reverse charge from unregistered suppliers keep the same
            /// four-head layout as the kinds above.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppRchrgUnregInputServicesCgst
            {
                get { return aair; }
                set
                {
                    if (Nullable.Equals(aair, value))
                        return;
                    aair = value;
                    OnPropertyChanged("SuppRchrgUnregInputServicesCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputServicesSgst
            {
                get { return aais; }
                set
                {
                    if (Nullable.Equals(aais, value))
                        return;
                    aais = value;
                    OnPropertyChanged("SuppRchrgUnregInputServicesSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputServicesIgst
            {
                get { return aait; }
                set
                {
                    if (Nullable.Equals(aait, value))
                        return;
                    aait = value;
                    OnPropertyChanged("SuppRchrgUnregInputServicesIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgUnregInputServicesCess
            {
                get { return aaiu; }
                set
                {
                    if (Nullable.Equals(aaiu, value))
                        return;
                    aaiu = value;
                    OnPropertyChanged("SuppRchrgUnregInputServicesCess");
                }
            }

            /// <summary>
            /// The reverse-charge rows for registered suppliers are a separate set of twelve
            /// values. Setting one of them does not change the matching unregistered row.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppRchrgRegInputsCgst
            {
                get { return aaiv; }
                set
                {
                    if (Nullable.Equals(aaiv, value))
                        return;
                    aaiv = value;
                    OnPropertyChanged("SuppRchrgRegInputsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputsSgst
            {
                get { return aaiw; }
                set
                {
                    if (Nullable.Equals(aaiw, value))
                        return;
                    aaiw = value;
                    OnPropertyChanged("SuppRchrgRegInputsSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputsIgst
            {
                get { return aaix; }
                set
                {
                    if (Nullable.Equals(aaix, value))
                        return;
                    aaix = value;
                    OnPropertyChanged("SuppRchrgRegInputsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputsCess
            {
                get { return aaiy; }
                set
                {
                    if (Nullable.Equals(aaiy, value))
                        return;
                    aaiy = value;
                    OnPropertyChanged("SuppRchrgRegInputsCess");
                }
            }

            /// <summary>
            /// Capital goods from registered suppliers under reverse charge follow the same
            /// compare, store and notify order.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppRchrgRegCapitalGoodsCgst
            {
                get { return aaiz; }
                set
                {
                    if (Nullable.Equals(aaiz, value))
                        return;
                    aaiz = value;
                    OnPropertyChanged("SuppRchrgRegCapitalGoodsCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegCapitalGoodsSgst
            {
                get { return aaja; }
                set
                {
                    if (Nullable.Equals(aaja, value))
                        return;
                    aaja = value;
                    OnPropertyChanged("SuppRchrgRegCapitalGoodsSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegCapitalGoodsIgst
            {
                get { return aajb; }
                set
                {
                    if (Nullable.Equals(aajb, value))
                        return;
                    aajb = value;
                    OnPropertyChanged("SuppRchrgRegCapitalGoodsIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegCapitalGoodsCess
            {
                get { return aajc; }
                set
                {
                    if (Nullable.Equals(aajc, value))
                        return;
                    aajc = value;
                    OnPropertyChanged("SuppRchrgRegCapitalGoodsCess");
                }
            }

            /// <summary>
            /// Input services from registered suppliers under reverse charge close the
            /// reverse-charge block.
            /// </summary>
            [DefaultValue(0)]
            public double? SuppRchrgRegInputServicesCgst
            {
                get { return aajd; }
                set
                {
                    if (Nullable.Equals(aajd, value))
                        return;
                    aajd = value;
                    OnPropertyChanged("SuppRchrgRegInputServicesCgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputServicesSgst
            {
                get { return aaje; }
                set
                {
                    if (Nullable.Equals(aaje, value))
                        return;
                    aaje = value;
                    OnPropertyChanged("SuppRchrgRegInputServicesSgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputServicesIgst
            {
                get { return aajf; }
                set
                {
                    if (Nullable.Equals(aajf, value))
                        return;
                    aajf = value;
                    OnPropertyChanged("SuppRchrgRegInputServicesIgst");
                }
            }

            [DefaultValue(0)]
            public double? SuppRchrgRegInputServicesCess
            {
                get { return aajg; }
                set
                {
                    if (Nullable.Equals(aajg, value))
                        return;
                    aajg = value;
                    OnPropertyChanged("SuppRchrgRegInputServicesCess");
                }
            }

            /// <summary>
            /// Import rows have only an IGST and a cess property. This type has no CGST or SGST
            /// member for imports, so code that walks all four heads per row has to skip them here.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfGoodsInputsIgst
            {
                get { return aajh; }
                set
                {
                    if (Nullable.Equals(aajh, value))
                        return;
                    aajh = value;
                    OnPropertyChanged("ImportOfGoodsInputsIgst");
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsInputsCess
            {
                get { return aaji; }
                set
                {
                    if (Nullable.Equals(aaji, value))
                        return;
                    aaji = value;
                    OnPropertyChanged("ImportOfGoodsInputsCess");
                }
            }

            /// <summary>
            /// Imported capital goods also carry only IGST and cess.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfGoodsCapitalGoodsIgst
            {
                get { return aajj; }
                set
                {
                    if (Nullable.Equals(aajj, value))
                        return;
                    aajj = value;
                    OnPropertyChanged("ImportOfGoodsCapitalGoodsIgst");
                }
            }

            [DefaultValue(0)]
            public double? ImportOfGoodsCapitalGoodsCess
            {
                get { return aajk; }
                set
                {
                    if (Nullable.Equals(aajk, value))
                        return;
                    aajk = value;
                    OnPropertyChanged("ImportOfGoodsCapitalGoodsCess");
                }
            }

            /// <summary>
            /// Import of services likewise has only IGST and cess.
            /// </summary>
            [DefaultValue(0)]
            public double? ImportOfServicesIgst
            {
                get { return aajl; }
                set
                {
                    if (Nullable.Equals(aajl, value))
                        return;
                    aajl = value;
                    OnPropertyChanged("ImportOfServicesIgst");
                }
            }

            [DefaultValue(0)]
            public double? ImportOfServicesCess
            {
                get { return aajm; }
                set
                {
                    if (Nullable.Equals(aajm, value))
                        return;
                    aajm = value;
                    OnPropertyChanged("ImportOfServicesCess");
                }
            }

            /// <summary>
            /// The ISD rows return to the full four heads.
            /// </summary>
            [DefaultValue(0)]
            public double? IsdCgst
            {
                get { return aajn; }
                set
                {
                    if (Nullable.Equals(aajn, value))
                        return;
                    aajn = value;
                    OnPropertyChanged("IsdCgst");
                }
            }

            [DefaultValue(0)]
            public double? IsdSgst
            {
                get { return aajo; }
                set
                {
                    if (Nullable.Equals(aajo, value))
                        return;
                    aajo = value;
                    OnPropertyChanged("IsdSgst");
                }
            }

            [DefaultValue(0)]
            public double? IsdIgst
            {
                get { return aajp; }
                set
                {
                    if (Nullable.Equals(aajp, value))
                        return;
                    aajp = value;
                    OnPropertyChanged("IsdIgst");
                }
            }

            [DefaultValue(0)]
            public double? IsdCess
            {
                get { return aajq; }
                set
                {
                    if (Nullable.Equals(aajq, value))
                        return;
                    aajq = value;
                    OnPropertyChanged("IsdCess");
                }
            }

            /// <summary>
            /// ItcClaimed has all four heads and is stored like any other input. No other property
            /// reads it.
            /// </summary>
            [DefaultValue(0)]
            public double? ItcClaimedCgst
            {
                get { return aajr; }
                set
                {
                    if (Nullable.Equals(aajr, value))
                        return;
                    aajr = value;
                    OnPropertyChanged("ItcClaimedCgst");
                }
            }

            [DefaultValue(0)]
            public double? ItcClaimedSgst
            {
                get { return aajs; }
                set
                {
                    if (Nullable.Equals(aajs, value))
                        return;
                    aajs = value;
                    OnPropertyChanged("ItcClaimedSgst");
                }
            }

            [DefaultValue(0)]
            public double? ItcClaimedIgst
            {
                get { return aajt; }
                set
                {
                    if (Nullable.Equals(aajt, value))
                        return;
                    aajt = value;
                    OnPropertyChanged("ItcClaimedIgst");
                }
            }

            [DefaultValue(0)]
            public double? ItcClaimedCess
            {
                get { return aaju; }
                set
                {
                    if (Nullable.Equals(aaju, value))
                        return;
                    aaju = value;
                    OnPropertyChanged("ItcClaimedCess");
                }
            }

            /// <summary>
            /// SubTotalBtoH is a stored value, not computed from the rows above. Changing a
            /// component leaves it as it was and raises no event for it, so whoever fills the
            /// component rows must also set the subtotal. For example, with non-reverse-charge
            /// inputs CGST at 100 and ISD CGST at 50 and nothing else, a consistent
            /// SubTotalBtoHCgst is 150 only if the caller writes 150.
            /// </summary>
            [DefaultValue(0)]
            public double? SubTotalBtoHCgst
            {
                get { return aajv; }
                set
                {
                    if (Nullable.Equals(aajv, value))
                        return;
                    aajv = value;
                    OnPropertyChanged("SubTotalBtoHCgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalBtoHSgst
            {
                get { return aajw; }
                set
                {
                    if (Nullable.Equals(aajw, value))
                        return;
                    aajw = value;
                    OnPropertyChanged("SubTotalBtoHSgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalBtoHIgst
            {
                get { return aajx; }
                set
                {
                    if (Nullable.Equals(aajx, value))
                        return;
                    aajx = value;
                    OnPropertyChanged("SubTotalBtoHIgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalBtoHCess
            {
                get { return aajy; }
                set
                {
                    if (Nullable.Equals(aajy, value))
                        return;
                    aajy = value;
                    OnPropertyChanged("SubTotalBtoHCess");
                }
            }

            /// <summary>
            /// Difference is also stored as given. Nothing here derives it from the subtotal or the
            /// claimed amount, or keeps it in step when either one changes. A caller that relies on
            /// it has to set it after the values it depends on.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferenceCgst
            {
                get { return aajz; }
                set
                {
                    if (Nullable.Equals(aajz, value))
                        return;
                    aajz = value;
                    OnPropertyChanged("DifferenceCgst");
                }
            }

            /// <summary>
            /// For this head too, the difference is kept only as the caller last wrote it.
            /// </summary>
            [DefaultValue(0)]
            public double? DifferenceSgst
            {
                get { return aaka; }
                set
                {
                    if (Nullable.Equals(aaka, value))
                        return;
                    aaka = value;
                    OnPropertyChanged("DifferenceSgst");
                }
            }

            [DefaultValue(0)]
            public double? DifferenceIgst
            {
                get { return aakb; }
                set
                {
                    if (Nullable.Equals(aakb, value))
                        return;
                    aakb = value;
                    OnPropertyChanged("DifferenceIgst");
                }
            }

            [DefaultValue(0)]
            public double? DifferenceCess
            {
                get { return aakc; }
                set
                {
                    if (Nullable.Equals(aakc, value))
                        return;
                    aakc = value;
                    OnPropertyChanged("DifferenceCess");
                }
            }

            /// <summary>
            /// The Tran1 rows have only CGST and SGST. There is no IGST or cess member for them, so
            /// code that walks every head must allow for the missing ones.
            /// </summary>
            [DefaultValue(0)]
            public double? Tran1Cgst
            {
                get { return aakd; }
                set
                {
                    if (Nullable.Equals(aakd, value))
                        return;
                    aakd = value;
                    OnPropertyChanged("Tran1Cgst");
                }
            }

            [DefaultValue(0)]
            public double? Tran1Sgst
            {
                get { return aake; }
                set
                {
                    if (Nullable.Equals(aake, value))
                        return;
                    aake = value;
                    OnPropertyChanged("Tran1Sgst");
                }
            }

            /// <summary>
            /// Tran2 likewise has only CGST and SGST.
            /// </summary>
            [DefaultValue(0)]
            public double? Tran2Cgst
            {
                get { return aakf; }
                set
                {
                    if (Nullable.Equals(aakf, value))
                        return;
                    aakf = value;
                    OnPropertyChanged("Tran2Cgst");
                }
            }

            [DefaultValue(0)]
            public double? Tran2Sgst
            {
                get { return aakg; }
                set
                {
                    if (Nullable.Equals(aakg, value))
                        return;
                    aakg = value;
                    OnPropertyChanged("Tran2Sgst");
                }
            }

            /// <summary>
            /// OtherItc carries only CGST and SGST, and no other property in this type reads it.
            /// </summary>
            [DefaultValue(0)]
            public double? OtherItcCgst
            {
                get { return aakh; }
                set
                {
                    if (Nullable.Equals(aakh, value))
                        return;
                    aakh = value;
                    OnPropertyChanged("OtherItcCgst");
                }
            }

            /// <summary>
            /// This is the last member of the table. Any head added for the other rows needs its
            /// own field, the same equality guard, and a matching name string in the notify call.
            /// </summary>
            [DefaultValue(0)]
            public double? OtherItcSgst
            {
                get { return aaki; }
                set
                {
                    if (Nullable.Equals(aaki, value))
                        return;
                    aaki = value;
                    OnPropertyChanged("OtherItcSgst");
                }
            }
        }
    }
}
