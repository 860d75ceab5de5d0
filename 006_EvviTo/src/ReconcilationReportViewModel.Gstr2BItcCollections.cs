/*
 * Builds read-only views of the job's GSTR2BData for a reconciliation report. Two base properties
 * filter the summary rows of the itc_avl_data and itc_not_avl blocks down to fixed headings, and
 * every other property reads one of those two and narrows it further. Grid-source properties
 * return the rows of one heading. Document properties take the first row with a given heading and
 * list its records, one per distinct non-empty Ctin. Nothing is cached: each read walks Core.Job
 * again and returns a new collection, null when the data chain is missing or a grid filter throws.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

using System.ComponentModel;
using System.Collections.ObjectModel;

using WinForms = System.Windows.Forms;

using Prg = EvviTo.Prg;
using Itm = EvviTo.Item;
using Cnt = EvviTo.Controls;
using EvviTo.Controls;
using Core = EvviTo.Core.Core;
using static EvviTo.Core.Gstr2B;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, System.ComponentModel.INotifyPropertyChanged
    {
        #region Local Variables
        
        #endregion

        #region List Properties

        #region ItcAvailableSumry
        /// <summary>
        /// Filters the credit-available summary rows down to the eight headings below and wraps
        /// them in a new collection on each read. Holding the result gives a snapshot: rows added
        /// to the source later appear only on the next read. Two reads return different collection
        /// instances, so bindings that compare by reference see a new source each time.
        /// </summary>
        public ObservableCollection<ItcAvailableSumry> ItcAvailableSumryReconcile
        {
            get
            {
                // Each level is tested on its own, so a job with no GSTR2BData, or with data
                // lacking itc_avl_data or its sumry list, yields null instead of an exception.
                // Every derived property treats that null as "no data" and passes it on or returns
                // null itself.
                if (Core.Job.GSTR2BData == null)
                    return null;
                if (Core.Job.GSTR2BData.itc_avl_data == null)
                    return null;
                if (Core.Job.GSTR2BData.itc_avl_data.sumry == null)
                    return null;
                // Only the headings listed here are kept. Every derived property below filters this
                // result again by one heading. A heading not in this list never reaches those
                // properties, whatever the source data holds. The headings are compared with C#
                // string equality, which is ordinal and case-sensitive, so spacing and case must
                // match the source exactly.
                var a = Core.Job.GSTR2BData.itc_avl_data?.sumry?.FindAll(x => x.Heading == "B2B - Invoices (Amendment)" || x.Heading == "B2B - Debit notes (Amendment)" || x.Heading == "ISD - Invoices" || x.Heading == "ISD - Invoices (Amendment)" || x.Heading == "B2B - Invoices" || x.Heading == "B2B - Debit notes" || x.Heading == "IMPGSEZ (Amendment)" || x.Heading == "IMPGSEZ - Import of goods from SEZ");
                if (a == null)
                {
                    return null;
                }
                else
                {
                    // FindAll keeps source order, so the derived properties list rows in the order
                    // the summary holds them. With no matching heading this is an empty
                    // collection, not null.
                    return new ObservableCollection<ItcAvailableSumry>(a);
                }
            }
            set
            {
                if (Core.Job.GSTR2BData == null)
                    return;
                if (Core.Job.GSTR2BData.itc_avl_data == null)
                    return;
                if (Core.Job.GSTR2BData.itc_avl_data.sumry == null)
                    return;
                value = new ObservableCollection<ItcAvailableSumry>(Core.Job.GSTR2BData.itc_avl_data?.sumry?.FindAll(x => x.Heading == "B2B - Invoices (Amendment)" || x.Heading == "B2B - Debit notes (Amendment)" || x.Heading == "ISD - Invoices" || x.Heading == "ISD - Invoices (Amendment)"));
            }
        }
        /// <summary>
        /// Grid source for the rows headed "B2B - Invoices (Amendment)". The null test and the
        /// Where each read ItcAvailableSumryReconcile, so one read of this property runs the full
        /// heading filter twice. A null result means either the GSTR2BData chain is missing or
        /// filtering threw.
        /// </summary>
        public IEnumerable<ItcAvailableSumry> B2BA
        {
            get
            {
                IEnumerable<ItcAvailableSumry> itms;
                if (ItcAvailableSumryReconcile == null)
                {
                    return null;
                }
                try
                {
                    // Where is deferred: nothing is tested here, and the heading comparisons run
                    // when the ObservableCollection constructor enumerates tmp. That enumeration
                    // happens inside the try, so an exception from the filter is still caught
                    // below.
                    var tmp = ItcAvailableSumryReconcile.Where(x => (x.Heading == "B2B - Invoices (Amendment)"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        itms = new ObservableCollection<ItcAvailableSumry>(tmp);
                    }


                    return itms;
                }
                catch (Exception ex)
                {
                    // The full exception text, stack trace included, goes to the log. The caller
                    // only gets null, which a bound grid shows as empty, so failures here are
                    // visible only in the log.
                    Logger.Error(ex.ToString());
                    return null;
                }

            }
        }

        /// <summary>
        /// Grid source for rows headed "B2B - Debit notes (Amendment)". It follows the same steps
        /// as B2BA: null when the base collection is null, otherwise a new collection of the
        /// matching rows. Any exception is logged and turned into null.
        /// </summary>
        public IEnumerable<ItcAvailableSumry> B2BDA
        {
            get
            {
                IEnumerable<ItcAvailableSumry> itms;
                if (ItcAvailableSumryReconcile == null)
                {
                    return null;
                }
                try
                {
                    var tmp = ItcAvailableSumryReconcile.Where(x => (x.Heading == "B2B - Debit notes (Amendment)"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        itms = new ObservableCollection<ItcAvailableSumry>(tmp);
                    }


                    return itms;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return null;
                }

            }
        }

        /// <summary>
        /// Grid source for rows headed "ISD - Invoices (Amendment)". The filtered copy builds its
        /// own Where over a fresh read of ItcAvailableSumryReconcile, so one read of this property
        /// runs the base filter three times. That matters if the summary list is large or the grid
        /// rebinds often.
        /// </summary>
        public IEnumerable<ItcAvailableSumry> ISDA
        {
            get
            {
                IEnumerable<ItcAvailableSumry> itms;
                if (ItcAvailableSumryReconcile == null)
                {
                    return null;
                }

                try
                {
                    var tmp = ItcAvailableSumryReconcile.Where(x => (x.Heading == "ISD - Invoices (Amendment)"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        // The copy filters again rather than enumerating tmp, so the rows come
                        // from a newer read of the source than the one tmp was built on.
                        itms = new ObservableCollection<ItcAvailableSumry>(ItcAvailableSumryReconcile.Where(x => (x.Heading == "ISD - Invoices (Amendment)")));
                    }

                    return itms;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return null;
                }

            }
        }
        /// <summary>
        /// Rows whose heading is exactly "B2B - Invoices", the original invoices that B2BA's
        /// amended rows stand beside.
        /// </summary>
        public IEnumerable<ItcAvailableSumry> B2B
        {
            // The copy takes its rows from a second Where over a fresh base read, as in ISDA,
            // giving three base reads per access. With no "B2B - Invoices" row the result is an
            // empty collection, not null.
            get
            {
                IEnumerable<ItcAvailableSumry> itms;
                if (ItcAvailableSumryReconcile == null)
                {
                    return null;
                }

                try
                {
                    var tmp = ItcAvailableSumryReconcile.Where(x => (x.Heading == "B2B - Invoices"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        // With two summary rows both headed "B2B - Invoices", both appear here in
                        // source order, unlike b2b_invRecon, which reads only the first.
                        itms = new ObservableCollection<ItcAvailableSumry>(ItcAvailableSumryReconcile.Where(x => (x.Heading == "B2B - Invoices" )));
                    }

                    return itms;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return null;
                }

            }
        }
        /// <summary>
        /// Rows whose heading is exactly "B2B - Debit notes", the original debit notes beside
        /// B2BDA's amended rows.
        /// </summary>
        public IEnumerable<ItcAvailableSumry> B2BD
        {
            // Same three-read pattern as B2B, for "B2B - Debit notes". Errors are logged and
            // returned as null.
            get
            {
                IEnumerable<ItcAvailableSumry> itms;
                if (ItcAvailableSumryReconcile == null)
                {
                    return null;
                }

                try
                {
                    var tmp = ItcAvailableSumryReconcile.Where(x => (x.Heading == "B2B - Debit notes"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        // All rows with this heading are kept, in source order. The document
                        // properties that use this heading read only the first of them.
                        itms = new ObservableCollection<ItcAvailableSumry>(ItcAvailableSumryReconcile.Where(x => ( x.Heading == "B2B - Debit notes")));
                    }

                    return itms;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return null;
                }

            }
        }
        /// <summary>
        /// Rows whose heading is exactly "ISD - Invoices", the original distributor invoices beside
        /// ISDA's amended rows.
        /// </summary>
        public IEnumerable<ItcAvailableSumry> ISD
        {
            // Same pattern for "ISD - Invoices": null for a missing chain or a caught exception,
            // an empty collection when no row matches.
            get
            {
                IEnumerable<ItcAvailableSumry> itms;
                if (ItcAvailableSumryReconcile == null)
                {
                    return null;
                }
                try
                {
                    var tmp = ItcAvailableSumryReconcile.Where(x => ( x.Heading == "ISD - Invoices"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        // The comparison is ordinal and exact, so an "ISD - Invoices (Amendment)"
                        // row is not picked up here even though it starts with the same text.
                        itms = new ObservableCollection<ItcAvailableSumry>(ItcAvailableSumryReconcile.Where(x => ( x.Heading == "ISD - Invoices")));
                    }

                    return itms;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return null;
                }

            }
        }

        #region b2b
        /// <summary>
        /// Lists the b2b_data records of the first summary row headed "B2B - Invoices (Amendment)".
        /// Null means the filtered summary itself is null. An empty collection means no row carries
        /// that heading, so a view can tell missing data apart from an absent section.
        /// </summary>
        public ObservableCollection<DocB2bData> b2b_inv
        {
            get
            {
                // Created before the null test so that the no-heading branch can return it empty.
                ObservableCollection<DocB2bData> b2b = new ObservableCollection<DocB2bData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                // FirstOrDefault takes only the earliest matching row. Records under any later row
                // with the same heading are not listed.
                ItcAvailableSumry b2bVar = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "B2B - Invoices (Amendment)");
                if (b2bVar == null)
                {
                    return b2b;
                }
                else

                {
                    // For records with Ctin "A", "", "B", "A", null the result is the first "A"
                    // record, then "B". Empty and null Ctin are dropped, GroupBy keeps keys in
                    // order of first appearance, and each group keeps only its earliest record, so
                    // the second "A" record is left out. Where throws if b2b_data is null, and no
                    // catch here stops it.
                    var tmp= b2bVar.b2b_data.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        // The collection is still local, so the change event raised by each Add
                        // has no listener yet. The view sees only the finished collection.
                        foreach (var item in tmp)
                        {
                           b2b.Add(item);
                        }
                       
                    }
                    return b2b;
                }
            }
        }
        /// <summary>
        /// The record list comes from the "B2B - Invoices" heading, which ItcAvailableSumryReconcile
        /// keeps. The empty collection is returned only when no such row exists.
        /// </summary>
        public ObservableCollection<DocB2bData> b2b_invRecon
        {
            get
            {
                // The result follows the same rules as b2b_inv: null for no base data, empty for
                // no matching row, otherwise one record per distinct Ctin.
                ObservableCollection<DocB2bData> b2b = new ObservableCollection<DocB2bData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry b2bVar = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "B2B - Invoices");
                if (b2bVar == null)
                {
                    return b2b;
                }
                else
                {
                    // With three records whose Ctin are all "X" and one with "Y", two come back:
                    // the first "X" record and the "Y" record. The order is that of each key's
                    // first record in b2b_data.
                    var tmp = b2bVar.b2b_data.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            b2b.Add(item);
                        }

                    }
                    return b2b;
                }
            }
        }

            #endregion
            #region cdn
            /// <summary>
            /// Lists the doc_data records of the first row headed "B2B - Debit notes (Amendment)",
            /// one per distinct non-empty Ctin. It returns DocCdnrData rather than the invoice type
            /// because the row keeps debit-note records in a separate list.
            /// </summary>
            public ObservableCollection<DocCdnrData> cdnr
        {
            get
            {
                // The empty collection is the result when the heading is absent. The null return
                // below is kept for a missing base collection.
                ObservableCollection<DocCdnrData> cdnr = new ObservableCollection<DocCdnrData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry cdnr_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "B2B - Debit notes (Amendment)");
                if (cdnr_doc == null)
                {
                    return cdnr;
                }
                else
                {
                    // A debit-note record with an empty Ctin is never listed, even if it is the
                    // only record in doc_data. A null doc_data makes Where throw to the caller.
                    var tmp = cdnr_doc.doc_data.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            cdnr.Add(item);
                        }

                    }
                    return cdnr;
                   
                }
            }
        }
        /// <summary>
        /// The lookup uses "B2B - Debit notes", which the source filter keeps, so this
        /// returns the empty collection only when no such row exists.
        /// </summary>
        public ObservableCollection<DocCdnrData> cdnrRecon
        {
            get
            {
                // Same shape as cdnr, against the unamended debit-note heading.
                ObservableCollection<DocCdnrData> cdnr = new ObservableCollection<DocCdnrData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry cdnr_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "B2B - Debit notes");
                if (cdnr_doc == null)
                {
                    return cdnr;
                }
                else
                {
                    // Only the first debit note per Ctin survives. If doc_data holds two notes
                    // from the same party, only the earlier is shown, so counting this collection
                    // gives parties, not notes.
                    var tmp = cdnr_doc.doc_data.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            cdnr.Add(item);
                        }

                    }
                    return cdnr;
                   
                    
                }
            }
        }
        #endregion
        #region b2ba
        /// <summary>
        /// Lists the x_b2b records of the first "B2B - Invoices (Amendment)" row. They are
        /// DocB2baData, kept apart from the b2b_data list that b2b_inv reads from the same row.
        /// </summary>
        public ObservableCollection<DocB2baData> b2ba_inv
        {
            get
            {
                ObservableCollection<DocB2baData> b2ba = new ObservableCollection<DocB2baData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry b2ba_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "B2B - Invoices (Amendment)");
                if (b2ba_doc == null)
                {
                    return b2ba;
                }
                else
                {
                    // Deduplication is by Ctin alone, so two amended invoices from one party
                    // collapse to the first. Where throws if x_b2b is null.
                    var tmp = b2ba_doc.x_b2b.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            b2ba.Add(item);
                        }

                    }
                    return b2ba;
                }
              
            }
        }
        /// <summary>
        /// Uses the same heading and the same x_b2b list as b2ba_inv, so the two return separate
        /// collections holding the same records in the same order.
        /// </summary>
        public ObservableCollection<DocB2baData> b2ba_invRecon
        {
            get
            {
                ObservableCollection<DocB2baData> b2ba = new ObservableCollection<DocB2baData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry b2ba_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "B2B - Invoices (Amendment)");
                if (b2ba_doc == null)
                {
                    return b2ba;
                }
                else
                {
                    // The result is identical to b2ba_inv's for the same source data, since
                    // filter, grouping and order match step for step.
                    var tmp = b2ba_doc.x_b2b.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            b2ba.Add(item);
                        }

                    }
                    return b2ba;
                    
                }
            }
        }
        #endregion
        #region cdna
        /// <summary>
        /// Lists the x_doc records of the first "B2B - Debit notes (Amendment)" row, as
        /// DocCdnraData, one per distinct non-empty Ctin.
        /// </summary>
        public ObservableCollection<DocCdnraData> cdnra_inv
        {
            get
            {
                ObservableCollection<DocCdnraData> cdnr = new ObservableCollection<DocCdnraData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry cdnr_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "B2B - Debit notes (Amendment)");
                if (cdnr_doc == null)
                {
                    return cdnr;
                }
                else
                {
                    // x_doc is a separate list from the doc_data that cdnr reads from the same
                    // row, so the two properties can differ in length and content.
                    var tmp = cdnr_doc.x_doc.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            cdnr.Add(item);
                        }

                    }
                    return cdnr;
                }
            }
        }
        /// <summary>
        /// The lookup uses "B2B - Debit notes", which the source filter keeps, so the result is
        /// empty only when no such row exists.
        /// </summary>
        public ObservableCollection<DocCdnraData> cdnraRecon
        {
            get
            {
                // Same steps as cdnra_inv, but reading x_doc of the unamended debit-note row.
                ObservableCollection<DocCdnraData> cdnr = new ObservableCollection<DocCdnraData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry cdnr_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "B2B - Debit notes");
                if (cdnr_doc == null)
                {
                    return cdnr;
                }
                else
                {
                    // If x_doc of that row is null, Where throws an ArgumentNullException that
                    // reaches the binding, since this getter has no catch.
                    var tmp = cdnr_doc.x_doc.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            cdnr.Add(item);
                        }

                    }
                    return cdnr;
                }
            }
        }
        #endregion
        #region isd
        /// <summary>
        /// Lists the docs records of the first "ISD - Invoices (Amendment)" row as DocIsdData, one
        /// per distinct non-empty Ctin.
        /// </summary>
        public ObservableCollection<DocIsdData> isd_inv
        {
            get
            {
                ObservableCollection<DocIsdData> isd = new ObservableCollection<DocIsdData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry isd_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "ISD - Invoices (Amendment)");
                if (isd_doc == null)
                {
                    return isd;
                }
                else
                {
                    // For docs with Ctin "P", "P", "Q" the result holds two records, the first "P"
                    // and the "Q", in that order.
                    var tmp = isd_doc.docs.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            isd.Add(item);
                        }

                    }
                    return isd;
                }

            }
        }
        /// <summary>
        /// "ISD - Invoices" is one of the kept headings, so this can return rows from the docs
        /// list of that section.
        /// </summary>
        public ObservableCollection<DocIsdData> isd_invRecon
        {
            get
            {

                // Same steps as isd_inv, against the unamended ISD heading.
                ObservableCollection<DocIsdData> isd = new ObservableCollection<DocIsdData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry isd_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "ISD - Invoices");
                if (isd_doc == null)
                {
                    return isd;
                }
                else
                {
                    // The first record per Ctin wins, so the listing order follows the order of
                    // each Ctin's first appearance in docs, not any sort on Ctin.
                    var tmp = isd_doc.docs.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            isd.Add(item);
                        }

                    }
                    return isd;
                  
                }
            }
        }
        #endregion
        #region isda
        /// <summary>
        /// Lists the x_isd records of the first "ISD - Invoices (Amendment)" row as DocIsdaData,
        /// kept apart from the docs list that isd_inv reads.
        /// </summary>
        public ObservableCollection<DocIsdaData> isda_inv
        {
            get
            {
                ObservableCollection<DocIsdaData> isd = new ObservableCollection<DocIsdaData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry isd_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "ISD - Invoices (Amendment)");
                if (isd_doc == null)
                {
                    return isd;
                }
                else
                {
                    // An x_isd that holds only records with empty or null Ctin gives an empty
                    // collection, the same as a missing heading would.
                    var tmp = isd_doc.x_isd.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            isd.Add(item);
                        }

                    }
                    return isd;
                }
            }
        }
        /// <summary>
        /// Reads the x_isd list of the "ISD - Invoices" row rather than the amendment row that
        /// isda_inv uses.
        /// </summary>
        public ObservableCollection<DocIsdaData> isda_invRecon
        {
            get
            {
                ObservableCollection<DocIsdaData> isd = new ObservableCollection<DocIsdaData>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry isd_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "ISD - Invoices");
                if (isd_doc == null)
                {
                    return isd;
                }
                else
                {
                    // Where throws if that row's x_isd is null. No catch here turns it into null.
                    var tmp = isd_doc.x_isd.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            isd.Add(item);
                        }

                    }
                    return isd;
                    
                }
            }
        }
        #endregion
        #region impgSez
        /// <summary>
        /// The lookup uses "IMPGSEZ (Amendment)", which the source filter keeps, so this
        /// returns the empty collection only when no such row exists.
        /// </summary>
        public ObservableCollection<CpImpgSezSummy> cp_impg_sez
        {
            // The records come from the cp_impg_sez list of the first matching row, as
            // CpImpgSezSummy.
            get
            {
                ObservableCollection<CpImpgSezSummy> cp = new ObservableCollection<CpImpgSezSummy>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry cp_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "IMPGSEZ (Amendment)");
                if (cp_doc == null)
                {
                    return cp;
                }
                else
                {
                    // Deduplicated by Ctin like the invoice lists. A record with a blank Ctin is
                    // dropped even if it carries amounts.
                    var tmp = cp_doc.cp_impg_sez.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            cp.Add(item);
                        }

                    }
                    return cp;
                }


            }
        }
        /// <summary>
        /// The lookup uses "IMPGSEZ - Import of goods from SEZ", which is also among the
        /// kept headings, so the result is empty only when no such row exists.
        /// </summary>
        public ObservableCollection<CpImpgSezSummy> cp_impg_sezRecon
        {
            // Same steps as cp_impg_sez, reading the first "IMPGSEZ - Import of goods from SEZ"
            // row.
            get
            {
                ObservableCollection<CpImpgSezSummy> isd = new ObservableCollection<CpImpgSezSummy>();
                if (this.ItcAvailableSumryReconcile == null)
                    return null;
                ItcAvailableSumry cp_doc = this.ItcAvailableSumryReconcile.FirstOrDefault(x => x.Heading == "IMPGSEZ - Import of goods from SEZ");
                if (cp_doc == null)
                {
                    return isd;
                }
                else
                {
                    // Two records with the same Ctin keep only the earlier. With Ctin "S1", "S2",
                    // "S1", the result is the first S1 record and the S2 record.
                    var tmp = cp_doc.cp_impg_sez.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            isd.Add(item);
                        }

                    }
                    return isd;
                }
            }
        }
        #endregion
        #endregion

        #region ItcNotAvailableSumry

        /// <summary>
        /// A heading filter like that of ItcAvailableSumryReconcile, applied to the
        /// credit-not-available block. It returns null at the first missing level, a new collection
        /// on every read, and nothing is written back.
        /// </summary>
        public ObservableCollection<ItcNotAvailableSumry> ItcNotAvailableSumryRecon
        {
            // The six headings kept here leave out both IMPGSEZ headings, and no property in this
            // block asks for them.
            get
            {
                if (Core.Job.GSTR2BData == null)
                    return null;
                if (Core.Job.GSTR2BData.itc_not_avl == null)
                    return null;
                if (Core.Job.GSTR2BData.itc_not_avl.sumry == null)
                    return null;
                // Any property below that looks up a heading outside these gets no row and
                // returns an empty collection or an empty grid source.
                var a = Core.Job.GSTR2BData.itc_not_avl?.sumry?.FindAll(x => x.Heading == "B2B - Invoices (Amendment)" || x.Heading == "B2B - Debit notes (Amendment)" || x.Heading == "ISD - Invoices" || x.Heading == "ISD - Invoices (Amendment)" || x.Heading == "B2B - Invoices" || x.Heading == "B2B - Debit notes");
                if (a == null)
                {
                    return null;
                }
                else
                {
                    // FindAll never returns null, so past the three checks the result is a
                    // collection, possibly empty, in source order.
                    return new ObservableCollection<ItcNotAvailableSumry>(a);
                }

            }
            set
            {
                if (Core.Job.GSTR2BData == null)
                    return;
                if (Core.Job.GSTR2BData.itc_not_avl == null)
                    return;
                if (Core.Job.GSTR2BData.itc_not_avl.sumry == null)
                    return;
               

                value = new ObservableCollection<ItcNotAvailableSumry>( Core.Job.GSTR2BData.itc_not_avl.sumry.FindAll(x => x.Heading == "B2B - Invoices (Amendment)" || x.Heading == "B2B - Debit notes (Amendment)" || x.Heading == "ISD - Invoices" || x.Heading == "ISD - Invoices (Amendment)"));
            }
        }
        #region DataGrid
        /// <summary>
        /// Grid source for the credit-not-available rows headed "B2B - Invoices (Amendment)". The
        /// null test and the Where each rebuild ItcNotAvailableSumryRecon, so one read filters the
        /// source twice. Exceptions are logged and returned as null.
        /// </summary>
        public IEnumerable<ItcNotAvailableSumry> B2BANotAvl
        {
            get
            {
                IEnumerable<ItcNotAvailableSumry> itms;
                if (ItcNotAvailableSumryRecon == null)
                {
                    return null;
                }
                try
                {
                    var tmp = ItcNotAvailableSumryRecon.Where(x => (x.Heading == "B2B - Invoices (Amendment)"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        // Enumerating tmp here runs the deferred heading test inside the try, so a
                        // failure during filtering still reaches the catch.
                        itms = new ObservableCollection<ItcNotAvailableSumry>(tmp);
                    }
                    return itms;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return null;
                }
            }
        }
        /// <summary>
        /// Same steps as B2BANotAvl for "B2B - Debit notes (Amendment)" rows: null for a missing
        /// chain or a caught exception, an empty collection when no row matches.
        /// </summary>
        public IEnumerable<ItcNotAvailableSumry> B2BDANotAvl
        {
            get
            {
                IEnumerable<ItcNotAvailableSumry> itms;
                if (ItcNotAvailableSumryRecon == null)
                {
                    return null;
                }
                try
                {
                    var tmp = ItcNotAvailableSumryRecon.Where(x => (x.Heading == "B2B - Debit notes (Amendment)"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        itms = new ObservableCollection<ItcNotAvailableSumry>(tmp);
                    }
                    return itms;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return null;
                }
            }
        }
        /// <summary>
        /// Same steps for "ISD - Invoices (Amendment)". Unlike ISDA in the available block, the
        /// copy enumerates tmp, so this reads the base collection twice, not three times.
        /// </summary>
        public IEnumerable<ItcNotAvailableSumry> ISDANotAvl
        {
            get
            {
                IEnumerable<ItcNotAvailableSumry> itms;
                if (ItcNotAvailableSumryRecon == null)
                {
                    return null;
                }
                try
                {
                    var tmp = ItcNotAvailableSumryRecon.Where(x => (x.Heading == "ISD - Invoices (Amendment)"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        itms = new ObservableCollection<ItcNotAvailableSumry>(tmp);
                    }
                    return itms;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return null;
                }
            }
        }

        /// <summary>
        /// The "B2B - Invoices" heading is kept by the source filter, so this yields an empty
        /// collection only when no such row exists.
        /// </summary>
        public IEnumerable<ItcNotAvailableSumry> B2BNotAvl
        {
            get
            {
                // Returns every row with this heading, not only the first, so it can list more
                // rows than the single row b2b_invNotAvlRecon draws records from.
                IEnumerable<ItcNotAvailableSumry> itms;
                if (ItcNotAvailableSumryRecon == null)
                {
                    return null;
                }
                try
                {
                    var tmp = ItcNotAvailableSumryRecon.Where(x => (x.Heading == "B2B - Invoices"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        itms = new ObservableCollection<ItcNotAvailableSumry>(tmp);
                    }
                    return itms;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return null;
                }
            }
        }

        /// <summary>
        /// The "B2B - Debit notes" heading is kept by the source filter, so the result is empty
        /// only when no such row exists.
        /// </summary>
        public IEnumerable<ItcNotAvailableSumry> B2BDNotAvl
        {
            get
            {
                IEnumerable<ItcNotAvailableSumry> itms;
                if (ItcNotAvailableSumryRecon == null)
                {
                    return null;
                }
                try
                {
                    // The heading is compared exactly, so the amended debit-note rows stay out of
                    // this grid and appear only in B2BDANotAvl.
                    var tmp = ItcNotAvailableSumryRecon.Where(x => (x.Heading == "B2B - Debit notes"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        itms = new ObservableCollection<ItcNotAvailableSumry>(tmp);
                    }
                    return itms;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return null;
                }

            }
        }



        /// <summary>
        /// Grid source for "ISD - Invoices" rows in the not-available block. Null for a missing
        /// chain or a caught exception, an empty collection when no row matches.
        /// </summary>
        public IEnumerable<ItcNotAvailableSumry> ISDNotAvl
        {
            get
            {
                IEnumerable<ItcNotAvailableSumry> itms;
                if (ItcNotAvailableSumryRecon == null)
                {
                    return null;
                }

                try
                {
                    var tmp = ItcNotAvailableSumryRecon.Where(x => (x.Heading == "ISD - Invoices"));
                    if (tmp == null)
                    {
                        return null;
                    }
                    else
                    {
                        itms = new ObservableCollection<ItcNotAvailableSumry>(tmp);
                    }
                    return itms;
                }
                catch (Exception ex)
                {
                    Logger.Error(ex.ToString());
                    return null;
                }
            }
        }
        #endregion
        #region b2b
        /// <summary>
        /// Lists the b2b_data records of the first not-available row headed "B2B - Invoices
        /// (Amendment)", one per distinct non-empty Ctin. Null means no base data; empty means no
        /// such row.
        /// </summary>
        public ObservableCollection<DocB2bData> b2b_invNotAvl
        {
            get
            {
                ObservableCollection<DocB2bData> b2b = new ObservableCollection<DocB2bData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry cdnr_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "B2B - Invoices (Amendment)");
                if (cdnr_doc == null)
                {
                    return b2b;
                }
                else
                {
                    // With b2b_data Ctin values "A", "A", "" the result holds one record, the
                    // first "A". Where throws if b2b_data is null, and no catch here stops it.
                    var tmp = cdnr_doc.b2b_data.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            b2b.Add(item);
                        }

                    }
                    return b2b;

                }
                
            }
        }
        /// <summary>
        /// The "B2B - Invoices" heading is kept by the source filter, so the empty collection is
        /// returned only when no such row exists.
        /// </summary>
        public ObservableCollection<DocB2bData> b2b_invNotAvlRecon
        {
            get
            {
                // Same steps as b2b_invNotAvl, against the unamended invoice heading.
                ObservableCollection<DocB2bData> b2b = new ObservableCollection<DocB2bData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry cdnr_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "B2B - Invoices");
                if (cdnr_doc == null)
                {
                    return b2b;
                }
                else
                {
                    // Records are reduced to one per party, so the count of this collection is the
                    // number of distinct Ctin values, not the number of invoices.
                    var tmp = cdnr_doc.b2b_data.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            b2b.Add(item);
                        }

                    }
                    return b2b;
                    
                }
            }
        }
        #endregion

        #region cdnr
        /// <summary>
        /// Lists the doc_data records of the first not-available "B2B - Debit notes (Amendment)"
        /// row, one per distinct non-empty Ctin.
        /// </summary>
        public ObservableCollection<DocCdnrData> cdnrNotAvl
        {
            get
            {
                ObservableCollection<DocCdnrData> cdnr = new ObservableCollection<DocCdnrData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry cdnr_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "B2B - Debit notes (Amendment)");
                if (cdnr_doc == null)
                {
                    return cdnr;
                }
                else
                {
                    // Empty and null Ctin are skipped before grouping, so they never form a group
                    // of their own.
                    var tmp = cdnr_doc.doc_data.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            cdnr.Add(item);
                        }

                    }
                    return cdnr;
                   
                }

            }
        }
        /// <summary>
        /// The lookup heading "B2B - Debit notes" is kept by the source filter, so the result is
        /// empty only when no such row exists.
        /// </summary>
        public ObservableCollection<DocCdnrData> cdnrNotAvlRecon
        {
            get
            {
                // Same steps as cdnrNotAvl, for the unamended debit-note heading.
                ObservableCollection<DocCdnrData> cdnr = new ObservableCollection<DocCdnrData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry cdnr_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "B2B - Debit notes");
                if (cdnr_doc == null)
                {
                    return cdnr;
                }
                else
                {
                    // Where throws if doc_data is null, and the exception reaches the caller.
                    var tmp = cdnr_doc.doc_data.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            cdnr.Add(item);
                        }

                    }
                    return cdnr;
                    
                }
            }
        }
        #endregion

        #region b2ba inv
        /// <summary>
        /// Lists the x_b2b records of the first not-available "B2B - Invoices (Amendment)" row, as
        /// DocB2baData, one per distinct non-empty Ctin.
        /// </summary>
        public ObservableCollection<DocB2baData> b2ba_notAvlInv
        {
            get
            {
                ObservableCollection<DocB2baData> b2b = new ObservableCollection<DocB2baData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry cdnr_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "B2B - Invoices (Amendment)");
                if (cdnr_doc == null)
                {
                    return b2b;
                }
                else
                {
                    // Records whose Ctin repeats are dropped after the first, so an amended
                    // invoice later in x_b2b for a party already seen is not listed.
                    var tmp = cdnr_doc.x_b2b.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            b2b.Add(item);
                        }

                    }
                    return b2b;
                   
                }
            }
        }
        /// <summary>
        /// Uses the same heading and x_b2b list as b2ba_notAvlInv, so both return equal contents in
        /// separate collections.
        /// </summary>
        public ObservableCollection<DocB2baData> b2ba_notAvlInvRecon
        {
            get
            {
                ObservableCollection<DocB2baData> b2b = new ObservableCollection<DocB2baData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry cdnr_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "B2B - Invoices (Amendment)");
                if (cdnr_doc == null)
                {
                    return b2b;
                }
                else
                {
                    var tmp = cdnr_doc.x_b2b.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            b2b.Add(item);
                        }

                    }
                    return b2b;
                   
                }
            }
        }

        #endregion

        #region cdnra
        /// <summary>
        /// Lists the x_doc records of the first not-available "B2B - Debit notes (Amendment)" row
        /// as DocCdnraData, one per distinct non-empty Ctin.
        /// </summary>
        public ObservableCollection<DocCdnraData> cdnraNotAvl
        {
            get
            {
                ObservableCollection<DocCdnraData> cdnr = new ObservableCollection<DocCdnraData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry cdnr_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "B2B - Debit notes (Amendment)");
                if (cdnr_doc == null)
                {
                    return cdnr;
                }
                else
                {
                    // For x_doc with Ctin "D", "E", "D", "E" the result is the first "D" and the
                    // first "E", in that order.
                    var tmp = cdnr_doc.x_doc.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            cdnr.Add(item);
                        }

                    }
                    return cdnr;
                   
                }
            }
        }
        /// <summary>
        /// The lookup heading "B2B - Debit notes" is kept by the source filter, so this is
        /// empty only when no such row exists.
        /// </summary>
        public ObservableCollection<DocCdnraData> cdnraNotAvlRecon
        {
            get
            {
                // Same steps as cdnraNotAvl, reading x_doc of the unamended debit-note row.
                ObservableCollection<DocCdnraData> cdnr = new ObservableCollection<DocCdnraData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry cdnr_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "B2B - Debit notes");
                if (cdnr_doc == null)
                {
                    return cdnr;
                }
                else
                {
                    // A null x_doc on that row makes Where throw, and the exception reaches the
                    // caller.
                    var tmp = cdnr_doc.x_doc.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            cdnr.Add(item);
                        }

                    }
                    return cdnr;
                    
                }
            }
        }
        #endregion

        #region isd inv
        /// <summary>
        /// Lists the docs records of the first not-available "ISD - Invoices (Amendment)" row as
        /// DocIsdData, one per distinct non-empty Ctin.
        /// </summary>
        public ObservableCollection<DocIsdData> isd_notAvlInv
        {
            get
            {
                ObservableCollection<DocIsdData> isd = new ObservableCollection<DocIsdData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry isd_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "ISD - Invoices (Amendment)");
                if (isd_doc == null)
                {
                    return isd;
                }
                else
                {
                    // If docs holds records only with blank Ctin, the result is empty, the same as
                    // when the heading is missing.
                    var tmp = isd_doc.docs.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            isd.Add(item);
                        }

                    }
                    return isd;
                   
                }

            }
        }
        public ObservableCollection<DocIsdData> isd_notAvlInvRecon
        {
            get
            {
                // Same steps as isd_notAvlInv, against the unamended ISD heading.
                ObservableCollection<DocIsdData> isd = new ObservableCollection<DocIsdData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry isd_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "ISD - Invoices");
                if (isd_doc == null)
                {
                    return isd;
                }
                else
                {
                    // Only the first record per Ctin is kept, so later records for the same
                    // distributor are hidden from this list.
                    var tmp = isd_doc.docs.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            isd.Add(item);
                        }

                    }
                    return isd;
                   
                }

            }
        }
        #endregion

        #region isda inv
        /// <summary>
        /// Lists the x_isd records of the first not-available "ISD - Invoices (Amendment)" row as
        /// DocIsdaData, one per distinct non-empty Ctin.
        /// </summary>
        public ObservableCollection<DocIsdaData> isda_notAvlInv
        {
            get
            {
                ObservableCollection<DocIsdaData> isd = new ObservableCollection<DocIsdaData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry isd_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "ISD - Invoices (Amendment)");
                if (isd_doc == null)
                {
                    return isd;
                }
                else
                {
                    // Where throws if x_isd is null. There is no catch, so the exception reaches
                    // the caller.
                    var tmp = isd_doc.x_isd.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            isd.Add(item);
                        }

                    }
                    return isd;
                   
                }
            }
        }
        public ObservableCollection<DocIsdaData> isda_notAvlInvRecon
        {
            get
            {
                // Reads x_isd from the unamended "ISD - Invoices" row rather than the amendment
                // row used by isda_notAvlInv.
                ObservableCollection<DocIsdaData> isd = new ObservableCollection<DocIsdaData>();
                if (this.ItcNotAvailableSumryRecon == null)
                    return null;
                ItcNotAvailableSumry isd_doc = this.ItcNotAvailableSumryRecon.FirstOrDefault(x => x.Heading == "ISD - Invoices");
                if (isd_doc == null)
                {
                    return isd;
                }
                else
                {
                    // For x_isd Ctin values "G", null, "G", "H" the result is the first "G" record
                    // and the "H" record.
                    var tmp = isd_doc.x_isd.Where(x => !string.IsNullOrEmpty(x.Ctin)).GroupBy(x => x.Ctin).Select(x => x.FirstOrDefault()).ToList();
                    if (tmp != null)
                    {
                        foreach (var item in tmp)
                        {
                            isd.Add(item);
                        }

                    }
                    return isd;
                    
                }

            }
        }
        #endregion

        #endregion
        #endregion
    }
}
