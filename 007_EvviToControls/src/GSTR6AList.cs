/*
 * Holds shared, replaceable GSTR6A lookup lists: invoice types, note types and a one-entry
 * view-mode list. All are built once, when the class is first used.
 */
using System.Collections.Generic;

namespace EvviTo.Controls
{
    public static class GSTR6AList
    {

        /// <summary>
        /// Same codes and names as GSTR2List.B2BInvoiceType, but a separate list instance.
        /// </summary>
        public static IList<ListCodeItem> B2BInvoiceType { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Regular B2B Invoices",
                Code = "R"
            },
            new ListCodeItem
            {
                Name = "Deemed Exports",
                Code = "DE"
            },
            new ListCodeItem
            {
                Name = "SEZ Exports with payment",
                Code = "SEWP"
            },
            new ListCodeItem
            {
                Name = "SEZ exports without payment",
                Code = "SEWOP"
            },
            new ListCodeItem
            {
                Name = "Intra state supplies attracting igst",
                Code = "CBW"
            }
        };

        public static IList<ListCodeItem> NoteType { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Credit",
                Code = "C"
            },
            new ListCodeItem
            {
                Name = "Debit",
                Code = "D"
            },
            new ListCodeItem
            {
                Name = "Refund Voucher",
                Code = "R"
            }
        };

        /// <summary>
        /// One fixed string, so the list offers a single choice.
        /// </summary>
        public static List<string> ViewModeGstr6AList { get; set; } = new List<string>()
        {
            "Auto Filled Data"
        };
    }
}
