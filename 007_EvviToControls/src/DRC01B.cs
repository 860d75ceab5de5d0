/*
 * Two static, publicly settable code tables that pair display Names with Codes; in ActionFlag the
 * first entry uses "NA" as both Name and Code, while Delete maps to "D".
 */
using System.Collections.Generic;

namespace EvviTo.Controls
{
    public static class DRC01B
    {
        public static IList<ListCodeItem> ActionFlag { get; set; } = new List<ListCodeItem>
      {
        new ListCodeItem() { Name = "NA", Code = "NA" },
         new ListCodeItem() { Name = "Delete", Code = "D" }
         };
        public static IList<ListCodeItem> ComplianceStatusFlag { get; set; } = new List<ListCodeItem>
      {
        new ListCodeItem() { Name = "Completed", Code = "CMPLT" },
        new ListCodeItem() { Name = "Pending", Code = "PEN" }
      };
    }
}
