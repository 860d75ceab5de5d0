/*
 * Holds fixed code tables as static properties with public setters, built during type
 * initialization and then shared by every caller in the process. Each entry pairs a display Name
 * with a short Code string, and entries keep the order written here. Because the lists are mutable
 * and the setters are public, a caller that edits or replaces a table changes it for all readers.
 */
using System.Collections.Generic;

namespace EvviTo.Controls
{
    public static class Anx1List
    {

        public static IList<ListCodeItem> ActionFlagList { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "Delete", Code = "D" }
      };

        /// <summary>
        /// Codes are unique within this table but not across the class: "D" is Debit Note here and
        /// Delete in ActionFlagList, so a code only has meaning together with its list.
        /// </summary>
        public static IList<ListCodeItem> DocumentTypeList { get; set; } = new List<ListCodeItem>
            {
                new ListCodeItem() { Name = "Invoice", Code = "I" },
                new ListCodeItem() { Name = "Credit Note", Code = "C" },
                new ListCodeItem() { Name = "Debit Note", Code = "D" }
            };

        public static IList<ListCodeItem> ImpgDocumentTypeList { get; set; } = new List<ListCodeItem>
            {
                new ListCodeItem() { Name = "Bill of Entry", Code = "B" }
        };

        public static IList<ListCodeItem> GstinOrPANTypeList { get; set; } = new List<ListCodeItem>
            {
                new ListCodeItem() { Name = "GSTIN", Code = "G" },
                         new ListCodeItem() { Name = "PAN", Code = "P" }
            };

        public static IList<ListCodeItem> RevChargeSupplyTypeList { get; set; } = new List<ListCodeItem>
            {
                new ListCodeItem() { Name = "Inter-State", Code = "inter" },
                         new ListCodeItem() { Name = "Intra-State", Code = "intra" }

            };
       /// <summary>
       /// Each Name begins with its own Code and a hyphen, as in "3F-SezWithoutPayment" for "3F".
       /// </summary>
       public static IList<ListCodeItem> TableReferenceList { get; set; } = new List<ListCodeItem>
            {
                new ListCodeItem() { Name = "3E-SezWithPayment", Code = "3E" },
                         new ListCodeItem() { Name = "3F-SezWithoutPayment", Code = "3F" },
                         new ListCodeItem() { Name = "3G-DeemedExport", Code = "3G" }
            };
    }
}
