/*
 * Holds two shared IMS lookup lists, ActionFlag and ImpgActionFlag. Both have the same entries in
 * the same order but are separate objects, so editing one leaves the other unchanged.
 */
using System.Collections.Generic;

namespace EvviTo.Controls
{
    public static class IMSList
    {
        /// <summary>
        /// A, R, P, N, then an item with an empty Name and Code. The N entry is named NoAction,
        /// without a space, unlike "No Action" in GSTR1.
        /// </summary>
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
                Name = "Pending",
                Code = "P"
            },
            new ListCodeItem
            {
                Name = "NoAction",
                Code = "N"
            },
             new ListCodeItem
            {
                Name = "",
                Code = ""
            }
        };

        public static IList<ListCodeItem> ImpgActionFlag { get; set; } = new List<ListCodeItem>()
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
                Name = "NoAction",
                Code = "N"
            },
             new ListCodeItem
            {
                Name = "",
                Code = ""
            }
        };
    }
}
