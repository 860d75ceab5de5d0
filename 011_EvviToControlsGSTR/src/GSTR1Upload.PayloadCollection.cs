/*
 * Loads the GSTR1 screen data in a fixed order. For one chosen return section, it also fills the
 * GSTR1 JSON object from the control's data source and records one payload figure for that
 * section. GetPayloadCollection dispatches on the section type to one Handle method. That method
 * runs one or more GSTR1Tools Assign calls on thread-pool tasks, blocks for each result, sums the
 * returned counts and appends a single GetPayloadPercent value to the collection it was given. All
 * handlers share this._DataSource, the jGSTR1 object passed in, and the CurrentProcessRecords
 * field, which every Assign call receives by ref. Each task is waited on before the next one
 * starts, so the Assign calls run one after another and never overlap.
 */
namespace EvviTo.Controls.GSTR
{
    using Syncfusion.Data;
    using Syncfusion.Data.Extensions;
    using Syncfusion.UI.Xaml.Grid;
    using Syncfusion.UI.Xaml.ScrollAxis;
    using Syncfusion.Windows.Tools.Controls;
    using System;
    using System.Collections.ObjectModel;
    using System.IO.Compression;
    using System.Threading.Tasks;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Controls.Primitives;
    using EvviTo.Controls;
    using EvviTo.Core;
    using static EvviTo.Core.Gstr1;
    using EvviTo.JsonModels;
    
    /// <summary>
    /// Interaction logic for Gstr1Upload.xaml
    /// </summary>
    public partial class GSTR1Upload : ApiUCBase
    {
        /// <summary>
        /// Load the data
        /// </summary>
        /// <returns>Task</returns>
        protected async void LoadData()
        {
            // One try block covers all the loads, so an exception thrown synchronously by any step
            // is logged and skips the steps after it. The body has no await, so it runs to
            // completion on the calling thread before LoadData returns.
            try
            {
                // Each Begin event is raised just before its matching load, with null as the event
                // args. The ?. operator skips the raise when no handler is attached.
                LoadDataBegin?.Invoke(this, null);
                this.LoadGSTR1Data();
                // This event fires only after LoadGSTR1Data has returned, so the return-status
                // phase never starts before the GSTR1 load finishes.
                this.LoadReturnStatusDataBegin?.Invoke(this, null);
                this.LoadReturnStatusData();
                // Token details are loaded only when IsCorporateVersion is true, and always last
                // in the sequence.
                if (IsCorporateVersion)
                {
                    this.LoadTokenDetailsData();
                }
            }
            catch (Exception exp)
            {
                // The exception is logged and not rethrown, so the caller receives no signal that
                // a load step failed.
                Logger.Error(exp);
            }
        }
        
