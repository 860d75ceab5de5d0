/*
 * Holds GSTR4 lookup tables: action flags, an invoice type, supply types and reason codes. Static
 * initializers build each one once. Any caller can edit or replace them through the public
 * members, and every user of the class sees the change.
 */
using System.Collections.Generic;

namespace EvviTo.Controls
{
    public static class GSTR4List
    {
        /// <summary>
        /// Two items: Delete, then an item whose Name and Code are both empty strings. A lookup by
        /// an empty Code therefore finds an entry here instead of none.
        /// </summary>
        public static IList<ListCodeItem> ActionFlagList { get; set; } = new List<ListCodeItem>()
        {
             new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            },
              new ListCodeItem
            {
                Name = "",
                Code = ""
            }
        };

        /// <summary>
        /// A, R, P, M, D, with the same codes and order as GSTR2List.RenconciliationActionFlag.
        /// </summary>
        public static IList<ListCodeItem> B2BActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Accept",
                Code = "A"
            },
            new ListCodeItem
            {
                Name = "Reject",
                Code = "R"
            },
            new ListCodeItem
            {
                Name = "Pending",
                Code = "P"
            },
            new ListCodeItem
            {
                Name = "Modify",
                Code = "M"
            },
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            }
        };

        /// <summary>
        /// Only M then D. IMPSActionFlag below holds the same two items in its own list.
        /// </summary>
        public static IList<ListCodeItem> B2BURActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Modify",
                Code = "M"
            },
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            }
        };

        public static IList<ListCodeItem> IMPSActionFlag { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Modify",
                Code = "M"
            },
            new ListCodeItem
            {
                Name = "Delete",
                Code = "D"
            }
        };

        /// <summary>
        /// A single entry, R, named Regular rather than Regular B2B Invoices as in the other
        /// classes.
        /// </summary>
        public static IList<ListCodeItem> B2BInvoiceType { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Regular",
                Code = "R"
            }
        };

        public static List<string> CDNURInwardSupplyType { get; set; } = new List<string>()
        {
            "B2BUR",
            "IMPS"
        };


        /// <summary>
        /// Codes are zero-padded two-digit strings from 01 to 07, so they sort in order as text.
        /// They must be compared as strings: "1" does not match "01".
        /// </summary>
        public static IList<ListCodeItem> CDNReasonList { get; set; } = new List<ListCodeItem>()
        {
            new ListCodeItem
            {
                Name = "Sales Return",
                Code = "01"
            },
            new ListCodeItem
            {
                Name = "Post Sale Discount",
                Code = "02"
            },
            new ListCodeItem
            {
                Name = "Deficiency in services",
                Code = "03"
            },
             new ListCodeItem
            {
                Name = "Correction in Invoice",
                Code = "04"
            },
             new ListCodeItem
            {
                Name = "Change in POS",
                Code = "05"
            },
             new ListCodeItem
            {
                Name = "Finalization of Provisional assessment",
                Code = "06"
            },
             new ListCodeItem
            {
                Name = "Others",
                Code = "07"
            }
        };
    }
}
