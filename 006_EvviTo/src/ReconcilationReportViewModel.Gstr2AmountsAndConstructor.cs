/*
 * Holds the bindable state of a reconciliation report view model: two parallel groups of tax
 * amounts for GSTR2 and GSTR2B, the GSTIN master list, the return data-source lists and the
 * per-return database contexts. Every setter compares the incoming value with the stored one,
 * returns early when they are equal, and otherwise stores it and calls RaisePropertyChanged so
 * bound views refresh. The constructor copies the taxpayer and period details from the supplied
 * TPFormInfo, defaults an empty month to last month, builds a MySqlConnection for the selected
 * year and loads the taxpayer's GSTIN rows. ShowSezTransactionInZeroRated only forwards to
 * ViewGstr1ReconcilationWithGSTR3B.
 */
using MySql.Data.MySqlClient;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
        #region GSTR2 20-21 region

        /// <summary>
        /// Backing fields for the amount properties below, one per property and in the same order:
        /// ftr through ful back the twenty-one GSTR2 properties from GSTR2IMPSCessAmt to
        /// GSTR2ItcReversedCessAmt, fum through fvi back the GSTR2B properties from
        /// GSTR2BIMPGIGSTAmt to GSTR2BItcReversedSGSTAmt, and _gSTR2BItcReversedCessAmt backs the
        /// last one. As double fields they read 0 until something assigns them, so an amount that
        /// is never loaded shows as zero rather than blank.
        /// </summary>
        private double ftr, fts, ftt, ftu, ftv, ftw, ftx, fty, ftz, fua, fub, fuc, fud, fue, fuf, fug, fuh, fui, fuj, fuk, ful, fum, fun, fuo, fup, fuq, fur, fus, fut, fuu, fuv, fuw, fux, fuy, fuz, fva, fvb, fvc, fvd, fve, fvf, fvg, fvh, fvi, _gSTR2BItcReversedCessAmt;

        /// <summary>
        /// First amount of the GSTR2 group; unlike the GSTR2B group further down, this group has no
        /// IMPG amounts and no IMPS IGST amount, so IMPS Cess is its only import figure.
        /// </summary>
        public double GSTR2IMPSCessAmt
        {
            get
            {
                return ftr;
            }
            set
            {
                // The exact double comparison skips redundant notifications, so assigning 150.0
                // twice raises one event; values that differ only by rounding, such as 0.1 + 0.2
                // against 0.3, count as different, and because NaN never equals itself, assigning
                // NaN raises every time.
                if (ftr == value)
                    return;
                // The field is stored before the notification so that handlers reading the
                // property while handling the event already see the new value.
                ftr = value;
                // nameof ties the event name to the property name, so renaming the property keeps
                // the notification matching what bindings listen for.
                RaisePropertyChanged(nameof(GSTR2IMPSCessAmt));
            }
        }

        /// <summary>
        /// The four Rev properties in each group spell their suffix AMT in capitals, while the
        /// others use Amt; names used in bindings or lookups must match this exact casing.
        /// </summary>
        public double GSTR2RevIGSTAMT
        {
            get
            {
                return fts;
            }
            set
            {
                if (fts == value)
                    return;
                fts = value;
                RaisePropertyChanged(nameof(GSTR2RevIGSTAMT));
            }
        }


        public double GSTR2RevCGSTAMT
        {
            get
            {
                return ftt;
            }
            set
            {
                if (ftt == value)
                    return;
                ftt = value;
                RaisePropertyChanged(nameof(GSTR2RevCGSTAMT));
            }
        }


        public double GSTR2RevSGSTAMT
        {
            get
            {
                return ftu;
            }
            set
            {
                if (ftu == value)
                    return;
                ftu = value;
                RaisePropertyChanged(nameof(GSTR2RevSGSTAMT));
            }
        }



        public double GSTR2RevCessAMT
        {
            get
            {
                return ftv;
            }
            set
            {
                if (ftv == value)
                    return;
                ftv = value;
                RaisePropertyChanged(nameof(GSTR2RevCessAMT));
            }
        }


        /// <summary>
        /// Each category (Rev, ISD, Other, Total, ItcReversed) holds four separate figures, one
        /// each for IGST, CGST, SGST and Cess, and every figure is set and notified on its own.
        /// </summary>
        public double GSTR2ISDIGSTAmt
        {
            get
            {
                return ftw;
            }
            set
            {
                if (ftw == value)
                    return;
                ftw = value;
                RaisePropertyChanged(nameof(GSTR2ISDIGSTAmt));
            }
        }


        public double GSTR2ISDCGSTAmt
        {
            get
            {
                return ftx;
            }
            set
            {
                if (ftx == value)
                    return;
                ftx = value;
                RaisePropertyChanged(nameof(GSTR2ISDCGSTAmt));
            }
        }


        public double GSTR2ISDSGSTAmt
        {
            get
            {
                return fty;
            }
            set
            {
                if (fty == value)
                    return;
                fty = value;
                RaisePropertyChanged(nameof(GSTR2ISDSGSTAmt));
            }
        }



        public double GSTR2ISDCessAmt
        {
            get
            {
                return ftz;
            }
            set
            {
                if (ftz == value)
                    return;
                ftz = value;
                RaisePropertyChanged(nameof(GSTR2ISDCessAmt));
            }
        }


        /// <summary>
        /// Other amounts are plain stored values like the rest; nothing here links them to the
        /// Total figures, so assigning one does not change any other property.
        /// </summary>
        public double GSTR2OtherIGSTAmt
        {
            get
            {
                return fua;
            }
            set
            {
                if (fua == value)
                    return;
                fua = value;
                RaisePropertyChanged(nameof(GSTR2OtherIGSTAmt));
            }
        }


        public double GSTR2OtherCGSTAmt
        {
            get
            {
                return fub;
            }
            set
            {
                if (fub == value)
                    return;
                fub = value;
                RaisePropertyChanged(nameof(GSTR2OtherCGSTAmt));
            }
        }

        public double GSTR2OtherSGSTAmt
        {
            get
            {
                return fuc;
            }
            set
            {
                if (fuc == value)
                    return;
                fuc = value;
                RaisePropertyChanged(nameof(GSTR2OtherSGSTAmt));
            }
        }

        public double GSTR2OtherCessAmt
        {
            get
            {
                return fud;
            }
            set
            {
                if (fud == value)
                    return;
                fud = value;
                RaisePropertyChanged(nameof(GSTR2OtherCessAmt));
            }
        }


        /// <summary>
        /// The getter returns whatever was last assigned instead of adding up the Rev, ISD and
        /// Other IGST amounts, so code that updates the component amounts must also assign this
        /// total to keep the displayed figures consistent.
        /// </summary>
        public double GSTR2TotalIGSTAmt
        {
            get
            {
                return fue;
            }
            set
            {
                if (fue == value)
                    return;
                fue = value;
                RaisePropertyChanged(nameof(GSTR2TotalIGSTAmt));
            }
        }

        public double GSTR2TotalCGSTAmt
        {
            get
            {
                return fuf;
            }
            set
            {
                if (fuf == value)
                    return;
                fuf = value;
                RaisePropertyChanged(nameof(GSTR2TotalCGSTAmt));
            }
        }

        public double GSTR2TotalSGSTAmt
        {
            get
            {
                return fug;
            }
            set
            {
                if (fug == value)
                    return;
                fug = value;
                RaisePropertyChanged(nameof(GSTR2TotalSGSTAmt));
            }
        }

        public double GSTR2TotalCessAmt
        {
            get
            {
                return fuh;
            }
            set
            {
                if (fuh == value)
                    return;
                fuh = value;
                RaisePropertyChanged(nameof(GSTR2TotalCessAmt));
            }
        }


        /// <summary>
        /// No sign or range check is made, so a negative reversal amount is stored and announced
        /// like any other value.
        /// </summary>
        public double GSTR2ItcReversedIGSTAmt
        {
            get
            {
                return fui;
            }
            set
            {
                if (fui == value)
                    return;
                fui = value;
                RaisePropertyChanged(nameof(GSTR2ItcReversedIGSTAmt));
            }
        }


        public double GSTR2ItcReversedCGSTAmt
        {
            get
            {
                return fuj;
            }
            set
            {
                if (fuj == value)
                    return;
                fuj = value;
                RaisePropertyChanged(nameof(GSTR2ItcReversedCGSTAmt));
            }
        }


        public double GSTR2ItcReversedSGSTAmt
        {
            get
            {
                return fuk;
            }
            set
            {
                if (fuk == value)
                    return;
                fuk = value;
                RaisePropertyChanged(nameof(GSTR2ItcReversedSGSTAmt));
            }
        }


        public double GSTR2ItcReversedCessAmt
        {
            get
            {
                return ful;
            }
            set
            {
                if (ful == value)
                    return;
                ful = value;
                RaisePropertyChanged(nameof(GSTR2ItcReversedCessAmt));
            }
        }

        #endregion

        #region GSTR2B region

        /// <summary>
        /// Each GSTR2 property above has a GSTR2B counterpart with the same suffix, for example
        /// GSTR2RevIGSTAMT and GSTR2BRevIGSTAMT. This group adds IMPG IGST, IMPG Cess and IMPS IGST
        /// on top of those counterparts.
        /// </summary>
        public double GSTR2BIMPGIGSTAmt
        {
            get
            {
                return fum;
            }
            set
            {
                if (fum == value)
                    return;
                fum = value;
                RaisePropertyChanged(nameof(GSTR2BIMPGIGSTAmt));
            }
        }

        public double GSTR2BIMPGCessAmt
        {
            get
            {
                return fun;
            }
            set
            {
                if (fun == value)
                    return;
                fun = value;
                RaisePropertyChanged(nameof(GSTR2BIMPGCessAmt));
            }
        }

        public double GSTR2BIMPSIGSTAmt
        {
            get
            {
                return fuo;
            }
            set
            {
                if (fuo == value)
                    return;
                fuo = value;
                RaisePropertyChanged(nameof(GSTR2BIMPSIGSTAmt));
            }
        }

        public double GSTR2BIMPSCessAmt
        {
            get
            {
                return fup;
            }
            set
            {
                if (fup == value)
                    return;
                fup = value;
                RaisePropertyChanged(nameof(GSTR2BIMPSCessAmt));
            }
        }

        /// <summary>
        /// When a category is added to one group, add the matching property to the other as well,
        /// so every figure keeps a counterpart under the same suffix.
        /// </summary>
        public double GSTR2BRevIGSTAMT
        {
            get
            {
                return fuq;
            }
            set
            {
                if (fuq == value)
                    return;
                fuq = value;
                RaisePropertyChanged(nameof(GSTR2BRevIGSTAMT));
            }
        }

        public double GSTR2BRevCGSTAMT
        {
            get
            {
                return fur;
            }
            set
            {
                if (fur == value)
                    return;
                fur = value;
                RaisePropertyChanged(nameof(GSTR2BRevCGSTAMT));
            }
        }

        public double GSTR2BRevSGSTAMT
        {
            get
            {
                return fus;
            }
            set
            {
                if (fus == value)
                    return;
                fus = value;
                RaisePropertyChanged(nameof(GSTR2BRevSGSTAMT));
            }
        }

        public double GSTR2BRevCessAMT
        {
            get
            {
                return fut;
            }
            set
            {
                if (fut == value)
                    return;
                fut = value;
                RaisePropertyChanged(nameof(GSTR2BRevCessAMT));
            }
        }

        public double GSTR2BISDIGSTAmt
        {
            get
            {
                return fuu;
            }
            set
            {
                if (fuu == value)
                    return;
                fuu = value;
                RaisePropertyChanged(nameof(GSTR2BISDIGSTAmt));
            }
        }

        public double GSTR2BISDCGSTAmt
        {
            get
            {
                return fuv;
            }
            set
            {
                if (fuv == value)
                    return;
                fuv = value;
                RaisePropertyChanged(nameof(GSTR2BISDCGSTAmt));
            }
        }

        public double GSTR2BISDSGSTAmt
        {
            get
            {
                return fuw;
            }
            set
            {
                if (fuw == value)
                    return;
                fuw = value;
                RaisePropertyChanged(nameof(GSTR2BISDSGSTAmt));
            }
        }

        public double GSTR2BISDCessAmt
        {
            get
            {
                return fux;
            }
            set
            {
                if (fux == value)
                    return;
                fux = value;
                RaisePropertyChanged(nameof(GSTR2BISDCessAmt));
            }
        }

        public double GSTR2BOtherIGSTAmt
        {
            get
            {
                return fuy;
            }
            set
            {
                if (fuy == value)
                    return;
                fuy = value;
                RaisePropertyChanged(nameof(GSTR2BOtherIGSTAmt));
            }
        }

        public double GSTR2BOtherCGSTAmt
        {
            get
            {
                return fuz;
            }
            set
            {
                if (fuz == value)
                    return;
                fuz = value;
                RaisePropertyChanged(nameof(GSTR2BOtherCGSTAmt));
            }
        }

        public double GSTR2BOtherSGSTAmt
        {
            get
            {
                return fva;
            }
            set
            {
                if (fva == value)
                    return;
                fva = value;
                RaisePropertyChanged(nameof(GSTR2BOtherSGSTAmt));
            }
        }

        public double GSTR2BOtherCessAmt
        {
            get
            {
                return fvb;
            }
            set
            {
                if (fvb == value)
                    return;
                fvb = value;
                RaisePropertyChanged(nameof(GSTR2BOtherCessAmt));
            }
        }

        /// <summary>
        /// Like its GSTR2 counterpart, this total is stored as assigned and is not computed from
        /// the GSTR2B component amounts.
        /// </summary>
        public double GSTR2BTotalIGSTAmt
        {
            get
            {
                return fvc;
            }
            set
            {
                if (fvc == value)
                    return;
                fvc = value;
                RaisePropertyChanged(nameof(GSTR2BTotalIGSTAmt));
            }
        }

        public double GSTR2BTotalCGSTAmt
        {
            get
            {
                return fvd;
            }
            set
            {
                if (fvd == value)
                    return;
                fvd = value;
                RaisePropertyChanged(nameof(GSTR2BTotalCGSTAmt));
            }
        }

        public double GSTR2BTotalSGSTAmt
        {
            get
            {
                return fve;
            }
            set
            {
                if (fve == value)
                    return;
                fve = value;
                RaisePropertyChanged(nameof(GSTR2BTotalSGSTAmt));
            }
        }

        public double GSTR2BTotalCessAmt
        {
            get
            {
                return fvf;
            }
            set
            {
                if (fvf == value)
                    return;
                fvf = value;
                RaisePropertyChanged(nameof(GSTR2BTotalCessAmt));
            }
        }

        public double GSTR2BItcReversedIGSTAmt
        {
            get
            {
                return fvg;
            }
            set
            {
                if (fvg == value)
                    return;
                fvg = value;
                RaisePropertyChanged(nameof(GSTR2BItcReversedIGSTAmt));
            }
        }

        public double GSTR2BItcReversedCGSTAmt
        {
            get
            {
                return fvh;
            }
            set
            {
                if (fvh == value)
                    return;
                fvh = value;
                RaisePropertyChanged(nameof(GSTR2BItcReversedCGSTAmt));
            }
        }

        public double GSTR2BItcReversedSGSTAmt
        {
            get
            {
                return fvi;
            }
            set
            {
                if (fvi == value)
                    return;
                fvi = value;
                RaisePropertyChanged(nameof(GSTR2BItcReversedSGSTAmt));
            }
        }

        /// <summary>
        /// Uses a descriptively named backing field rather than the short ones in the shared
        /// declaration, but the compare, store and notify steps are the same.
        /// </summary>
        public double GSTR2BItcReversedCessAmt
        {
            get
            {
                return _gSTR2BItcReversedCessAmt;
            }
            set
            {
                if (_gSTR2BItcReversedCessAmt == value)
                    return;
                _gSTR2BItcReversedCessAmt = value;
                RaisePropertyChanged(nameof(GSTR2BItcReversedCessAmt));
            }
        }

        #endregion

        #region for get GSTINMAsterList

        /// <summary>
        /// GSTIN rows for the current taxpayer, filled by the constructor with only the rows that
        /// have a non-empty GSTIN.
        /// </summary>
        public ObservableCollection<GSTINMasterList> GSTINMasterDetail
        {
            get { return _GSTINMasterDetail; }
            set
            {
                // Equals(object, object) on two collections compares references unless the type
                // overrides Equals, so assigning a new collection with identical items still
                // raises a notification, while adding items to the current collection does not
                // pass through this setter.
                if (Equals(_GSTINMasterDetail, value)) return;
                _GSTINMasterDetail = value;
                // The notification name is a string literal, so it must stay spelled exactly like
                // the property for bindings to update.
                RaisePropertyChanged("GSTINMasterDetail");
            }
        }
        #endregion

        #region data sources

        /// <summary>
        /// Gets or sets the GSRT3B DataSource object for this menu.
        /// </summary>
        /// <value>The datasources.</value>
        public List<GSTR3B> dsGSTR3B
        {
            get { return _dsGSTR3B; }
            set
            {
                // For a List, Equals is reference identity: reassigning the same list does
                // nothing, and Add or Remove calls on the current list raise no notification, so a
                // new list must be assigned for bound views to refresh.
                if (Equals(_dsGSTR3B, value)) return;

                _dsGSTR3B = value;
                RaisePropertyChanged("dsGSTR3B");
            }
        }



        /// <summary>
        /// Gets or sets the GSTR1 DataSource object for this menu.
        /// </summary>
        /// <value>The datasources.</value>
        public List<Gstr1> dsGSTR1
        {
            get { return _dsGSTR1; }
            set
            {
                if (Equals(_dsGSTR1, value)) return;

                _dsGSTR1 = value;
                RaisePropertyChanged("dsGSTR1");
            }
        }


        /// <summary>
        /// gstr1a region
        /// </summary>
        public List<Gstr1> dsGSTR1A
        {
            // Shares the Gstr1 element type with dsGSTR1 but has its own backing field and
            // notification name, so the two lists are replaced and refreshed independently.
            get { return _dsGSTR1A; }
            set
            {
                if (Equals(_dsGSTR1A, value)) return;

                _dsGSTR1A = value;
                RaisePropertyChanged("dsGSTR1A");
            }
        }


        /// <summary>
        /// Gets or sets the GSTR2 DataSource object for this menu.
        /// </summary>
        /// <value>The datasources.</value>
        public List<Gstr2> dsGSTR2
        {
            get { return _dsGSTR2; }
            set
            {
                if (Equals(_dsGSTR2, value)) return;

                _dsGSTR2 = value;
                RaisePropertyChanged("dsGSTR2");
            }
        }



        /// <summary>
        /// Gets or sets the GSTR2B DataSource object for this menu.
        /// </summary>
        /// <value>The datasources.</value>
        public List<Gstr2B> dsGSTR2B
        {
            get { return _dsGSTR2B; }
            set
            {
                if (Equals(_dsGSTR2B, value)) return;

                _dsGSTR2B = value;
                RaisePropertyChanged("dsGSTR2B");
            }
        }


        /// <summary>
        /// Gets or sets the GSTR2X DataSource object for this menu.
        /// </summary>
        /// <value>The datasources.</value>
        public List<Gstr2x> dsGSTR2X
        {
            get { return _dsGSTR2X; }
            set
            {
                if (Equals(_dsGSTR2X, value)) return;

                _dsGSTR2X = value;
                RaisePropertyChanged("dsGSTR2X");
            }
        }


        /// <summary>
        /// Gets or sets the annual GSTR2 DataSource object for this menu.
        /// </summary>
        /// <value>The datasource.</value>
        public Gstr2 dsGSTR2Annual
        {
            // Holds a single Gstr2 instance instead of a list; an equal instance, as judged by
            // Gstr2's Equals, causes no notification.
            get { return _dsGSTR2Annual; }
            set
            {
                if (Equals(_dsGSTR2Annual, value)) return;

                _dsGSTR2Annual = value;
                RaisePropertyChanged("dsGSTR2Annual");
            }
        }

        /// <summary>
        /// Gets or sets the GSTR1DbContext for this menu.
        /// </summary>
        /// <value>The GSTR1DbContext.</value>
        public GSTR1Context Gstr1Context
        {
            get { return _Gstr1Context; }
            set
            {
                // Assigning the context instance that is already held returns early, so handlers
                // see no event for it.
                if (Equals(_Gstr1Context, value)) return;
                _Gstr1Context = value;
                RaisePropertyChanged("Gstr1Context");
            }
        }

        /// <summary>
        /// Gets or sets the GSTR3BContext for this menu.
        /// </summary>
        /// <value>The GSTR3BContext.</value>
        public GSTR3BContext Gstr3bContext
        {
            get { return _Gstr3bContext; }
            set
            {
                if (Equals(_Gstr3bContext, value)) return;
                _Gstr3bContext = value;
                RaisePropertyChanged("Gstr3bContext");
            }
        }

        /// <summary>
        /// Gets or sets the GSTR2Context for this menu.
        /// </summary>
        /// <value>The GSTR2Context.</value>
        public GSTR2Context Gstr2Context
        {
            get { return _Gstr2Context; }
            set
            {
                if (Equals(_Gstr2Context, value)) return;
                _Gstr2Context = value;
                RaisePropertyChanged("Gstr2Context");
            }
        }


        /// <summary>
        /// Gets or sets the GSTR2XContext for this menu.
        /// </summary>
        /// <value>The GSTR2XContext.</value>
        public GSTR2XContext Gstr2xDbContext
        {
            get { return _Gstr2xDbContext; }
            set
            {
                if (Equals(_Gstr2xDbContext, value)) return;
                _Gstr2xDbContext = value;
                RaisePropertyChanged("Gstr2xDbContext");
            }
        }

        /// <summary>
        /// Gets or sets the CMP08 DbContext for this menu.
        /// </summary>
        /// <value>The CMP08 DbContext.</value>
        public CMP08Context Cmp08DbContext
        {
            get { return _Cmp08DbContext; }
            set
            {
                if (Equals(_Cmp08DbContext, value)) return;
                _Cmp08DbContext = value;
                RaisePropertyChanged("Cmp08DbContext");
            }
        }
        /// <summary>
        /// A public field whose initializer creates a new MainContext for every view model, before
        /// the constructor body runs; it is a different instance from the local MainContext the
        /// constructor opens in its using block.
        /// </summary>
        public MainContext db = new MainContext();

        /// <summary>
        /// Gets or sets the GSTR2BContext for this menu.
        /// </summary>
        /// <value>The GSTR2BContext.</value>
        public GSTR2BContext Gstr2bContext
        {
            get { return _Gstr2bContext; }
            set
            {
                if (Equals(_Gstr2bContext, value)) return;
                _Gstr2bContext = value;
                RaisePropertyChanged("Gstr2bContext");
            }
        }

        /// <summary>
        /// Gets or sets the GSTR4A DbContext for this menu.
        /// </summary>
        /// <value>The GSTR4A DbContext.</value>
        public GSTR4AContext Gstr4AContext
        {
            get { return _Gstr4AContext; }
            set
            {
                if (Equals(_Gstr4AContext, value)) return;
                _Gstr4AContext = value;
                RaisePropertyChanged("Gstr4AContext");
            }
        }

        /// <summary>
        /// Gets or sets the GSTR6A DbContext for this menu.
        /// </summary>
        /// <value>The GSTR6A DbContext.</value>
        public GSTR6AContext Gstr6ADbContext
        {
            get { return _Gstr6ADbContext; }
            set
            {
                if (Equals(_Gstr6ADbContext, value)) return;
                _Gstr6ADbContext = value;
                RaisePropertyChanged("Gstr6ADbContext");
            }
        }

        /// <summary>
        /// Gets or sets the GSTR7 DbContext for this menu.
        /// </summary>
        /// <value>The GSTR7 DbContext.</value>
        public GSTR7Context Gstr7DbContext
        {
            get { return _Gstr7DbContext; }
            set
            {
                if (Equals(_Gstr7DbContext, value)) return;
                _Gstr7DbContext = value;
                RaisePropertyChanged("Gstr7DbContext");
            }
        }


        #endregion

        #region constructor part
        /// <summary>
        /// Requires a non-null tpfInfo, since its members are read straight away; the assignment
        /// order below matters because later steps read FormInfo values set or defaulted earlier.
        /// </summary>
        public ReconcilationReportViewModel(TPFormInfo tpfInfo)
        {
            // The progress panel is created first, so it exists before any of the loading steps
            // below.
            ProgressControlPanel = new EvviTo.Controls.ProgressControlModel();
            FormInfo = tpfInfo;
            SelectedFY = FormInfo.SelYear;
            // An empty or null SelMonth becomes last month's two-digit number: on a day in March
            // it becomes "02", and in January AddMonths(-1) moves into December of the previous
            // year, giving "12", while SelYear stays as it was.
            if (string.IsNullOrEmpty(FormInfo.SelMonth))
                FormInfo.SelMonth = DateTime.Today.AddMonths(-1).ToString("MM");
            Header = "Reconcilation";
            // Runs after the month default above so the filing period is built from a non-empty
            // SelMonth, together with SelToMonth and SelYear.
            FilingPeriod = Shared.GetReturnQuarterFilingPeriod(FormInfo.SelMonth, FormInfo.SelToMonth, FormInfo.SelYear);
            TPClientID = FormInfo.TaxPayerID;
            GSTIN = FormInfo.GSTIN;
            DealerName = FormInfo.TaxPayerName;
            SelectedViewMode = "Download Data";
            // Month and ToMonth start at "00" whatever FormInfo.SelMonth holds, so they are
            // separate from the month used for FilingPeriod.
            Month = "00";
            ToMonth = "00";
            // The connection string depends on the selected year, so each year's data is reached
            // through its own connection; creating a MySqlConnection does not open it.
            cnGST = new MySqlConnection(Shared.GetCnStrFor(FormInfo.SelYear));
            // This local db hides the db field inside the block and is disposed when the block
            // ends, which is why the query below is completed with ToList before the block closes.
            using (MainContext db = new MainContext())
            {
                // Keeps only rows whose TPClientId matches the taxpayer and whose GSTIN is neither
                // null nor empty; the filter reads tpfInfo.TaxPayerID directly, which is the same
                // object as FormInfo here, and ToList runs the query once and copies the rows into
                // the collection.
                GSTINMasterDetail = new ObservableCollection<GSTINMasterList>(db.dbGSTINMasterList.
                 Where(x => x.TPClientId == tpfInfo.TaxPayerID && string.IsNullOrEmpty(x.GSTIN) == false).ToList());
                if (GSTINMasterDetail == null)
                {
                    GSTINMasterDetail = new ObservableCollection<GSTINMasterList>();
                }
            };


        }

        #endregion



        /// <summary>
        /// Takes no arguments and changes no state here; the whole result comes from
        /// ViewGstr1ReconcilationWithGSTR3B, so both entry points produce the same reconciliation
        /// view.
        /// </summary>
        public void ShowSezTransactionInZeroRated()
        {
            ViewGstr1ReconcilationWithGSTR3B();
        }

    }
}
