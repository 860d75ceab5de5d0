/*
 * Plain data holder for one summary-panel entry with auto-properties and no change notification,
 * so assignments after binding raise no PropertyChanged event.
 */
namespace EvviTo.Core
{
    public class SummaryPanelModel
    {
        public string SectionTitle { get; set; }

        public string Count { get; set; }

        public string SectionName { get; set; }

        public string PendingActionCount { get; set; }

        public string PendingUploadCount { get; set; }

        /// <summary>
        /// Each long value has a text counterpart. Nothing links the two, so both must be set.
        /// </summary>
        public long Value1 { get; set; }
        public string Value1Text { get; set; }
        public long Value2 { get; set; }
        public string Value2Text { get; set; }
        public long Value3 { get; set; }
        public string Value3Text { get; set; }
        public long Value4 { get; set; }
        public string Value4Text { get; set; }
    }
}