        /// <summary>
        /// Apply payload record limit
        /// </summary>
        /// <param name="jGSTR1">GSTR1 json</param>
        /// <param name="jsonString">json string</param>
        /// <param name="payloadRecordLimit">payload record limit</param>
        /// <param name="recordLimit">GSTR1 Max payload limit</param>
        /// <param name="gstrType">GSTR1 Type</param>
        /// <returns>collection of percentage</returns>
        private Collection<int?> GetPayloadCollection(Gstr1Json jGSTR1, string jsonString, int payloadRecordLimit, int recordLimit, Gstr1ReturnType gstrType)
        {
            // Each handler below appends exactly one value. The result therefore holds one entry
            // when a handler runs, and is empty when a Count guard fails or the type reaches
            // default.
            Collection<int?> collection = new Collection<int?>();
            // Integer division truncates: a recordLimit of 1001 gives 500, 1 gives 0, and 0 gives
            // 0.
            int halfRecordLimit = recordLimit / 2;

            // Exactly one case runs per call, so only one section type is handled each time. For
            // the guarded cases, the section list must already be non-null, because its Count is
            // read before any handler runs.
            switch (gstrType)
            {
                case Gstr1ReturnType.B2B:
                    // A section with no entries is skipped entirely. For example, a b2b.Count of 0
                    // makes no Assign call and returns an empty collection.
                    if (jGSTR1.b2b.Count > 0)
                    {
                        // halfRecordLimit is passed by ref, but every handler here only reads it
                        // and passes it on by value to GetPayloadPercent. Its value after the call
                        // therefore equals recordLimit / 2.
                        HandleB2BRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.B2BA:
                    if (jGSTR1.b2ba.Count > 0)
                    {
                        HandleB2BARecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.B2CL:
                    if (jGSTR1.b2cl.Count > 0)
                    {
                        HandleB2CLRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.B2CLA:
                    if (jGSTR1.b2cla.Count > 0)
                    {
                        HandleB2CLARecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.B2CS:
                    if (jGSTR1.b2cs.Count > 0)
                    {
                        HandleB2CSRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.B2CSA:
                    if (jGSTR1.b2csa.Count > 0)
                    {
                        HandleB2CSARecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.Nil:
                    // The Nil guard reads the inv list inside nil, so both nil and nil.inv must be
                    // non-null.
                    if (jGSTR1.nil.inv.Count > 0)
                    {
                        HandleNilRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.Exp:
                    if (jGSTR1.exp.Count > 0)
                    {
                        HandleExportRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.Expa:
                    if (jGSTR1.expa.Count > 0)
                    {
                        HandleExportAmendmentRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.AT:
                    if (jGSTR1.at.Count > 0)
                    {
                        HandleTaxLiabilityRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.Ata:
                    if (jGSTR1.ata.Count > 0)
                    {
                        HandleTaxLiability2Records(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.Txpd:
                    if (jGSTR1.txpd.Count > 0)
                    {
                        HandleTaxPaidRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.Txpda:
                    if (jGSTR1.txpda.Count > 0)
                    {
                        HandleTaxPaidAmendmentRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.HSN:
                    // The HSN guard reads hsn.data rather than a top-level list, so hsn must be
                    // non-null.
                    if (jGSTR1.hsn.data.Count > 0)
                    {
                        HandleHsnRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.Cdnr:
                    if (jGSTR1.cdnr.Count > 0)
                    {
                        HandleCdnrRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.Cdnra:
                    if (jGSTR1.cdnra.Count > 0)
                    {
                        HandleCdnraRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.Cdnur:
                    if (jGSTR1.cdnur.Count > 0)
                    {
                        HandleCdnurRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.Cdnura:
                    if (jGSTR1.cdnura.Count > 0)
                    {
                        HandleCdnuraRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                case Gstr1ReturnType.DocIssue:
                    // The document-issue guard reads doc_issue.doc_det, so doc_issue must be
                    // non-null.
                    if (jGSTR1.doc_issue.doc_det.Count > 0)
                    {
                        HandleDocIssueRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    }

                    break;
                // The four supplier and e-commerce cases have no Count guard. Their handlers run
                // even when there is nothing to assign and add an entry whenever they finish
                // without an exception, so for these types the returned collection has one
                // element.
                case Gstr1ReturnType.SupEcoDetail:
                    HandleSupEcoDetailRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    break;
                case Gstr1ReturnType.SupEcoaDetail:
                    HandleSupEcoaDetailRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    break;
                case Gstr1ReturnType.EcomDetail:
                    HandleEcomDetailRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    break;
                case Gstr1ReturnType.EcomaDetail:
                    HandleEcomaDetailRecords(jGSTR1, collection, payloadRecordLimit, ref halfRecordLimit);
                    break;
                // An unmatched type adds nothing, and the empty collection is returned.
                default:
                    break;
            }

            // Returned even when empty; this method never returns null.
            return collection;
        }

        /// <summary>
        /// Handle B2B records
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">payload record limit</param>
        /// <param name="halfRecordLimit">half record limit</param>
        private void HandleB2BRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // invCount starts at zero and receives the single Assign result, so the count handed
            // to GetPayloadPercent equals that result.
            int invCount = 0;
            // The Assign call runs on a thread-pool task with this._DataSource, jGSTR1 and
            // payloadRecordLimit. It takes the CurrentProcessRecords field by ref, so any change
            // it makes lands on that field of this control, not on a copy.
            Task<int> taskB2B = Task<int>.Factory.StartNew(() =>
            { return GSTR1Tools.AssignB2BtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // Reading Result blocks the calling thread until the task finishes, so the work is
            // effectively synchronous. An exception inside the Assign call surfaces here wrapped
            // in an AggregateException and leaves the method before anything is added.
            invCount += taskB2B.Result;
            // By this point the task has already completed, so Wait returns at once instead of
            // waiting up to one second.
            taskB2B.Wait(1000);
            // GetPayloadPercent sees the collection before this entry is added. When reached from
            // GetPayloadCollection, the collection is still empty at that moment.
            collection.Add(GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle B2B amendment records
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">payload record limit</param>
        /// <param name="halfRecordLimit">half record limit</param>
        private void HandleB2BARecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // Follows the same steps as the B2B handler, but with the B2BA Assign helper.
            int invCount = 0;
            // The lambda captures this, which is what lets it pass the CurrentProcessRecords field
            // by ref. The ref parameter halfRecordLimit could not be captured this way, and the
            // lambda does not use it.
            Task<int> taskB2BA = Task<int>.Factory.StartNew(() =>
             { return GSTR1Tools.AssignB2BAtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // The returned count is the only argument here that depends on the data. For example,
            // a result of 120 sends 120 as GetPayloadPercent's count argument, with both limits
            // unchanged.
            invCount += taskB2BA.Result;
            taskB2BA.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle B2CL Records
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">payload record limit</param>
        /// <param name="halfRecordLimit">half record limit</param>
        private void HandleB2CLRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // B2CL records are handled with the same single-task pattern.
            int invCount = 0;
            Task<int> taskB2CL = Task<int>.Factory.StartNew(() =>
            { return GSTR1Tools.AssignB2CLtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskB2CL.Result;
            // The task already ended when Result returned, so this Wait does not delay the call.
            taskB2CL.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle B2CLA record
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">payload record limit</param>
        /// <param name="halfRecordLimit">half record limit</param>
        private void HandleB2CLARecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // B2CLA follows the B2CL steps, using the amendment helper.
            int invCount = 0;
            Task<int> taskB2CLA = Task<int>.Factory.StartNew(() =>
            { return GSTR1Tools.AssignB2CLAtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // Blocking on Result keeps this call in step with the caller, so GetPayloadCollection
            // returns only after the Assign work is done.
            invCount += taskB2CLA.Result;
            taskB2CLA.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle B2CS Records
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleB2CSRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // B2CS records are handled with one task and one appended value.
            int invCount = 0;
            Task<int> taskB2CS = Task<int>.Factory.StartNew(() =>
            { return GSTR1Tools.AssignB2CStoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskB2CS.Result;
            taskB2CS.Wait(1000);
            // A single entry is appended, computed from the B2CS count alone.
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        ///  Handle B2CSA record
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleB2CSARecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // B2CSA uses the same steps, with the B2CSA helper.
            int invCount = 0;
            Task<int> taskB2CSA = Task<int>.Factory.StartNew(() =>
            { return GSTR1Tools.AssignB2CSAtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // Any exception from AssignB2CSAtoJson is rethrown from Result, so nothing is added
            // for a failed run.
            invCount += taskB2CSA.Result;
            taskB2CSA.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle nil record
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleNilRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // Nil records are only reached when nil.inv has at least one entry, because of the
            // guard in GetPayloadCollection.
            int invCount = 0;
            Task<int> taskNil = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignNiltoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskNil.Result;
            taskNil.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle Export record
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleExportRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // Export records are assigned with AssignExptoJson in a single blocking task.
            int invCount = 0;
            Task<int> taskEXP = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignExptoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // The export count returned here becomes the count argument of GetPayloadPercent.
            invCount += taskEXP.Result;
            taskEXP.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle Export Amendment record
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleExportAmendmentRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // Export amendment records use AssignExpatoJson with the same arguments.
            int invCount = 0;
            Task<int> taskEXPA = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignExpatoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // Result blocks until AssignExpatoJson is done, so CurrentProcessRecords is final
            // before GetPayloadPercent is called.
            invCount += taskEXPA.Result;
            taskEXPA.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle Tax Liability record
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleTaxLiabilityRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // AT records go through AssignATtoJson; the local task name is spelled as it stands.
            int invCount = 0;
            Task<int> taskTaxLaibility = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignATtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // invCount takes the AT result directly, since only one Assign call runs in this
            // handler.
            invCount += taskTaxLaibility.Result;
            taskTaxLaibility.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle Tax Liability Amendment record
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleTaxLiability2Records(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // ATA records go through AssignATAtoJson, in the same single-call pattern.
            int invCount = 0;
            Task<int> taskTaxLaibility2 = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignATAtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // Blocking here means the ATA assignment is never running when the appended value is
            // computed.
            invCount += taskTaxLaibility2.Result;
            taskTaxLaibility2.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle Tax Paid
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleTaxPaidRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // Tax-paid records go through AssignTaxPaidtoJson.
            int invCount = 0;
            Task<int> taskTaxPaid = Task<int>.Factory.StartNew(() =>
            { return GSTR1Tools.AssignTaxPaidtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // The count from AssignTaxPaidtoJson is the only value that changes the appended entry
            // between runs with equal limits.
            invCount += taskTaxPaid.Result;
            taskTaxPaid.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle Tax Paid Amendment
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleTaxPaidAmendmentRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // Tax-paid amendment records go through the helper named AssignTaxPaidAmedmenttoJson,
            // spelled as it stands.
            int invCount = 0;
            Task<int> taskTaxPaidAmendment = Task<int>.Factory.StartNew(() =>
               { return GSTR1Tools.AssignTaxPaidAmedmenttoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // Result waits for the amendment assignment before the count is used.
            invCount += taskTaxPaidAmendment.Result;
            taskTaxPaidAmendment.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }


        /// <summary>
        /// Handle HSN record
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleHsnRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // HSN records are reached only when hsn.data is non-empty.
            int invCount = 0;
            // Unlike the other Assign calls, AssignHsnSactoJson receives an extra true argument
            // after payloadRecordLimit.
            Task<int> taskHSN = Task<int>.Factory.StartNew(() =>
            { return GSTR1Tools.AssignHsnSactoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit, true); });
            invCount += taskHSN.Result;
            taskHSN.Wait(1000);
            // One entry is appended for the HSN section, using the HSN count.
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle CDNR Records
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleCdnrRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // CDNR records go through AssignCdnrtoJson.
            int invCount = 0;
            Task<int> taskCDNR = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignCdnrtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // The CDNR count is read only after the task completes, because Result blocks.
            invCount += taskCDNR.Result;
            taskCDNR.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle CDNR Amendment records
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleCdnraRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // CDNRA records go through AssignCdnratoJson with the same arguments.
            int invCount = 0;
            Task<int> taskCDNRA = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignCdnratoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // An exception in the CDNRA assignment surfaces here and stops the method before the
            // Add.
            invCount += taskCDNRA.Result;
            taskCDNRA.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle CDNUR records
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleCdnurRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // CDNUR records go through AssignCdnUrtoJson.
            int invCount = 0;
            Task<int> taskCDNUR = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignCdnUrtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // The CDNUR count is taken as is; no other section contributes to it.
            invCount += taskCDNUR.Result;
            taskCDNUR.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle CDNUR Amendment records
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleCdnuraRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // CDNURA records go through AssignCdnUrAtoJson.
            int invCount = 0;
            Task<int> taskCDNURA = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignCdnUrAtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // Blocking on Result keeps the CDNURA assignment finished before the appended value is
            // computed.
            invCount += taskCDNURA.Result;
            taskCDNURA.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle Doc issue
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleDocIssueRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // Document-issue records go through the helper named AsignDocIssuedToJson, spelled as
            // it stands.
            int invCount = 0;
            Task<int> taskDocIssue = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AsignDocIssuedToJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // The count returned for doc_issue.doc_det is what GetPayloadPercent receives.
            invCount += taskDocIssue.Result;
            taskDocIssue.Wait(1000);
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle sup eco detail record
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleSupEcoDetailRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // This handler combines two Assign calls, and invCount accumulates both of their
            // results.
            int invCount = 0;
            // The AssignSupecoSec52ToJson task must finish before the next one starts, because
            // Result blocks in between. Both calls take the same ref to CurrentProcessRecords, so
            // the second starts from whatever value the first leaves in that field.
            Task<int> taskSupEcoDetail = Task<int>.Factory.StartNew(() =>
          { return GSTR1Tools.AssignSupecoSec52ToJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskSupEcoDetail.Result;
            taskSupEcoDetail.Wait(1000);

            // The second call starts only after the first has returned, so the two never touch
            // jGSTR1 or CurrentProcessRecords at the same time.
            Task<int> taskSupEco9Of5Detail = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignSupecoSec9Of5ToJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // Adds to the first count; for example, 40 from the first call and 15 from this one
            // give 55.
            invCount += taskSupEco9Of5Detail.Result;
            taskSupEco9Of5Detail.Wait(1000);
            // A single entry covers both calls together, not one entry per call.
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle sup eco detail amendment record
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleSupEcoaDetailRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // This is the amendment counterpart of the previous handler, again with two sequential
            // calls summed into invCount.
            int invCount = 0;
            // The AssignSupecoASec52ToJson task runs first, and its result is read before the next
            // task is created.
            Task<int> taskSupEcoaDetail = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignSupecoASec52ToJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskSupEcoaDetail.Result;
            taskSupEcoaDetail.Wait(1000);

            // AssignSupecoASec9Of5ToJson starts only after the first call has completed, and it
            // shares the same CurrentProcessRecords field.
            Task<int> taskSupEcoa9Of5Detail = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignSupecoASec9Of5ToJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            // The two amendment counts are summed; for example, 0 and 7 give 7, so an empty first
            // part does not zero the total.
            invCount += taskSupEcoa9Of5Detail.Result;
            taskSupEcoa9Of5Detail.Wait(1000);
            // One combined entry is appended for both amendment parts.
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle Ecom Detail records
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleEcomDetailRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // Four Assign calls run in a fixed order (B2B, B2C, URP2B, URP2C), and their counts
            // are summed.
            int invCount = 0;
            // Each task is awaited through Result before the next is created, so the four calls
            // run strictly one after another on the pool.
            Task<int> taskEcomB2bDetail = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignEcomB2BtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskEcomB2bDetail.Result;
            taskEcomB2bDetail.Wait(1000);

            // This call starts after the B2B part has returned and sees any CurrentProcessRecords
            // change that part made.
            Task<int> taskEcomB2cDetail = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignEcomB2CtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskEcomB2cDetail.Result;
            taskEcomB2cDetail.Wait(1000);

            // The URP2B part runs third and adds its count to the running total.
            Task<int> taskEcomURP2BDetail = Task<int>.Factory.StartNew(() =>
          { return GSTR1Tools.AssignEcomURP2BtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskEcomURP2BDetail.Result;
            taskEcomURP2BDetail.Wait(1000);

            // The URP2C part runs last, completing the sum.
            Task<int> taskEcomURP2CDetail = Task<int>.Factory.StartNew(() =>
          { return GSTR1Tools.AssignEcomURP2CtoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskEcomURP2CDetail.Result;
            taskEcomURP2CDetail.Wait(1000);

            // The summed count goes into one entry; for example, results of 3, 0, 5 and 2 pass 10
            // to GetPayloadPercent.
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }

        /// <summary>
        /// Handle Ecom Detail amendment records
        /// </summary>
        /// <param name="jGSTR1">GSTR1 Json</param>
        /// <param name="collection">collection of records</param>
        /// <param name="payloadRecordLimit">Payload record limit</param>
        /// <param name="halfRecordLimit">Half record limit</param>
        private void HandleEcomaDetailRecords(Gstr1Json jGSTR1, Collection<int?> collection, int payloadRecordLimit, ref int halfRecordLimit)
        {
            // This is the amendment counterpart of the previous handler: the same four-part order,
            // using the Ecoma helpers.
            int invCount = 0;
            // The first amendment call is awaited before any other task is created, keeping the
            // calls sequential.
            Task<int> taskEcomB2bDetail = Task<int>.Factory.StartNew(() =>
            { return GSTR1Tools.AssignEcomaB2BatoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskEcomB2bDetail.Result;
            taskEcomB2bDetail.Wait(1000);

            // The B2C amendment part runs second and adds to invCount.
            Task<int> taskEcomB2cDetail = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignEcomaB2CatoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskEcomB2cDetail.Result;
            taskEcomB2cDetail.Wait(1000);

            // The URP2B amendment part runs third, starting from the CurrentProcessRecords value
            // the earlier parts left.
            Task<int> taskEcomURP2BDetail = Task<int>.Factory.StartNew(() =>
          { return GSTR1Tools.AssignEcomaURP2BatoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskEcomURP2BDetail.Result;
            taskEcomURP2BDetail.Wait(1000);

            // The URP2C amendment part runs last; an exception here still stops the method before
            // the Add.
            Task<int> taskEcomURP2CDetail = Task<int>.Factory.StartNew(() =>
           { return GSTR1Tools.AssignEcomaURP2CatoJson(this._DataSource, jGSTR1, ref this.CurrentProcessRecords, payloadRecordLimit); });
            invCount += taskEcomURP2CDetail.Result;
            taskEcomURP2CDetail.Wait(1000);

            // One entry is appended for all four amendment parts combined.
            collection.Add(this.GetPayloadPercent(collection, payloadRecordLimit, invCount, halfRecordLimit));
        }
    }
}
