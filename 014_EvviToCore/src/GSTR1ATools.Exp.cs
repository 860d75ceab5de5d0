namespace EvviTo.Core
{
    public static partial class GSTR1ATools
    {
        /// <summary>
        /// Builds the export panel of GSTR-1A. GSTR-1A keeps its exports in the same Gstr1 model
        /// and panel as GSTR-1, so the GSTR-1 rules apply unchanged: blank rows skipped, distinct
        /// invoices counted, rows flagged "R" or "D" left out unless IncludeRejectedDeletedRecord.
        /// </summary>
        public static GSTRSummaryPanelModel GetExpSummary(Gstr1 gstr1A, bool IncludeRejectedDeletedRecord = false)
        {
            return GSTR1Tools.GetExpSummary(gstr1A, IncludeRejectedDeletedRecord);
        }
    }
}
