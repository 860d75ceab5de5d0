/*
 * Holds one shared, replaceable GSTR2X list of three action flags (A, R, D), built once when the
 * class is first used.
 */
using System.Collections.Generic;

namespace EvviTo.Controls
{
    public static class GSTR2XList
    {
        public static IList<ListCodeItem> ActionFlag { get; set; } = new List<ListCodeItem>()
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
                Name = "Delete",
                Code = "D"
            }
        };
    }
}
