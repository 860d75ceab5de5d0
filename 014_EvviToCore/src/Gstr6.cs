/*
 * Holds one return record and its line items as change-notifying entity classes: a parent type
 * with identifiers, period text and many independent amounts, and seven nested child types, each
 * mapped to its own table and reached through a virtual collection on the parent. Every property
 * stores into a private field only when the new value differs, then calls OnPropertyChanged with
 * its name, which raises PropertyChanged if a handler is attached. Children link back through
 * their own int Gstr6Id, NotMapped int flags live only in memory, and no member computes, totals
 * or validates, so each value holds what callers last assigned.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;

namespace EvviTo.Core
{
    /// <summary>
    /// Maps to the FormGSTR6 table and owns the seven child collections declared below, whose
    /// classes are nested here and so are named Gstr6.B2BInv, Gstr6.CDN and so on from outside. The
    /// header amounts are independent fields: no setter recomputes one from another or from child
    /// rows, so changing an amount in a child leaves every total here untouched until a caller
    /// writes it.
    /// </summary>
    [Table("FormGSTR6")]
    public class Gstr6 : INotifyPropertyChanged
    {
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private int _Gstr6Id;
        /// <summary>
        /// Primary key of the parent row; each child stores this value in its own Gstr6Id to belong
        /// here. A new instance starts at 0, and assigning 0 again raises nothing, while moving
        /// from 0 to 42 stores 42 and notifies. Changing this value does not touch the Gstr6Id of
        /// children already in the collections, since nothing here walks them.
        /// </summary>
        [Key]
        public int Gstr6Id
        {
            get { return this._Gstr6Id; }
            set
            {
                // Comparing first means bound views refresh only on a real change; without it,
                // reassigning the same key while loading or copying data would fire a notification
                // each time.
                if (this._Gstr6Id != value)
                {
                    this._Gstr6Id = value;
                    // The literal must match the property name exactly, because listeners receive
                    // only this string; renaming the property without renaming the literal would
                    // leave views that match on the name stale.
                    this.OnPropertyChanged("Gstr6Id");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private int _ClientId;
        /// <summary>
        /// Plain int with no attribute, so the mapping treats it as a non-null column and a new
        /// instance holds 0. Nothing here checks the number against any other record; assigning 7
        /// twice in a row raises one notification, not two.
        /// </summary>
        public int ClientId
        {
            get { return this._ClientId; }
            set
            {
                if (this._ClientId != value)
                {
                    this._ClientId = value;
                    this.OnPropertyChanged("ClientId");
                }
            }
        }
        
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private string _GSTIN;
        /// <summary>
        /// The 15-character limit is metadata for the data layer and validators only: the setter
        /// accepts any length, so a 16-character value is kept in memory and is rejected, if at
        /// all, only where the attribute is enforced.
        /// </summary>
        [MaxLength(15)]
        public string GSTIN
        {
            get { return this._GSTIN; }
            set
            {
                // Ordinal comparison looks at the exact characters, so "ab" to "AB" counts as a
                // change; null and the empty string also differ, so moving from null to "" raises
                // a notification while null to null does not.
                if (!string.Equals(this._GSTIN, value, StringComparison.Ordinal))
                {
                    this._GSTIN = value;
                    this.OnPropertyChanged("GSTIN");
                }
            }
        }

        /// <summary>
        ///  DataModificationType.None
        /// </summary>
        private string _ViewMode;                                                   //Import / Create
        /// <summary>
        /// Free text with no length limit; the setter does not restrict it to any set of words, so
        /// every reader and writer must use the same spelling and case, because the ordinal check
        /// here treats differently cased words as different values.
        /// </summary>
        public string ViewMode
        {
            get { return this._ViewMode; }
            set
            {
                if (!string.Equals(this._ViewMode, value, StringComparison.Ordinal))
                {
                    this._ViewMode = value;
                    this.OnPropertyChanged("ViewMode");
                }
            }
        }

        /// <summary>
        ///  DataModificationType.None
        /// </summary>
        private string _FilingPeriod;
        /// <summary>
        /// The period is text, not a date, so no format or ordering is imposed; an 11-character
        /// value passes the setter and is caught only where MaxLength(10) is enforced. Sorting such
        /// strings follows character order, which agrees with calendar order only for a fixed-width
        /// format that puts the year first.
        /// </summary>
        [MaxLength(10)]
        public string FilingPeriod
        {
            get { return this._FilingPeriod; }
            set
            {
                if (!string.Equals(this._FilingPeriod, value, StringComparison.Ordinal))
                {
                    this._FilingPeriod = value;
                    this.OnPropertyChanged("FilingPeriod");
                }
            }
        }

        
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _GrossTurnOver;
        /// <summary>
        /// Null here means no value was set or loaded; it is not treated as 0. Nullable.Equals sees
        /// two nulls as equal and null versus 0 as different, so replacing 0 with null notifies.
        /// Being a double, sums built elsewhere can carry binary rounding: 0.1 plus 0.2 gives
        /// 0.30000000000000004.
        /// </summary>
        public Nullable<double> GrossTurnOver
        {
            get { return this._GrossTurnOver; }
            set
            {
                // With both values present the comparison is double equality, so 0.0 and -0.0
                // count as the same and assigning one over the other raises nothing; 12.5 and
                // 12.50 are the same double and are also silent.
                if (!Nullable.Equals(this._GrossTurnOver, value))
                {
                    this._GrossTurnOver = value;
                    this.OnPropertyChanged("GrossTurnOver");
                }
            }
        }

        /// <summary>
        ///  DataModificationType.None
        /// </summary>
        private Nullable<double> _TotalItcIGSTAmt;
        /// <summary>
        /// Starts as null on a new instance; no code here adds up the IGST amounts from the child
        /// rows, so this total reflects only what a caller last assigned.
        /// </summary>
        public Nullable<double> TotalItcIGSTAmt
        {
            get { return this._TotalItcIGSTAmt; }
            set
            {
                if (!Nullable.Equals(this._TotalItcIGSTAmt, value))
                {
                    this._TotalItcIGSTAmt = value;
                    this.OnPropertyChanged("TotalItcIGSTAmt");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _TotalItcCGSTAmt;
        /// <summary>
        /// DefaultValue(0) comes from System.ComponentModel and only describes a default to code
        /// that reads the attribute; it does not initialize the backing field, so a new instance
        /// still reports null here until something assigns a value.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> TotalItcCGSTAmt
        {
            get { return this._TotalItcCGSTAmt; }
            set
            {
                if (!Nullable.Equals(this._TotalItcCGSTAmt, value))
                {
                    this._TotalItcCGSTAmt = value;
                    this.OnPropertyChanged("TotalItcCGSTAmt");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _TotalItcSGSTAmt;
        /// <summary>
        /// Null until assigned despite the attribute, and notified only on a real change, so 0
        /// replaced by 0 is silent while null replaced by 0 raises TotalItcSGSTAmt.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> TotalItcSGSTAmt
        {
            get { return this._TotalItcSGSTAmt; }
            set
            {
                if (!Nullable.Equals(this._TotalItcSGSTAmt, value))
                {
                    this._TotalItcSGSTAmt = value;
                    this.OnPropertyChanged("TotalItcSGSTAmt");
                }
            }
        }

        /// <summary>        
        /// DataModificationType.None
        /// </summary>                                                                         
        private Nullable<double> _TotalItcInvCessAmt;
        /// <summary>
        /// Nothing ties this total to the child InvCessAmt values: after a child changes from 10 to
        /// 15, this field still holds its old figure until a caller reassigns it.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> TotalItcInvCessAmt
        {
            get { return this._TotalItcInvCessAmt; }
            set
            {
                if (!Nullable.Equals(this._TotalItcInvCessAmt, value))
                {
                    this._TotalItcInvCessAmt = value;
                    this.OnPropertyChanged("TotalItcInvCessAmt");
                }
            }
        }
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _IneligibleItcIGSTAmt;
        /// <summary>
        /// First of the ineligible amounts. No setter moves value between the total, ineligible and
        /// eligible groups: changing this from 30 to 40 leaves the matching total and eligible IGST
        /// amounts as they were, so any relation among the three groups has to be kept by the code
        /// that fills them.
        /// </summary>
        public Nullable<double> IneligibleItcIGSTAmt
        {
            get { return this._IneligibleItcIGSTAmt; }
            set
            {
                if (!Nullable.Equals(this._IneligibleItcIGSTAmt, value))
                {
                    this._IneligibleItcIGSTAmt = value;
                    this.OnPropertyChanged("IneligibleItcIGSTAmt");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _IneligibleItcCGSTAmt;
        /// <summary>
        /// Null until assigned even with DefaultValue(0); code that adds several of these must
        /// decide how null enters the sum, since adding null to a double? in C# yields null rather
        /// than treating it as 0.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> IneligibleItcCGSTAmt
        {
            get { return this._IneligibleItcCGSTAmt; }
            set
            {
                if (!Nullable.Equals(this._IneligibleItcCGSTAmt, value))
                {
                    this._IneligibleItcCGSTAmt = value;
                    this.OnPropertyChanged("IneligibleItcCGSTAmt");
                }
            }
        }
        
        /// <summary>
        /// DataModificationType.None        
        /// </summary>                                                                         
        private Nullable<double> _IneligibleItcSGSTAmt;
        /// <summary>
        /// Compared with Nullable.Equals like the other amounts, so assigning the value it already
        /// holds, including null over null, raises no notification and leaves listeners untouched.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> IneligibleItcSGSTAmt
        {
            get { return this._IneligibleItcSGSTAmt; }
            set
            {
                if (!Nullable.Equals(this._IneligibleItcSGSTAmt, value))
                {
                    this._IneligibleItcSGSTAmt = value;
                    this.OnPropertyChanged("IneligibleItcSGSTAmt");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None        
        /// </summary>                                                                         
        private Nullable<double> _IneligibleItcInvCessAmt;
        /// <summary>
        /// Stored independently of the cess figures in the total and eligible groups, so a change
        /// here is not mirrored anywhere else in the record.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> IneligibleItcInvCessAmt
        {
            get { return this._IneligibleItcInvCessAmt; }
            set
            {
                if (!Nullable.Equals(this._IneligibleItcInvCessAmt, value))
                {
                    this._IneligibleItcInvCessAmt = value;
                    this.OnPropertyChanged("IneligibleItcInvCessAmt");
                }
            }
        }
        /// <summary>
        /// DataModificationType.None        
        /// </summary>                                                                         
        private Nullable<double> _EligibleItcIGSTAmt;
        /// <summary>
        /// First of the eligible amounts; no setter derives it, so with a total of 100 and an
        /// ineligible share of 30 this field stays null, or at its last value, until a caller
        /// assigns 70 or any other figure.
        /// </summary>
        public Nullable<double> EligibleItcIGSTAmt
        {
            get { return this._EligibleItcIGSTAmt; }
            set
            {
                if (!Nullable.Equals(this._EligibleItcIGSTAmt, value))
                {
                    this._EligibleItcIGSTAmt = value;
                    this.OnPropertyChanged("EligibleItcIGSTAmt");
                }
            }
        }
        /// <summary>
        /// DataModificationType.None        
        /// </summary>                                                                         
        private Nullable<double> _EligibleItcCGSTAmt;
        /// <summary>
        /// A negative number is accepted as is, because no setter in this class checks sign or
        /// range; -5 replaces the old value and notifies like any other change.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> EligibleItcCGSTAmt
        {
            get { return this._EligibleItcCGSTAmt; }
            set
            {
                if (!Nullable.Equals(this._EligibleItcCGSTAmt, value))
                {
                    this._EligibleItcCGSTAmt = value;
                    this.OnPropertyChanged("EligibleItcCGSTAmt");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None        
        /// </summary>                                                                         
        private Nullable<double> _EligibleItcSGSTAmt;
        /// <summary>
        /// A change raises exactly one PropertyChanged with this property's name and no event for
        /// any related total, so a view showing a sum must listen to every part of it.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> EligibleItcSGSTAmt
        {
            get { return this._EligibleItcSGSTAmt; }
            set
            {
                if (!Nullable.Equals(this._EligibleItcSGSTAmt, value))
                {
                    this._EligibleItcSGSTAmt = value;
                    this.OnPropertyChanged("EligibleItcSGSTAmt");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None        
        /// </summary>                                                                         
        private Nullable<double> _EligibleItcInvCessAmt;
        /// <summary>
        /// Null, 0 and any positive amount are all distinct values here, and moving between any two
        /// of them notifies.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> EligibleItcInvCessAmt
        {
            get { return this._EligibleItcInvCessAmt; }
            set
            {
                if (!Nullable.Equals(this._EligibleItcInvCessAmt, value))
                {
                    this._EligibleItcInvCessAmt = value;
                    this.OnPropertyChanged("EligibleItcInvCessAmt");
                }
            }
        }

        
        /// <summary>
        /// DataModificationType.None        
        /// </summary>  
        private Nullable<double> _latefeesCGST;
        /// <summary>
        /// The lowercase first letter is part of the public name and of the notification literal;
        /// reflection lookups by name are case-sensitive by default, so asking for LatefeesCGST
        /// would not find this property.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> latefeesCGST
        {
            get { return this._latefeesCGST; }
            set
            {
                if (!Nullable.Equals(this._latefeesCGST, value))
                {
                    this._latefeesCGST = value;
                    this.OnPropertyChanged("latefeesCGST");
                }
            }
        }

        //Field for received data from API
        /// <summary>
        /// DataModificationType.None        
        /// </summary>  
        private Nullable<double> _latefeesSGST;
        /// <summary>
        /// Spelled with the same lowercase prefix as the CGST fee; the two fee amounts are
        /// independent, and neither is derived from the payment or remaining-balance amounts
        /// further down.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> latefeesSGST
        {
            get { return this._latefeesSGST; }
            set
            {
                if (!Nullable.Equals(this._latefeesSGST, value))
                {
                    this._latefeesSGST = value;
                    this.OnPropertyChanged("latefeesSGST");
                }
            }
        }

        //Field for received data from API
        /// <summary>
        ///  DataModificationType.None
        /// </summary>
        private string _latefeesDebitNo;
        /// <summary>
        /// Text with no length limit; compared ordinally, so leading or trailing spaces make a
        /// different value and trigger a notification even when the visible text looks the same.
        /// </summary>
        public string latefeesDebitNo
        {
            get { return this._latefeesDebitNo; }
            set
            {
                if (!string.Equals(this._latefeesDebitNo, value, StringComparison.Ordinal))
                {
                    this._latefeesDebitNo = value;
                    this.OnPropertyChanged("latefeesDebitNo");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<DateTime> _LateFeeDate;
        /// <summary>
        /// The format only tells a display layer to render day, month and four-digit year with
        /// dashes; the stored DateTime keeps its time of day, so two values on the same day at
        /// different times are unequal and assigning one over the other notifies.
        /// </summary>
        [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
        public Nullable<DateTime> LateFeeDate
        {
            get { return this._LateFeeDate; }
            set
            {
                if (!Nullable.Equals(this._LateFeeDate, value))
                {
                    this._LateFeeDate = value;
                    this.OnPropertyChanged("LateFeeDate");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<int> _LiabilityId;
        /// <summary>
        /// Nullable int with no navigation property or foreign-key attribute here, so this class
        /// neither loads nor checks the record it may point to; null and 0 are different values and
        /// moving between them notifies.
        /// </summary>
        public Nullable<int> LiabilityId
        {
            get { return this._LiabilityId; }
            set
            {
                if (!Nullable.Equals(this._LiabilityId, value))
                {
                    this._LiabilityId = value;
                    this.OnPropertyChanged("LiabilityId");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<int> _TransactionId;
        /// <summary>
        /// Same shape as LiabilityId: a plain nullable number kept as given, so an outdated id
        /// stays in place until a caller clears it by assigning null.
        /// </summary>
        public Nullable<int> TransactionId
        {
            get { return this._TransactionId; }
            set
            {
                if (!Nullable.Equals(this._TransactionId, value))
                {
                    this._TransactionId = value;
                    this.OnPropertyChanged("TransactionId");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _PaidCashCGST;
        /// <summary>
        /// Independent of the fee and remaining-balance fields: setting this to 200 while
        /// latefeesCGST holds 500 changes neither to 300, and no balance is written, so any such
        /// arithmetic belongs to the caller.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> PaidCashCGST
        {
            get { return this._PaidCashCGST; }
            set
            {
                if (!Nullable.Equals(this._PaidCashCGST, value))
                {
                    this._PaidCashCGST = value;
                    this.OnPropertyChanged("PaidCashCGST");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _PaidCashSGST;
        /// <summary>
        /// Null until assigned despite DefaultValue(0), so a caller that formats or sums it must
        /// handle null, for instance with GetValueOrDefault().
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> PaidCashSGST
        {
            get { return this._PaidCashSGST; }
            set
            {
                if (!Nullable.Equals(this._PaidCashSGST, value))
                {
                    this._PaidCashSGST = value;
                    this.OnPropertyChanged("PaidCashSGST");
                }
            }
        }

        //Field for received Remaining Bal Cash ledgers from API
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _RemainingBallatefeesCGST;
        /// <summary>
        /// The name joins Bal and latefees in one word; the notification literal repeats it
        /// exactly, so a rename must change both together. Nothing here compares this balance with
        /// the fee or paid amounts.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> RemainingBallatefeesCGST
        {
            get { return this._RemainingBallatefeesCGST; }
            set
            {
                if (!Nullable.Equals(this._RemainingBallatefeesCGST, value))
                {
                    this._RemainingBallatefeesCGST = value;
                    this.OnPropertyChanged("RemainingBallatefeesCGST");
                }
            }
        }
        //Field for received Remaining Bal Cash ledgers from API
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _RemainingBallatefeesSGST;
        /// <summary>
        /// Stored as given, so a negative value, or one larger than the fee, is kept without
        /// complaint because no setter checks range.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> RemainingBallatefeesSGST
        {
            get { return this._RemainingBallatefeesSGST; }
            set
            {
                if (!Nullable.Equals(this._RemainingBallatefeesSGST, value))
                {
                    this._RemainingBallatefeesSGST = value;
                    this.OnPropertyChanged("RemainingBallatefeesSGST");
                }
            }
        }

        /// <summary>        
        /// DataModificationType.None
        /// </summary> 
        private Nullable<double> _ItcIgstUtilizeAgainstIgst;
        /// <summary>
        /// First of eight utilization amounts, one per pairing named in the property. No setter
        /// caps or cross-checks them against the eligible amounts above, so assigning 500 while
        /// EligibleItcIGSTAmt is 300 is stored as given.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> ItcIgstUtilizeAgainstIgst
        {
            get { return this._ItcIgstUtilizeAgainstIgst; }
            set
            {
                if (!Nullable.Equals(this._ItcIgstUtilizeAgainstIgst, value))
                {
                    this._ItcIgstUtilizeAgainstIgst = value;
                    this.OnPropertyChanged("ItcIgstUtilizeAgainstIgst");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary> 
        private Nullable<double> _ItcCgstUtilizeAgainstIgst;
        
        /// <summary>
        /// Independent of the other utilization amounts: changing one never reduces or raises
        /// another, so any requirement that their sum stays within a limit must be enforced by the
        /// caller.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> ItcCgstUtilizeAgainstIgst
        {
            get { return this._ItcCgstUtilizeAgainstIgst; }
            set
            {
                if (!Nullable.Equals(this._ItcCgstUtilizeAgainstIgst, value))
                {
                    this._ItcCgstUtilizeAgainstIgst = value;
                    this.OnPropertyChanged("ItcCgstUtilizeAgainstIgst");
                }
            }
        }
        /// <summary>      
        /// DataModificationType.None 
        /// </summary>
        private Nullable<double> _ItcSgstUtilizeAgainstIgst;
        /// <summary>
        /// Null until assigned; when several utilization amounts are added with lifted arithmetic,
        /// one null operand makes the whole sum null, so a caller wanting null to count as 0 must
        /// apply GetValueOrDefault() to each term.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> ItcSgstUtilizeAgainstIgst
        {
            get { return this._ItcSgstUtilizeAgainstIgst; }
            set
            {
                if (!Nullable.Equals(this._ItcSgstUtilizeAgainstIgst, value))
                {
                    this._ItcSgstUtilizeAgainstIgst = value;
                    this.OnPropertyChanged("ItcSgstUtilizeAgainstIgst");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None   
        /// New Fields  
        /// </summary>
        //-----------------------------------------------------------//
        private Nullable<double> _ItcIgstUtilizeAgainstCgst;
        /// <summary>
        /// Starts the block of CGST-named targets; each pairing is its own column, so adding
        /// another pairing means a new field, property and notification literal in this pattern and
        /// a matching column in the table.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> ItcIgstUtilizeAgainstCgst
        {
            get { return this._ItcIgstUtilizeAgainstCgst; }
            set
            {
                if (!Nullable.Equals(this._ItcIgstUtilizeAgainstCgst, value))
                {
                    this._ItcIgstUtilizeAgainstCgst = value;
                    this.OnPropertyChanged("ItcIgstUtilizeAgainstCgst");
                }
            }
        }
        /// <summary>
        ///  DataModificationType.None
        /// </summary>
        private Nullable<double> _ItcCgstUtilizeAgainstCgst;
        /// <summary>
        /// A same-head pairing, stored and notified exactly like the cross-head ones, with no
        /// special handling.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> ItcCgstUtilizeAgainstCgst
        {
            get { return this._ItcCgstUtilizeAgainstCgst; }
            set
            {
                if (!Nullable.Equals(this._ItcCgstUtilizeAgainstCgst, value))
                {
                    this._ItcCgstUtilizeAgainstCgst = value;
                    this.OnPropertyChanged("ItcCgstUtilizeAgainstCgst");
                }
            }
        }
        //-----------------------------------------------------------//
        /// <summary>
        /// DataModificationType.None
        ///-----------------------------------------------------------//
        /// </summary>
        private Nullable<double> _ItcIgstUtilizeAgainstSgst;
        /// <summary>
        /// Opens the SGST-named block; as with every amount here, 0 and null are distinct, so
        /// clearing it to null notifies even when it held 0.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> ItcIgstUtilizeAgainstSgst
        {
            get { return this._ItcIgstUtilizeAgainstSgst; }
            set
            {
                if (!Nullable.Equals(this._ItcIgstUtilizeAgainstSgst, value))
                {
                    this._ItcIgstUtilizeAgainstSgst = value;
                    this.OnPropertyChanged("ItcIgstUtilizeAgainstSgst");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _ItcSgstUtilizeAgainstSgst;
        /// <summary>
        /// Independent of ItcIgstUtilizeAgainstSgst above; writing either one never updates the
        /// other.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> ItcSgstUtilizeAgainstSgst
        {
            get { return this._ItcSgstUtilizeAgainstSgst; }
            set
            {
                if (!Nullable.Equals(this._ItcSgstUtilizeAgainstSgst, value))
                {
                    this._ItcSgstUtilizeAgainstSgst = value;
                    this.OnPropertyChanged("ItcSgstUtilizeAgainstSgst");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        ///-----------------------------------------------------------//
        /// </summary>
        private Nullable<double> _ItcCessUtilizeAgainstCess;
        /// <summary>
        /// Kept apart from the cess amounts in the credit groups, so no change elsewhere flows into
        /// it, and a write here flows nowhere else.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> ItcCessUtilizeAgainstCess
        {
            get { return this._ItcCessUtilizeAgainstCess; }
            set
            {
                if (!Nullable.Equals(this._ItcCessUtilizeAgainstCess, value))
                {
                    this._ItcCessUtilizeAgainstCess = value;
                    this.OnPropertyChanged("ItcCessUtilizeAgainstCess");
                }
            }
        }
        /*--------------------------------Import Return Section in Gstr6 Json---------------------------------------------*/
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _CrossItcIgstAmt;
        /// <summary>
        /// First of four cross amounts; like every header amount they are plain stored numbers,
        /// with no code linking them to the child collections.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> CrossItcIgstAmt
        {
            get { return this._CrossItcIgstAmt; }
            set
            {
                if (!Nullable.Equals(this._CrossItcIgstAmt, value))
                {
                    this._CrossItcIgstAmt = value;
                    this.OnPropertyChanged("CrossItcIgstAmt");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _CrossItcCgstAmt;
        /// <summary>
        /// Null until set; DefaultValue(0) does not change that for a new instance.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> CrossItcCgstAmt
        {
            get { return this._CrossItcCgstAmt; }
            set
            {
                if (!Nullable.Equals(this._CrossItcCgstAmt, value))
                {
                    this._CrossItcCgstAmt = value;
                    this.OnPropertyChanged("CrossItcCgstAmt");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _CrossItcSgstAmt;
        /// <summary>
        /// A real change raises one notification named CrossItcSgstAmt and nothing else.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> CrossItcSgstAmt
        {
            get { return this._CrossItcSgstAmt; }
            set
            {
                if (!Nullable.Equals(this._CrossItcSgstAmt, value))
                {
                    this._CrossItcSgstAmt = value;
                    this.OnPropertyChanged("CrossItcSgstAmt");
                }
            }
        }

        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private Nullable<double> _CrossItcCessAmt;
        /// <summary>
        /// Last of the header amounts, after which the class holds only navigation collections;
        /// null and 0 remain distinct here as everywhere else.
        /// </summary>
        [DefaultValue(0)]
        public Nullable<double> CrossItcCessAmt
        {
            get { return this._CrossItcCessAmt; }
            set
            {
                if (!Nullable.Equals(this._CrossItcCessAmt, value))
                {
                    this._CrossItcCessAmt = value;
                    this.OnPropertyChanged("CrossItcCessAmt");
                }
            }
        }


        // As of now payload is only required for invoices of import of goods
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private ObservableCollection<B2BInv> _B2BInvs;
        /// <summary>
        /// ForeignKey("Gstr6Id") tells the mapping to use each B2BInv's own Gstr6Id property as the
        /// link to this row, and virtual lets a data layer that builds proxies load the rows on
        /// first access. The backing field starts null, so code must assign a collection before
        /// adding items unless the data layer has filled it.
        /// </summary>
        [ForeignKey("Gstr6Id")]
        public virtual ObservableCollection<B2BInv> B2BInvs
        {
            get { return this._B2BInvs; }
            set
            {
                // object.Equals on two collections compares references, so assigning a new empty
                // collection over an old one notifies, reassigning the same instance does not, and
                // adding or removing items raises only the collection's own CollectionChanged, not
                // this property's event.
                if (!object.Equals(this._B2BInvs, value))
                {
                    this._B2BInvs = value;
                    this.OnPropertyChanged("B2BInvs");
                }
            }
        }

        //As of now payload is only required for invoices of import for goods
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private ObservableCollection<CDN> _CreditDebit;
        /// <summary>
        /// Without a ForeignKey attribute the mapping can still match the child's Gstr6Id against
        /// the parent key of the same name. Like every collection here it is null on a new instance
        /// until assigned or loaded.
        /// </summary>
        public virtual ObservableCollection<CDN> CreditDebit
        {
            get { return this._CreditDebit; }
            set
            {
                if (!object.Equals(this._CreditDebit, value))
                {
                    this._CreditDebit = value;
                    this.OnPropertyChanged("CreditDebit");
                }
            }
        }

        //As on now payload is only required for import invoices
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private ObservableCollection<ISD> _Isd;
        /// <summary>
        /// Replacing this collection with another instance holding the same rows still notifies,
        /// because the check compares references, not contents.
        /// </summary>
        public virtual ObservableCollection<ISD> Isd
        {
            get { return this._Isd; }
            set
            {
                if (!object.Equals(this._Isd, value))
                {
                    this._Isd = value;
                    this.OnPropertyChanged("Isd");
                }
            }
        }

        //Static amendment tables created to have amendment collections in case required in future
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private ObservableCollection<B2BAInv> _B2BAInvs;
        /// <summary>
        /// Rows of the B2BAInv type, which repeats the fields of B2BInv and adds original invoice
        /// number and date, original supplier GSTIN and original period.
        /// </summary>
        public virtual ObservableCollection<B2BAInv> B2BAInvs
        {
            get { return this._B2BAInvs; }
            set
            {
                if (!object.Equals(this._B2BAInvs, value))
                {
                    this._B2BAInvs = value;
                    this.OnPropertyChanged("B2BAInvs");
                }
            }
        }
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private ObservableCollection<CDNA> _CreditDebitAmedment;
        /// <summary>
        /// The name CreditDebitAmedment is used exactly as spelled in both the property and the
        /// notification literal, so bindings and name-based lookups must use that spelling.
        /// </summary>
        public virtual ObservableCollection<CDNA> CreditDebitAmedment
        {
            get { return this._CreditDebitAmedment; }
            set
            {
                if (!object.Equals(this._CreditDebitAmedment, value))
                {
                    this._CreditDebitAmedment = value;
                    this.OnPropertyChanged("CreditDebitAmedment");
                }
            }
        }
        /// <summary>
        /// DataModificationType.None
        /// </summary>
        private ObservableCollection<ISDA> _Isda;
        /// <summary>
        /// Rows of the ISDA type, which adds revised and original document and credit numbers and
        /// dates, and receiver fields, to the shape of ISD.
        /// </summary>
        public virtual ObservableCollection<ISDA> Isda
        {
            get { return this._Isda; }
            set
            {
                if (!object.Equals(this._Isda, value))
                {
                    this._Isda = value;
                    this.OnPropertyChanged("Isda");
                }
            }
        }

        /// <summary>
        ///  DataModificationType.None
        /// </summary>
        private ObservableCollection<CashBalanceDetails> _CashBalDetails;
        /// <summary>
        /// ForeignKey("Gstr6Id") ties each CashBalanceDetails row to this record through its own
        /// Gstr6Id; several balance rows can belong to one record, and nothing here picks a latest
        /// one.
        /// </summary>
        [ForeignKey("Gstr6Id")]
        public virtual ObservableCollection<CashBalanceDetails> CashBalDetails
        {
            get { return this._CashBalDetails; }
            set
            {
                if (!object.Equals(this._CashBalDetails, value))
                {
                    this._CashBalDetails = value;
                    this.OnPropertyChanged("CashBalDetails");
                }
            }
        }

        /// <summary>
        /// Raised by every setter after the backing field has been updated, with this instance as
        /// sender; handlers run on the thread that made the assignment, since nothing here marshals
        /// the call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Public and virtual, so a subclass can override it to add work around every notification,
        /// and outside code can call it to announce a change, for instance with an empty name,
        /// which listeners commonly read as all properties changed.
        /// </summary>
        public virtual void OnPropertyChanged(string propertyName)
        {
            // With no handlers attached the event field is null and invoking it would throw
            // NullReferenceException; the check skips raising in that case, so setters work on
            // instances nobody observes.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Maps to the FormGSTR6B2bInv table; each row carries its own InvId key, the parent
        /// Gstr6Id, party and invoice identifiers, amounts, API result text and an int flag beside
        /// most checked columns. The flags and PayLoadGeneratedFlag are NotMapped, so reloading a
        /// row resets each of them to 0.
        /// </summary>
        [Table("FormGSTR6B2bInv")]
        public class B2BInv : INotifyPropertyChanged
        {
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _InvId;
            /// <summary>
            /// Primary key of the row; a new instance holds 0 until a key is assigned, and
            /// reassigning the same value is silent.
            /// </summary>
            [Key]
            public int InvId
            {
                get { return this._InvId; }
                set
                {
                    if (this._InvId != value)
                    {
                        this._InvId = value;
                        this.OnPropertyChanged("InvId");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _Gstr6Id;
            /// <summary>
            /// Because int cannot be null, [Required] always passes here; a row left at the default
            /// 0 points at key 0 until its parent key is written into it.
            /// </summary>
            [Required]
            public int Gstr6Id
            {
                get { return this._Gstr6Id; }
                set
                {
                    if (this._Gstr6Id != value)
                    {
                        this._Gstr6Id = value;

                        this.OnPropertyChanged("Gstr6Id");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            //Field for View Only
            private string _ctlUploadFlag;
            /// <summary>
            /// Carries no NotMapped attribute, so unlike the int flags in this class this string is
            /// stored with the row and survives a reload.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return this._ctlUploadFlag; }
                set
                {
                    if (!string.Equals(this._ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        this._ctlUploadFlag = value;
                        this.OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private string _CTIN;
            /// <summary>
            /// Limited to 15 characters by metadata only; the setter stores longer text unchanged
            /// and performs no format check.
            /// </summary>
            [MaxLength(15)]
            public string CTIN
            {
                get { return this._CTIN; }
                set
                {
                    if (!string.Equals(this._CTIN, value, StringComparison.Ordinal))
                    {
                        this._CTIN = value;
                        this.OnPropertyChanged("CTIN");
                    }
                }
            }

            //Fields For Validation
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _CtinValidationFlag;
            /// <summary>
            /// Kept in memory only: not written to the table, so a reloaded row shows 0 here
            /// whatever was set before saving. Its setter still notifies, so a bound view can react
            /// when a checking routine changes it.
            /// </summary>
            [NotMapped]
            public int CtinValidationFlag
            {
                get { return this._CtinValidationFlag; }
                set
                {
                    if (this._CtinValidationFlag != value)
                    {
                        this._CtinValidationFlag = value;
                        this.OnPropertyChanged("CtinValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private string _CounterPartyFilingStatus;
            /// <summary>
            /// MaxLength(1) marks a single-character column; the setter accepts any length and,
            /// comparing ordinally, treats "y" and "Y" as different values.
            /// </summary>
            [MaxLength(1)]
            public string CounterPartyFilingStatus
            {
                get { return this._CounterPartyFilingStatus; }
                set
                {
                    if (!string.Equals(this._CounterPartyFilingStatus, value, StringComparison.Ordinal))
                    {
                        this._CounterPartyFilingStatus = value;
                        this.OnPropertyChanged("CounterPartyFilingStatus");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Static actionflag for now             
            private string _ActionFlag;
            /// <summary>
            /// Free text with no length limit; writers and readers must agree on exact codes, since
            /// comparison here is ordinal and no list of allowed values is enforced.
            /// </summary>
            public string ActionFlag
            {
                get { return this._ActionFlag; }
                set
                {
                    if (!string.Equals(this._ActionFlag, value, StringComparison.Ordinal))
                    {
                        this._ActionFlag = value;
                        this.OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>      
            /// DataModificationType.None 
            /// </summary>  
            private string _Checksum;
            /// <summary>
            /// Stored text compared ordinally; nothing in this class computes or verifies it, so it
            /// changes only when a caller assigns a new string.
            /// </summary>
            public string Checksum
            {
                get { return this._Checksum; }
                set
                {
                    if (!string.Equals(this._Checksum, value, StringComparison.Ordinal))
                    {
                        this._Checksum = value;
                        this.OnPropertyChanged("Checksum");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private string _InvoiceNum;
            /// <summary>
            /// Up to 50 characters by metadata; a number with trailing spaces is a different value
            /// from the trimmed one and notifies when it replaces it.
            /// </summary>
            [MaxLength(50)]
            public string InvoiceNum
            {
                get { return this._InvoiceNum; }
                set
                {
                    if (!string.Equals(this._InvoiceNum, value, StringComparison.Ordinal))
                    {
                        this._InvoiceNum = value;
                        this.OnPropertyChanged("InvoiceNum");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private int _InvoiceNumValidationFlag;
            /// <summary>
            /// Kept beside InvoiceNum but independent of it: setting the flag does not alter the
            /// number, and changing the number does not reset the flag, so a caller must clear it
            /// when it no longer applies.
            /// </summary>
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get { return this._InvoiceNumValidationFlag; }
                set
                {
                    if (this._InvoiceNumValidationFlag != value)
                    {
                        this._InvoiceNumValidationFlag = value;
                        this.OnPropertyChanged("InvoiceNumValidationFlag");
                    }
                }
            }

            /// <summary>        
            /// DataModificationType.None 
            /// </summary>  
            private Nullable<DateTime> _InvoiceDate;
            /// <summary>
            /// Display format only; a value stored with a time part keeps that time, so equality
            /// between invoice dates also compares the time unless callers compare .Date.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> InvoiceDate
            {
                get { return this._InvoiceDate; }
                set
                {
                    if (!Nullable.Equals(this._InvoiceDate, value))
                    {
                        this._InvoiceDate = value;
                        this.OnPropertyChanged("InvoiceDate");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private int _InvoiceDateValidationFlag;
            /// <summary>
            /// Independent of InvoiceDate, so clearing the date to null leaves this flag at
            /// whatever value it held.
            /// </summary>
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return this._InvoiceDateValidationFlag; }
                set
                {
                    if (this._InvoiceDateValidationFlag != value)
                    {
                        this._InvoiceDateValidationFlag = value;
                        this.OnPropertyChanged("InvoiceDateValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Actually Invoice value for B2BInvs is  5:1a if Invoice Type is SEWP, 5:17 if Invoice Type is SEWOP / DXP, 5:18 if Invoice Type is DE 
            private Nullable<double> _InvoiceValue;
            /// <summary>
            /// Starts null and is not computed from TaxableValue and the tax amounts: with a
            /// taxable value of 1000 and IGSTAmt of 180 it keeps its own figure until a caller
            /// assigns one.
            /// </summary>
            public Nullable<double> InvoiceValue
            {
                get { return this._InvoiceValue; }
                set
                {
                    if (!Nullable.Equals(this._InvoiceValue, value))
                    {
                        this._InvoiceValue = value;
                        this.OnPropertyChanged("InvoiceValue");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _InvoiceValueValidationFlag;
            /// <summary>
            /// Companion flag for InvoiceValue, never stored; a reload resets it to 0 regardless of
            /// the value it accompanied.
            /// </summary>
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return this._InvoiceValueValidationFlag; }
                set
                {
                    if (this._InvoiceValueValidationFlag != value)
                    {
                        this._InvoiceValueValidationFlag = value;
                        this.OnPropertyChanged("InvoiceValueValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private string _POS;
            /// <summary>
            /// Text with no length attribute, so the column size follows the data layer's default
            /// for strings; compared ordinally on every write.
            /// </summary>
            public string POS
            {
                get { return this._POS; }
                set
                {
                    if (!string.Equals(this._POS, value, StringComparison.Ordinal))
                    {
                        this._POS = value;
                        this.OnPropertyChanged("POS");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _POSValidationFlag;
            /// <summary>
            /// Flag for POS, in memory only and independent of POS itself.
            /// </summary>
            [NotMapped]
            public int POSValidationFlag
            {
                get { return this._POSValidationFlag; }
                set
                {
                    if (this._POSValidationFlag != value)
                    {
                        this._POSValidationFlag = value;
                        this.OnPropertyChanged("POSValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _UploadedBy;//K
            /// <summary>
            /// One-character column by metadata; the setter neither trims nor checks length, so
            /// "ab" is kept in memory as given.
            /// </summary>
            [MaxLength(1)]
            public string UploadedBy
            {
                get { return this._UploadedBy; }
                set
                {
                    if (!string.Equals(this._UploadedBy, value, StringComparison.Ordinal))
                    {
                        this._UploadedBy = value;
                        this.OnPropertyChanged("UploadedBy");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private Nullable<int> _LineNo;
            /// <summary>
            /// Nullable line number; nothing here assigns or renumbers it, so two rows can hold the
            /// same number, or null, unless the caller prevents it.
            /// </summary>
            public Nullable<int> LineNo
            {
                get { return this._LineNo; }
                set
                {
                    if (!Nullable.Equals(this._LineNo, value))
                    {
                        this._LineNo = value;
                        this.OnPropertyChanged("LineNo");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private Nullable<double> _Rate;
            /// <summary>
            /// Null until set and not used here to compute any tax amount, so changing 18 to 12
            /// leaves IGSTAmt, CGSTAmt and SGSTAmt as they were.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> Rate
            {
                get { return this._Rate; }
                set
                {
                    if (!Nullable.Equals(this._Rate, value))
                    {
                        this._Rate = value;
                        this.OnPropertyChanged("Rate");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _RateValidationFlag;
            /// <summary>
            /// Flag beside Rate, kept only in memory; any int is accepted.
            /// </summary>
            [NotMapped]
            public int RateValidationFlag
            {
                get { return this._RateValidationFlag; }
                set
                {
                    if (this._RateValidationFlag != value)
                    {
                        this._RateValidationFlag = value;
                        this.OnPropertyChanged("RateValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _TaxableValue;
            /// <summary>
            /// Taxable base, stored only; the tax amounts that follow are not recalculated when it
            /// changes.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get { return this._TaxableValue; }
                set
                {
                    if (!Nullable.Equals(this._TaxableValue, value))
                    {
                        this._TaxableValue = value;
                        this.OnPropertyChanged("TaxableValue");
                    }
                }
            }

            //Field Not mapped for ref in import goods invoice, CGST
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _TaxableValueValidationFlag;
            /// <summary>
            /// Excluded from the table by NotMapped, so it is lost on reload and never reaches the
            /// store.
            /// </summary>
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return this._TaxableValueValidationFlag; }
                set
                {
                    if (this._TaxableValueValidationFlag != value)
                    {
                        this._TaxableValueValidationFlag = value;
                        this.OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _IGSTAmt;
            /// <summary>
            /// Null until assigned; the header totals in Gstr6 are not updated when it changes.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get { return this._IGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._IGSTAmt, value))
                    {
                        this._IGSTAmt = value;
                        this.OnPropertyChanged("IGSTAmt");
                    }
                }
            }

            //Field not mapped for reference to payable liabilities
            private int _IGSTAmtValidationFlag;
            /// <summary>
            /// Kept in memory and independent of IGSTAmt, so a caller that changes the amount must
            /// also reset this flag if it should no longer apply.
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return this._IGSTAmtValidationFlag; }
                set
                {
                    if (this._IGSTAmtValidationFlag != value)
                    {
                        this._IGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _CGSTAmt;
            /// <summary>
            /// Independent of SGSTAmt, so nothing keeps the two equal or in any ratio.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> CGSTAmt
            {
                get { return this._CGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._CGSTAmt, value))
                    {
                        this._CGSTAmt = value;
                        this.OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _CGSTAmtValidationFlag;
            /// <summary>
            /// Flag for CGSTAmt, kept only in memory and 0 on every new or reloaded row.
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return this._CGSTAmtValidationFlag; }
                set
                {
                    if (this._CGSTAmtValidationFlag != value)
                    {
                        this._CGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _SGSTAmt;
            /// <summary>
            /// A change notifies under SGSTAmt alone and does not touch TotalAmount.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> SGSTAmt
            {
                get { return this._SGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._SGSTAmt, value))
                    {
                        this._SGSTAmt = value;
                        this.OnPropertyChanged("SGSTAmt");
                    }
                }
            }
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _SGSTAmtValidationFlag;
            /// <summary>
            /// Flag for SGSTAmt; starts at 0 on every new or reloaded instance.
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return this._SGSTAmtValidationFlag; }
                set
                {
                    if (this._SGSTAmtValidationFlag != value)
                    {
                        this._SGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private Nullable<double> _InvCessAmt;
            /// <summary>
            /// With lifted arithmetic a null here makes any sum that includes it null, so a total
            /// that should count null as 0 needs GetValueOrDefault().
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get { return this._InvCessAmt; }
                set
                {
                    if (!Nullable.Equals(this._InvCessAmt, value))
                    {
                        this._InvCessAmt = value;
                        this.OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _InvCessAmtValidationFlag;
            /// <summary>
            /// Flag for InvCessAmt, never written to the table.
            /// </summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return this._InvCessAmtValidationFlag; }
                set
                {
                    if (this._InvCessAmtValidationFlag != value)
                    {
                        this._InvCessAmtValidationFlag = value;
                        this.OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Amt to be entered in filing
            private Nullable<double> _TotalAmount;
            /// <summary>
            /// Stored as given: nothing adds the amounts above into it, so after IGSTAmt changes
            /// from 180 to 200 this field keeps its previous figure until reassigned.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TotalAmount
            {
                get { return this._TotalAmount; }
                set
                {
                    if (!Nullable.Equals(this._TotalAmount, value))
                    {
                        this._TotalAmount = value;
                        this.OnPropertyChanged("TotalAmount");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorMessage;
            /// <summary>
            /// Stays on the row until overwritten; assigning null clears it and notifies, while
            /// assigning the same message again is silent.
            /// </summary>
            public string ErrorMessage
            {
                get { return this._ErrorMessage; }
                set
                {
                    if (!string.Equals(this._ErrorMessage, value, StringComparison.Ordinal))
                    {
                        this._ErrorMessage = value;
                        this.OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorCode;
            /// <summary>
            /// Kept separately from ErrorMessage, so clearing one does not clear the other.
            /// </summary>
            public string ErrorCode
            {
                get { return this._ErrorCode; }
                set
                {
                    if (!string.Equals(this._ErrorCode, value, StringComparison.Ordinal))
                    {
                        this._ErrorCode = value;
                        this.OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _PayLoadGeneratedFlag;
            /// <summary>
            /// NotMapped keeps it out of the table, so a reload resets it to 0 and any state it
            /// records is lost between sessions.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return this._PayLoadGeneratedFlag; }
                set
                {
                    if (this._PayLoadGeneratedFlag != value)
                    {
                        this._PayLoadGeneratedFlag = value;
                        this.OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }
            /// <summary>
            /// Raised by this row's setters only; a handler on the parent Gstr6 does not see
            /// changes to child rows unless it subscribes to each row.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged for this row when a handler is attached; public virtual like
            /// the parent's, so a subclass can hook every row change.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Maps to the FormGSTR6B2baInv table; it repeats B2BInv's invoice fields and adds original
        /// invoice number and date, each with an in-memory flag, plus original supplier GSTIN and
        /// original period. The two classes share no base type, so a change to one member pattern
        /// must be copied by hand to the other.
        /// </summary>
        [Table("FormGSTR6B2baInv")]
        public class B2BAInv : INotifyPropertyChanged
        {
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _InvId;
            /// <summary>
            /// Own key, numbered in its own table apart from B2BInv's InvId values.
            /// </summary>
            [Key]
            public int InvId
            {
                get { return this._InvId; }
                set
                {
                    if (this._InvId != value)
                    {
                        this._InvId = value;
                        this.OnPropertyChanged("InvId");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _Gstr6Id;
            /// <summary>
            /// Link to the parent; the parent's B2BAInvs collection carries no ForeignKey
            /// attribute, so the mapping can match this property by the name Gstr6Id. [Required] on
            /// an int always passes.
            /// </summary>
            [Required]
            public int Gstr6Id
            {
                get { return this._Gstr6Id; }
                set
                {
                    if (this._Gstr6Id != value)
                    {
                        this._Gstr6Id = value;
                        this.OnPropertyChanged("Gstr6Id");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            //Field for View Only
            private string _ctlUploadFlag;
            /// <summary>
            /// Stored string, unlike the int flags of this class, and compared ordinally on each
            /// write.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return this._ctlUploadFlag; }
                set
                {
                    if (!string.Equals(this._ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        this._ctlUploadFlag = value;
                        this.OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private string _CTIN;
            /// <summary>
            /// The 15-character limit applies only where the attribute is read; the setter keeps
            /// any length.
            /// </summary>
            [MaxLength(15)]
            public string CTIN
            {
                get { return this._CTIN; }
                set
                {
                    if (!string.Equals(this._CTIN, value, StringComparison.Ordinal))
                    {
                        this._CTIN = value;
                        this.OnPropertyChanged("CTIN");
                    }
                }
            }

            //Fields For Validation
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _CtinValidationFlag;
            /// <summary>
            /// Flag for CTIN, not stored; reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int CtinValidationFlag
            {
                get { return this._CtinValidationFlag; }
                set
                {
                    if (this._CtinValidationFlag != value)
                    {
                        this._CtinValidationFlag = value;
                        this.OnPropertyChanged("CtinValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private string _CounterPartyFilingStatus;
            /// <summary>
            /// One-character column by metadata; any longer string is kept in memory unchanged.
            /// </summary>
            [MaxLength(1)]
            public string CounterPartyFilingStatus
            {
                get { return this._CounterPartyFilingStatus; }
                set
                {
                    if (!string.Equals(this._CounterPartyFilingStatus, value, StringComparison.Ordinal))
                    {
                        this._CounterPartyFilingStatus = value;
                        this.OnPropertyChanged("CounterPartyFilingStatus");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Static actionflag for now             
            private string _ActionFlag;
            /// <summary>
            /// Ordinal text with no allowed-value list; callers must use the exact codes they test
            /// for.
            /// </summary>
            public string ActionFlag
            {
                get { return this._ActionFlag; }
                set
                {
                    if (!string.Equals(this._ActionFlag, value, StringComparison.Ordinal))
                    {
                        this._ActionFlag = value;
                        this.OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>      
            /// DataModificationType.None 
            /// </summary>  
            private string _Checksum;
            /// <summary>
            /// Text compared ordinally; not derived from any other field here.
            /// </summary>
            public string Checksum
            {
                get { return this._Checksum; }
                set
                {
                    if (!string.Equals(this._Checksum, value, StringComparison.Ordinal))
                    {
                        this._Checksum = value;
                        this.OnPropertyChanged("Checksum");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private string _InvoiceNum;
            /// <summary>
            /// Current invoice number, up to 50 characters by metadata; distinct from
            /// OriginalInvoiceNum below, and nothing here requires the two to differ.
            /// </summary>
            [MaxLength(50)]
            public string InvoiceNum
            {
                get { return this._InvoiceNum; }
                set
                {
                    if (!string.Equals(this._InvoiceNum, value, StringComparison.Ordinal))
                    {
                        this._InvoiceNum = value;
                        this.OnPropertyChanged("InvoiceNum");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private int _InvoiceNumValidationFlag;
            /// <summary>
            /// Flag for InvoiceNum, kept only in memory.
            /// </summary>
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get { return this._InvoiceNumValidationFlag; }
                set
                {
                    if (this._InvoiceNumValidationFlag != value)
                    {
                        this._InvoiceNumValidationFlag = value;
                        this.OnPropertyChanged("InvoiceNumValidationFlag");
                    }
                }
            }

            /// <summary>        
            /// DataModificationType.None 
            /// </summary>  
            private Nullable<DateTime> _InvoiceDate;
            /// <summary>
            /// The display format affects rendering only; the time part is kept and takes part in
            /// the change check.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> InvoiceDate
            {
                get { return this._InvoiceDate; }
                set
                {
                    if (!Nullable.Equals(this._InvoiceDate, value))
                    {
                        this._InvoiceDate = value;
                        this.OnPropertyChanged("InvoiceDate");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private int _InvoiceDateValidationFlag;
            /// <summary>
            /// Flag for InvoiceDate, in memory only.
            /// </summary>
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return this._InvoiceDateValidationFlag; }
                set
                {
                    if (this._InvoiceDateValidationFlag != value)
                    {
                        this._InvoiceDateValidationFlag = value;
                        this.OnPropertyChanged("InvoiceDateValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private string _OriginalInvoiceNum;
            /// <summary>
            /// Up to 50 characters by metadata; nothing here checks that it matches any B2BInv row.
            /// </summary>
            [MaxLength(50)]
            public string OriginalInvoiceNum
            {
                get { return this._OriginalInvoiceNum; }
                set
                {
                    if (!string.Equals(this._OriginalInvoiceNum, value, StringComparison.Ordinal))
                    {
                        this._OriginalInvoiceNum = value;
                        this.OnPropertyChanged("OriginalInvoiceNum");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private int _OriginalInvoiceNumValidationFlag;
            /// <summary>
            /// Independent of OriginalInvoiceNum, so changing the number does not reset this flag.
            /// </summary>
            [NotMapped]
            public int OriginalInvoiceNumValidationFlag
            {
                get { return this._OriginalInvoiceNumValidationFlag; }
                set
                {
                    if (this._OriginalInvoiceNumValidationFlag != value)
                    {
                        this._OriginalInvoiceNumValidationFlag = value;
                        this.OnPropertyChanged("OriginalInvoiceNumValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary> 
            private Nullable<DateTime> _OriginalInvoiceDate;
            /// <summary>
            /// No ordering against InvoiceDate is enforced, so an original date later than the
            /// current one is accepted.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> OriginalInvoiceDate
            {
                get { return this._OriginalInvoiceDate; }
                set
                {
                    if (!Nullable.Equals(this._OriginalInvoiceDate, value))
                    {
                        this._OriginalInvoiceDate = value;
                        this.OnPropertyChanged("OriginalInvoiceDate");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private int _OriginalInvoiceDateValidationFlag;
            /// <summary>
            /// Flag for OriginalInvoiceDate; 0 on every new or reloaded row.
            /// </summary>
            [NotMapped]
            public int OriginalInvoiceDateValidationFlag
            {
                get { return this._OriginalInvoiceDateValidationFlag; }
                set
                {
                    if (this._OriginalInvoiceDateValidationFlag != value)
                    {
                        this._OriginalInvoiceDateValidationFlag = value;
                        this.OnPropertyChanged("OriginalInvoiceDateValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Actually Invoice value for B2BAInvs is  5:4a
            private Nullable<double> _InvoiceValue;
            /// <summary>
            /// Starts null and is not derived from the taxable value and tax amounts below.
            /// </summary>
            public Nullable<double> InvoiceValue
            {
                get { return this._InvoiceValue; }
                set
                {
                    if (!Nullable.Equals(this._InvoiceValue, value))
                    {
                        this._InvoiceValue = value;
                        this.OnPropertyChanged("InvoiceValue");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _InvoiceValueValidationFlag;
            /// <summary>
            /// Flag for InvoiceValue, not stored.
            /// </summary>
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return this._InvoiceValueValidationFlag; }
                set
                {
                    if (this._InvoiceValueValidationFlag != value)
                    {
                        this._InvoiceValueValidationFlag = value;
                        this.OnPropertyChanged("InvoiceValueValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _POS;
            /// <summary>
            /// No length attribute; compared ordinally like the other strings.
            /// </summary>
            public string POS
            {
                get { return this._POS; }
                set
                {
                    if (!string.Equals(this._POS, value, StringComparison.Ordinal))
                    {
                        this._POS = value;
                        this.OnPropertyChanged("POS");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _POSValidationFlag;
            /// <summary>
            /// Flag for POS, in memory only.
            /// </summary>
            [NotMapped]
            public int POSValidationFlag
            {
                get { return this._POSValidationFlag; }
                set
                {
                    if (this._POSValidationFlag != value)
                    {
                        this._POSValidationFlag = value;
                        this.OnPropertyChanged("POSValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _OrgSupplierGSTIN; //New Field changed                                                                                                 
            /// <summary>
            /// Carries no MaxLength, unlike CTIN, so its column size follows the data layer's
            /// default for strings; no format is checked.
            /// </summary>
            public string OrgSupplierGSTIN
            {
                get { return this._OrgSupplierGSTIN; }
                set
                {
                    if (!string.Equals(this._OrgSupplierGSTIN, value, StringComparison.Ordinal))
                    {
                        this._OrgSupplierGSTIN = value;
                        this.OnPropertyChanged("OrgSupplierGSTIN");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _OriginalPeriod;
            /// <summary>
            /// Period text with no length limit; nothing compares it with the parent's
            /// FilingPeriod.
            /// </summary>
            public string OriginalPeriod
            {
                get { return this._OriginalPeriod; }
                set
                {
                    if (!string.Equals(this._OriginalPeriod, value, StringComparison.Ordinal))
                    {
                        this._OriginalPeriod = value;
                        this.OnPropertyChanged("OriginalPeriod");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _UploadedBy;
            /// <summary>
            /// One-character column by metadata; the setter accepts any length.
            /// </summary>
            [MaxLength(1)]
            public string UploadedBy
            {
                get { return this._UploadedBy; }
                set
                {
                    if (!string.Equals(this._UploadedBy, value, StringComparison.Ordinal))
                    {
                        this._UploadedBy = value;
                        this.OnPropertyChanged("UploadedBy");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private Nullable<int> _LineNo;
            /// <summary>
            /// Nullable line number, not assigned or renumbered here.
            /// </summary>
            public Nullable<int> LineNo
            {
                get { return this._LineNo; }
                set
                {
                    if (!Nullable.Equals(this._LineNo, value))
                    {
                        this._LineNo = value;
                        this.OnPropertyChanged("LineNo");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private Nullable<double> _Rate;
            /// <summary>
            /// Changing the rate does not recompute any amount in the row.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> Rate
            {
                get { return this._Rate; }
                set
                {
                    if (!Nullable.Equals(this._Rate, value))
                    {
                        this._Rate = value;
                        this.OnPropertyChanged("Rate");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _RateValidationFlag;
            /// <summary>
            /// Flag for Rate, in memory only.
            /// </summary>
            [NotMapped]
            public int RateValidationFlag
            {
                get { return this._RateValidationFlag; }
                set
                {
                    if (this._RateValidationFlag != value)
                    {
                        this._RateValidationFlag = value;
                        this.OnPropertyChanged("RateValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _TaxableValue;
            /// <summary>
            /// The tax amounts below are not recalculated when this changes.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get { return this._TaxableValue; }
                set
                {
                    if (!Nullable.Equals(this._TaxableValue, value))
                    {
                        this._TaxableValue = value;
                        this.OnPropertyChanged("TaxableValue");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private int _TaxableValueValidationFlag;
            /// <summary>
            /// Flag for TaxableValue, never stored.
            /// </summary>
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return this._TaxableValueValidationFlag; }
                set
                {
                    if (this._TaxableValueValidationFlag != value)
                    {
                        this._TaxableValueValidationFlag = value;
                        this.OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _IGSTAmt;
            /// <summary>
            /// Independent of every other amount in this row and of the parent totals.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get { return this._IGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._IGSTAmt, value))
                    {
                        this._IGSTAmt = value;
                        this.OnPropertyChanged("IGSTAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _IGSTAmtValidationFlag;
            /// <summary>
            /// Flag for IGSTAmt, in memory only.
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return this._IGSTAmtValidationFlag; }
                set
                {
                    if (this._IGSTAmtValidationFlag != value)
                    {
                        this._IGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _CGSTAmt;
            /// <summary>
            /// Null until set despite DefaultValue(0).
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> CGSTAmt
            {
                get { return this._CGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._CGSTAmt, value))
                    {
                        this._CGSTAmt = value;
                        this.OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _CGSTAmtValidationFlag;
            /// <summary>
            /// Flag for CGSTAmt, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return this._CGSTAmtValidationFlag; }
                set
                {
                    if (this._CGSTAmtValidationFlag != value)
                    {
                        this._CGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _SGSTAmt;
            /// <summary>
            /// Nothing keeps it equal to CGSTAmt.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> SGSTAmt
            {
                get { return this._SGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._SGSTAmt, value))
                    {
                        this._SGSTAmt = value;
                        this.OnPropertyChanged("SGSTAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _SGSTAmtValidationFlag;
            /// <summary>
            /// Flag for SGSTAmt, kept only in memory.
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return this._SGSTAmtValidationFlag; }
                set
                {
                    if (this._SGSTAmtValidationFlag != value)
                    {
                        this._SGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private Nullable<double> _InvCessAmt;
            /// <summary>
            /// A null here turns any lifted sum that includes it into null.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get { return this._InvCessAmt; }
                set
                {
                    if (!Nullable.Equals(this._InvCessAmt, value))
                    {
                        this._InvCessAmt = value;
                        this.OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _InvCessAmtValidationFlag;
            /// <summary>
            /// Flag for InvCessAmt, not stored.
            /// </summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return this._InvCessAmtValidationFlag; }
                set
                {
                    if (this._InvCessAmtValidationFlag != value)
                    {
                        this._InvCessAmtValidationFlag = value;
                        this.OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Amt to be entered in filing
            private Nullable<double> _TotalAmount;
            /// <summary>
            /// Kept as given; after a tax amount changes this holds its old figure until
            /// reassigned.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TotalAmount
            {
                get { return this._TotalAmount; }
                set
                {
                    if (!Nullable.Equals(this._TotalAmount, value))
                    {
                        this._TotalAmount = value;
                        this.OnPropertyChanged("TotalAmount");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorMessage;
            /// <summary>
            /// Stays until overwritten; assigning null clears it and notifies.
            /// </summary>
            public string ErrorMessage
            {
                get { return this._ErrorMessage; }
                set
                {
                    if (!string.Equals(this._ErrorMessage, value, StringComparison.Ordinal))
                    {
                        this._ErrorMessage = value;
                        this.OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorCode;
            /// <summary>
            /// Independent of ErrorMessage; each is cleared separately.
            /// </summary>
            public string ErrorCode
            {
                get { return this._ErrorCode; }
                set
                {
                    if (!string.Equals(this._ErrorCode, value, StringComparison.Ordinal))
                    {
                        this._ErrorCode = value;
                        this.OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _PayLoadGeneratedFlag;
            /// <summary>
            /// NotMapped, so it resets to 0 on reload.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return this._PayLoadGeneratedFlag; }
                set
                {
                    if (this._PayLoadGeneratedFlag != value)
                    {
                        this._PayLoadGeneratedFlag = value;
                        this.OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }

            /// <summary>
            /// Fires for this amended row's setters only; subscribers on other rows or on the
            /// parent hear nothing.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Same raise-if-subscribed logic as every other class here; overriding it in a
            /// subclass changes notification for every property of this type.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Maps to the FormGSTR6Cdn table; each row holds note type, number and date, a cross
        /// reference to an invoice number and date, the value, reason, place of supply, regime and
        /// supply type texts, amounts and API result text, most with an in-memory flag beside them.
        /// It ends with DelinkFlag, a stored string, and shares no base type with CDNA.
        /// </summary>
        [Table("FormGSTR6Cdn")]
        public class CDN : INotifyPropertyChanged
        {
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _CdnId;
            /// <summary>
            /// Primary key, named CdnId rather than InvId as in the invoice classes, so code
            /// handling several child types generically cannot rely on one key name.
            /// </summary>
            [Key]
            public int CdnId
            {
                get { return this._CdnId; }
                set
                {
                    if (this._CdnId != value)
                    {
                        this._CdnId = value;
                        this.OnPropertyChanged("CdnId");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _Gstr6Id;
            /// <summary>
            /// Parent link; [Required] on an int always passes, so a row left at 0 points at key 0.
            /// </summary>
            [Required]
            public int Gstr6Id
            {
                get { return this._Gstr6Id; }
                set
                {
                    if (this._Gstr6Id != value)
                    {
                        this._Gstr6Id = value;
                        this.OnPropertyChanged("Gstr6Id");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            //Field for View Only
            private string _ctlUploadFlag;
            /// <summary>
            /// Stored with the row, unlike the NotMapped flags; compared ordinally.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return this._ctlUploadFlag; }
                set
                {
                    if (!string.Equals(this._ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        this._ctlUploadFlag = value;
                        this.OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private string _CTIN;
            /// <summary>
            /// Up to 15 characters by metadata; the setter does not check length or format.
            /// </summary>
            [MaxLength(15)]
            public string CTIN
            {
                get { return this._CTIN; }
                set
                {
                    if (!string.Equals(this._CTIN, value, StringComparison.Ordinal))
                    {
                        this._CTIN = value;
                        this.OnPropertyChanged("CTIN");
                    }
                }
            }

            //Fields For Validation
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _CtinValidationFlag;
            /// <summary>
            /// Flag for CTIN, kept only in memory and 0 after a reload.
            /// </summary>
            [NotMapped]
            public int CtinValidationFlag
            {
                get { return this._CtinValidationFlag; }
                set
                {
                    if (this._CtinValidationFlag != value)
                    {
                        this._CtinValidationFlag = value;
                        this.OnPropertyChanged("CtinValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Static actionflag for now
            private string _ActionFlag;
            /// <summary>
            /// Ordinal text with no enforced set of codes; writers and readers must use identical
            /// spellings.
            /// </summary>
            public string ActionFlag
            {
                get { return this._ActionFlag; }
                set
                {
                    if (!string.Equals(this._ActionFlag, value, StringComparison.Ordinal))
                    {
                        this._ActionFlag = value;
                        this.OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>      
            /// DataModificationType.None 
            /// </summary>  
            private string _Checksum;
            /// <summary>
            /// Text compared ordinally and never computed here.
            /// </summary>
            public string Checksum
            {
                get { return this._Checksum; }
                set
                {
                    if (!string.Equals(this._Checksum, value, StringComparison.Ordinal))
                    {
                        this._Checksum = value;
                        this.OnPropertyChanged("Checksum");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private string _NoteType;
            /// <summary>
            /// Free text; nothing restricts it to particular letters, and because comparison is
            /// ordinal, "c" and "C" are different values. InvoiceValue is not signed according to
            /// it.
            /// </summary>
            public string NoteType
            {
                get { return this._NoteType; }
                set
                {
                    if (!string.Equals(this._NoteType, value, StringComparison.Ordinal))
                    {
                        this._NoteType = value;
                        this.OnPropertyChanged("NoteType");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private int _NoteTypeValidationFlag;
            /// <summary>
            /// Flag for NoteType, in memory only.
            /// </summary>
            [NotMapped]
            public int NoteTypeValidationFlag
            {
                get { return this._NoteTypeValidationFlag; }
                set
                {
                    if (this._NoteTypeValidationFlag != value)
                    {
                        this._NoteTypeValidationFlag = value;
                        this.OnPropertyChanged("NoteTypeValidationFlag");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private string _NoteNum;
            /// <summary>
            /// Up to 50 characters by metadata; the setter keeps longer values unchanged.
            /// </summary>
            [MaxLength(50)]
            public string NoteNum
            {
                get { return this._NoteNum; }
                set
                {
                    if (!string.Equals(this._NoteNum, value, StringComparison.Ordinal))
                    {
                        this._NoteNum = value;
                        this.OnPropertyChanged("NoteNum");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private int _NoteNumValidationFlag;
            /// <summary>
            /// Flag for NoteNum, never stored.
            /// </summary>
            [NotMapped]
            public int NoteNumValidationFlag
            {
                get { return this._NoteNumValidationFlag; }
                set
                {
                    if (this._NoteNumValidationFlag != value)
                    {
                        this._NoteNumValidationFlag = value;
                        this.OnPropertyChanged("NoteNumValidationFlag");
                    }
                }
            }

            /// <summary>        
            /// DataModificationType.None 
            /// </summary>  
            private Nullable<DateTime> _NoteDate;
            /// <summary>
            /// Display format only; the time of day is kept and compared.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> NoteDate
            {
                get { return this._NoteDate; }
                set
                {
                    if (!Nullable.Equals(this._NoteDate, value))
                    {
                        this._NoteDate = value;
                        this.OnPropertyChanged("NoteDate");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private int _NoteDateValidationFlag;
            /// <summary>
            /// Flag for NoteDate, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int NoteDateValidationFlag
            {
                get { return this._NoteDateValidationFlag; }
                set
                {
                    if (this._NoteDateValidationFlag != value)
                    {
                        this._NoteDateValidationFlag = value;
                        this.OnPropertyChanged("NoteDateValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>
            //Cross references of invoice
            private string _InvoiceNum;
            /// <summary>
            /// No MaxLength here, so this column follows the default string size, unlike
            /// B2BInv.InvoiceNum; nothing checks that a row with this number exists.
            /// </summary>
            public string InvoiceNum
            {
                get { return this._InvoiceNum; }
                set
                {
                    if (!string.Equals(this._InvoiceNum, value, StringComparison.Ordinal))
                    {
                        this._InvoiceNum = value;
                        this.OnPropertyChanged("InvoiceNum");
                    }
                }
            }

            /// <summary> 
            /// DataModificationType.None
            /// </summary>
            //Cross references of invoice
            private int _InvoiceNumValidationFlag;
            /// <summary>
            /// Flag for the cross-referenced InvoiceNum, in memory only.
            /// </summary>
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get { return this._InvoiceNumValidationFlag; }
                set
                {
                    if (this._InvoiceNumValidationFlag != value)
                    {
                        this._InvoiceNumValidationFlag = value;
                        this.OnPropertyChanged("InvoiceNumValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            //Cross references of invoice
            private Nullable<DateTime> _InvoiceDate;
            /// <summary>
            /// Not compared with NoteDate, so any order between the two dates is accepted.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> InvoiceDate
            {
                get { return this._InvoiceDate; }
                set
                {
                    if (!Nullable.Equals(this._InvoiceDate, value))
                    {
                        this._InvoiceDate = value;
                        this.OnPropertyChanged("InvoiceDate");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            //Cross references of invoice
            private int _InvoiceDateValidationFlag;
            /// <summary>
            /// Flag for InvoiceDate, not stored.
            /// </summary>
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return this._InvoiceDateValidationFlag; }
                set
                {
                    if (this._InvoiceDateValidationFlag != value)
                    {
                        this._InvoiceDateValidationFlag = value;
                        this.OnPropertyChanged("InvoiceDateValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Among Notetype 'C' or 'D' Invoice value for 5: 9b, 5: 9a
           //Actually Crdr value 
            private Nullable<double> _InvoiceValue;
            /// <summary>
            /// Starts null; no sign is applied according to NoteType, so the value the caller
            /// assigns, positive or negative, is stored unchanged.
            /// </summary>
            public Nullable<double> InvoiceValue
            {
                get { return this._InvoiceValue; }
                set
                {
                    if (!Nullable.Equals(this._InvoiceValue, value))
                    {
                        this._InvoiceValue = value;
                        this.OnPropertyChanged("InvoiceValue");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _InvoiceValueValidationFlag;
            /// <summary>
            /// Flag for InvoiceValue, kept only in memory.
            /// </summary>
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return this._InvoiceValueValidationFlag; }
                set
                {
                    if (this._InvoiceValueValidationFlag != value)
                    {
                        this._InvoiceValueValidationFlag = value;
                        this.OnPropertyChanged("InvoiceValueValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _Reason;
            /// <summary>
            /// Free text compared ordinally; no length limit is declared.
            /// </summary>
            public string Reason
            {
                get { return this._Reason; }
                set
                {
                    if (!string.Equals(this._Reason, value, StringComparison.Ordinal))
                    {
                        this._Reason = value;
                        this.OnPropertyChanged("Reason");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _ReasonValidationFlag;
            /// <summary>
            /// Flag for Reason, never stored.
            /// </summary>
            [NotMapped]
            public int ReasonValidationFlag
            {
                get { return this._ReasonValidationFlag; }
                set
                {
                    if (this._ReasonValidationFlag != value)
                    {
                        this._ReasonValidationFlag = value;
                        this.OnPropertyChanged("ReasonValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _PlaceOfSupply;
            /// <summary>
            /// Named PlaceOfSupply here but POS in the invoice classes, so code copying values by
            /// property name between them must map the two names.
            /// </summary>
            public string PlaceOfSupply
            {
                get { return this._PlaceOfSupply; }
                set
                {
                    if (!string.Equals(this._PlaceOfSupply, value, StringComparison.Ordinal))
                    {
                        this._PlaceOfSupply = value;
                        this.OnPropertyChanged("PlaceOfSupply");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _PlaceOfSupplyValidationFlag;
            /// <summary>
            /// Flag for PlaceOfSupply, in memory only.
            /// </summary>
            [NotMapped]
            public int PlaceOfSupplyValidationFlag
            {
                get { return this._PlaceOfSupplyValidationFlag; }
                set
                {
                    if (this._PlaceOfSupplyValidationFlag != value)
                    {
                        this._PlaceOfSupplyValidationFlag = value;
                        this.OnPropertyChanged("PlaceOfSupplyValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _PreGSTRegime;
            /// <summary>
            /// Stored as text, not as a bool, so callers must agree on the exact strings; ordinal
            /// comparison separates "y" from "Y".
            /// </summary>
            public string PreGSTRegime
            {
                get { return this._PreGSTRegime; }
                set
                {
                    if (!string.Equals(this._PreGSTRegime, value, StringComparison.Ordinal))
                    {
                        this._PreGSTRegime = value;
                        this.OnPropertyChanged("PreGSTRegime");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _PreGSTRegimeValidationFlag;
            /// <summary>
            /// Flag for PreGSTRegime, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int PreGSTRegimeValidationFlag
            {
                get { return this._PreGSTRegimeValidationFlag; }
                set
                {
                    if (this._PreGSTRegimeValidationFlag != value)
                    {
                        this._PreGSTRegimeValidationFlag = value;
                        this.OnPropertyChanged("PreGSTRegimeValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _UploadedBy;//K
            /// <summary>
            /// One-character column by metadata; the setter accepts any length.
            /// </summary>
            [MaxLength(1)]
            public string UploadedBy
            {
                get { return this._UploadedBy; }
                set
                {
                    if (!string.Equals(this._UploadedBy, value, StringComparison.Ordinal))
                    {
                        this._UploadedBy = value;
                        this.OnPropertyChanged("UploadedBy");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _SupplyType;
            /// <summary>
            /// Free text with no enforced values; compared ordinally.
            /// </summary>
            public string SupplyType
            {
                get { return this._SupplyType; }
                set
                {
                    if (!string.Equals(this._SupplyType, value, StringComparison.Ordinal))
                    {
                        this._SupplyType = value;
                        this.OnPropertyChanged("SupplyType");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _SupplyTypeValidationFlag;
            /// <summary>
            /// Flag for SupplyType, not stored.
            /// </summary>
            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return this._SupplyTypeValidationFlag; }
                set
                {
                    if (this._SupplyTypeValidationFlag != value)
                    {
                        this._SupplyTypeValidationFlag = value;
                        this.OnPropertyChanged("SupplyTypeValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private Nullable<int> _LineNo;
            /// <summary>
            /// Nullable line number; nothing here keeps line numbers unique or sequential.
            /// </summary>
            public Nullable<int> LineNo
            {
                get { return this._LineNo; }
                set
                {
                    if (!Nullable.Equals(this._LineNo, value))
                    {
                        this._LineNo = value;
                        this.OnPropertyChanged("LineNo");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private Nullable<double> _Rate;
            /// <summary>
            /// Nullable rate, null until set; it feeds no calculation in this class.
            /// </summary>
            public Nullable<double> Rate
            {
                get { return this._Rate; }
                set
                {
                    if (!Nullable.Equals(this._Rate, value))
                    {
                        this._Rate = value;
                        this.OnPropertyChanged("Rate");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _RateValidationFlag;
            /// <summary>
            /// Flag for Rate, in memory only.
            /// </summary>
            [NotMapped]
            public int RateValidationFlag
            {
                get { return this._RateValidationFlag; }
                set
                {
                    if (this._RateValidationFlag != value)
                    {
                        this._RateValidationFlag = value;
                        this.OnPropertyChanged("RateValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _TaxableValue;
            /// <summary>
            /// Taxable base; changing it does not recalculate the amounts that follow.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get { return this._TaxableValue; }
                set
                {
                    if (!Nullable.Equals(this._TaxableValue, value))
                    {
                        this._TaxableValue = value;
                        this.OnPropertyChanged("TaxableValue");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private int _TaxableValueValidationFlag;
            /// <summary>
            /// Flag for TaxableValue, never stored.
            /// </summary>
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return this._TaxableValueValidationFlag; }
                set
                {
                    if (this._TaxableValueValidationFlag != value)
                    {
                        this._TaxableValueValidationFlag = value;
                        this.OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _IGSTAmt;
            /// <summary>
            /// Independent of the other amounts and of the parent totals.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get { return this._IGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._IGSTAmt, value))
                    {
                        this._IGSTAmt = value;
                        this.OnPropertyChanged("IGSTAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _IGSTAmtValidationFlag;
            /// <summary>
            /// Flag for IGSTAmt, in memory only.
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return this._IGSTAmtValidationFlag; }
                set
                {
                    if (this._IGSTAmtValidationFlag != value)
                    {
                        this._IGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _CGSTAmt;
            /// <summary>
            /// Null until set even with DefaultValue(0).
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> CGSTAmt
            {
                get { return this._CGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._CGSTAmt, value))
                    {
                        this._CGSTAmt = value;
                        this.OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _CGSTAmtValidationFlag;
            /// <summary>
            /// Flag for CGSTAmt, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return this._CGSTAmtValidationFlag; }
                set
                {
                    if (this._CGSTAmtValidationFlag != value)
                    {
                        this._CGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _SGSTAmt;
            /// <summary>
            /// Nothing keeps it equal to CGSTAmt or in any ratio to it.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> SGSTAmt
            {
                get { return this._SGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._SGSTAmt, value))
                    {
                        this._SGSTAmt = value;
                        this.OnPropertyChanged("SGSTAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _SGSTAmtValidationFlag;
            /// <summary>
            /// Flag for SGSTAmt, not stored.
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return this._SGSTAmtValidationFlag; }
                set
                {
                    if (this._SGSTAmtValidationFlag != value)
                    {
                        this._SGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private Nullable<double> _InvCessAmt;
            /// <summary>
            /// A null here makes any lifted sum that includes it null.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get { return this._InvCessAmt; }
                set
                {
                    if (!Nullable.Equals(this._InvCessAmt, value))
                    {
                        this._InvCessAmt = value;
                        this.OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _InvCessAmtValidationFlag;
            /// <summary>
            /// Flag for InvCessAmt, kept only in memory.
            /// </summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return this._InvCessAmtValidationFlag; }
                set
                {
                    if (this._InvCessAmtValidationFlag != value)
                    {
                        this._InvCessAmtValidationFlag = value;
                        this.OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Amt to be entered in filing
            private Nullable<double> _TotalAmount;
            /// <summary>
            /// Stored as given: with IGSTAmt 50 and TaxableValue 500, this holds whatever was last
            /// assigned, not a sum of them.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TotalAmount
            {
                get { return this._TotalAmount; }
                set
                {
                    if (!Nullable.Equals(this._TotalAmount, value))
                    {
                        this._TotalAmount = value;
                        this.OnPropertyChanged("TotalAmount");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorMessage;
            /// <summary>
            /// Stays until overwritten; null clears it and notifies.
            /// </summary>
            public string ErrorMessage
            {
                get { return this._ErrorMessage; }
                set
                {
                    if (!string.Equals(this._ErrorMessage, value, StringComparison.Ordinal))
                    {
                        this._ErrorMessage = value;
                        this.OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorCode;
            /// <summary>
            /// Independent of ErrorMessage, so each must be cleared on its own.
            /// </summary>
            public string ErrorCode
            {
                get { return this._ErrorCode; }
                set
                {
                    if (!string.Equals(this._ErrorCode, value, StringComparison.Ordinal))
                    {
                        this._ErrorCode = value;
                        this.OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _PayLoadGeneratedFlag;
            /// <summary>
            /// NotMapped, so its value is lost when the row is reloaded.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return this._PayLoadGeneratedFlag; }
                set
                {
                    if (this._PayLoadGeneratedFlag != value)
                    {
                        this._PayLoadGeneratedFlag = value;
                        this.OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }

            /// <summary>
            ///  DataModificationType.None
            /// </summary>
            
            private string _DelinkFlag;
            /// <summary>
            /// Stored with the row since it carries no NotMapped; compared ordinally, so "y" and
            /// "Y" are separate values and nothing here acts on either.
            /// </summary>
            public string DelinkFlag
            {
                get { return this._DelinkFlag; }
                set
                {
                    if (!string.Equals(this._DelinkFlag, value, StringComparison.Ordinal))
                    {
                        this._DelinkFlag = value;
                        this.OnPropertyChanged("DelinkFlag");
                    }
                }
            }
            /// <summary>
            /// Raised by this row's setters only; the parent does not forward it.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged when a handler is attached; public virtual, so a subclass can
            /// add work to every notification of this type.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Maps to the FormGSTR6Cdna table; it repeats CDN's fields and adds original note number
        /// and date with flags, an original supplier GSTIN and an original period. Here
        /// PlaceOfSupply has no companion flag and CounterPartyFilingStatus no length limit; the
        /// class shares no base type with CDN, so pattern changes must be copied by hand.
        /// </summary>
        [Table("FormGSTR6Cdna")]
        public class CDNA : INotifyPropertyChanged
        {
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _CdnId;
            /// <summary>
            /// Primary key named CdnId as in CDN, though rows live in a separate table with their
            /// own numbering.
            /// </summary>
            [Key]
            public int CdnId
            {
                get { return this._CdnId; }
                set
                {
                    if (this._CdnId != value)
                    {
                        this._CdnId = value;
                        this.OnPropertyChanged("CdnId");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _Gstr6Id;
            /// <summary>
            /// Parent link; [Required] on an int always passes, and the parent collection has no
            /// ForeignKey attribute, so the mapping can match this by the name Gstr6Id.
            /// </summary>
            [Required]
            public int Gstr6Id
            {
                get { return this._Gstr6Id; }
                set
                {
                    if (this._Gstr6Id != value)
                    {
                        this._Gstr6Id = value;
                        this.OnPropertyChanged("Gstr6Id");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            //Field for View Only
            private string _ctlUploadFlag;
            /// <summary>
            /// Stored string, persisted with the row; compared ordinally.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return this._ctlUploadFlag; }
                set
                {
                    if (!string.Equals(this._ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        this._ctlUploadFlag = value;
                        this.OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private string _CTIN;
            /// <summary>
            /// Up to 15 characters by metadata; no format is checked by the setter.
            /// </summary>
            [MaxLength(15)]
            public string CTIN
            {
                get { return this._CTIN; }
                set
                {
                    if (!string.Equals(this._CTIN, value, StringComparison.Ordinal))
                    {
                        this._CTIN = value;
                        this.OnPropertyChanged("CTIN");
                    }
                }
            }

            //Fields For Validation
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _CtinValidationFlag;
            /// <summary>
            /// Flag for CTIN, in memory only.
            /// </summary>
            [NotMapped]
            public int CtinValidationFlag
            {
                get { return this._CtinValidationFlag; }
                set
                {
                    if (this._CtinValidationFlag != value)
                    {
                        this._CtinValidationFlag = value;
                        this.OnPropertyChanged("CtinValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private string _CounterPartyFilingStatus;
            /// <summary>
            /// No MaxLength here, so the column follows the default string size; any text is
            /// accepted and compared ordinally.
            /// </summary>
            public string CounterPartyFilingStatus
            {
                get { return this._CounterPartyFilingStatus; }
                set
                {
                    if (!string.Equals(this._CounterPartyFilingStatus, value, StringComparison.Ordinal))
                    {
                        this._CounterPartyFilingStatus = value;
                        this.OnPropertyChanged("CounterPartyFilingStatus");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Static actionflag for now
            private string _ActionFlag;
            /// <summary>
            /// Ordinal text with no enforced list of codes.
            /// </summary>
            public string ActionFlag
            {
                get { return this._ActionFlag; }
                set
                {
                    if (!string.Equals(this._ActionFlag, value, StringComparison.Ordinal))
                    {
                        this._ActionFlag = value;
                        this.OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>      
            /// DataModificationType.None 
            /// </summary>  
            private string _Checksum;
            /// <summary>
            /// Compared ordinally and never computed here.
            /// </summary>
            public string Checksum
            {
                get { return this._Checksum; }
                set
                {
                    if (!string.Equals(this._Checksum, value, StringComparison.Ordinal))
                    {
                        this._Checksum = value;
                        this.OnPropertyChanged("Checksum");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private string _NoteType;
            /// <summary>
            /// Free text; "c" and "C" are different values under ordinal comparison.
            /// </summary>
            public string NoteType
            {
                get { return this._NoteType; }
                set
                {
                    if (!string.Equals(this._NoteType, value, StringComparison.Ordinal))
                    {
                        this._NoteType = value;
                        this.OnPropertyChanged("NoteType");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private int _NoteTypeValidationFlag;
            /// <summary>
            /// Flag for NoteType, never stored.
            /// </summary>
            [NotMapped]
            public int NoteTypeValidationFlag
            {
                get { return this._NoteTypeValidationFlag; }
                set
                {
                    if (this._NoteTypeValidationFlag != value)
                    {
                        this._NoteTypeValidationFlag = value;
                        this.OnPropertyChanged("NoteTypeValidationFlag");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private string _NoteNum;
            /// <summary>
            /// Current note number, up to 50 characters by metadata.
            /// </summary>
            [MaxLength(50)]
            public string NoteNum
            {
                get { return this._NoteNum; }
                set
                {
                    if (!string.Equals(this._NoteNum, value, StringComparison.Ordinal))
                    {
                        this._NoteNum = value;
                        this.OnPropertyChanged("NoteNum");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private int _NoteNumValidationFlag;
            /// <summary>
            /// Flag for NoteNum, in memory only.
            /// </summary>
            [NotMapped]
            public int NoteNumValidationFlag
            {
                get { return this._NoteNumValidationFlag; }
                set
                {
                    if (this._NoteNumValidationFlag != value)
                    {
                        this._NoteNumValidationFlag = value;
                        this.OnPropertyChanged("NoteNumValidationFlag");
                    }
                }
            }

            /// <summary>        
            /// DataModificationType.None 
            /// </summary>  
            private Nullable<DateTime> _NoteDate;
            /// <summary>
            /// Current note date; the time of day is kept and compared.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> NoteDate
            {
                get { return this._NoteDate; }
                set
                {
                    if (!Nullable.Equals(this._NoteDate, value))
                    {
                        this._NoteDate = value;
                        this.OnPropertyChanged("NoteDate");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private int _NoteDateValidationFlag;
            /// <summary>
            /// Flag for NoteDate, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int NoteDateValidationFlag
            {
                get { return this._NoteDateValidationFlag; }
                set
                {
                    if (this._NoteDateValidationFlag != value)
                    {
                        this._NoteDateValidationFlag = value;
                        this.OnPropertyChanged("NoteDateValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private string _OriginalNoteNum;
            /// <summary>
            /// Up to 50 characters by metadata; nothing here checks that it matches any CDN row or
            /// differs from NoteNum.
            /// </summary>
            [MaxLength(50)]
            public string OriginalNoteNum
            {
                get { return this._OriginalNoteNum; }
                set
                {
                    if (!string.Equals(this._OriginalNoteNum, value, StringComparison.Ordinal))
                    {
                        this._OriginalNoteNum = value;
                        this.OnPropertyChanged("OriginalNoteNum");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private int _OriginalNoteNumValidationFlag;
            /// <summary>
            /// Independent of OriginalNoteNum, so changing the number leaves this flag as it was.
            /// </summary>
            [NotMapped]
            public int OriginalNoteNumValidationFlag
            {
                get { return this._OriginalNoteNumValidationFlag; }
                set
                {
                    if (this._OriginalNoteNumValidationFlag != value)
                    {
                        this._OriginalNoteNumValidationFlag = value;
                        this.OnPropertyChanged("OriginalNoteNumValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary> 
            private Nullable<DateTime> _OriginalNoteDate;
            /// <summary>
            /// No order is enforced against NoteDate; an original date after the current one is
            /// accepted.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> OriginalNoteDate
            {
                get { return this._OriginalNoteDate; }
                set
                {
                    if (!Nullable.Equals(this._OriginalNoteDate, value))
                    {
                        this._OriginalNoteDate = value;
                        this.OnPropertyChanged("OriginalNoteDate");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            private int _OriginalNoteDateValidationFlag;
            /// <summary>
            /// Flag for OriginalNoteDate, kept only in memory.
            /// </summary>
            [NotMapped]
            public int OriginalNoteDateValidationFlag
            {
                get { return this._OriginalNoteDateValidationFlag; }
                set
                {
                    if (this._OriginalNoteDateValidationFlag != value)
                    {
                        this._OriginalNoteDateValidationFlag = value;
                        this.OnPropertyChanged("OriginalNoteDateValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>
            //Cross references of invoice
            private string _InvoiceNum;
            /// <summary>
            /// No length limit; nothing checks that an invoice with this number exists.
            /// </summary>
            public string InvoiceNum
            {
                get { return this._InvoiceNum; }
                set
                {
                    if (!string.Equals(this._InvoiceNum, value, StringComparison.Ordinal))
                    {
                        this._InvoiceNum = value;
                        this.OnPropertyChanged("InvoiceNum");
                    }
                }
            }

            /// <summary> 
            /// DataModificationType.None
            /// </summary>
            //Cross references of invoice
            private int _InvoiceNumValidationFlag;
            /// <summary>
            /// Flag for InvoiceNum, not stored.
            /// </summary>
            [NotMapped]
            public int InvoiceNumValidationFlag
            {
                get { return this._InvoiceNumValidationFlag; }
                set
                {
                    if (this._InvoiceNumValidationFlag != value)
                    {
                        this._InvoiceNumValidationFlag = value;
                        this.OnPropertyChanged("InvoiceNumValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            //Cross references of invoice
            private string _OrgSupplierGSTIN;//New Field
            /// <summary>
            /// No MaxLength and no format check; compared ordinally like the other strings.
            /// </summary>
            public string OrgSupplierGSTIN
            {
                get { return this._OrgSupplierGSTIN; }
                set
                {
                    if (!string.Equals(this._OrgSupplierGSTIN, value, StringComparison.Ordinal))
                    {
                        this._OrgSupplierGSTIN = value;
                        this.OnPropertyChanged("OrgSupplierGSTIN");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            //Cross references of invoice
            private Nullable<DateTime> _InvoiceDate;
            /// <summary>
            /// Not compared with the note dates, so any order is accepted.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> InvoiceDate
            {
                get { return this._InvoiceDate; }
                set
                {
                    if (!Nullable.Equals(this._InvoiceDate, value))
                    {
                        this._InvoiceDate = value;
                        this.OnPropertyChanged("InvoiceDate");
                    }
                }
            }

            /// <summary>    
            /// DataModificationType.None 
            /// </summary> 
            //Cross references of invoice
            private int _InvoiceDateValidationFlag;
            /// <summary>
            /// Flag for InvoiceDate, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int InvoiceDateValidationFlag
            {
                get { return this._InvoiceDateValidationFlag; }
                set
                {
                    if (this._InvoiceDateValidationFlag != value)
                    {
                        this._InvoiceDateValidationFlag = value;
                        this.OnPropertyChanged("InvoiceDateValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Among Notetype 'C' or 'D' Invoice value for 6:5 if Supply Type is to Import Goods
           //Actually Cretit Debit Note Value 
            private Nullable<double> _InvoiceValue;
            /// <summary>
            /// Starts null; the sign the caller assigns is stored unchanged, whatever NoteType
            /// holds.
            /// </summary>
            public Nullable<double> InvoiceValue
            {
                get { return this._InvoiceValue; }
                set
                {
                    if (!Nullable.Equals(this._InvoiceValue, value))
                    {
                        this._InvoiceValue = value;
                        this.OnPropertyChanged("InvoiceValue");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _InvoiceValueValidationFlag;
            /// <summary>
            /// Flag for InvoiceValue, kept only in memory.
            /// </summary>
            [NotMapped]
            public int InvoiceValueValidationFlag
            {
                get { return this._InvoiceValueValidationFlag; }
                set
                {
                    if (this._InvoiceValueValidationFlag != value)
                    {
                        this._InvoiceValueValidationFlag = value;
                        this.OnPropertyChanged("InvoiceValueValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _PlaceOfSupply;
            /// <summary>
            /// Stored text with no companion flag in this class, so any per-field check result for
            /// it has nowhere to go on the row.
            /// </summary>
            public string PlaceOfSupply
            {
                get { return this._PlaceOfSupply; }
                set
                {
                    if (!string.Equals(this._PlaceOfSupply, value, StringComparison.Ordinal))
                    {
                        this._PlaceOfSupply = value;
                        this.OnPropertyChanged("PlaceOfSupply");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _Reason;
            /// <summary>
            /// Free text compared ordinally; no length limit is declared.
            /// </summary>
            public string Reason
            {
                get { return this._Reason; }
                set
                {
                    if (!string.Equals(this._Reason, value, StringComparison.Ordinal))
                    {
                        this._Reason = value;
                        this.OnPropertyChanged("Reason");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _ReasonValidationFlag;
            /// <summary>
            /// Flag for Reason, never stored.
            /// </summary>
            [NotMapped]
            public int ReasonValidationFlag
            {
                get { return this._ReasonValidationFlag; }
                set
                {
                    if (this._ReasonValidationFlag != value)
                    {
                        this._ReasonValidationFlag = value;
                        this.OnPropertyChanged("ReasonValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _PreGSTRegime;
            /// <summary>
            /// Text rather than a bool; callers must agree on exact strings.
            /// </summary>
            public string PreGSTRegime
            {
                get { return this._PreGSTRegime; }
                set
                {
                    if (!string.Equals(this._PreGSTRegime, value, StringComparison.Ordinal))
                    {
                        this._PreGSTRegime = value;
                        this.OnPropertyChanged("PreGSTRegime");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _PreGSTRegimeValidationFlag;
            /// <summary>
            /// Flag for PreGSTRegime, in memory only.
            /// </summary>
            [NotMapped]
            public int PreGSTRegimeValidationFlag
            {
                get { return this._PreGSTRegimeValidationFlag; }
                set
                {
                    if (this._PreGSTRegimeValidationFlag != value)
                    {
                        this._PreGSTRegimeValidationFlag = value;
                        this.OnPropertyChanged("PreGSTRegimeValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _UploadedBy;//K
            /// <summary>
            /// One-character column by metadata; longer strings pass the setter.
            /// </summary>
            [MaxLength(1)]
            public string UploadedBy
            {
                get { return this._UploadedBy; }
                set
                {
                    if (!string.Equals(this._UploadedBy, value, StringComparison.Ordinal))
                    {
                        this._UploadedBy = value;
                        this.OnPropertyChanged("UploadedBy");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _SupplyType;
            /// <summary>
            /// Free text with no enforced values.
            /// </summary>
            public string SupplyType
            {
                get { return this._SupplyType; }
                set
                {
                    if (!string.Equals(this._SupplyType, value, StringComparison.Ordinal))
                    {
                        this._SupplyType = value;
                        this.OnPropertyChanged("SupplyType");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _SupplyTypeValidationFlag;
            /// <summary>
            /// Flag for SupplyType, not stored.
            /// </summary>
            [NotMapped]
            public int SupplyTypeValidationFlag
            {
                get { return this._SupplyTypeValidationFlag; }
                set
                {
                    if (this._SupplyTypeValidationFlag != value)
                    {
                        this._SupplyTypeValidationFlag = value;
                        this.OnPropertyChanged("SupplyTypeValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _OriginalPeriod;
            /// <summary>
            /// Period text with no length limit; nothing compares it with the parent's
            /// FilingPeriod.
            /// </summary>
            public string OriginalPeriod
            {
                get { return this._OriginalPeriod; }
                set
                {
                    if (!string.Equals(this._OriginalPeriod, value, StringComparison.Ordinal))
                    {
                        this._OriginalPeriod = value;
                        this.OnPropertyChanged("OriginalPeriod");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private Nullable<int> _LineNo;
            /// <summary>
            /// Nullable line number, not assigned or renumbered here.
            /// </summary>
            public Nullable<int> LineNo
            {
                get { return this._LineNo; }
                set
                {
                    if (!Nullable.Equals(this._LineNo, value))
                    {
                        this._LineNo = value;
                        this.OnPropertyChanged("LineNo");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private Nullable<double> _Rate;
            /// <summary>
            /// Nullable rate; it drives no calculation in this class.
            /// </summary>
            public Nullable<double> Rate
            {
                get { return this._Rate; }
                set
                {
                    if (!Nullable.Equals(this._Rate, value))
                    {
                        this._Rate = value;
                        this.OnPropertyChanged("Rate");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _RateValidationFlag;
            /// <summary>
            /// Flag for Rate, in memory only.
            /// </summary>
            [NotMapped]
            public int RateValidationFlag
            {
                get { return this._RateValidationFlag; }
                set
                {
                    if (this._RateValidationFlag != value)
                    {
                        this._RateValidationFlag = value;
                        this.OnPropertyChanged("RateValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _TaxableValue;
            /// <summary>
            /// Changing it does not recalculate the tax amounts below.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TaxableValue
            {
                get { return this._TaxableValue; }
                set
                {
                    if (!Nullable.Equals(this._TaxableValue, value))
                    {
                        this._TaxableValue = value;
                        this.OnPropertyChanged("TaxableValue");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private int _TaxableValueValidationFlag;
            /// <summary>
            /// Flag for TaxableValue, never stored.
            /// </summary>
            [NotMapped]
            public int TaxableValueValidationFlag
            {
                get { return this._TaxableValueValidationFlag; }
                set
                {
                    if (this._TaxableValueValidationFlag != value)
                    {
                        this._TaxableValueValidationFlag = value;
                        this.OnPropertyChanged("TaxableValueValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _IGSTAmt;
            /// <summary>
            /// Independent of the other amounts and of the parent totals.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmt
            {
                get { return this._IGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._IGSTAmt, value))
                    {
                        this._IGSTAmt = value;
                        this.OnPropertyChanged("IGSTAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _IGSTAmtValidationFlag;
            /// <summary>
            /// Flag for IGSTAmt, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int IGSTAmtValidationFlag
            {
                get { return this._IGSTAmtValidationFlag; }
                set
                {
                    if (this._IGSTAmtValidationFlag != value)
                    {
                        this._IGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _CGSTAmt;
            /// <summary>
            /// Null until set despite DefaultValue(0).
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> CGSTAmt
            {
                get { return this._CGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._CGSTAmt, value))
                    {
                        this._CGSTAmt = value;
                        this.OnPropertyChanged("CGSTAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _CGSTAmtValidationFlag;
            /// <summary>
            /// Flag for CGSTAmt, kept only in memory.
            /// </summary>
            [NotMapped]
            public int CGSTAmtValidationFlag
            {
                get { return this._CGSTAmtValidationFlag; }
                set
                {
                    if (this._CGSTAmtValidationFlag != value)
                    {
                        this._CGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _SGSTAmt;
            /// <summary>
            /// Not kept equal to CGSTAmt.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> SGSTAmt
            {
                get { return this._SGSTAmt; }
                set
                {
                    if (!Nullable.Equals(this._SGSTAmt, value))
                    {
                        this._SGSTAmt = value;
                        this.OnPropertyChanged("SGSTAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _SGSTAmtValidationFlag;
            /// <summary>
            /// Flag for SGSTAmt, not stored.
            /// </summary>
            [NotMapped]
            public int SGSTAmtValidationFlag
            {
                get { return this._SGSTAmtValidationFlag; }
                set
                {
                    if (this._SGSTAmtValidationFlag != value)
                    {
                        this._SGSTAmtValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private Nullable<double> _InvCessAmt;
            /// <summary>
            /// A null here makes any lifted sum including it null.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get { return this._InvCessAmt; }
                set
                {
                    if (!Nullable.Equals(this._InvCessAmt, value))
                    {
                        this._InvCessAmt = value;
                        this.OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _InvCessAmtValidationFlag;
            /// <summary>
            /// Flag for InvCessAmt, in memory only.
            /// </summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return this._InvCessAmtValidationFlag; }
                set
                {
                    if (this._InvCessAmtValidationFlag != value)
                    {
                        this._InvCessAmtValidationFlag = value;
                        this.OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            /// Amt to be entered in filing
            private Nullable<double> _TotalAmount;
            /// <summary>
            /// Kept as given; changing a tax amount leaves it at its previous figure.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> TotalAmount
            {
                get { return this._TotalAmount; }
                set
                {
                    if (!Nullable.Equals(this._TotalAmount, value))
                    {
                        this._TotalAmount = value;
                        this.OnPropertyChanged("TotalAmount");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorMessage;
            /// <summary>
            /// Stays until overwritten; assigning null clears it and notifies.
            /// </summary>
            public string ErrorMessage
            {
                get { return this._ErrorMessage; }
                set
                {
                    if (!string.Equals(this._ErrorMessage, value, StringComparison.Ordinal))
                    {
                        this._ErrorMessage = value;
                        this.OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorCode;
            /// <summary>
            /// Cleared independently of ErrorMessage.
            /// </summary>
            public string ErrorCode
            {
                get { return this._ErrorCode; }
                set
                {
                    if (!string.Equals(this._ErrorCode, value, StringComparison.Ordinal))
                    {
                        this._ErrorCode = value;
                        this.OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _PayLoadGeneratedFlag;
            /// <summary>
            /// NotMapped, so a reload resets it to 0.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return this._PayLoadGeneratedFlag; }
                set
                {
                    if (this._PayLoadGeneratedFlag != value)
                    {
                        this._PayLoadGeneratedFlag = value;
                        this.OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }

            /// <summary>
            ///  DataModificationType.None
            /// </summary>
            
            private string _DelinkFlag;
            /// <summary>
            /// Persisted string compared ordinally; nothing in this class reads it.
            /// </summary>
            public string DelinkFlag
            {
                get { return this._DelinkFlag; }
                set
                {
                    if (!string.Equals(this._DelinkFlag, value, StringComparison.Ordinal))
                    {
                        this._DelinkFlag = value;
                        this.OnPropertyChanged("DelinkFlag");
                    }
                }
            }

            /// <summary>
            /// Raised by this row's setters only.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged when subscribed; overridable like the other classes'
            /// versions.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Maps to the FormGSTR6Isd table; each row holds document list type, user type, GSTIN and
        /// state code, document and credit numbers and dates, seven tax amounts named by head pairs
        /// plus cess, and API result text, most with an in-memory flag. It has no LineNo, Rate,
        /// TaxableValue or TotalAmount, so code treating all child rows alike cannot assume those
        /// members.
        /// </summary>
        [Table("FormGSTR6Isd")]
        public class ISD : INotifyPropertyChanged
        {
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _InvId;
            /// <summary>
            /// Primary key named InvId as in the invoice classes, numbered within this table.
            /// </summary>
            [Key]
            public int InvId
            {
                get { return this._InvId; }
                set
                {
                    if (this._InvId != value)
                    {
                        this._InvId = value;
                        this.OnPropertyChanged("InvId");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _Gstr6Id;
            /// <summary>
            /// Parent link; [Required] on an int always passes, so a row left at 0 points at key 0.
            /// </summary>
            [Required]
            public int Gstr6Id
            {
                get { return this._Gstr6Id; }
                set
                {
                    if (this._Gstr6Id != value)
                    {
                        this._Gstr6Id = value;
                        this.OnPropertyChanged("Gstr6Id");
                    }
                }
            }
            
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            //Field for View Only
            private string _ctlUploadFlag;
            /// <summary>
            /// Stored with the row, unlike the NotMapped flags.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return this._ctlUploadFlag; }
                set
                {
                    if (!string.Equals(this._ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        this._ctlUploadFlag = value;
                        this.OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            /// Static actionflag for now
            private string _ActionFlag;
            /// <summary>
            /// Ordinal text with no enforced list of codes.
            /// </summary>
            public string ActionFlag
            {
                get { return this._ActionFlag; }
                set
                {
                    if (!string.Equals(this._ActionFlag, value, StringComparison.Ordinal))
                    {
                        this._ActionFlag = value;
                        this.OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>               
            /// DataModificationType.None 
            /// </summary>  
            private string _DocumentListType;
            /// <summary>
            /// Stored text with no companion flag; compared ordinally.
            /// </summary>
            public string DocumentListType
            {
                get { return this._DocumentListType; }
                set
                {
                    if (!string.Equals(this._DocumentListType, value, StringComparison.Ordinal))
                    {
                        this._DocumentListType = value;
                        this.OnPropertyChanged("DocumentListType");
                    }
                }
            }

            /// <summary>   
            /// DataModificationType.None 
            /// </summary>   
            private string _TypeofUser;
            /// <summary>
            /// Free text with no enforced values; the TypeofUser casing, lowercase o, is what the
            /// notification literal uses.
            /// </summary>
            public string TypeofUser
            {
                get { return this._TypeofUser; }
                set
                {
                    if (!string.Equals(this._TypeofUser, value, StringComparison.Ordinal))
                    {
                        this._TypeofUser = value;
                        this.OnPropertyChanged("TypeofUser");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _TypeofUserValidationFlag;
            /// <summary>
            /// Flag for TypeofUser, in memory only.
            /// </summary>
            [NotMapped]
            public int TypeofUserValidationFlag
            {
                get { return this._TypeofUserValidationFlag; }
                set
                {
                    if (this._TypeofUserValidationFlag != value)
                    {
                        this._TypeofUserValidationFlag = value;
                        this.OnPropertyChanged("TypeofUserValidationFlag");
                    }
                }
            }                                                                                                                                                                     
            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private string _GSTIN;
            /// <summary>
            /// No MaxLength here, unlike the parent's GSTIN, so the column follows the default
            /// string size and longer text passes.
            /// </summary>
            public string GSTIN
            {
                get { return this._GSTIN; }
                set
                {
                    if (!string.Equals(this._GSTIN, value, StringComparison.Ordinal))
                    {
                        this._GSTIN = value;
                        this.OnPropertyChanged("GSTIN");
                    }
                }
            }                                                                                                                                                              

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _GSTINValidationFlag;
            /// <summary>
            /// Flag for GSTIN, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int GSTINValidationFlag
            {
                get { return this._GSTINValidationFlag; }
                set
                {
                    if (this._GSTINValidationFlag != value)
                    {
                        this._GSTINValidationFlag = value;
                        this.OnPropertyChanged("GSTINValidationFlag");
                    }
                }
            }                                                                                
            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private string _StateCode;
            /// <summary>
            /// Text, not a number, so "7" and "07" are different values under ordinal comparison
            /// and moving between them notifies.
            /// </summary>
            public string StateCode
            {
                get { return this._StateCode; }
                set
                {
                    if (!string.Equals(this._StateCode, value, StringComparison.Ordinal))
                    {
                        this._StateCode = value;
                        this.OnPropertyChanged("StateCode");
                    }
                }
            }                                                                                                                                             
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _StateCodeValidationFlag;
            /// <summary>
            /// Flag for StateCode, never stored.
            /// </summary>
            [NotMapped]
            public int StateCodeValidationFlag
            {
                get { return this._StateCodeValidationFlag; }
                set
                {
                    if (this._StateCodeValidationFlag != value)
                    {
                        this._StateCodeValidationFlag = value;
                        this.OnPropertyChanged("StateCodeValidationFlag");
                    }
                }
            }                                                          
            /// <summary>
            /// Spelled CheckSum here while B2BInv, B2BAInv, CDN and CDNA use Checksum; code mapping
            /// properties by name between these classes must handle both spellings, and the
            /// notification literal follows this one.
            /// </summary>
            private string _CheckSum;
            public string CheckSum
            {
                get { return this._CheckSum; }
                set
                {
                    if (!string.Equals(this._CheckSum, value, StringComparison.Ordinal))
                    {
                        this._CheckSum = value;
                        this.OnPropertyChanged("CheckSum");
                    }
                }
            }
                                              
            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private string _ISDDocType;
            /// <summary>
            /// Free text compared ordinally; no set of document types is enforced.
            /// </summary>
            public string ISDDocType
            {
                get { return this._ISDDocType; }
                set
                {
                    if (!string.Equals(this._ISDDocType, value, StringComparison.Ordinal))
                    {
                        this._ISDDocType = value;
                        this.OnPropertyChanged("ISDDocType");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _ISDDocTypeValidationFlag;
            /// <summary>
            /// Flag for ISDDocType, in memory only.
            /// </summary>
            [NotMapped]
            public int ISDDocTypeValidationFlag
            {
                get { return this._ISDDocTypeValidationFlag; }
                set
                {
                    if (this._ISDDocTypeValidationFlag != value)
                    {
                        this._ISDDocTypeValidationFlag = value;
                        this.OnPropertyChanged("ISDDocTypeValidationFlag");
                    }
                }
            }

            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private string _DocumentNum;
            /// <summary>
            /// No length limit; nothing checks it for uniqueness across rows.
            /// </summary>
            public string DocumentNum
            {
                get { return this._DocumentNum; }
                set
                {
                    if (!string.Equals(this._DocumentNum, value, StringComparison.Ordinal))
                    {
                        this._DocumentNum = value;
                        this.OnPropertyChanged("DocumentNum");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _DocumentNumValidationFlag;
            /// <summary>
            /// Flag for DocumentNum, not stored.
            /// </summary>
            [NotMapped]
            public int DocumentNumValidationFlag
            {
                get { return this._DocumentNumValidationFlag; }
                set
                {
                    if (this._DocumentNumValidationFlag != value)
                    {
                        this._DocumentNumValidationFlag = value;
                        this.OnPropertyChanged("DocumentNumValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>  
            private Nullable<DateTime> _DocumentDate;
            /// <summary>
            /// Display format only; the time of day is kept and compared.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> DocumentDate
            {
                get { return this._DocumentDate; }
                set
                {
                    if (!Nullable.Equals(this._DocumentDate, value))
                    {
                        this._DocumentDate = value;
                        this.OnPropertyChanged("DocumentDate");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _DocumentDateValidationFlag;
            /// <summary>
            /// Flag for DocumentDate, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int DocumentDateValidationFlag
            {
                get { return this._DocumentDateValidationFlag; }
                set
                {
                    if (this._DocumentDateValidationFlag != value)
                    {
                        this._DocumentDateValidationFlag = value;
                        this.OnPropertyChanged("DocumentDateValidationFlag");
                    }
                }
            }
            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private string _CreditNo;
            /// <summary>
            /// Stored apart from DocumentNum; nothing requires either to be set when the other is.
            /// </summary>
            public string CreditNo
            {
                get { return this._CreditNo; }
                set
                {
                    if (!string.Equals(this._CreditNo, value, StringComparison.Ordinal))
                    {
                        this._CreditNo = value;
                        this.OnPropertyChanged("CreditNo");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _CreditNoValidationFlag;
            /// <summary>
            /// Flag for CreditNo, in memory only.
            /// </summary>
            [NotMapped]
            public int CreditNoValidationFlag
            {
                get { return this._CreditNoValidationFlag; }
                set
                {
                    if (this._CreditNoValidationFlag != value)
                    {
                        this._CreditNoValidationFlag = value;
                        this.OnPropertyChanged("CreditNoValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>  
            private Nullable<DateTime> _CreditDate;
            /// <summary>
            /// Not compared with DocumentDate, so any order is accepted.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> CreditDate
            {
                get { return this._CreditDate; }
                set
                {
                    if (!Nullable.Equals(this._CreditDate, value))
                    {
                        this._CreditDate = value;
                        this.OnPropertyChanged("CreditDate");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _CreditDateValidationFlag;
            /// <summary>
            /// Flag for CreditDate, never stored.
            /// </summary>
            [NotMapped]
            public int CreditDateValidationFlag
            {
                get { return this._CreditDateValidationFlag; }
                set
                {
                    if (this._CreditDateValidationFlag != value)
                    {
                        this._CreditDateValidationFlag = value;
                        this.OnPropertyChanged("CreditDateValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _IGSTAmtIGST;
            /// <summary>
            /// First of seven amounts whose names pair two tax heads; they are independent columns,
            /// so a document total needs the caller to add them, and with lifted arithmetic any
            /// null term makes that total null.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmtIGST
            {
                get { return this._IGSTAmtIGST; }
                set
                {
                    if (!Nullable.Equals(this._IGSTAmtIGST, value))
                    {
                        this._IGSTAmtIGST = value;
                        this.OnPropertyChanged("IGSTAmtIGST");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>
            private int _IGSTAmtIGSTValidationFlag;
            /// <summary>
            /// Flag for IGSTAmtIGST, in memory only.
            /// </summary>
            [NotMapped]
            public int IGSTAmtIGSTValidationFlag
            {
                get { return this._IGSTAmtIGSTValidationFlag; }
                set
                {
                    if (this._IGSTAmtIGSTValidationFlag != value)
                    {
                        this._IGSTAmtIGSTValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtIGSTValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _CGSTAmtIGST;
            /// <summary>
            /// Null until set; stored and notified like the other pairs.
            /// </summary>
            public Nullable<double> CGSTAmtIGST
            {
                get { return this._CGSTAmtIGST; }
                set
                {
                    if (!Nullable.Equals(this._CGSTAmtIGST, value))
                    {
                        this._CGSTAmtIGST = value;
                        this.OnPropertyChanged("CGSTAmtIGST");
                    }
                }
            }

            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private int _CGSTAmtIGSTValidationFlag;
            /// <summary>
            /// Flag for CGSTAmtIGST, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int CGSTAmtIGSTValidationFlag
            {
                get { return this._CGSTAmtIGSTValidationFlag; }
                set
                {
                    if (this._CGSTAmtIGSTValidationFlag != value)
                    {
                        this._CGSTAmtIGSTValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtIGSTValidationFlag");
                    }
                }
            }
            private Nullable<double> _SGSTAmtIGST;
            /// <summary>
            /// Null until set despite DefaultValue(0); changing it does not adjust IGSTAmtIGST or
            /// CGSTAmtIGST.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> SGSTAmtIGST
            {
                get { return this._SGSTAmtIGST; }
                set
                {
                    if (!Nullable.Equals(this._SGSTAmtIGST, value))
                    {
                        this._SGSTAmtIGST = value;
                        this.OnPropertyChanged("SGSTAmtIGST");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _SGSTAmtIGSTValidationFlag;
            /// <summary>
            /// Flag for SGSTAmtIGST, not stored.
            /// </summary>
            [NotMapped]
            public int SGSTAmtIGSTValidationFlag
            {
                get { return this._SGSTAmtIGSTValidationFlag; }
                set
                {
                    if (this._SGSTAmtIGSTValidationFlag != value)
                    {
                        this._SGSTAmtIGSTValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtIGSTValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _SGSTAmtSGST;
            /// <summary>
            /// Independent of SGSTAmtIGST; a change to one never touches the other.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> SGSTAmtSGST
            {
                get { return this._SGSTAmtSGST; }
                set
                {
                    if (!Nullable.Equals(this._SGSTAmtSGST, value))
                    {
                        this._SGSTAmtSGST = value;
                        this.OnPropertyChanged("SGSTAmtSGST");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _SGSTAmtSGSTValidationFlag;
            /// <summary>
            /// Flag for SGSTAmtSGST, kept only in memory.
            /// </summary>
            [NotMapped]
            public int SGSTAmtSGSTValidationFlag
            {
                get { return this._SGSTAmtSGSTValidationFlag; }
                set
                {
                    if (this._SGSTAmtSGSTValidationFlag != value)
                    {
                        this._SGSTAmtSGSTValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtSGSTValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _IGSTAmtSGST;
            /// <summary>
            /// Stored as given; no setter checks it against the other amounts.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmtSGST
            {
                get { return this._IGSTAmtSGST; }
                set
                {
                    if (!Nullable.Equals(this._IGSTAmtSGST, value))
                    {
                        this._IGSTAmtSGST = value;
                        this.OnPropertyChanged("IGSTAmtSGST");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _IGSTAmtSGSTValidationFlag;
            /// <summary>
            /// Flag for IGSTAmtSGST, never stored.
            /// </summary>
            [NotMapped]
            public int IGSTAmtSGSTValidationFlag
            {
                get { return this._IGSTAmtSGSTValidationFlag; }
                set
                {
                    if (this._IGSTAmtSGSTValidationFlag != value)
                    {
                        this._IGSTAmtSGSTValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtSGSTValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _IGSTAmtCGST;
            /// <summary>
            /// Independent of IGSTAmtIGST and IGSTAmtSGST, so their sum is computed only by
            /// callers.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmtCGST
            {
                get { return this._IGSTAmtCGST; }
                set
                {
                    if (!Nullable.Equals(this._IGSTAmtCGST, value))
                    {
                        this._IGSTAmtCGST = value;
                        this.OnPropertyChanged("IGSTAmtCGST");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _IGSTAmtCGSTValidationFlag;
            /// <summary>
            /// Flag for IGSTAmtCGST, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int IGSTAmtCGSTValidationFlag
            {
                get { return this._IGSTAmtCGSTValidationFlag; }
                set
                {
                    if (this._IGSTAmtCGSTValidationFlag != value)
                    {
                        this._IGSTAmtCGSTValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtCGSTValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _CGSTAmtCGST;
            /// <summary>
            /// Last of the paired amounts; null until set.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> CGSTAmtCGST
            {
                get { return this._CGSTAmtCGST; }
                set
                {
                    if (!Nullable.Equals(this._CGSTAmtCGST, value))
                    {
                        this._CGSTAmtCGST = value;
                        this.OnPropertyChanged("CGSTAmtCGST");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _CGSTAmtCGSTValidationFlag;
            /// <summary>
            /// Flag for CGSTAmtCGST, in memory only.
            /// </summary>
            [NotMapped]
            public int CGSTAmtCGSTValidationFlag
            {
                get { return this._CGSTAmtCGSTValidationFlag; }
                set
                {
                    if (this._CGSTAmtCGSTValidationFlag != value)
                    {
                        this._CGSTAmtCGSTValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtCGSTValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private Nullable<double> _InvCessAmt;
            /// <summary>
            /// Cess amount; a null here makes any lifted sum including it null.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get { return this._InvCessAmt; }
                set
                {
                    if (!Nullable.Equals(this._InvCessAmt, value))
                    {
                        this._InvCessAmt = value;
                        this.OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _InvCessAmtValidationFlag;
            /// <summary>
            /// Flag for InvCessAmt, not stored.
            /// </summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return this._InvCessAmtValidationFlag; }
                set
                {
                    if (this._InvCessAmtValidationFlag != value)
                    {
                        this._InvCessAmtValidationFlag = value;
                        this.OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorMessage;
            /// <summary>
            /// Stays until overwritten; null clears it and notifies.
            /// </summary>
            public string ErrorMessage
            {
                get { return this._ErrorMessage; }
                set
                {
                    if (!string.Equals(this._ErrorMessage, value, StringComparison.Ordinal))
                    {
                        this._ErrorMessage = value;
                        this.OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorCode;
            /// <summary>
            /// Independent of ErrorMessage, so each is cleared on its own.
            /// </summary>
            public string ErrorCode
            {
                get { return this._ErrorCode; }
                set
                {
                    if (!string.Equals(this._ErrorCode, value, StringComparison.Ordinal))
                    {
                        this._ErrorCode = value;
                        this.OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _PayLoadGeneratedFlag;
            /// <summary>
            /// NotMapped, so its value is lost on reload.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return this._PayLoadGeneratedFlag; }
                set
                {
                    if (this._PayLoadGeneratedFlag != value)
                    {
                        this._PayLoadGeneratedFlag = value;
                        this.OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }                                                                                                                                                                                            
            /// <summary>
            /// Raised by this row's setters only; the parent does not forward it.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;                                                                                                                                                                        
            /// <summary>
            /// Raises PropertyChanged when a handler is attached; public virtual like the other
            /// classes' versions.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Maps to the FormGSTR6Isda table; beside ISD's fields it holds receiver GSTIN and state
        /// code, document-list GSTIN and state code, and revised and original document and credit
        /// numbers and dates, each with an in-memory flag. Nothing links its original numbers to
        /// any ISD row, and it shares no base type with ISD.
        /// </summary>
        [Table("FormGSTR6Isda")]
        public class ISDA : INotifyPropertyChanged
        {
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _InvId;
            /// <summary>
            /// Primary key named InvId, numbered within this table apart from ISD.
            /// </summary>
            [Key]
            public int InvId
            {
                get { return this._InvId; }
                set
                {
                    if (this._InvId != value)
                    {
                        this._InvId = value;
                        this.OnPropertyChanged("InvId");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _Gstr6Id;
            /// <summary>
            /// Parent link; [Required] on an int always passes, and the parent collection has no
            /// ForeignKey attribute, so the mapping can match this by the name Gstr6Id.
            /// </summary>
            [Required]
            public int Gstr6Id
            {
                get { return this._Gstr6Id; }
                set
                {
                    if (this._Gstr6Id != value)
                    {
                        this._Gstr6Id = value;

                        this.OnPropertyChanged("Gstr6Id");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            //Field for View Only
            private string _ctlUploadFlag;
            /// <summary>
            /// Stored with the row, unlike the flags.
            /// </summary>
            public string ctlUploadFlag
            {
                get { return this._ctlUploadFlag; }
                set
                {
                    if (!string.Equals(this._ctlUploadFlag, value, StringComparison.Ordinal))
                    {
                        this._ctlUploadFlag = value;
                        this.OnPropertyChanged("ctlUploadFlag");
                    }
                }
            }

            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            /// Static actionflag for now
            private string _ActionFlag;
            /// <summary>
            /// Ordinal text with no enforced codes.
            /// </summary>
            public string ActionFlag
            {
                get { return this._ActionFlag; }
                set
                {
                    if (!string.Equals(this._ActionFlag, value, StringComparison.Ordinal))
                    {
                        this._ActionFlag = value;
                        this.OnPropertyChanged("ActionFlag");
                    }
                }
            }

            /// <summary>               
            /// DataModificationType.None 
            /// </summary>  
            private string _DocumentListType;
            /// <summary>
            /// Stored text without a companion flag.
            /// </summary>
            public string DocumentListType
            {
                get { return this._DocumentListType; }
                set
                {
                    if (!string.Equals(this._DocumentListType, value, StringComparison.Ordinal))
                    {
                        this._DocumentListType = value;
                        this.OnPropertyChanged("DocumentListType");
                    }
                }
            }

            /// <summary>   
            /// DataModificationType.None 
            /// </summary>   
            private string _TypeofUser;
            /// <summary>
            /// Free text; compared ordinally.
            /// </summary>
            public string TypeofUser
            {
                get { return this._TypeofUser; }
                set
                {
                    if (!string.Equals(this._TypeofUser, value, StringComparison.Ordinal))
                    {
                        this._TypeofUser = value;
                        this.OnPropertyChanged("TypeofUser");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _TypeofUserValidationFlag;
            /// <summary>
            /// Flag for TypeofUser, in memory only.
            /// </summary>
            [NotMapped]
            public int TypeofUserValidationFlag
            {
                get { return this._TypeofUserValidationFlag; }
                set
                {
                    if (this._TypeofUserValidationFlag != value)
                    {
                        this._TypeofUserValidationFlag = value;
                        this.OnPropertyChanged("TypeofUserValidationFlag");
                    }
                }
            }
                                                                                                                                                                     
            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private string _GSTIN;
            /// <summary>
            /// No MaxLength; longer text passes the setter and the column follows the default
            /// string size.
            /// </summary>
            public string GSTIN
            {
                get { return this._GSTIN; }
                set
                {
                    if (!string.Equals(this._GSTIN, value, StringComparison.Ordinal))
                    {
                        this._GSTIN = value;
                        this.OnPropertyChanged("GSTIN");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _GSTINValidationFlag;
            /// <summary>
            /// Flag for GSTIN, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int GSTINValidationFlag
            {
                get { return this._GSTINValidationFlag; }
                set
                {
                    if (this._GSTINValidationFlag != value)
                    {
                        this._GSTINValidationFlag = value;
                        this.OnPropertyChanged("GSTINValidationFlag");
                    }
                }
            }
                                                                                                                                                                   
            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private string _ReceiverGSTIN;
            /// <summary>
            /// Independent of GSTIN; nothing requires the two to differ or to share a format.
            /// </summary>
            public string ReceiverGSTIN
            {
                get { return this._ReceiverGSTIN; }
                set
                {
                    if (!string.Equals(this._ReceiverGSTIN, value, StringComparison.Ordinal))
                    {
                        this._ReceiverGSTIN = value;
                        this.OnPropertyChanged("ReceiverGSTIN");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _ReceiverGSTINValidationFlag;
            /// <summary>
            /// Flag for ReceiverGSTIN, not stored.
            /// </summary>
            [NotMapped]
            public int ReceiverGSTINValidationFlag
            {
                get { return this._ReceiverGSTINValidationFlag; }
                set
                {
                    if (this._ReceiverGSTINValidationFlag != value)
                    {
                        this._ReceiverGSTINValidationFlag = value;
                        this.OnPropertyChanged("ReceiverGSTINValidationFlag");
                    }
                }
            }                                                
            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private string _StateCode;
            /// <summary>
            /// Text, so "7" and "07" differ under ordinal comparison.
            /// </summary>
            public string StateCode
            {
                get { return this._StateCode; }
                set
                {
                    if (!string.Equals(this._StateCode, value, StringComparison.Ordinal))
                    {
                        this._StateCode = value;
                        this.OnPropertyChanged("StateCode");
                    }
                }
            }                                                                                                                                     
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _StateCodeValidationFlag;
            /// <summary>
            /// Flag for StateCode, kept only in memory.
            /// </summary>
            [NotMapped]
            public int StateCodeValidationFlag
            {
                get { return this._StateCodeValidationFlag; }
                set
                {
                    if (this._StateCodeValidationFlag != value)
                    {
                        this._StateCodeValidationFlag = value;
                        this.OnPropertyChanged("StateCodeValidationFlag");
                    }
                }
            }                                              
            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private string _ReceiverStateCode;
            /// <summary>
            /// Not compared with StateCode; any pair of values is accepted.
            /// </summary>
            public string ReceiverStateCode
            {
                get { return this._ReceiverStateCode; }
                set
                {
                    if (!string.Equals(this._ReceiverStateCode, value, StringComparison.Ordinal))
                    {
                        this._ReceiverStateCode = value;
                        this.OnPropertyChanged("ReceiverStateCode");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _ReceiverStateCodeValidationFlag;
            /// <summary>
            /// Flag for ReceiverStateCode, never stored.
            /// </summary>
            [NotMapped]
            public int ReceiverStateCodeValidationFlag
            {
                get { return this._ReceiverStateCodeValidationFlag; }
                set
                {
                    if (this._ReceiverStateCodeValidationFlag != value)
                    {
                        this._ReceiverStateCodeValidationFlag = value;
                        this.OnPropertyChanged("ReceiverStateCodeValidationFlag");
                    }
                }
            }                                                
            /// <summary>
            /// Spelled CheckSum, as in ISD but not as in the invoice and note classes; name-based
            /// copying must use the right spelling per type.
            /// </summary>
            private string _CheckSum;
            public string CheckSum
            {
                get { return this._CheckSum; }
                set
                {
                    if (!string.Equals(this._CheckSum, value, StringComparison.Ordinal))
                    {
                        this._CheckSum = value;
                        this.OnPropertyChanged("CheckSum");
                    }
                }
            }                                                                                                                                                           
            /// <summary>                        
            /// DataModificationType.None 
            /// </summary>  
            private string _DocListGSTIN;
            /// <summary>
            /// A third GSTIN-named text in this row; no setter relates it to GSTIN or
            /// ReceiverGSTIN.
            /// </summary>
            public string DocListGSTIN
            {
                get { return this._DocListGSTIN; }
                set
                {
                    if (!string.Equals(this._DocListGSTIN, value, StringComparison.Ordinal))
                    {
                        this._DocListGSTIN = value;
                        this.OnPropertyChanged("DocListGSTIN");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _DocListGSTINValidationFlag;
            /// <summary>
            /// Flag for DocListGSTIN, in memory only.
            /// </summary>
            [NotMapped]
            public int DocListGSTINValidationFlag
            {
                get { return this._DocListGSTINValidationFlag; }
                set
                {
                    if (this._DocListGSTINValidationFlag != value)
                    {
                        this._DocListGSTINValidationFlag = value;
                        this.OnPropertyChanged("DocListGSTINValidationFlag");
                    }
                }
            }
            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private string _DocListStateCode;
            /// <summary>
            /// Text compared ordinally; not checked against the other state codes.
            /// </summary>
            public string DocListStateCode
            {
                get { return this._DocListStateCode; }
                set
                {
                    if (!string.Equals(this._DocListStateCode, value, StringComparison.Ordinal))
                    {
                        this._DocListStateCode = value;
                        this.OnPropertyChanged("DocListStateCode");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _DocListStateCodeValidationFlag;
            /// <summary>
            /// Flag for DocListStateCode, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int DocListStateCodeValidationFlag
            {
                get { return this._DocListStateCodeValidationFlag; }
                set
                {
                    if (this._DocListStateCodeValidationFlag != value)
                    {
                        this._DocListStateCodeValidationFlag = value;
                        this.OnPropertyChanged("DocListStateCodeValidationFlag");
                    }
                }
            }

            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private string _ISDDocType;
            /// <summary>
            /// Free text; no set of document types is enforced.
            /// </summary>
            public string ISDDocType
            {
                get { return this._ISDDocType; }
                set
                {
                    if (!string.Equals(this._ISDDocType, value, StringComparison.Ordinal))
                    {
                        this._ISDDocType = value;
                        this.OnPropertyChanged("ISDDocType");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _ISDDocTypeValidationFlag;
            /// <summary>
            /// Flag for ISDDocType, not stored.
            /// </summary>
            [NotMapped]
            public int ISDDocTypeValidationFlag
            {
                get { return this._ISDDocTypeValidationFlag; }
                set
                {
                    if (this._ISDDocTypeValidationFlag != value)
                    {
                        this._ISDDocTypeValidationFlag = value;
                        this.OnPropertyChanged("ISDDocTypeValidationFlag");
                    }
                }
            }

            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private string _RevisedDocumentNum;
            /// <summary>
            /// Revised number, stored separately from OriginalDocumentNum; nothing requires them to
            /// differ.
            /// </summary>
            public string RevisedDocumentNum
            {
                get { return this._RevisedDocumentNum; }
                set
                {
                    if (!string.Equals(this._RevisedDocumentNum, value, StringComparison.Ordinal))
                    {
                        this._RevisedDocumentNum = value;
                        this.OnPropertyChanged("RevisedDocumentNum");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _RevisedDocumentNumValidationFlag;
            /// <summary>
            /// Flag for RevisedDocumentNum, in memory only.
            /// </summary>
            [NotMapped]
            public int RevisedDocumentNumValidationFlag
            {
                get { return this._RevisedDocumentNumValidationFlag; }
                set
                {
                    if (this._RevisedDocumentNumValidationFlag != value)
                    {
                        this._RevisedDocumentNumValidationFlag = value;
                        this.OnPropertyChanged("RevisedDocumentNumValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>  
            private Nullable<DateTime> _RevisedDocumentDate;
            /// <summary>
            /// Display format only; time of day kept and compared.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> RevisedDocumentDate
            {
                get { return this._RevisedDocumentDate; }
                set
                {
                    if (!Nullable.Equals(this._RevisedDocumentDate, value))
                    {
                        this._RevisedDocumentDate = value;
                        this.OnPropertyChanged("RevisedDocumentDate");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _RevisedDocumentDateValidationFlag;
            /// <summary>
            /// Flag for RevisedDocumentDate, never stored.
            /// </summary>
            [NotMapped]
            public int RevisedDocumentDateValidationFlag
            {
                get { return this._RevisedDocumentDateValidationFlag; }
                set
                {
                    if (this._RevisedDocumentDateValidationFlag != value)
                    {
                        this._RevisedDocumentDateValidationFlag = value;
                        this.OnPropertyChanged("RevisedDocumentDateValidationFlag");
                    }
                }
            }
            /// <summary>                        
            /// DataModificationType.None 
            /// </summary>  
            private string _OriginalDocumentNum;
            /// <summary>
            /// Nothing checks that an ISD row with this number exists.
            /// </summary>
            public string OriginalDocumentNum
            {
                get { return this._OriginalDocumentNum; }
                set
                {
                    if (!string.Equals(this._OriginalDocumentNum, value, StringComparison.Ordinal))
                    {
                        this._OriginalDocumentNum = value;
                        this.OnPropertyChanged("OriginalDocumentNum");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _OriginalDocumentNumValidationFlag;
            /// <summary>
            /// Flag for OriginalDocumentNum, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int OriginalDocumentNumValidationFlag
            {
                get { return this._OriginalDocumentNumValidationFlag; }
                set
                {
                    if (this._OriginalDocumentNumValidationFlag != value)
                    {
                        this._OriginalDocumentNumValidationFlag = value;
                        this.OnPropertyChanged("OriginalDocumentNumValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private Nullable<DateTime> _OriginalDocumentDate;
            /// <summary>
            /// No order is enforced against RevisedDocumentDate.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> OriginalDocumentDate
            {
                get { return this._OriginalDocumentDate; }
                set
                {
                    if (!Nullable.Equals(this._OriginalDocumentDate, value))
                    {
                        this._OriginalDocumentDate = value;
                        this.OnPropertyChanged("OriginalDocumentDate");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _OriginalDocumentDateValidationFlag;
            /// <summary>
            /// Flag for OriginalDocumentDate, kept only in memory.
            /// </summary>
            [NotMapped]
            public int OriginalDocumentDateValidationFlag
            {
                get { return this._OriginalDocumentDateValidationFlag; }
                set
                {
                    if (this._OriginalDocumentDateValidationFlag != value)
                    {
                        this._OriginalDocumentDateValidationFlag = value;
                        this.OnPropertyChanged("OriginalDocumentDateValidationFlag");
                    }
                }
            }                                                                                 
            /// <summary>                        
            /// DataModificationType.None 
            /// </summary>  
            private string _RevisedCreditNo;
            /// <summary>
            /// Revised credit number, independent of the document numbers above.
            /// </summary>
            public string RevisedCreditNo
            {
                get { return this._RevisedCreditNo; }
                set
                {
                    if (!string.Equals(this._RevisedCreditNo, value, StringComparison.Ordinal))
                    {
                        this._RevisedCreditNo = value;
                        this.OnPropertyChanged("RevisedCreditNo");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _RevisedCreditNoValidationFlag;
            /// <summary>
            /// Flag for RevisedCreditNo, not stored.
            /// </summary>
            [NotMapped]
            public int RevisedCreditNoValidationFlag
            {
                get { return this._RevisedCreditNoValidationFlag; }
                set
                {
                    if (this._RevisedCreditNoValidationFlag != value)
                    {
                        this._RevisedCreditNoValidationFlag = value;
                        this.OnPropertyChanged("RevisedCreditNoValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>  
            private Nullable<DateTime> _RevisedCreditDate;
            /// <summary>
            /// Time of day kept and compared; display format affects rendering only.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> RevisedCreditDate
            {
                get { return this._RevisedCreditDate; }
                set
                {
                    if (!Nullable.Equals(this._RevisedCreditDate, value))
                    {
                        this._RevisedCreditDate = value;
                        this.OnPropertyChanged("RevisedCreditDate");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _RevisedCreditDateValidationFlag;
            /// <summary>
            /// Flag for RevisedCreditDate, in memory only.
            /// </summary>
            [NotMapped]
            public int RevisedCreditDateValidationFlag
            {
                get { return this._RevisedCreditDateValidationFlag; }
                set
                {
                    if (this._RevisedCreditDateValidationFlag != value)
                    {
                        this._RevisedCreditDateValidationFlag = value;
                        this.OnPropertyChanged("RevisedCreditDateValidationFlag");
                    }
                }
            }
            /// <summary>                        
            /// DataModificationType.None 
            /// </summary>  
            private string _OriginalCreditNo;
            /// <summary>
            /// Original credit number; not checked against any other row.
            /// </summary>
            public string OriginalCreditNo
            {
                get { return this._OriginalCreditNo; }
                set
                {
                    if (!string.Equals(this._OriginalCreditNo, value, StringComparison.Ordinal))
                    {
                        this._OriginalCreditNo = value;
                        this.OnPropertyChanged("OriginalCreditNo");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _OriginalCreditNoValidationFlag;
            /// <summary>
            /// Flag for OriginalCreditNo, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int OriginalCreditNoValidationFlag
            {
                get { return this._OriginalCreditNoValidationFlag; }
                set
                {
                    if (this._OriginalCreditNoValidationFlag != value)
                    {
                        this._OriginalCreditNoValidationFlag = value;
                        this.OnPropertyChanged("OriginalCreditNoValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary> 
            private Nullable<DateTime> _OriginalCreditDate;
            /// <summary>
            /// No order is enforced against RevisedCreditDate.
            /// </summary>
            [DisplayFormat(DataFormatString = "dd-MM-yyyy")]
            public Nullable<DateTime> OriginalCreditDate
            {
                get { return this._OriginalCreditDate; }
                set
                {
                    if (!Nullable.Equals(this._OriginalCreditDate, value))
                    {
                        this._OriginalCreditDate = value;
                        this.OnPropertyChanged("OriginalCreditDate");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _OriginalCreditDateValidationFlag;
            /// <summary>
            /// Flag for OriginalCreditDate, never stored.
            /// </summary>
            [NotMapped]
            public int OriginalCreditDateValidationFlag
            {
                get { return this._OriginalCreditDateValidationFlag; }
                set
                {
                    if (this._OriginalCreditDateValidationFlag != value)
                    {
                        this._OriginalCreditDateValidationFlag = value;
                        this.OnPropertyChanged("OriginalCreditDateValidationFlag");
                    }
                }
            }
            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _IGSTAmtIGST;
            /// <summary>
            /// First of the seven paired amounts in this row; each is an independent column, and
            /// any total is the caller's sum.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmtIGST
            {
                get { return this._IGSTAmtIGST; }
                set
                {
                    if (!Nullable.Equals(this._IGSTAmtIGST, value))
                    {
                        this._IGSTAmtIGST = value;
                        this.OnPropertyChanged("IGSTAmtIGST");
                    }
                }
            }

            /// <summary> 
            /// DataModificationType.None 
            /// </summary>
            private int _IGSTAmtIGSTValidationFlag;
            /// <summary>
            /// Flag for IGSTAmtIGST, in memory only.
            /// </summary>
            [NotMapped]
            public int IGSTAmtIGSTValidationFlag
            {
                get { return this._IGSTAmtIGSTValidationFlag; }
                set
                {
                    if (this._IGSTAmtIGSTValidationFlag != value)
                    {
                        this._IGSTAmtIGSTValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtIGSTValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _CGSTAmtIGST;
            /// <summary>
            /// Null until set; stored and notified like the other pairs.
            /// </summary>
            public Nullable<double> CGSTAmtIGST
            {
                get { return this._CGSTAmtIGST; }
                set
                {
                    if (!Nullable.Equals(this._CGSTAmtIGST, value))
                    {
                        this._CGSTAmtIGST = value;
                        this.OnPropertyChanged("CGSTAmtIGST");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _CGSTAmtIGSTValidationFlag;
            /// <summary>
            /// Flag for CGSTAmtIGST, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int CGSTAmtIGSTValidationFlag
            {
                get { return this._CGSTAmtIGSTValidationFlag; }
                set
                {
                    if (this._CGSTAmtIGSTValidationFlag != value)
                    {
                        this._CGSTAmtIGSTValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtIGSTValidationFlag");
                    }
                }
            }
            private Nullable<double> _SGSTAmtIGST;
            /// <summary>
            /// Null until set despite DefaultValue(0).
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> SGSTAmtIGST
            {
                get { return this._SGSTAmtIGST; }
                set
                {
                    if (!Nullable.Equals(this._SGSTAmtIGST, value))
                    {
                        this._SGSTAmtIGST = value;
                        this.OnPropertyChanged("SGSTAmtIGST");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _SGSTAmtIGSTValidationFlag;
            /// <summary>
            /// Flag for SGSTAmtIGST, not stored.
            /// </summary>
            [NotMapped]
            public int SGSTAmtIGSTValidationFlag
            {
                get { return this._SGSTAmtIGSTValidationFlag; }
                set
                {
                    if (this._SGSTAmtIGSTValidationFlag != value)
                    {
                        this._SGSTAmtIGSTValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtIGSTValidationFlag");
                    }
                }
            }

            /// <summary>  
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _SGSTAmtSGST;
            /// <summary>
            /// Independent of SGSTAmtIGST.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> SGSTAmtSGST
            {
                get { return this._SGSTAmtSGST; }
                set
                {
                    if (!Nullable.Equals(this._SGSTAmtSGST, value))
                    {
                        this._SGSTAmtSGST = value;
                        this.OnPropertyChanged("SGSTAmtSGST");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _SGSTAmtSGSTValidationFlag;
            /// <summary>
            /// Flag for SGSTAmtSGST, kept only in memory.
            /// </summary>
            [NotMapped]
            public int SGSTAmtSGSTValidationFlag
            {
                get { return this._SGSTAmtSGSTValidationFlag; }
                set
                {
                    if (this._SGSTAmtSGSTValidationFlag != value)
                    {
                        this._SGSTAmtSGSTValidationFlag = value;
                        this.OnPropertyChanged("SGSTAmtSGSTValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _IGSTAmtSGST;
            /// <summary>
            /// Stored as given; no cross-check with other amounts.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmtSGST
            {
                get { return this._IGSTAmtSGST; }
                set
                {
                    if (!Nullable.Equals(this._IGSTAmtSGST, value))
                    {
                        this._IGSTAmtSGST = value;
                        this.OnPropertyChanged("IGSTAmtSGST");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _IGSTAmtSGSTValidationFlag;
            /// <summary>
            /// Flag for IGSTAmtSGST, never stored.
            /// </summary>
            [NotMapped]
            public int IGSTAmtSGSTValidationFlag
            {
                get { return this._IGSTAmtSGSTValidationFlag; }
                set
                {
                    if (this._IGSTAmtSGSTValidationFlag != value)
                    {
                        this._IGSTAmtSGSTValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtSGSTValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _IGSTAmtCGST;
            /// <summary>
            /// Independent of the other IGST-named amounts.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> IGSTAmtCGST
            {
                get { return this._IGSTAmtCGST; }
                set
                {
                    if (!Nullable.Equals(this._IGSTAmtCGST, value))
                    {
                        this._IGSTAmtCGST = value;
                        this.OnPropertyChanged("IGSTAmtCGST");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _IGSTAmtCGSTValidationFlag;
            /// <summary>
            /// Flag for IGSTAmtCGST, reset to 0 on reload.
            /// </summary>
            [NotMapped]
            public int IGSTAmtCGSTValidationFlag
            {
                get { return this._IGSTAmtCGSTValidationFlag; }
                set
                {
                    if (this._IGSTAmtCGSTValidationFlag != value)
                    {
                        this._IGSTAmtCGSTValidationFlag = value;
                        this.OnPropertyChanged("IGSTAmtCGSTValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>            
            private Nullable<double> _CGSTAmtCGST;
            /// <summary>
            /// Last paired amount; null until set.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> CGSTAmtCGST
            {
                get { return this._CGSTAmtCGST; }
                set
                {
                    if (!Nullable.Equals(this._CGSTAmtCGST, value))
                    {
                        this._CGSTAmtCGST = value;
                        this.OnPropertyChanged("CGSTAmtCGST");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _CGSTAmtCGSTValidationFlag;
            /// <summary>
            /// Flag for CGSTAmtCGST, in memory only.
            /// </summary>
            [NotMapped]
            public int CGSTAmtCGSTValidationFlag
            {
                get { return this._CGSTAmtCGSTValidationFlag; }
                set
                {
                    if (this._CGSTAmtCGSTValidationFlag != value)
                    {
                        this._CGSTAmtCGSTValidationFlag = value;
                        this.OnPropertyChanged("CGSTAmtCGSTValidationFlag");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private Nullable<double> _InvCessAmt;
            /// <summary>
            /// A null here makes any lifted sum including it null.
            /// </summary>
            [DefaultValue(0)]
            public Nullable<double> InvCessAmt
            {
                get { return this._InvCessAmt; }
                set
                {
                    if (!Nullable.Equals(this._InvCessAmt, value))
                    {
                        this._InvCessAmt = value;
                        this.OnPropertyChanged("InvCessAmt");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _InvCessAmtValidationFlag;
            /// <summary>
            /// Flag for InvCessAmt, not stored.
            /// </summary>
            [NotMapped]
            public int InvCessAmtValidationFlag
            {
                get { return this._InvCessAmtValidationFlag; }
                set
                {
                    if (this._InvCessAmtValidationFlag != value)
                    {
                        this._InvCessAmtValidationFlag = value;
                        this.OnPropertyChanged("InvCessAmtValidationFlag");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorMessage;
            /// <summary>
            /// Stays until overwritten; null clears it and notifies.
            /// </summary>
            public string ErrorMessage
            {
                get { return this._ErrorMessage; }
                set
                {
                    if (!string.Equals(this._ErrorMessage, value, StringComparison.Ordinal))
                    {
                        this._ErrorMessage = value;
                        this.OnPropertyChanged("ErrorMessage");
                    }
                }
            }

            //Field for received data from API
            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private string _ErrorCode;
            /// <summary>
            /// Cleared independently of ErrorMessage.
            /// </summary>
            public string ErrorCode
            {
                get { return this._ErrorCode; }
                set
                {
                    if (!string.Equals(this._ErrorCode, value, StringComparison.Ordinal))
                    {
                        this._ErrorCode = value;
                        this.OnPropertyChanged("ErrorCode");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None 
            /// </summary>
            private int _PayLoadGeneratedFlag;
            /// <summary>
            /// NotMapped, so a reload resets it to 0.
            /// </summary>
            [NotMapped]
            public int PayLoadGeneratedFlag
            {
                get { return this._PayLoadGeneratedFlag; }
                set
                {
                    if (this._PayLoadGeneratedFlag != value)
                    {
                        this._PayLoadGeneratedFlag = value;
                        this.OnPropertyChanged("PayLoadGeneratedFlag");
                    }
                }
            }

            /// <summary>
            /// Raised by this row's setters only.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged when subscribed; public virtual like the others.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        /// <summary>
        /// Maps to the FormGSTR6CashBalanceDetails table; each row holds a GSTIN, an as-of value
        /// kept as text and two nullable cash amounts, linked to the parent by Gstr6Id. It has no
        /// NotMapped flags, so every property here is persisted.
        /// </summary>
        [Table("FormGSTR6CashBalanceDetails")]
        public class CashBalanceDetails : INotifyPropertyChanged
        {
            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _CashID;
            /// <summary>
            /// Primary key, spelled CashID with a capital D, which is the name the notification
            /// literal and any name-based lookup must use.
            /// </summary>
            [Key]
            public int CashID
            {
                get { return this._CashID; }
                set
                {
                    if (this._CashID != value)
                    {
                        this._CashID = value;
                        this.OnPropertyChanged("CashID");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private int _Gstr6Id;
            /// <summary>
            /// Parent link matched by the parent's ForeignKey attribute; [Required] on an int
            /// always passes, so a row left at 0 points at key 0.
            /// </summary>
            [Required]
            public int Gstr6Id
            {
                get { return this._Gstr6Id; }
                set
                {
                    if (this._Gstr6Id != value)
                    {
                        this._Gstr6Id = value;
                        this.OnPropertyChanged("Gstr6Id");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private string _GSTIN;
            /// <summary>
            /// No MaxLength here, so the column follows the default string size; nothing checks it
            /// against the parent's GSTIN.
            /// </summary>
            public string GSTIN
            {
                get { return this._GSTIN; }
                set
                {
                    if (!string.Equals(this._GSTIN, value, StringComparison.Ordinal))
                    {
                        this._GSTIN = value;
                        this.OnPropertyChanged("GSTIN");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private string _BalanceAsOnDate;
            /// <summary>
            /// Kept as text, so no date parsing or culture applies and two spellings of the same
            /// day are different values under ordinal comparison.
            /// </summary>
            public string BalanceAsOnDate
            {
                get { return this._BalanceAsOnDate; }
                set
                {
                    if (!string.Equals(this._BalanceAsOnDate, value, StringComparison.Ordinal))
                    {
                        this._BalanceAsOnDate = value;
                        this.OnPropertyChanged("BalanceAsOnDate");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private Nullable<double> _Cash_CgstFee;
            /// <summary>
            /// Nullable amount with no DefaultValue attribute; it is not compared with or copied
            /// into the parent's fee or balance fields.
            /// </summary>
            public Nullable<double> Cash_CgstFee
            {
                get { return this._Cash_CgstFee; }
                set
                {
                    if (!Nullable.Equals(this._Cash_CgstFee, value))
                    {
                        this._Cash_CgstFee = value;
                        this.OnPropertyChanged("Cash_CgstFee");
                    }
                }
            }

            /// <summary>
            /// DataModificationType.None
            /// </summary>
            private Nullable<double> _Cash_SgstFee;
            /// <summary>
            /// Independent of Cash_CgstFee and of the parent's SGST fee fields; null until set.
            /// </summary>
            public Nullable<double> Cash_SgstFee
            {
                get { return this._Cash_SgstFee; }
                set
                {
                    if (!Nullable.Equals(this._Cash_SgstFee, value))
                    {
                        this._Cash_SgstFee = value;
                        this.OnPropertyChanged("Cash_SgstFee");
                    }
                }
            }

            /// <summary>
            /// Raised by this row's setters only; the parent's handlers do not hear it.
            /// </summary>
            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged when a handler is attached; public virtual like the other
            /// classes' versions.
            /// </summary>
            public virtual void OnPropertyChanged(string propertyName)
            {
                if (this.PropertyChanged != null)
                {
                    this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }
    }
}
