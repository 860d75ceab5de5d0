/*
 * Provides three static, publicly settable Name/Code tables that are built once at type
 * initialization. The tables are shared and mutable, so every reader sees any change made through
 * them.
 */
using System;
using System.Collections.Generic;

namespace EvviTo.Controls
{
    public static class Anx2List
    {
        public static IList<ListCodeItem> ActionReceiverTypeList { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "Accept", Code = "A" },
         new ListCodeItem() { Name = "Reject", Code = "R" },
        new ListCodeItem() { Name = "Pending", Code = "P" },
        new ListCodeItem() { Name = "No Action", Code = "N" }
        };
        public static IList<ListCodeItem> DocumentType1List { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "Invoice", Code = "I" },
         new ListCodeItem() { Name = "Credit Note", Code = "C" },
          new ListCodeItem() { Name = "Debit Note", Code = "D" }
        };
        /// <summary>
        /// Name and Code are the same string in both entries, so either property gives the same
        /// value.
        /// </summary>
        public static IList<ListCodeItem> ReturnStatusList { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "F", Code = "F" },
         new ListCodeItem() { Name = "NF", Code = "NF" }
        };
    }
}
