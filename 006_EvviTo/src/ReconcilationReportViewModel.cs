/*
 * Holds the bindable state behind a reconciliation report screen. It covers filter values such as
 * filing period, financial year, month range, return type and view mode, three option flags, and
 * many numeric totals whose names carry GSTR1, GSTR3B or GSTR2 prefixes. Every property setter
 * compares the incoming value with its backing field and returns early when they match, so
 * RaisePropertyChanged fires only for a real change, which keeps bound controls from refreshing
 * for nothing. The connection, Word document, per-return lists and context fields carry no
 * initializer. Each of them stays null until something assigns it.
 */
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using System.Collections.ObjectModel;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net.Mail;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using global::EvviTo.API;
using global::EvviTo.Controls;
using global::EvviTo.Controls.Common;
using MySql.Data.MySqlClient;
using Newtonsoft.Json;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using MessageBox = System.Windows.MessageBox;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using EvviTo.Controls.GSTR;


namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Has no access modifier, so it is private. It starts null and must be assigned before any
        /// database work relies on it.
        /// </summary>
        MySqlConnection cnGST;
        /// <summary>
        /// Backing field for the progress panel model. The class reads it only through the property
        /// below.
        /// </summary>
        private ProgressControlModel _ProgressControlPanel;
        /// <summary>
        /// Uses the static Object.Equals, so two nulls count as equal and assigning null again
        /// raises nothing. A non-null pair is compared through the stored model's Equals override,
        /// or by reference if it has none.
        /// </summary>
        public ProgressControlModel ProgressControlPanel
        {
            get { return _ProgressControlPanel; }
            set
            {
                // The guard avoids a PropertyChanged event, and any re-render it would cause, when
                // a binding writes back the same panel instance.
                if (Object.Equals(_ProgressControlPanel, value))
                {
                    return;
                }

                _ProgressControlPanel = value;
                RaisePropertyChanged("ProgressControlPanel");
            }
        }

        /// <summary>
        /// Backing field for the filing period text, null until first set.
        /// </summary>
        private string _FilingPeriod;
        /// <summary>
        /// The comparison is ordinal, so it is case-sensitive and independent of culture: changing
        /// only the letter case of the text counts as a change and raises the event.
        /// </summary>
        public string FilingPeriod
        {
            get { return _FilingPeriod; }
            set
            {
                // The static string.Equals treats two nulls as equal, so clearing an already null
                // period raises no notification.
                if (string.Equals(_FilingPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }
                _FilingPeriod = value;
                RaisePropertyChanged("FilingPeriod");
            }
        }

        /// <summary>
        /// Backing field for the start-of-range period text.
        /// </summary>
        private string _FromPeriod;
        /// <summary>
        /// Same ordinal guard as FilingPeriod. The property name is passed to RaisePropertyChanged
        /// as a literal, so a rename must update both together or bindings stop refreshing.
        /// </summary>
        public string FromPeriod
        {
            get { return _FromPeriod; }
            set
            {
                if (string.Equals(_FromPeriod, value, StringComparison.Ordinal))
                {
                    return;
                }
                _FromPeriod = value;
                RaisePropertyChanged("FromPeriod");
            }
        }

        /// <summary>
        /// A public field, not a property, so assigning it sends no change notification and bound
        /// controls will not see updates. As an int it defaults to 0 until assigned.
        /// </summary>
        public int TPClientID;
        /// <summary>
        /// Also a plain public field without notification. It is null until set.
        /// </summary>
        public string GSTIN;
        /// <summary>
        /// Syncfusion DocIO document held as a public field. It is null until something creates or
        /// loads it, and replacing it notifies no binding.
        /// </summary>
        public WordDocument document;
        /// <summary>
        /// Backing field for the cell-border option, false by default.
        /// </summary>
        private bool _blnSkipCellBorder;
        /// <summary>
        /// A bool compare is exact, so only a real flip between true and false raises the event.
        /// </summary>
        public bool blnSkipCellBorder
        {
            get
            { return _blnSkipCellBorder; }
            set
            {
                // Returning early on an equal value stops a two-way binding from echoing the same
                // value back and firing a second notification.
                if (_blnSkipCellBorder == value) return;
                _blnSkipCellBorder = value;
                RaisePropertyChanged("blnSkipCellBorder");
            }
        }
        /// <summary>
        /// Backing field for the SEZ-in-zero-rated option, false until set.
        /// </summary>
        private bool _blnShowSezTransactionInZeroRated;
        /// <summary>
        /// Follows the same early-return pattern as blnSkipCellBorder.
        /// </summary>
        public bool blnShowSezTransactionInZeroRated
        {
            get
            { return _blnShowSezTransactionInZeroRated; }
            set
            {
                if (_blnShowSezTransactionInZeroRated == value) return;
                _blnShowSezTransactionInZeroRated = value;
                RaisePropertyChanged("blnShowSezTransactionInZeroRated");
            }
        }

        /// <summary>
        /// Backing field for the 2A view-mode option, false by default.
        /// </summary>
        private bool _blnConsiderViewmodeFor2A;
        /// <summary>
        /// Raises PropertyChanged with the literal name, which must match the property name
        /// exactly.
        /// </summary>
        public bool blnConsiderViewmodeFor2A
        {
            get
            { return _blnConsiderViewmodeFor2A; }
            set
            {
                if (_blnConsiderViewmodeFor2A == value) return;
                _blnConsiderViewmodeFor2A = value;
                RaisePropertyChanged("blnConsiderViewmodeFor2A");
            }
        }

        /// <summary>
        /// Backing field for the dealer name, null until assigned.
        /// </summary>
        private string _DealerName;
        /// <summary>
        /// Uses an ordinal, case-sensitive comparison, so "abc" and "ABC" count as different names
        /// and the second assignment notifies.
        /// </summary>
        public string DealerName
        {
            get { return _DealerName; }
            set
            {
                if (string.Equals(_DealerName, value, StringComparison.Ordinal))
                {
                    return;
                }
                _DealerName = value;
                RaisePropertyChanged("DealerName");
            }
        }

        /// <summary>
        /// Backing field for the chosen financial year text.
        /// </summary>
        private string _SelectedFY;
        /// <summary>
        /// Same guarded setter as the other string properties. Null-to-null is treated as no
        /// change.
        /// </summary>
        public string SelectedFY
        {
            get { return _SelectedFY; }
            set
            {
                if (string.Equals(_SelectedFY, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SelectedFY = value;
                RaisePropertyChanged("SelectedFY");
            }
        }

        /// <summary>
        /// Backing field for the start month.
        /// </summary>
        private string _Month;
        /// <summary>
        /// Together with ToMonth it describes a month range. Each setter notifies on its own, so
        /// setting both raises two separate events.
        /// </summary>
        public string Month
        {
            get { return _Month; }
            set
            {
                if (string.Equals(_Month, value, StringComparison.Ordinal))
                {
                    return;
                }
                _Month = value;
                RaisePropertyChanged("Month");
            }
        }

        /// <summary>
        /// Backing field for the end month, independent of Month. Nothing here checks that it falls
        /// after Month.
        /// </summary>
        private string _ToMonth;
        public string ToMonth
        {
            get { return _ToMonth; }
            set
            {
                if (string.Equals(_ToMonth, value, StringComparison.Ordinal))
                {
                    return;
                }
                _ToMonth = value;
                RaisePropertyChanged("ToMonth");
            }
        }

        /// <summary>
        /// Backing field for the selected return type text.
        /// </summary>
        private string _SelectedReturnType;
        /// <summary>
        /// The comparison is ordinal, so a value differing only in case or trailing space raises a
        /// change event.
        /// </summary>
        public string SelectedReturnType
        {
            get { return _SelectedReturnType; }
            set
            {
                if (string.Equals(_SelectedReturnType, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SelectedReturnType = value;
                RaisePropertyChanged("SelectedReturnType");
            }
        }

        /// <summary>
        /// Backing field for the selected view mode text.
        /// </summary>
        private string _SelectedViewMode;
        /// <summary>
        /// Same ordinal guard. The literal passed to RaisePropertyChanged must match this
        /// property's name.
        /// </summary>
        public string SelectedViewMode
        {
            get { return _SelectedViewMode; }
            set
            {
                if (string.Equals(_SelectedViewMode, value, StringComparison.Ordinal))
                {
                    return;
                }
                _SelectedViewMode = value;
                RaisePropertyChanged("SelectedViewMode");
            }
        }
        /// <summary>
        /// Backing field for the first of five GSTR1 "Out" amounts: taxable value, IGST, CGST, SGST
        /// and cess.
        /// </summary>
        private double _GSTR1OutTaxableValue;
        /// <summary>
        /// Doubles are compared with ==, which is exact. A value such as 0.1 + 0.2 differs from 0.3
        /// in the last bit and so counts as a change. NaN never equals itself, so assigning NaN
        /// always raises the event, while 0.0 and -0.0 compare equal and raise nothing.
        /// </summary>
        public double GSTR1OutTaxableValue
        {
            get
            { return _GSTR1OutTaxableValue; }
            set
            {
                if (_GSTR1OutTaxableValue == value) return;
                _GSTR1OutTaxableValue = value;
                RaisePropertyChanged("GSTR1OutTaxableValue");
            }
        }
        /// <summary>
        /// IGST amount in the GSTR1 Out group.
        /// </summary>
        private double _GSTR1OutIGSTAmt;
        public double GSTR1OutIGSTAmt
        {
            get
            { return _GSTR1OutIGSTAmt; }
            set
            {
                if (_GSTR1OutIGSTAmt == value) return;
                _GSTR1OutIGSTAmt = value;
                RaisePropertyChanged("GSTR1OutIGSTAmt");
            }
        }
        /// <summary>
        /// CGST amount in the GSTR1 Out group. Its setter is independent of the IGST one, so
        /// nothing keeps the two consistent.
        /// </summary>
        private double _GSTR1OutCGSTAmt;
        public double GSTR1OutCGSTAmt
        {
            get
            { return _GSTR1OutCGSTAmt; }
            set
            {
                if (_GSTR1OutCGSTAmt == value) return;
                _GSTR1OutCGSTAmt = value;
                RaisePropertyChanged("GSTR1OutCGSTAmt");
            }
        }
        /// <summary>
        /// SGST amount in the GSTR1 Out group.
        /// </summary>
        private double _GSTR1OutSGSTAmt;
        public double GSTR1OutSGSTAmt
        {
            get
            { return _GSTR1OutSGSTAmt; }
            set
            {
                if (_GSTR1OutSGSTAmt == value) return;
                _GSTR1OutSGSTAmt = value;
                RaisePropertyChanged("GSTR1OutSGSTAmt");
            }
        }
        /// <summary>
        /// Cess amount in the GSTR1 Out group.
        /// </summary>
        private double _GSTR1OutInvCessAmt;
        public double GSTR1OutInvCessAmt
        {
            get
            { return _GSTR1OutInvCessAmt; }
            set
            {
                if (_GSTR1OutInvCessAmt == value) return;
                _GSTR1OutInvCessAmt = value;
                RaisePropertyChanged("GSTR1OutInvCessAmt");
            }
        }
        /// <summary>
        /// The GSTR1 "Zero" group has only taxable value, IGST and cess, with no CGST or SGST
        /// fields, unlike the Out group.
        /// </summary>
        private double _GSTR1ZeroTaxableValue;
        public double GSTR1ZeroTaxableValue
        {
            get
            { return _GSTR1ZeroTaxableValue; }
            set
            {
                if (_GSTR1ZeroTaxableValue == value) return;
                _GSTR1ZeroTaxableValue = value;
                RaisePropertyChanged("GSTR1ZeroTaxableValue");
            }
        }
        /// <summary>
        /// IGST amount for the GSTR1 Zero group.
        /// </summary>
        private double _GSTR1ZeroIGSTAmt;
        public double GSTR1ZeroIGSTAmt
        {
            get
            { return _GSTR1ZeroIGSTAmt; }
            set
            {
                if (_GSTR1ZeroIGSTAmt == value) return;
                _GSTR1ZeroIGSTAmt = value;
                RaisePropertyChanged("GSTR1ZeroIGSTAmt");
            }
        }
        /// <summary>
        /// Cess amount for the GSTR1 Zero group.
        /// </summary>
        private double _GSTR1ZeroInvCessAmt;
        public double GSTR1ZeroInvCessAmt
        {
            get
            { return _GSTR1ZeroInvCessAmt; }
            set
            {
                if (_GSTR1ZeroInvCessAmt == value) return;
                _GSTR1ZeroInvCessAmt = value;
                RaisePropertyChanged("GSTR1ZeroInvCessAmt");
            }
        }
        /// <summary>
        /// The Nil group holds a single taxable value with no tax amounts alongside it.
        /// </summary>
        private double _GSTR1NilTaxableValue;
        public double GSTR1NilTaxableValue
        {
            get
            { return _GSTR1NilTaxableValue; }
            set
            {
                if (_GSTR1NilTaxableValue == value) return;
                _GSTR1NilTaxableValue = value;
                RaisePropertyChanged("GSTR1NilTaxableValue");
            }
        }
        /// <summary>
        /// The NonGST group likewise holds only a taxable value.
        /// </summary>
        private double _GSTR1NonGSTTaxableValue;
        public double GSTR1NonGSTTaxableValue
        {
            get
            { return _GSTR1NonGSTTaxableValue; }
            set
            {
                if (_GSTR1NonGSTTaxableValue == value) return;
                _GSTR1NonGSTTaxableValue = value;
                RaisePropertyChanged("GSTR1NonGSTTaxableValue");
            }
        }

        /// <summary>
        /// The GSTR3B Out group mirrors the GSTR1 Out group one for one, so a side-by-side view can
        /// pair each GSTR1 field with its GSTR3B twin.
        /// </summary>
        private double _GSTR3BOutTaxableValue;
        public double GSTR3BOutTaxableValue
        {
            get
            { return _GSTR3BOutTaxableValue; }
            set
            {
                if (_GSTR3BOutTaxableValue == value) return;
                _GSTR3BOutTaxableValue = value;
                RaisePropertyChanged("GSTR3BOutTaxableValue");
            }
        }
        /// <summary>
        /// IGST counterpart of GSTR1OutIGSTAmt.
        /// </summary>
        private double _GSTR3BOutIGSTAmt;
        public double GSTR3BOutIGSTAmt
        {
            get
            { return _GSTR3BOutIGSTAmt; }
            set
            {
                if (_GSTR3BOutIGSTAmt == value) return;
                _GSTR3BOutIGSTAmt = value;
                RaisePropertyChanged("GSTR3BOutIGSTAmt");
            }
        }
        /// <summary>
        /// CGST counterpart of GSTR1OutCGSTAmt.
        /// </summary>
        private double _GSTR3BOutCGSTAmt;
        public double GSTR3BOutCGSTAmt
        {
            get
            { return _GSTR3BOutCGSTAmt; }
            set
            {
                if (_GSTR3BOutCGSTAmt == value) return;
                _GSTR3BOutCGSTAmt = value;
                RaisePropertyChanged("GSTR3BOutCGSTAmt");
            }
        }
        /// <summary>
        /// SGST counterpart of GSTR1OutSGSTAmt.
        /// </summary>
        private double _GSTR3BOutSGSTAmt;
        public double GSTR3BOutSGSTAmt
        {
            get
            { return _GSTR3BOutSGSTAmt; }
            set
            {
                if (_GSTR3BOutSGSTAmt == value) return;
                _GSTR3BOutSGSTAmt = value;
                RaisePropertyChanged("GSTR3BOutSGSTAmt");
            }
        }
        /// <summary>
        /// Cess counterpart of GSTR1OutInvCessAmt.
        /// </summary>
        private double _GSTR3BOutInvCessAmt;
        public double GSTR3BOutInvCessAmt
        {
            get
            { return _GSTR3BOutInvCessAmt; }
            set
            {
                if (_GSTR3BOutInvCessAmt == value) return;
                _GSTR3BOutInvCessAmt = value;
                RaisePropertyChanged("GSTR3BOutInvCessAmt");
            }
        }
        /// <summary>
        /// The GSTR3B Zero group mirrors GSTR1 Zero with the same three fields: taxable value, IGST
        /// and cess.
        /// </summary>
        private double _GSTR3BZeroTaxableValue;
        public double GSTR3BZeroTaxableValue
        {
            get
            { return _GSTR3BZeroTaxableValue; }
            set
            {
                if (_GSTR3BZeroTaxableValue == value) return;
                _GSTR3BZeroTaxableValue = value;
                RaisePropertyChanged("GSTR3BZeroTaxableValue");
            }
        }
        /// <summary>
        /// IGST amount for the GSTR3B Zero group.
        /// </summary>
        private double _GSTR3BZeroIGSTAmt;
        public double GSTR3BZeroIGSTAmt
        {
            get
            { return _GSTR3BZeroIGSTAmt; }
            set
            {
                if (_GSTR3BZeroIGSTAmt == value) return;
                _GSTR3BZeroIGSTAmt = value;
                RaisePropertyChanged("GSTR3BZeroIGSTAmt");
            }
        }
        /// <summary>
        /// Cess amount for the GSTR3B Zero group.
        /// </summary>
        private double _GSTR3BZeroInvCessAmt;
        public double GSTR3BZeroInvCessAmt
        {
            get
            { return _GSTR3BZeroInvCessAmt; }
            set
            {
                if (_GSTR3BZeroInvCessAmt == value) return;
                _GSTR3BZeroInvCessAmt = value;
                RaisePropertyChanged("GSTR3BZeroInvCessAmt");
            }
        }
        /// <summary>
        /// Single-value Nil group for GSTR3B, matching GSTR1NilTaxableValue.
        /// </summary>
        private double _GSTR3BNilTaxableValue;
        public double GSTR3BNilTaxableValue
        {
            get
            { return _GSTR3BNilTaxableValue; }
            set
            {
                if (_GSTR3BNilTaxableValue == value) return;
                _GSTR3BNilTaxableValue = value;
                RaisePropertyChanged("GSTR3BNilTaxableValue");
            }
        }
        /// <summary>
        /// Single-value NonGST group for GSTR3B, matching GSTR1NonGSTTaxableValue.
        /// </summary>
        private double _GSTR3BNonGSTTaxableValue;
        public double GSTR3BNonGSTTaxableValue
        {
            get
            { return _GSTR3BNonGSTTaxableValue; }
            set
            {
                if (_GSTR3BNonGSTTaxableValue == value) return;
                _GSTR3BNonGSTTaxableValue = value;
                RaisePropertyChanged("GSTR3BNonGSTTaxableValue");
            }
        }
        /// <summary>
        /// The IMPG group on the GSTR3B side has IGST and cess only.
        /// </summary>
        private double _GSTR3BIMPGIGSTAmt;
        public double GSTR3BIMPGIGSTAmt
        {
            get
            { return _GSTR3BIMPGIGSTAmt; }
            set
            {
                if (_GSTR3BIMPGIGSTAmt == value) return;
                _GSTR3BIMPGIGSTAmt = value;
                RaisePropertyChanged("GSTR3BIMPGIGSTAmt");
            }
        }
        /// <summary>
        /// Cess for the IMPG group.
        /// </summary>
        private double _GSTR3BIMPGCessAmt;
        public double GSTR3BIMPGCessAmt
        {
            get
            { return _GSTR3BIMPGCessAmt; }
            set
            {
                if (_GSTR3BIMPGCessAmt == value) return;
                _GSTR3BIMPGCessAmt = value;
                RaisePropertyChanged("GSTR3BIMPGCessAmt");
            }
        }
        /// <summary>
        /// The IMPS group on the GSTR3B side also has IGST and cess only.
        /// </summary>
        private double _GSTR3BIMPSIGSTAmt;
        public double GSTR3BIMPSIGSTAmt
        {
            get
            { return _GSTR3BIMPSIGSTAmt; }
            set
            {
                if (_GSTR3BIMPSIGSTAmt == value) return;
                _GSTR3BIMPSIGSTAmt = value;
                RaisePropertyChanged("GSTR3BIMPSIGSTAmt");
            }
        }
        /// <summary>
        /// Cess for the IMPS group. The GSTR2 IMPS group below has no cess field to pair it with.
        /// </summary>
        private double _GSTR3BIMPSCessAmt;
        public double GSTR3BIMPSCessAmt
        {
            get
            { return _GSTR3BIMPSCessAmt; }
            set
            {
                if (_GSTR3BIMPSCessAmt == value) return;
                _GSTR3BIMPSCessAmt = value;
                RaisePropertyChanged("GSTR3BIMPSCessAmt");
            }
        }
        /// <summary>
        /// The Rev group spells its suffix "AMT" in upper case, unlike "Amt" elsewhere. The literal
        /// passed to RaisePropertyChanged matches that casing, and any binding path must use it as
        /// well.
        /// </summary>
        private double _GSTR3BRevIGSTAMT;
        public double GSTR3BRevIGSTAMT
        {
            get
            { return _GSTR3BRevIGSTAMT; }
            set
            {
                if (_GSTR3BRevIGSTAMT == value) return;
                _GSTR3BRevIGSTAMT = value;
                RaisePropertyChanged("GSTR3BRevIGSTAMT");
            }
        }
        /// <summary>
        /// CGST member of the Rev group.
        /// </summary>
        private double _GSTR3BRevCGSTAMT;
        public double GSTR3BRevCGSTAMT
        {
            get
            { return _GSTR3BRevCGSTAMT; }
            set
            {
                if (_GSTR3BRevCGSTAMT == value) return;
                _GSTR3BRevCGSTAMT = value;
                RaisePropertyChanged("GSTR3BRevCGSTAMT");
            }
        }

        /// <summary>
        /// SGST member of the Rev group.
        /// </summary>
        private double _GSTR3BRevSGSTAMT;
        public double GSTR3BRevSGSTAMT
        {
            get
            { return _GSTR3BRevSGSTAMT; }
            set
            {
                if (_GSTR3BRevSGSTAMT == value) return;
                _GSTR3BRevSGSTAMT = value;
                RaisePropertyChanged("GSTR3BRevSGSTAMT");
            }
        }
        /// <summary>
        /// Cess member of the Rev group. It is named with "Cess" plus "AMT", not "CessAmt".
        /// </summary>
        private double _GSTR3BRevCessAMT;
        public double GSTR3BRevCessAMT
        {
            get
            { return _GSTR3BRevCessAMT; }
            set
            {
                if (_GSTR3BRevCessAMT == value) return;
                _GSTR3BRevCessAMT = value;
                RaisePropertyChanged("GSTR3BRevCessAMT");
            }
        }
        /// <summary>
        /// The ISD group holds IGST, CGST, SGST and cess, the same four heads as the Rev group.
        /// </summary>
        private double _GSTR3BISDIGSTAmt;
        public double GSTR3BISDIGSTAmt
        {
            get
            { return _GSTR3BISDIGSTAmt; }
            set
            {
                if (_GSTR3BISDIGSTAmt == value) return;
                _GSTR3BISDIGSTAmt = value;
                RaisePropertyChanged("GSTR3BISDIGSTAmt");
            }
        }
        /// <summary>
        /// CGST member of the ISD group.
        /// </summary>
        private double _GSTR3BISDCGSTAmt;
        public double GSTR3BISDCGSTAmt
        {
            get
            { return _GSTR3BISDCGSTAmt; }
            set
            {
                if (_GSTR3BISDCGSTAmt == value) return;
                _GSTR3BISDCGSTAmt = value;
                RaisePropertyChanged("GSTR3BISDCGSTAmt");
            }
        }
        /// <summary>
        /// SGST member of the ISD group.
        /// </summary>
        private double _GSTR3BISDSGSTAmt;
        public double GSTR3BISDSGSTAmt
        {
            get
            { return _GSTR3BISDSGSTAmt; }
            set
            {
                if (_GSTR3BISDSGSTAmt == value) return;
                _GSTR3BISDSGSTAmt = value;
                RaisePropertyChanged("GSTR3BISDSGSTAmt");
            }
        }
        /// <summary>
        /// Cess member of the ISD group.
        /// </summary>
        private double _GSTR3BISDCessAmt;
        public double GSTR3BISDCessAmt
        {
            get
            { return _GSTR3BISDCessAmt; }
            set
            {
                if (_GSTR3BISDCessAmt == value) return;
                _GSTR3BISDCessAmt = value;
                RaisePropertyChanged("GSTR3BISDCessAmt");
            }
        }
        /// <summary>
        /// The Other group holds the same four heads as Rev and ISD.
        /// </summary>
        private double _GSTR3BOtherIGSTAmt;
        public double GSTR3BOtherIGSTAmt
        {
            get
            { return _GSTR3BOtherIGSTAmt; }
            set
            {
                if (_GSTR3BOtherIGSTAmt == value) return;
                _GSTR3BOtherIGSTAmt = value;
                RaisePropertyChanged("GSTR3BOtherIGSTAmt");
            }
        }
        /// <summary>
        /// CGST member of the Other group.
        /// </summary>
        private double _GSTR3BOtherCGSTAmt;
        public double GSTR3BOtherCGSTAmt
        {
            get
            { return _GSTR3BOtherCGSTAmt; }
            set
            {
                if (_GSTR3BOtherCGSTAmt == value) return;
                _GSTR3BOtherCGSTAmt = value;
                RaisePropertyChanged("GSTR3BOtherCGSTAmt");
            }
        }
        /// <summary>
        /// SGST member of the Other group.
        /// </summary>
        private double _GSTR3BOtherSGSTAmt;
        public double GSTR3BOtherSGSTAmt
        {
            get
            { return _GSTR3BOtherSGSTAmt; }
            set
            {
                if (_GSTR3BOtherSGSTAmt == value) return;
                _GSTR3BOtherSGSTAmt = value;
                RaisePropertyChanged("GSTR3BOtherSGSTAmt");
            }
        }
        /// <summary>
        /// Cess member of the Other group.
        /// </summary>
        private double _GSTR3BOtherCessAmt;
        public double GSTR3BOtherCessAmt
        {
            get
            { return _GSTR3BOtherCessAmt; }
            set
            {
                if (_GSTR3BOtherCessAmt == value) return;
                _GSTR3BOtherCessAmt = value;
                RaisePropertyChanged("GSTR3BOtherCessAmt");
            }
        }

        /// <summary>
        /// The Total group has the same four heads. None of the setters for the Rev, ISD, Other or
        /// import amounts touch these totals, so a total changes only when assigned directly.
        /// </summary>
        private double _GSTR3BTotalIGSTAmt;
        public double GSTR3BTotalIGSTAmt
        {
            get
            { return _GSTR3BTotalIGSTAmt; }
            set
            {
                if (_GSTR3BTotalIGSTAmt == value) return;
                _GSTR3BTotalIGSTAmt = value;
                RaisePropertyChanged("GSTR3BTotalIGSTAmt");
            }
        }
        /// <summary>
        /// CGST total. Like the others, it is stored rather than computed on read.
        /// </summary>
        private double _GSTR3BTotalCGSTAmt;
        public double GSTR3BTotalCGSTAmt
        {
            get
            { return _GSTR3BTotalCGSTAmt; }
            set
            {
                if (_GSTR3BTotalCGSTAmt == value) return;
                _GSTR3BTotalCGSTAmt = value;
                RaisePropertyChanged("GSTR3BTotalCGSTAmt");
            }
        }
        /// <summary>
        /// SGST total.
        /// </summary>
        private double _GSTR3BTotalSGSTAmt;
        public double GSTR3BTotalSGSTAmt
        {
            get
            { return _GSTR3BTotalSGSTAmt; }
            set
            {
                if (_GSTR3BTotalSGSTAmt == value) return;
                _GSTR3BTotalSGSTAmt = value;
                RaisePropertyChanged("GSTR3BTotalSGSTAmt");
            }
        }
        /// <summary>
        /// Cess total.
        /// </summary>
        private double _GSTR3BTotalCessAmt;
        public double GSTR3BTotalCessAmt
        {
            get
            { return _GSTR3BTotalCessAmt; }
            set
            {
                if (_GSTR3BTotalCessAmt == value) return;
                _GSTR3BTotalCessAmt = value;
                RaisePropertyChanged("GSTR3BTotalCessAmt");
            }
        }
        /// <summary>
        /// The ItcReversed group repeats the four-head layout: IGST, CGST, SGST and cess.
        /// </summary>
        private double _GSTR3BItcReversedIGSTAmt;
        public double GSTR3BItcReversedIGSTAmt
        {
            get
            { return _GSTR3BItcReversedIGSTAmt; }
            set
            {
                if (_GSTR3BItcReversedIGSTAmt == value) return;
                _GSTR3BItcReversedIGSTAmt = value;
                RaisePropertyChanged("GSTR3BItcReversedIGSTAmt");
            }
        }
        /// <summary>
        /// CGST reversed amount.
        /// </summary>
        private double _GSTR3BItcReversedCGSTAmt;
        public double GSTR3BItcReversedCGSTAmt
        {
            get
            { return _GSTR3BItcReversedCGSTAmt; }
            set
            {
                if (_GSTR3BItcReversedCGSTAmt == value) return;
                _GSTR3BItcReversedCGSTAmt = value;
                RaisePropertyChanged("GSTR3BItcReversedCGSTAmt");
            }
        }
        /// <summary>
        /// SGST reversed amount.
        /// </summary>
        private double _GSTR3BItcReversedSGSTAmt;
        public double GSTR3BItcReversedSGSTAmt
        {
            get
            { return _GSTR3BItcReversedSGSTAmt; }
            set
            {
                if (_GSTR3BItcReversedSGSTAmt == value) return;
                _GSTR3BItcReversedSGSTAmt = value;
                RaisePropertyChanged("GSTR3BItcReversedSGSTAmt");
            }
        }
        /// <summary>
        /// Cess reversed amount.
        /// </summary>
        private double _GSTR3BItcReversedCessAmt;
        public double GSTR3BItcReversedCessAmt
        {
            get
            { return _GSTR3BItcReversedCessAmt; }
            set
            {
                if (_GSTR3BItcReversedCessAmt == value) return;
                _GSTR3BItcReversedCessAmt = value;
                RaisePropertyChanged("GSTR3BItcReversedCessAmt");
            }
        }
        /// <summary>
        /// The GSTR2 IMPG pair, IGST and cess, lines up with GSTR3BIMPGIGSTAmt and
        /// GSTR3BIMPGCessAmt for comparison.
        /// </summary>
        private double _GSTR2IMPGIGSTAmt;
        public double GSTR2IMPGIGSTAmt
        {
            get
            { return _GSTR2IMPGIGSTAmt; }
            set
            {
                if (_GSTR2IMPGIGSTAmt == value) return;
                _GSTR2IMPGIGSTAmt = value;
                RaisePropertyChanged("GSTR2IMPGIGSTAmt");
            }
        }
        /// <summary>
        /// Cess for the GSTR2 IMPG group.
        /// </summary>
        private double _GSTR2IMPGCessAmt;
        public double GSTR2IMPGCessAmt
        {
            get
            { return _GSTR2IMPGCessAmt; }
            set
            {
                if (_GSTR2IMPGCessAmt == value) return;
                _GSTR2IMPGCessAmt = value;
                RaisePropertyChanged("GSTR2IMPGCessAmt");
            }
        }
        /// <summary>
        /// The GSTR2 IMPS group has only an IGST amount. It has no cess property, unlike its GSTR3B
        /// counterpart.
        /// </summary>
        private double _GSTR2IMPSIGSTAmt;
        public double GSTR2IMPSIGSTAmt
        {
            get
            { return _GSTR2IMPSIGSTAmt; }
            set
            {
                if (_GSTR2IMPSIGSTAmt == value) return;
                _GSTR2IMPSIGSTAmt = value;
                RaisePropertyChanged("GSTR2IMPSIGSTAmt");
            }
        }


        /// <summary>
        /// ObservableCollection raises collection-changed events on add, remove and clear. Those
        /// events reach bound views only through whatever exposes this private field, and it is
        /// null until assigned.
        /// </summary>
        private ObservableCollection<GSTINMasterList> _GSTINMasterDetail;

        /// <summary>
        /// Private result lists, one per return type, each null until filled. The GSTR1 and GSTR1A
        /// lists share the Gstr1 element type.
        /// </summary>
        private List<GSTR3B> _dsGSTR3B;
        private List<Gstr1> _dsGSTR1;
        private List<Gstr1> _dsGSTR1A;
        /// <summary>
        /// GSTR2, 2B and 2X each use their own element type: Gstr2, Gstr2B and Gstr2x.
        /// </summary>
        private List<Gstr2> _dsGSTR2;
        private List<Gstr2B> _dsGSTR2B;
        private List<Gstr2x> _dsGSTR2X;
        /// <summary>
        /// Holds a single Gstr2 object rather than a list, unlike the other result fields.
        /// </summary>
        private Gstr2 _dsGSTR2Annual;

        /// <summary>
        /// These context fields carry no access modifier, so all nine are private, and each is null
        /// until assigned.
        /// </summary>
        GSTR1Context _Gstr1Context;
        GSTR3BContext _Gstr3bContext;
        GSTR2Context _Gstr2Context;
        GSTR2XContext _Gstr2xDbContext;
        CMP08Context _Cmp08DbContext;
        GSTR2BContext _Gstr2bContext;
        GSTR4AContext _Gstr4AContext;
        GSTR6AContext _Gstr6ADbContext;
        GSTR7Context _Gstr7DbContext;
    }
}
