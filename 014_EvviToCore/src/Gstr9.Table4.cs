/*
 * Holds one table of a return as a change-notifying set of nullable double amounts. Each row (SEZ,
 * deemed export, advance tax, reverse charge, e-commerce, credit and debit notes, positive and
 * negative amendments, the two subtotals and the grand total) has a taxable-value column and some
 * or all of the CGST, SGST, IGST and Cess columns, plus ErrorMessage and ErrorCode strings. Every
 * setter follows one path: it compares the incoming value with its backing field, returns early
 * when they are equal, stores the new value, then calls OnPropertyChanged with the property's
 * name. OnPropertyChanged reads the single delegate field that the lock-free PropertyChanged
 * accessors maintain. The subtotal and total setters store what they are given and recompute
 * nothing from the other rows.
 */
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
            /// <summary>
            /// Backing fields for the amount properties. Each starts as null, not 0, and a null
            /// amount is kept distinct from a zero amount: assigning 0 to a null property counts as
            /// a change and raises PropertyChanged.
            /// </summary>
            private double? _deemedExportSgst;
            private double? _advTaxTaxableValue;
            private double? _advTaxCgst;
            private double? _advTaxSgst;
            private double? _advTaxIgst;
            private double? _advTaxCess;
            private double? _reverseChargTaxableValue;
            private double? _reverseChargCgst;
            private double? _reverseChargSgst;
            private double? _reverseChargIgst;
            private double? _reverseChargCess;
            /// <summary>
            /// The SEZ row has only three columns here (taxable value, IGST and Cess), unlike the
            /// five-column rows below. Field order in this list has no effect; each field is tied
            /// to its property by name only.
            /// </summary>
            private double? _sezTaxableValue;
            private double? _ecomTaxableValue;
            private double? _ecomCgst;
            private double? _ecomSgst;
            private double? _ecomIgst;
            private double? _ecomCess;
            /// <summary>
            /// Subtotal and total fields are written only through their own setters. No code in
            /// this class sums the row fields into them, so their values are whatever the caller
            /// last assigned.
            /// </summary>
            private double? _subTotalAtoGTaxableValue;
            private double? _subTotalAtoGCgst;
            private double? _subTotalAtoGSgst;
            private double? _subTotalAtoGIgst;
            private double? _subTotalAtoGCess;
            private double? _creditNoteTaxableValue;
            private double? _creditNoteCgst;
            private double? _creditNoteSgst;
            private double? _creditNoteIgst;
            private double? _creditNoteCess;
            private double? _debitNoteTaxableValue;
            private double? _sezIgst;
            private double? _debitNoteCgst;
            private double? _debitNoteSgst;
            private double? _debitNoteIgst;
            private double? _debitNoteCess;
            private double? _positiveAmendmentTaxableValue;
            private double? _positiveAmendmentCgst;
            private double? _positiveAmendmentSgst;
            private double? _positiveAmendmentIgst;
            private double? _positiveAmendmentCess;
            private double? _negativeAmendmentTaxableValue;
            private double? _negativeAmendmentCgst;
            private double? _negativeAmendmentSgst;
            private double? _sezCess;
            private double? _negativeAmendmentIgst;
            private double? _negativeAmendmentCess;
            private double? _subTotalItoLTaxableValue;
            private double? _subTotalItoLCgst;
            private double? _subTotalItoLSgst;
            private double? _subTotalItoLIgst;
            private double? _subTotalItoLCess;
            private double? _totalSuppliesAndAdvanceTaxableValue;
            private double? _totalSuppliesAndAdvanceCgst;
            private double? _totalSuppliesAndAdvanceSgst;
            private double? _totalSuppliesAndAdvanceIgst;
            private double? _totalSuppliesAndAdvanceCess;
            /// <summary>
            /// Error fields start as null. The ErrorMessage and ErrorCode setters compare them
            /// ordinally, so null and an empty string are different values.
            /// </summary>
            private string _errorMessage;
            private string _errorCode;
            /// <summary>
            /// NonSerialized keeps the subscriber list out of binary serialization, so handlers
            /// such as UI objects are not written out with the data. After deserialization this
            /// field is null and OnPropertyChanged raises nothing until someone subscribes again.
            /// </summary>
            [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
            /// <summary>
            /// Backing field for DeemedExportCgst; it sits at the end of the list only by
            /// declaration order.
            /// </summary>
            private double? _deemedExportCgst;

            /// <summary>
            /// DefaultValue is metadata that designers and serializers can read through reflection.
            /// It does not initialize the property, which still starts as null from its backing
            /// field.
            /// </summary>
            [DefaultValue(0)]
            public double? SezTaxableValue
            {
                // The getter returns the stored nullable as-is. Callers that add amounts must
                // handle null themselves, for example with GetValueOrDefault.
                get { return _sezTaxableValue; }
                set
                {
                    // Object.Equals on two boxed nullable doubles: both null gives true; one null
                    // gives false; otherwise Double.Equals decides. So NaN set over NaN counts as
                    // equal and raises nothing, and so does -0.0 set over 0.0, which leaves the
                    // stored 0.0 unchanged. Setting 5.0 over null or null over 5.0 raises the
                    // event.
                    if (System.Object.Equals(_sezTaxableValue, value))
                        return;
                    // The field is assigned before OnPropertyChanged runs, so a handler that reads
                    // SezTaxableValue during the notification already sees the new value.
                    _sezTaxableValue = value;
                    // The literal must match the property name exactly. Bindings and handlers
                    // match on this string, so a renamed property whose string is not updated
                    // sends notifications that name no existing property.
                    OnPropertyChanged("SezTaxableValue");
                }
            }

            /// <summary>
            /// Same compare, store, notify sequence as SezTaxableValue; only the field and the
            /// reported name differ.
            /// </summary>
            [DefaultValue(0)]
            public double? SezIgst
            {
                get { return _sezIgst; }
                set
                {
                    if (System.Object.Equals(_sezIgst, value))
                        return;
                    _sezIgst = value;
                    OnPropertyChanged("SezIgst");
                }
            }

            /// <summary>
            /// Last of the three SEZ columns; equality and notification follow the rules traced on
            /// SezTaxableValue.
            /// </summary>
            [DefaultValue(0)]
            public double? SezCess
            {
                get { return _sezCess; }
                set
                {
                    if (System.Object.Equals(_sezCess, value))
                        return;
                    _sezCess = value;
                    OnPropertyChanged("SezCess");
                }
            }

            /// <summary>
            /// This property stores into deemedExportTaxableValue, spelled without the leading
            /// underscore that most fields here use. The IGST and Cess properties of this row
            /// follow the same spelling.
            /// </summary>
            [DefaultValue(0)]
            public double? DeemedExportTaxableValue
            {
                // The getter and the guard both read the same field, so the early return compares
                // against exactly what a reader would see.
                get { return deemedExportTaxableValue; }
                set
                {
                    if (System.Object.Equals(deemedExportTaxableValue, value))
                        return;
                    deemedExportTaxableValue = value;
                    OnPropertyChanged("DeemedExportTaxableValue");
                }
            }

            /// <summary>
            /// The CGST and SGST columns of the deemed-export row use underscored fields from the
            /// list above. The setter logic is the same as the other columns.
            /// </summary>
            [DefaultValue(0)]
            public double? DeemedExportCgst
            {
                get { return _deemedExportCgst; }
                set
                {
                    if (System.Object.Equals(_deemedExportCgst, value))
                        return;
                    _deemedExportCgst = value;
                    OnPropertyChanged("DeemedExportCgst");
                }
            }

            [DefaultValue(0)]
            public double? DeemedExportSgst
            {
                get { return _deemedExportSgst; }
                set
                {
                    if (System.Object.Equals(_deemedExportSgst, value))
                        return;
                    _deemedExportSgst = value;
                    OnPropertyChanged("DeemedExportSgst");
                }
            }

            /// <summary>
            /// Deemed-export IGST; like the taxable value, it reads and writes a field named
            /// without the underscore.
            /// </summary>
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

            /// <summary>
            /// Deemed-export Cess closes this row. Assigning null to a stored 0 raises a change,
            /// because null and 0 are not equal under Object.Equals.
            /// </summary>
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

            /// <summary>
            /// Advance-tax row, the first of the full five-column rows: taxable value, CGST, SGST,
            /// IGST, Cess. Each column notifies on its own, so filling a whole row raises up to
            /// five events, one per column that actually changes.
            /// </summary>
            [DefaultValue(0)]
            public double? AdvTaxTaxableValue
            {
                get { return _advTaxTaxableValue; }
                set
                {
                    if (System.Object.Equals(_advTaxTaxableValue, value))
                        return;
                    _advTaxTaxableValue = value;
                    OnPropertyChanged("AdvTaxTaxableValue");
                }
            }

            /// <summary>
            /// No rule links this CGST value to AdvTaxTaxableValue or to the SGST column. The
            /// setter accepts any double, including negatives, NaN or infinity.
            /// </summary>
            [DefaultValue(0)]
            public double? AdvTaxCgst
            {
                get { return _advTaxCgst; }
                set
                {
                    if (System.Object.Equals(_advTaxCgst, value))
                        return;
                    _advTaxCgst = value;
                    OnPropertyChanged("AdvTaxCgst");
                }
            }

            [DefaultValue(0)]
            public double? AdvTaxSgst
            {
                get { return _advTaxSgst; }
                set
                {
                    if (System.Object.Equals(_advTaxSgst, value))
                        return;
                    _advTaxSgst = value;
                    OnPropertyChanged("AdvTaxSgst");
                }
            }

            [DefaultValue(0)]
            public double? AdvTaxIgst
            {
                get { return _advTaxIgst; }
                set
                {
                    if (System.Object.Equals(_advTaxIgst, value))
                        return;
                    _advTaxIgst = value;
                    OnPropertyChanged("AdvTaxIgst");
                }
            }

            [DefaultValue(0)]
            public double? AdvTaxCess
            {
                get { return _advTaxCess; }
                set
                {
                    if (System.Object.Equals(_advTaxCess, value))
                        return;
                    _advTaxCess = value;
                    OnPropertyChanged("AdvTaxCess");
                }
            }

            /// <summary>
            /// Reverse-charge row; the property names use the spelling ReverseCharg, and the
            /// notification strings repeat that exact spelling so listeners receive names that
            /// match.
            /// </summary>
            [DefaultValue(0)]
            public double? ReverseChargTaxableValue
            {
                get { return _reverseChargTaxableValue; }
                set
                {
                    // A value equal to the stored one, including a second null, returns here
                    // without writing or notifying. Repeated bindings that push the same value
                    // therefore do not loop.
                    if (System.Object.Equals(_reverseChargTaxableValue, value))
                        return;
                    _reverseChargTaxableValue = value;
                    OnPropertyChanged("ReverseChargTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? ReverseChargCgst
            {
                get { return _reverseChargCgst; }
                set
                {
                    if (System.Object.Equals(_reverseChargCgst, value))
                        return;
                    _reverseChargCgst = value;
                    OnPropertyChanged("ReverseChargCgst");
                }
            }

            [DefaultValue(0)]
            public double? ReverseChargSgst
            {
                get { return _reverseChargSgst; }
                set
                {
                    if (System.Object.Equals(_reverseChargSgst, value))
                        return;
                    _reverseChargSgst = value;
                    OnPropertyChanged("ReverseChargSgst");
                }
            }

            [DefaultValue(0)]
            public double? ReverseChargIgst
            {
                get { return _reverseChargIgst; }
                set
                {
                    if (System.Object.Equals(_reverseChargIgst, value))
                        return;
                    _reverseChargIgst = value;
                    OnPropertyChanged("ReverseChargIgst");
                }
            }

            /// <summary>
            /// Last reverse-charge column. Its notification carries "ReverseChargCess", which is
            /// the name a handler must compare against.
            /// </summary>
            [DefaultValue(0)]
            public double? ReverseChargCess
            {
                get { return _reverseChargCess; }
                set
                {
                    if (System.Object.Equals(_reverseChargCess, value))
                        return;
                    _reverseChargCess = value;
                    OnPropertyChanged("ReverseChargCess");
                }
            }

            /// <summary>
            /// E-commerce row with the same five columns and the same setter rules as the
            /// advance-tax row.
            /// </summary>
            [DefaultValue(0)]
            public double? EcomTaxableValue
            {
                get { return _ecomTaxableValue; }
                set
                {
                    if (System.Object.Equals(_ecomTaxableValue, value))
                        return;
                    _ecomTaxableValue = value;
                    OnPropertyChanged("EcomTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? EcomCgst
            {
                get { return _ecomCgst; }
                set
                {
                    if (System.Object.Equals(_ecomCgst, value))
                        return;
                    _ecomCgst = value;
                    OnPropertyChanged("EcomCgst");
                }
            }

            [DefaultValue(0)]
            public double? EcomSgst
            {
                get { return _ecomSgst; }
                set
                {
                    if (System.Object.Equals(_ecomSgst, value))
                        return;
                    _ecomSgst = value;
                    OnPropertyChanged("EcomSgst");
                }
            }

            [DefaultValue(0)]
            public double? EcomIgst
            {
                get { return _ecomIgst; }
                set
                {
                    if (System.Object.Equals(_ecomIgst, value))
                        return;
                    _ecomIgst = value;
                    OnPropertyChanged("EcomIgst");
                }
            }

            /// <summary>
            /// Final e-commerce column. Nothing here adds it into SubTotalAtoGCess; a caller that
            /// changes it and wants the subtotal current must set that subtotal too.
            /// </summary>
            [DefaultValue(0)]
            public double? EcomCess
            {
                get { return _ecomCess; }
                set
                {
                    if (System.Object.Equals(_ecomCess, value))
                        return;
                    _ecomCess = value;
                    OnPropertyChanged("EcomCess");
                }
            }

            /// <summary>
            /// Subtotal row for the A-to-G section. Its setter only stores and notifies, so
            /// changing any row above leaves this value stale until it is assigned again.
            /// </summary>
            [DefaultValue(0)]
            public double? SubTotalAtoGTaxableValue
            {
                get { return _subTotalAtoGTaxableValue; }
                set
                {
                    // The early return also applies to subtotals. Assigning a freshly computed sum
                    // that equals the old one raises nothing, even if the rows that produced it
                    // changed.
                    if (System.Object.Equals(_subTotalAtoGTaxableValue, value))
                        return;
                    _subTotalAtoGTaxableValue = value;
                    OnPropertyChanged("SubTotalAtoGTaxableValue");
                }
            }

            /// <summary>
            /// SubTotalAtoGCgst is stored separately from the CGST row values. A reader cannot
            /// assume it equals their sum unless the caller kept them in step.
            /// </summary>
            [DefaultValue(0)]
            public double? SubTotalAtoGCgst
            {
                get { return _subTotalAtoGCgst; }
                set
                {
                    if (System.Object.Equals(_subTotalAtoGCgst, value))
                        return;
                    _subTotalAtoGCgst = value;
                    OnPropertyChanged("SubTotalAtoGCgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalAtoGSgst
            {
                get { return _subTotalAtoGSgst; }
                set
                {
                    if (System.Object.Equals(_subTotalAtoGSgst, value))
                        return;
                    _subTotalAtoGSgst = value;
                    OnPropertyChanged("SubTotalAtoGSgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalAtoGIgst
            {
                get { return _subTotalAtoGIgst; }
                set
                {
                    if (System.Object.Equals(_subTotalAtoGIgst, value))
                        return;
                    _subTotalAtoGIgst = value;
                    OnPropertyChanged("SubTotalAtoGIgst");
                }
            }

            /// <summary>
            /// Last A-to-G subtotal column; it follows the same store-as-given rule.
            /// </summary>
            [DefaultValue(0)]
            public double? SubTotalAtoGCess
            {
                get { return _subTotalAtoGCess; }
                set
                {
                    if (System.Object.Equals(_subTotalAtoGCess, value))
                        return;
                    _subTotalAtoGCess = value;
                    OnPropertyChanged("SubTotalAtoGCess");
                }
            }

            /// <summary>
            /// Credit-note row, the first of the adjusting rows that feed the I-to-L subtotal
            /// section. The setter stores the value with whatever sign the caller gives; this class
            /// neither negates nor checks it.
            /// </summary>
            public double? CreditNoteTaxableValue
            {
                // Getter returns the raw nullable; a credit-note amount that was never set reads
                // as null.
                get { return _creditNoteTaxableValue; }
                set
                {
                    if (System.Object.Equals(_creditNoteTaxableValue, value))
                        return;
                    _creditNoteTaxableValue = value;
                    OnPropertyChanged("CreditNoteTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? CreditNoteCgst
            {
                get { return _creditNoteCgst; }
                set
                {
                    if (System.Object.Equals(_creditNoteCgst, value))
                        return;
                    _creditNoteCgst = value;
                    OnPropertyChanged("CreditNoteCgst");
                }
            }

            [DefaultValue(0)]
            public double? CreditNoteSgst
            {
                get { return _creditNoteSgst; }
                set
                {
                    if (System.Object.Equals(_creditNoteSgst, value))
                        return;
                    _creditNoteSgst = value;
                    OnPropertyChanged("CreditNoteSgst");
                }
            }

            [DefaultValue(0)]
            public double? CreditNoteIgst
            {
                get { return _creditNoteIgst; }
                set
                {
                    if (System.Object.Equals(_creditNoteIgst, value))
                        return;
                    _creditNoteIgst = value;
                    OnPropertyChanged("CreditNoteIgst");
                }
            }

            /// <summary>
            /// Credit-note Cess. The same null, NaN and signed-zero equality rules apply as on
            /// SezTaxableValue.
            /// </summary>
            [DefaultValue(0)]
            public double? CreditNoteCess
            {
                get { return _creditNoteCess; }
                set
                {
                    if (System.Object.Equals(_creditNoteCess, value))
                        return;
                    _creditNoteCess = value;
                    OnPropertyChanged("CreditNoteCess");
                }
            }

            /// <summary>
            /// Debit-note row; identical five-column pattern. Its fields are scattered in the
            /// declaration list, with _sezIgst declared between two of them, but each property uses
            /// only its own field.
            /// </summary>
            [DefaultValue(0)]
            public double? DebitNoteTaxableValue
            {
                get { return _debitNoteTaxableValue; }
                set
                {
                    if (System.Object.Equals(_debitNoteTaxableValue, value))
                        return;
                    _debitNoteTaxableValue = value;
                    OnPropertyChanged("DebitNoteTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? DebitNoteCgst
            {
                get { return _debitNoteCgst; }
                set
                {
                    if (System.Object.Equals(_debitNoteCgst, value))
                        return;
                    _debitNoteCgst = value;
                    OnPropertyChanged("DebitNoteCgst");
                }
            }

            [DefaultValue(0)]
            public double? DebitNoteSgst
            {
                get { return _debitNoteSgst; }
                set
                {
                    if (System.Object.Equals(_debitNoteSgst, value))
                        return;
                    _debitNoteSgst = value;
                    OnPropertyChanged("DebitNoteSgst");
                }
            }

            [DefaultValue(0)]
            public double? DebitNoteIgst
            {
                get { return _debitNoteIgst; }
                set
                {
                    if (System.Object.Equals(_debitNoteIgst, value))
                        return;
                    _debitNoteIgst = value;
                    OnPropertyChanged("DebitNoteIgst");
                }
            }

            /// <summary>
            /// Last debit-note column. Setting it to the value it already holds does not raise
            /// PropertyChanged.
            /// </summary>
            [DefaultValue(0)]
            public double? DebitNoteCess
            {
                get { return _debitNoteCess; }
                set
                {
                    if (System.Object.Equals(_debitNoteCess, value))
                        return;
                    _debitNoteCess = value;
                    OnPropertyChanged("DebitNoteCess");
                }
            }

            /// <summary>
            /// Positive-amendment row. Its values are stored and reported independently of the
            /// credit, debit and negative-amendment rows.
            /// </summary>
            [DefaultValue(0)]
            public double? PositiveAmendmentTaxableValue
            {
                get { return _positiveAmendmentTaxableValue; }
                set
                {
                    if (System.Object.Equals(_positiveAmendmentTaxableValue, value))
                        return;
                    _positiveAmendmentTaxableValue = value;
                    OnPropertyChanged("PositiveAmendmentTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? PositiveAmendmentCgst
            {
                get { return _positiveAmendmentCgst; }
                set
                {
                    if (System.Object.Equals(_positiveAmendmentCgst, value))
                        return;
                    _positiveAmendmentCgst = value;
                    OnPropertyChanged("PositiveAmendmentCgst");
                }
            }

            [DefaultValue(0)]
            public double? PositiveAmendmentSgst
            {
                get { return _positiveAmendmentSgst; }
                set
                {
                    if (System.Object.Equals(_positiveAmendmentSgst, value))
                        return;
                    _positiveAmendmentSgst = value;
                    OnPropertyChanged("PositiveAmendmentSgst");
                }
            }

            [DefaultValue(0)]
            public double? PositiveAmendmentIgst
            {
                get { return _positiveAmendmentIgst; }
                set
                {
                    if (System.Object.Equals(_positiveAmendmentIgst, value))
                        return;
                    _positiveAmendmentIgst = value;
                    OnPropertyChanged("PositiveAmendmentIgst");
                }
            }

            /// <summary>
            /// Closes the positive-amendment row; its notification name is "PositiveAmendmentCess".
            /// </summary>
            [DefaultValue(0)]
            public double? PositiveAmendmentCess
            {
                get { return _positiveAmendmentCess; }
                set
                {
                    if (System.Object.Equals(_positiveAmendmentCess, value))
                        return;
                    _positiveAmendmentCess = value;
                    OnPropertyChanged("PositiveAmendmentCess");
                }
            }

            /// <summary>
            /// Negative-amendment row. The setter does not change the sign of the value, so a
            /// caller may store it as positive or negative and readers must follow the same
            /// convention.
            /// </summary>
            [DefaultValue(0)]
            public double? NegativeAmendmentTaxableValue
            {
                get { return _negativeAmendmentTaxableValue; }
                set
                {
                    if (System.Object.Equals(_negativeAmendmentTaxableValue, value))
                        return;
                    _negativeAmendmentTaxableValue = value;
                    OnPropertyChanged("NegativeAmendmentTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? NegativeAmendmentCgst
            {
                get { return _negativeAmendmentCgst; }
                set
                {
                    if (System.Object.Equals(_negativeAmendmentCgst, value))
                        return;
                    _negativeAmendmentCgst = value;
                    OnPropertyChanged("NegativeAmendmentCgst");
                }
            }

            [DefaultValue(0)]
            public double? NegativeAmendmentSgst
            {
                get { return _negativeAmendmentSgst; }
                set
                {
                    if (System.Object.Equals(_negativeAmendmentSgst, value))
                        return;
                    _negativeAmendmentSgst = value;
                    OnPropertyChanged("NegativeAmendmentSgst");
                }
            }

            [DefaultValue(0)]
            public double? NegativeAmendmentIgst
            {
                get { return _negativeAmendmentIgst; }
                set
                {
                    if (System.Object.Equals(_negativeAmendmentIgst, value))
                        return;
                    _negativeAmendmentIgst = value;
                    OnPropertyChanged("NegativeAmendmentIgst");
                }
            }

            /// <summary>
            /// Last negative-amendment column; its field is declared after _sezCess in the list
            /// above, which has no effect on behavior.
            /// </summary>
            [DefaultValue(0)]
            public double? NegativeAmendmentCess
            {
                get { return _negativeAmendmentCess; }
                set
                {
                    if (System.Object.Equals(_negativeAmendmentCess, value))
                        return;
                    _negativeAmendmentCess = value;
                    OnPropertyChanged("NegativeAmendmentCess");
                }
            }

            /// <summary>
            /// Subtotal for the I-to-L section. Like the A-to-G subtotal, it is a stored value that
            /// changes only when assigned and never when the credit, debit or amendment rows
            /// change.
            /// </summary>
            [DefaultValue(0)]
            public double? SubTotalItoLTaxableValue
            {
                get { return _subTotalItoLTaxableValue; }
                set
                {
                    // Equal values return early here too, so recomputing and reassigning an
                    // unchanged subtotal raises no event.
                    if (System.Object.Equals(_subTotalItoLTaxableValue, value))
                        return;
                    _subTotalItoLTaxableValue = value;
                    OnPropertyChanged("SubTotalItoLTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalItoLCgst
            {
                get { return _subTotalItoLCgst; }
                set
                {
                    if (System.Object.Equals(_subTotalItoLCgst, value))
                        return;
                    _subTotalItoLCgst = value;
                    OnPropertyChanged("SubTotalItoLCgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalItoLSgst
            {
                get { return _subTotalItoLSgst; }
                set
                {
                    if (System.Object.Equals(_subTotalItoLSgst, value))
                        return;
                    _subTotalItoLSgst = value;
                    OnPropertyChanged("SubTotalItoLSgst");
                }
            }

            [DefaultValue(0)]
            public double? SubTotalItoLIgst
            {
                get { return _subTotalItoLIgst; }
                set
                {
                    if (System.Object.Equals(_subTotalItoLIgst, value))
                        return;
                    _subTotalItoLIgst = value;
                    OnPropertyChanged("SubTotalItoLIgst");
                }
            }

            /// <summary>
            /// Final I-to-L subtotal column.
            /// </summary>
            [DefaultValue(0)]
            public double? SubTotalItoLCess
            {
                get { return _subTotalItoLCess; }
                set
                {
                    if (System.Object.Equals(_subTotalItoLCess, value))
                        return;
                    _subTotalItoLCess = value;
                    OnPropertyChanged("SubTotalItoLCess");
                }
            }

            /// <summary>
            /// Grand total row. Its setter stores the given value with no check against the two
            /// subtotal rows, so any relation between them depends entirely on the caller.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalSuppliesAndAdvanceTaxableValue
            {
                get { return _totalSuppliesAndAdvanceTaxableValue; }
                set
                {
                    // The same Object.Equals guard applies: assigning 100.0 when 100.0 is stored
                    // raises nothing, while assigning 100.0 over null raises
                    // TotalSuppliesAndAdvanceTaxableValue once.
                    if (System.Object.Equals(_totalSuppliesAndAdvanceTaxableValue, value))
                        return;
                    _totalSuppliesAndAdvanceTaxableValue = value;
                    OnPropertyChanged("TotalSuppliesAndAdvanceTaxableValue");
                }
            }

            [DefaultValue(0)]
            public double? TotalSuppliesAndAdvanceCgst
            {
                get { return _totalSuppliesAndAdvanceCgst; }
                set
                {
                    if (System.Object.Equals(_totalSuppliesAndAdvanceCgst, value))
                        return;
                    _totalSuppliesAndAdvanceCgst = value;
                    OnPropertyChanged("TotalSuppliesAndAdvanceCgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalSuppliesAndAdvanceSgst
            {
                get { return _totalSuppliesAndAdvanceSgst; }
                set
                {
                    if (System.Object.Equals(_totalSuppliesAndAdvanceSgst, value))
                        return;
                    _totalSuppliesAndAdvanceSgst = value;
                    OnPropertyChanged("TotalSuppliesAndAdvanceSgst");
                }
            }

            [DefaultValue(0)]
            public double? TotalSuppliesAndAdvanceIgst
            {
                get { return _totalSuppliesAndAdvanceIgst; }
                set
                {
                    if (System.Object.Equals(_totalSuppliesAndAdvanceIgst, value))
                        return;
                    _totalSuppliesAndAdvanceIgst = value;
                    OnPropertyChanged("TotalSuppliesAndAdvanceIgst");
                }
            }

            /// <summary>
            /// Last total column and last amount property.
            /// </summary>
            [DefaultValue(0)]
            public double? TotalSuppliesAndAdvanceCess
            {
                get { return _totalSuppliesAndAdvanceCess; }
                set
                {
                    if (System.Object.Equals(_totalSuppliesAndAdvanceCess, value))
                        return;
                    _totalSuppliesAndAdvanceCess = value;
                    OnPropertyChanged("TotalSuppliesAndAdvanceCess");
                }
            }
            /// <summary>
            /// ErrorMessage has no DefaultValue attribute, and its backing field starts as null.
            /// </summary>
            public string ErrorMessage
            {
                get { return _errorMessage; }
                set
                {
                    // The comparison is ordinal and case-sensitive: "Invalid" over "invalid"
                    // counts as a change and notifies, null over "" notifies, and null over null
                    // returns early.
                    if (System.String.Equals(_errorMessage, value, System.StringComparison.Ordinal))
                        return;
                    // Assignment before notification, as in the amount setters, so handlers read
                    // the new message.
                    _errorMessage = value;
                    OnPropertyChanged("ErrorMessage");
                }
            }
            /// <summary>
            /// ErrorCode follows the same ordinal comparison rules as ErrorMessage.
            /// </summary>
            public string ErrorCode
            {
                get { return _errorCode; }
                set
                {
                    // With ordinal comparison, codes that differ only by case or trailing spaces
                    // are different values, and each such assignment raises ErrorCode.
                    if (System.String.Equals(_errorCode, value, System.StringComparison.Ordinal))
                        return;
                    _errorCode = value;
                    OnPropertyChanged("ErrorCode");
                }
            }

            /// <summary>
            /// Subscription is lock-free. Each add or remove builds a new delegate from the
            /// snapshot and publishes it only if _propertyChanged still holds that snapshot. If another thread
            /// changed _propertyChanged in between, CompareExchange returns the newer value and the loop
            /// retries with it. This way no concurrent subscription is lost, and neither thread
            /// needs a lock.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged
            {
                // Handlers are kept in the single multicast delegate _propertyChanged, and every property
                // setter raises through it.
                add
                {
                    // The first read is only a starting guess. If it is stale, the first
                    // CompareExchange fails and returns the fresh value, which the next pass uses.
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler expected;
                    do
                    {
                        expected = current;
                        // Delegate.Combine with a null expected returns value itself, so the first
                        // subscriber becomes the whole list. Combining with a null value returns
                        // expected unchanged.
                        PropertyChangedEventHandler combined = (PropertyChangedEventHandler)Delegate.Combine(expected, value);
                        // CompareExchange returns what _propertyChanged held before the call. The write
                        // happened only when that equals expected, so the loop ends exactly when
                        // this thread's combined delegate was stored.
                        current = Interlocked.CompareExchange(ref _propertyChanged, combined, expected);
                    } while (current != expected);
                }
                // Removing mirrors adding: a new delegate is built from a snapshot and published
                // only if the field still holds that snapshot.
                remove
                {
                    PropertyChangedEventHandler current = _propertyChanged;
                    PropertyChangedEventHandler expected;
                    do
                    {
                        expected = current;
                        // Delegate.Remove removes the last occurrence of value's invocation list.
                        // If value is not subscribed, it returns expected unchanged, the
                        // CompareExchange stores the same delegate, and the loop ends. Removing
                        // the only handler yields null.
                        PropertyChangedEventHandler reduced = (PropertyChangedEventHandler)Delegate.Remove(expected, value);
                        // Same retry rule as in add. A lost race means _propertyChanged was changed by another
                        // thread, so the removal is redone on the newer list.
                        current = Interlocked.CompareExchange(ref _propertyChanged, reduced, expected);
                    } while (current != expected);
                }
            }

            /// <summary>
            /// Every property setter here calls this after storing its value. Because it is public
            /// and virtual, a derived class can change how notifications are raised, and outside
            /// code can raise a notification for any name.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                // Copying the field to a local means a remove on another thread that sets
                // _propertyChanged to null between the check and the call cannot cause a
                // NullReferenceException. The handlers in the snapshot still run.
                PropertyChangedEventHandler handler = _propertyChanged;
                // A new PropertyChangedEventArgs is built on each call with this object as sender.
                // If a handler throws, the exception propagates back through the property setter
                // after the field has already been updated.
                if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
            }

        }

    }
}
