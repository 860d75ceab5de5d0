using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Threading;
namespace EvviTo.Core
{
	public partial class Gstr1 : INotifyPropertyChanged
	{
		public partial class CreditDebitRegistredDealer : INotifyPropertyChanged
		{
		    private byte puv;
		    private byte psu;
		    private string puw;
		    private string pux;
		    private int puy;
		    private string puz;
		    private string pva;
		    private DateTime? pvb;
		    private int psv;
		    private string pvc;
		    private string pvd;
		    private string pve;
		    private byte pvf;
		    private string pvg;
		    private string pvh;
		    [NonSerialized] private PropertyChangedEventHandler _propertyChanged;
		    private DateTime? psw;
		    private byte psx;
		    private int psy;
		    private string psq;
		    private string psz;
		    private int pta;
		    private string ptb;
		    private int ptc;
		    private string ptd;
		    private byte pte;
		    private int ptf;
		    private DateTime? ptg;
		    private byte pth;
		    private int pti;
		    private string ptj;
		    private byte ptk;
		    private int ptl;
		    private string ptm;
		    private int ptn;
		    private byte psr;
		    private int pto;
		    private string ptp;
		    private byte ptq;
		    private int ptr;
		    private string pts;
		    private double? ptt;
		    private byte ptu;
		    private int ptv;
		    private double? ptw;
		    private byte ptx;
		    private int pss;
		    private int pty;
		    private int? ptz;
		    private double? pua;
		    private byte pub;
		    private int puc;
		    private double? pud;
		    private byte pue;
		    private int puf;
		    private double? pug;
		    private byte puh;
		    private string pst;
		    private int pui;
		    private double? puj;
		    private byte puk;
		    private int pul;
		    private double? pum;
		    private byte pun;
		    private int puo;
		    private double? pup;
		    private byte puq;
		    private int pur;
		    private string pus;
		    private string put;
		    private double? puu;
			public string NoteType
			{
				get
				{
					return this.psq;
				}
				set
				{
					// Every string setter here compares ordinally, so a change in case only ("cr"
					// to "CR") still counts as a change and raises the event, while null to null
					// does not.
					if (string.Equals(this.psq, value, StringComparison.Ordinal))
					{
						return;
					}
					this.psq = value;
					this.OnPropertyChanged("NoteType");
				}
			}
			/// <summary>
			/// Mismatch and validation markers are NotMapped, so Entity Framework neither stores
			/// nor loads them; they start at zero on every load and only live while the record is
			/// in memory.
			/// </summary>
			[NotMapped]
			public byte NoteTypeMismatchFlag
			{
				get
				{
					return this.psr;
				}
				set
				{
					// Each setter returns early on an equal value, so a write of the same value
					// raises no event and bound screens are not refreshed needlessly.
					if (this.psr == value)
					{
						return;
					}
					this.psr = value;
					this.OnPropertyChanged("NoteTypeMismatchFlag");
				}
			}
			[NotMapped]
			public int NoteTypeValidationFlag
			{
				get
				{
					return this.pss;
				}
				set
				{
					if (this.pss == value)
					{
						return;
					}
					this.pss = value;
					this.OnPropertyChanged("NoteTypeValidationFlag");
				}
			}
			public string NoteNum
			{
				get
				{
					return this.pst;
				}
				set
				{
					if (string.Equals(this.pst, value, StringComparison.Ordinal))
					{
						return;
					}
					this.pst = value;
					this.OnPropertyChanged("NoteNum");
				}
			}
			[NotMapped]
			public byte NoteNumMismatchFlag
			{
				get
				{
					return this.psu;
				}
				set
				{
					if (this.psu == value)
					{
						return;
					}
					this.psu = value;
					this.OnPropertyChanged("NoteNumMismatchFlag");
				}
			}
			[NotMapped]
			public int NoteNumValidationFlag
			{
				get
				{
					return this.psv;
				}
				set
				{
					if (this.psv == value)
					{
						return;
					}
					this.psv = value;
					this.OnPropertyChanged("NoteNumValidationFlag");
				}
			}
			public DateTime? NoteDate
			{
				get
				{
					return this.psw;
				}
				set
				{
					// object.Equals on the nullable boxes both sides; two nulls are equal and
					// raise nothing, and dates compare by ticks, so only a different moment counts
					// as a change.
					if (object.Equals(this.psw, value))
					{
						return;
					}
					this.psw = value;
					this.OnPropertyChanged("NoteDate");
				}
			}
			[NotMapped]
			public byte NoteDateMismatchFlag
			{
				get
				{
					return this.psx;
				}
				set
				{
					if (this.psx == value)
					{
						return;
					}
					this.psx = value;
					this.OnPropertyChanged("NoteDateMismatchFlag");
				}
			}
			[NotMapped]
			public int NoteDateValidationFlag
			{
				get
				{
					return this.psy;
				}
				set
				{
					if (this.psy == value)
					{
						return;
					}
					this.psy = value;
					this.OnPropertyChanged("NoteDateValidationFlag");
				}
			}
			public string Reason
			{
				get
				{
					return this.psz;
				}
				set
				{
					if (string.Equals(this.psz, value, StringComparison.Ordinal))
					{
						return;
					}
					this.psz = value;
					this.OnPropertyChanged("Reason");
				}
			}
			[NotMapped]
			public int ReasonValidationFlag
			{
				get
				{
					return this.pta;
				}
				set
				{
					if (this.pta == value)
					{
						return;
					}
					this.pta = value;
					this.OnPropertyChanged("ReasonValidationFlag");
				}
			}
			public string PreGSTRegime
			{
				get
				{
					return this.ptb;
				}
				set
				{
					if (string.Equals(this.ptb, value, StringComparison.Ordinal))
					{
						return;
					}
					this.ptb = value;
					this.OnPropertyChanged("PreGSTRegime");
				}
			}
			[NotMapped]
			public int PreGSTRegimeValidationFlag
			{
				get
				{
					return this.ptc;
				}
				set
				{
					if (this.ptc == value)
					{
						return;
					}
					this.ptc = value;
					this.OnPropertyChanged("PreGSTRegimeValidationFlag");
				}
			}
			public string InvoiceNum
			{
				get
				{
					return this.ptd;
				}
				set
				{
					if (string.Equals(this.ptd, value, StringComparison.Ordinal))
					{
						return;
					}
					this.ptd = value;
					this.OnPropertyChanged("InvoiceNum");
				}
			}
			[NotMapped]
			public byte InvoiceNumMismatchFlag
			{
				get
				{
					return this.pte;
				}
				set
				{
					if (this.pte == value)
					{
						return;
					}
					this.pte = value;
					this.OnPropertyChanged("InvoiceNumMismatchFlag");
				}
			}
			[NotMapped]
			public int InvoiceNumValidationFlag
			{
				get
				{
					return this.ptf;
				}
				set
				{
					if (this.ptf == value)
					{
						return;
					}
					this.ptf = value;
					this.OnPropertyChanged("InvoiceNumValidationFlag");
				}
			}
			public DateTime? InvoiceDate
			{
				get
				{
					return this.ptg;
				}
				set
				{
					if (object.Equals(this.ptg, value))
					{
						return;
					}
					this.ptg = value;
					this.OnPropertyChanged("InvoiceDate");
				}
			}
			[NotMapped]
			public byte InvoiceDateMismatchFlag
			{
				get
				{
					return this.pth;
				}
				set
				{
					if (this.pth == value)
					{
						return;
					}
					this.pth = value;
					this.OnPropertyChanged("InvoiceDateMismatchFlag");
				}
			}
			[NotMapped]
			public int InvoiceDateValidationFlag
			{
				get
				{
					return this.pti;
				}
				set
				{
					if (this.pti == value)
					{
						return;
					}
					this.pti = value;
					this.OnPropertyChanged("InvoiceDateValidationFlag");
				}
			}
			public string PlaceOfSupply
			{
				get
				{
					return this.ptj;
				}
				set
				{
					if (string.Equals(this.ptj, value, StringComparison.Ordinal))
					{
						return;
					}
					this.ptj = value;
					this.OnPropertyChanged("PlaceOfSupply");
				}
			}
			[NotMapped]
			public byte PlaceOfSupplyMismatchFlag
			{
				get
				{
					return this.ptk;
				}
				set
				{
					if (this.ptk == value)
					{
						return;
					}
					this.ptk = value;
					this.OnPropertyChanged("PlaceOfSupplyMismatchFlag");
				}
			}
			[NotMapped]
			public int PlaceOfSupplyValidationFlag
			{
				get
				{
					return this.ptl;
				}
				set
				{
					if (this.ptl == value)
					{
						return;
					}
					this.ptl = value;
					this.OnPropertyChanged("PlaceOfSupplyValidationFlag");
				}
			}
			public string ReverseCharge
			{
				get
				{
					return this.ptm;
				}
				set
				{
					if (string.Equals(this.ptm, value, StringComparison.Ordinal))
					{
						return;
					}
					this.ptm = value;
					this.OnPropertyChanged("ReverseCharge");
				}
			}
			/// <summary>
			/// Unlike the other mismatch markers, this one is an int rather than a byte, so it is
			/// not limited to 0 to 255.
			/// </summary>
			[NotMapped]
			public int ReverseChargeMismatchFlag
			{
				get
				{
					return this.ptn;
				}
				set
				{
					if (this.ptn == value)
					{
						return;
					}
					this.ptn = value;
					this.OnPropertyChanged("ReverseChargeMismatchFlag");
				}
			}
			[NotMapped]
			public int ReverseChargeValidationFlag
			{
				get
				{
					return this.pto;
				}
				set
				{
					if (this.pto == value)
					{
						return;
					}
					this.pto = value;
					this.OnPropertyChanged("ReverseChargeValidationFlag");
				}
			}
			public string InvoiceType
			{
				get
				{
					return this.ptp;
				}
				set
				{
					if (string.Equals(this.ptp, value, StringComparison.Ordinal))
					{
						return;
					}
					this.ptp = value;
					this.OnPropertyChanged("InvoiceType");
				}
			}
			[NotMapped]
			public byte InvoiceTypeMismatchFlag
			{
				get
				{
					return this.ptq;
				}
				set
				{
					if (this.ptq == value)
					{
						return;
					}
					this.ptq = value;
					this.OnPropertyChanged("InvoiceTypeMismatchFlag");
				}
			}
			[NotMapped]
			public int InvoiceTypeValidationFlag
			{
				get
				{
					return this.ptr;
				}
				set
				{
					if (this.ptr == value)
					{
						return;
					}
					this.ptr = value;
					this.OnPropertyChanged("InvoiceTypeValidationFlag");
				}
			}
			public string DelinkFlag
			{
				get
				{
					return this.pts;
				}
				set
				{
					if (string.Equals(this.pts, value, StringComparison.Ordinal))
					{
						return;
					}
					this.pts = value;
					this.OnPropertyChanged("DelinkFlag");
				}
			}
			/// <summary>
			/// DefaultValue only describes a default to designers and serializers; the field itself
			/// still starts as null, and null is kept distinct from zero when the value is read or
			/// compared.
			/// </summary>
			[DefaultValue(0)]
			public double? InvoiceValue
			{
				get
				{
					return this.ptt;
				}
				set
				{
					// A change from null to 0 counts as a change and raises the event, since a
					// boxed 0 is not equal to null.
					if (object.Equals(this.ptt, value))
					{
						return;
					}
					this.ptt = value;
					this.OnPropertyChanged("InvoiceValue");
				}
			}
			[NotMapped]
			public byte InvoiceValueMismatchFlag
			{
				get
				{
					return this.ptu;
				}
				set
				{
					if (this.ptu == value)
					{
						return;
					}
					this.ptu = value;
					this.OnPropertyChanged("InvoiceValueMismatchFlag");
				}
			}
			[NotMapped]
			public int InvoiceValueValidationFlag
			{
				get
				{
					return this.ptv;
				}
				set
				{
					if (this.ptv == value)
					{
						return;
					}
					this.ptv = value;
					this.OnPropertyChanged("InvoiceValueValidationFlag");
				}
			}
			[DefaultValue(0)]
			public double? DifferentialPercent
			{
				get
				{
					return this.ptw;
				}
				set
				{
					// Doubles are compared exactly, so a recomputed amount that differs only in
					// its last bit still raises the event.
					if (object.Equals(this.ptw, value))
					{
						return;
					}
					this.ptw = value;
					this.OnPropertyChanged("DifferentialPercent");
				}
			}
			[NotMapped]
			public byte DifferentialPercentMismatchFlag
			{
				get
				{
					return this.ptx;
				}
				set
				{
					if (this.ptx == value)
					{
						return;
					}
					this.ptx = value;
					this.OnPropertyChanged("DifferentialPercentMismatchFlag");
				}
			}
			[NotMapped]
			public int DifferentialPercentValidationFlag
			{
				get
				{
					return this.pty;
				}
				set
				{
					if (this.pty == value)
					{
						return;
					}
					this.pty = value;
					this.OnPropertyChanged("DifferentialPercentValidationFlag");
				}
			}
			[DefaultValue(0)]
			public int? LineNo
			{
				get
				{
					return this.ptz;
				}
				set
				{
					if (object.Equals(this.ptz, value))
					{
						return;
					}
					this.ptz = value;
					this.OnPropertyChanged("LineNo");
				}
			}
			[DefaultValue(0)]
			public double? Rate
			{
				get
				{
					return this.pua;
				}
				set
				{
					if (object.Equals(this.pua, value))
					{
						return;
					}
					this.pua = value;
					this.OnPropertyChanged("Rate");
				}
			}
			[NotMapped]
			public byte RateMismatchFlag
			{
				get
				{
					return this.pub;
				}
				set
				{
					if (this.pub == value)
					{
						return;
					}
					this.pub = value;
					this.OnPropertyChanged("RateMismatchFlag");
				}
			}
			[NotMapped]
			public int RateValidationFlag
			{
				get
				{
					return this.puc;
				}
				set
				{
					if (this.puc == value)
					{
						return;
					}
					this.puc = value;
					this.OnPropertyChanged("RateValidationFlag");
				}
			}
			[DefaultValue(0)]
			public double? TaxableValue
			{
				get
				{
					return this.pud;
				}
				set
				{
					if (object.Equals(this.pud, value))
					{
						return;
					}
					this.pud = value;
					this.OnPropertyChanged("TaxableValue");
				}
			}
			[NotMapped]
			public byte TaxableValueMismatchFlag
			{
				get
				{
					return this.pue;
				}
				set
				{
					if (this.pue == value)
					{
						return;
					}
					this.pue = value;
					this.OnPropertyChanged("TaxableValueMismatchFlag");
				}
			}
			[NotMapped]
			public int TaxableValueValidationFlag
			{
				get
				{
					return this.puf;
				}
				set
				{
					if (this.puf == value)
					{
						return;
					}
					this.puf = value;
					this.OnPropertyChanged("TaxableValueValidationFlag");
				}
			}
			[DefaultValue(0)]
			public double? IGSTAmt
			{
				get
				{
					return this.pug;
				}
				set
				{
					if (object.Equals(this.pug, value))
					{
						return;
					}
					this.pug = value;
					this.OnPropertyChanged("IGSTAmt");
				}
			}
			[NotMapped]
			public byte IGSTAmtMismatchFlag
			{
				get
				{
					return this.puh;
				}
				set
				{
					if (this.puh == value)
					{
						return;
					}
					this.puh = value;
					this.OnPropertyChanged("IGSTAmtMismatchFlag");
				}
			}
			[NotMapped]
			public int IGSTAmtValidationFlag
			{
				get
				{
					return this.pui;
				}
				set
				{
					if (this.pui == value)
					{
						return;
					}
					this.pui = value;
					this.OnPropertyChanged("IGSTAmtValidationFlag");
				}
			}
			[DefaultValue(0)]
			public double? CGSTAmt
			{
				get
				{
					return this.puj;
				}
				set
				{
					if (object.Equals(this.puj, value))
					{
						return;
					}
					this.puj = value;
					this.OnPropertyChanged("CGSTAmt");
				}
			}
			[NotMapped]
			public byte CGSTAmtMismatchFlag
			{
				get
				{
					return this.puk;
				}
				set
				{
					if (this.puk == value)
					{
						return;
					}
					this.puk = value;
					this.OnPropertyChanged("CGSTAmtMismatchFlag");
				}
			}
			[NotMapped]
			public int CGSTAmtValidationFlag
			{
				get
				{
					return this.pul;
				}
				set
				{
					if (this.pul == value)
					{
						return;
					}
					this.pul = value;
					this.OnPropertyChanged("CGSTAmtValidationFlag");
				}
			}
			[DefaultValue(0)]
			public double? SGSTAmt
			{
				get
				{
					return this.pum;
				}
				set
				{
					if (object.Equals(this.pum, value))
					{
						return;
					}
					this.pum = value;
					this.OnPropertyChanged("SGSTAmt");
				}
			}
			[NotMapped]
			public byte SGSTAmtMismatchFlag
			{
				get
				{
					return this.pun;
				}
				set
				{
					if (this.pun == value)
					{
						return;
					}
					this.pun = value;
					this.OnPropertyChanged("SGSTAmtMismatchFlag");
				}
			}
			[NotMapped]
			public int SGSTAmtValidationFlag
			{
				get
				{
					return this.puo;
				}
				set
				{
					if (this.puo == value)
					{
						return;
					}
					this.puo = value;
					this.OnPropertyChanged("SGSTAmtValidationFlag");
				}
			}
			[DefaultValue(0)]
			public double? InvCessAmt
			{
				get
				{
					return this.pup;
				}
				set
				{
					if (object.Equals(this.pup, value))
					{
						return;
					}
					this.pup = value;
					this.OnPropertyChanged("InvCessAmt");
				}
			}
			[NotMapped]
			public byte InvCessAmtMismatchFlag
			{
				get
				{
					return this.puq;
				}
				set
				{
					if (this.puq == value)
					{
						return;
					}
					this.puq = value;
					this.OnPropertyChanged("InvCessAmtMismatchFlag");
				}
			}
			[NotMapped]
			public int InvCessAmtValidationFlag
			{
				get
				{
					return this.pur;
				}
				set
				{
					if (this.pur == value)
					{
						return;
					}
					this.pur = value;
					this.OnPropertyChanged("InvCessAmtValidationFlag");
				}
			}
			public string OriginalPeriod
			{
				get
				{
					return this.pus;
				}
				set
				{
					if (string.Equals(this.pus, value, StringComparison.Ordinal))
					{
						return;
					}
					this.pus = value;
					this.OnPropertyChanged("OriginalPeriod");
				}
			}
			public string CDNApplicableTo
			{
				get
				{
					return this.put;
				}
				set
				{
					if (string.Equals(this.put, value, StringComparison.Ordinal))
					{
						return;
					}
					this.put = value;
					this.OnPropertyChanged("CDNApplicableTo");
				}
			}
			/// <summary>
			/// No validation marker sits beside the total, only a mismatch marker, so this value is
			/// compared but not validated field by field.
			/// </summary>
			[DefaultValue(0)]
			public double? TotalAmount
			{
				get
				{
					return this.puu;
				}
				set
				{
					if (object.Equals(this.puu, value))
					{
						return;
					}
					this.puu = value;
					this.OnPropertyChanged("TotalAmount");
				}
			}
			[NotMapped]
			public byte TotalAmountMismatchFlag
			{
				get
				{
					return this.puv;
				}
				set
				{
					if (this.puv == value)
					{
						return;
					}
					this.puv = value;
					this.OnPropertyChanged("TotalAmountMismatchFlag");
				}
			}
			public string ErrorMessage
			{
				get
				{
					return this.puw;
				}
				set
				{
					if (string.Equals(this.puw, value, StringComparison.Ordinal))
					{
						return;
					}
					this.puw = value;
					this.OnPropertyChanged("ErrorMessage");
				}
			}
			public string ErrorCode
			{
				get
				{
					return this.pux;
				}
				set
				{
					if (string.Equals(this.pux, value, StringComparison.Ordinal))
					{
						return;
					}
					this.pux = value;
					this.OnPropertyChanged("ErrorCode");
				}
			}
			/// <summary>
			/// Not stored; it resets to zero whenever the record is reloaded, so it only tracks
			/// payload generation within the current session.
			/// </summary>
			[NotMapped]
			public int PayLoadGeneratedFlag
			{
				get
				{
					return this.puy;
				}
				set
				{
					if (this.puy == value)
					{
						return;
					}
					this.puy = value;
					this.OnPropertyChanged("PayLoadGeneratedFlag");
				}
			}
			public string InvoiceSourceType
			{
				get
				{
					return this.puz;
				}
				set
				{
					if (string.Equals(this.puz, value, StringComparison.Ordinal))
					{
						return;
					}
					this.puz = value;
					this.OnPropertyChanged("InvoiceSourceType");
				}
			}
			public string IRN
			{
				get
				{
					return this.pva;
				}
				set
				{
					if (string.Equals(this.pva, value, StringComparison.Ordinal))
					{
						return;
					}
					this.pva = value;
					this.OnPropertyChanged("IRN");
				}
			}
			public DateTime? IrnGenDate
			{
				get
				{
					return this.pvb;
				}
				set
				{
					if (object.Equals(this.pvb, value))
					{
						return;
					}
					this.pvb = value;
					this.OnPropertyChanged("IrnGenDate");
				}
			}
			public string EInvoiceStatus
			{
				get
				{
					return this.pvc;
				}
				set
				{
					if (string.Equals(this.pvc, value, StringComparison.Ordinal))
					{
						return;
					}
					this.pvc = value;
					this.OnPropertyChanged("EInvoiceStatus");
				}
			}
			public string AutoDraftStatus
			{
				get
				{
					return this.pvd;
				}
				set
				{
					if (string.Equals(this.pvd, value, StringComparison.Ordinal))
					{
						return;
					}
					this.pvd = value;
					this.OnPropertyChanged("AutoDraftStatus");
				}
			}
			/// <summary>
			/// This date is kept as text, not as a DateTime, so any format checks or parsing must
			/// happen where it is read.
			/// </summary>
			public string AutoDraftedDate
			{
				get
				{
					return this.pve;
				}
				set
				{
					if (string.Equals(this.pve, value, StringComparison.Ordinal))
					{
						return;
					}
					this.pve = value;
					this.OnPropertyChanged("AutoDraftedDate");
				}
			}
			/// <summary>
			/// Reconciliation outcome for the whole row, held as a byte and not stored in the
			/// database, like the per-field markers.
			/// </summary>
			[NotMapped]
			public byte ReconcilationFlag
			{
				get
				{
					return this.pvf;
				}
				set
				{
					if (this.pvf == value)
					{
						return;
					}
					this.pvf = value;
					this.OnPropertyChanged("ReconcilationFlag");
				}
			}
			/// <summary>
			/// Flag and ViewMode are screen state only; they are NotMapped and reset on each load.
			/// </summary>
			[NotMapped]
			public string Flag
			{
				get
				{
					return this.pvg;
				}
				set
				{
					if (string.Equals(this.pvg, value, StringComparison.Ordinal))
					{
						return;
					}
					this.pvg = value;
					this.OnPropertyChanged("Flag");
				}
			}
			[NotMapped]
			public string ViewMode
			{
				get
				{
					return this.pvh;
				}
				set
				{
					if (string.Equals(this.pvh, value, StringComparison.Ordinal))
					{
						return;
					}
					this.pvh = value;
					this.OnPropertyChanged("ViewMode");
				}
			}
			public event PropertyChangedEventHandler PropertyChanged
			{
				add
				{
					// Lock-free subscribe: combine onto a snapshot of the handler list and publish
					// it only if no other thread changed the field in between; otherwise retry
					// with the newer list. This keeps concurrent subscriptions from overwriting
					// each other without taking a lock.
					PropertyChangedEventHandler propertyChangedEventHandler = this._propertyChanged;
					PropertyChangedEventHandler propertyChangedEventHandler2;
					do
					{
						propertyChangedEventHandler2 = propertyChangedEventHandler;
						PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Combine(propertyChangedEventHandler2, value);
						// CompareExchange returns the value that was in the field; if it differs
						// from the snapshot another thread won the race and the loop repeats with
						// that value.
						propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, propertyChangedEventHandler2);
					}
					while (propertyChangedEventHandler != propertyChangedEventHandler2);
				}
				remove
				{
					// Same compare-and-swap retry as subscribe, using Delegate.Remove. Removing a
					// handler that was never added leaves the list unchanged, and removing the
					// last one sets the field to null.
					PropertyChangedEventHandler propertyChangedEventHandler = this._propertyChanged;
					PropertyChangedEventHandler propertyChangedEventHandler2;
					do
					{
						propertyChangedEventHandler2 = propertyChangedEventHandler;
						PropertyChangedEventHandler value2 = (PropertyChangedEventHandler)Delegate.Remove(propertyChangedEventHandler2, value);
						propertyChangedEventHandler = Interlocked.CompareExchange<PropertyChangedEventHandler>(ref this._propertyChanged, value2, propertyChangedEventHandler2);
					}
					while (propertyChangedEventHandler != propertyChangedEventHandler2);
				}
			}
			/// <summary>
			/// Raises PropertyChanged with the given name. Each setter passes its own property name
			/// as a literal, so renaming a property means renaming that string too, or bound
			/// screens stop refreshing for it. Handlers run on the thread that set the value.
			/// </summary>
			public virtual void OnPropertyChanged(string propertyName)
			{
				// Copy the handler list to a local first so a concurrent unsubscribe cannot turn
				// it null between the check and the call.
				PropertyChangedEventHandler propertyChangedEventHandler = this._propertyChanged;
				if (propertyChangedEventHandler != null)
				{
					propertyChangedEventHandler(this, new PropertyChangedEventArgs(propertyName));
				}
			}
		}
	}
}
