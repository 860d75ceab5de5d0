/*
 * Two static, publicly settable Name/Code tables; goods types use short alphanumeric codes ("7b",
 * "8b") and transaction natures use two-letter codes, each list kept in the order shown.
 */
using System.Collections.Generic;
using System.Linq;

namespace EvviTo.Controls
{
    public static class Itc04Lists
    {
        public static IList<ListCodeItem> GoodsTypeLists { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "Capital Goods", Code = "7b" },
        new ListCodeItem() { Name = "Inputs", Code = "8b" }
        };
        public static IList<ListCodeItem> NatureofTransactionLists { get; set; } = new List<ListCodeItem>
      {
        new ListCodeItem() { Name = "Goods Received back from JW", Code = "RB" },
        new ListCodeItem() { Name = "Goods Sent out to another JW", Code = "SA" },
         new ListCodeItem() { Name = "Goods Supplied from JW", Code = "SF" }
      };
    }
}
