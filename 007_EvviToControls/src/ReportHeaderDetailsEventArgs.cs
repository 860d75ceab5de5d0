/*
 * Event data carrying a report heading and the taxpayer's GSTIN, name and trade name.
 */
using System;

namespace EvviTo.Controls
{
    public class ReportHeaderDetailsEventArgs : EventArgs
    {
        public string ReportHeading { get; set; }
        public string GSTIN { get; set; }
        public string TaxpayerName { get; set; }
        public string TradeName { get; set; }
    }
}
