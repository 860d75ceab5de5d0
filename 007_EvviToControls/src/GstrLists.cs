/*
 * Gathers the largest set of static option tables: plain string lists, Name/Code string pairs, and
 * Name/numeric-Code pairs for reconciliation status. Each property has a public setter and a
 * mutable starting list built at type initialization, so all readers share one instance until
 * someone assigns a new one. Tables with equal content are still separate instances, so editing
 * ViewModeGSTR1List leaves ViewModeGSTR9List unchanged. A few properties are typed as IEnumerable,
 * which hides List members such as Add and Count from callers.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace EvviTo.Controls
{
    public static class GstrLists
    {
        public static List<string> ViewModeGSTR2XList { get; set; } = new List<string>()
        {
            "Download Data"
        };
        public static IList<ListCodeItem> AmendTypeList { get; set; } = new List<ListCodeItem>
         {
        new ListCodeItem() { Name = "GSTIN Amendment", Code = "G" },
         new ListCodeItem() { Name = "Value Amendment", Code = "A" }
         };
        /// <summary>
        /// Codes here are longer mnemonic strings rather than single letters; the two SEZ entries
        /// differ only by the "WO" in their codes.
        /// </summary>
        public static IList<ListCodeItem> InwardSupplyTypeList { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "B2B", Code = "B2B" },
        new ListCodeItem() { Name = "Deemed Export", Code = "DE" },
        new ListCodeItem() { Name = "SEZ With Payment", Code = "SEZWP" },
        new ListCodeItem() { Name = "SEZ Without Payment",Code = "SEZWOP" },
        new ListCodeItem() { Name = "Intra state supplies attracting igst", Code = "CBW" }
        };
        /// <summary>
        /// Holds the same A/R/P codes as the first three entries of Anx2List.ActionReceiverTypeList
        /// but lacks its "N" entry; ActionFlagAR2List further down keeps only A and R.
        /// </summary>
        public static IList<ListCodeItem> GSTR1AActionFlagList { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "Accept", Code="A" },
         new ListCodeItem() { Name = "Reject", Code="R" },
         new ListCodeItem() { Name = "Pending", Code="P" }
        };
        public static List<string> ViewModeGstr4AList { get; set; } = new List<string>()
        {
            "Auto Filled Data"
        };

        public static List<string> DueDateReminderList { get; set; } = new List<string>()
        {
            "Income Tax",
            "TDS",
            "GST"
        };
        /// <summary>
        /// Relative period labels; FY+1 comes last, after FY-2, so list order is not numeric order.
        /// </summary>
        public static List<string> AYFYList { get; set; } = new List<string>()
        {
            "FY",
            "FY-1",
            "FY-2",
            "FY+1"
        };
        public static List<string> ReturnFrequencyList { get; set; } = new List<string>()
        {
            "Monthly",
            "Quarterly",
            "Yearly"
        };
        /// <summary>
        /// Nineteen entries: three relative or NA markers, four quarters, then the twelve months
        /// running from Apr to MAR in that order.
        /// </summary>
        public static List<string> ReminderReturnPeriodList { get; set; } = new List<string>()
        {
            "M",
            "M-1",
            "NA",
            "Q1",
            "Q2",
            "Q3",
            "Q4",
            "Apr",
            "May",
            "Jun",
            "Jul",
            "Aug",
            "Sep",
            "Oct",
            "Nov",
            "Dec",
            "Jan",
            "Feb",
            "MAR"
        };
        /// <summary>
        /// Shares the twelve-month tail of ReminderReturnPeriodList but starts with M and M+1
        /// instead of M, M-1 and NA, so the same month sits at a different index: Apr is index 7
        /// there and index 2 here.
        /// </summary>
        public static List<string> ReminderDueMonthList { get; set; } = new List<string>()
        {
            "M",
            "M+1",
            "Apr",
            "May",
            "Jun",
            "Jul",
            "Aug",
            "Sep",
            "Oct",
            "Nov",
            "Dec",
            "Jan",
            "Feb",
            "MAR"
        };

        public static List<string> ViewModeGSTR1List { get; set; } = new List<string>()
        {
            "Saved Data",
            "Download Data"
        };

        public static List<string> IMSSUPReturnList { get; set; } = new List<string>()
        {
            "GSTR1",
            "GSTR1A"
        };
        public static List<string> ViewModeAnx2List { get; set; } = new List<string>()
        {
            "Auto Filled Data",
            "Download Final Data"
        };

        /// <summary>
        /// Seven distinct single-letter codes; several of the letters appear with the same Name in
        /// other tables of this class, such as A for Accept and R for Reject.
        /// </summary>
        public static IList<ListCodeItem> ActionFlagAMDRPUList { get; set; } = new List<ListCodeItem>
       {
        new ListCodeItem() { Name = "Modify", Code = "M" },
         new ListCodeItem() { Name = "Delete", Code = "D" },
         new ListCodeItem() { Name = "Accept", Code = "A" },
          new ListCodeItem() { Name = "Reject", Code = "R" },
          new ListCodeItem() { Name = "Pending", Code = "P" },
           new ListCodeItem() { Name = "Uploaded", Code = "U" },
           new ListCodeItem() { Name = "No Action", Code = "N" }
       };
        /// <summary>
        /// Numeric codes 1 to 4, whose meanings differ from those in Anx2ReconcilationStatusList:
        /// there 2 is PartialMatch rather than Mismatch and 4 is Mismatch rather than
        /// NotInGSTAutoFill, so a stored number must be read against the table it came from.
        /// </summary>
        public static IList<ListCodeByteItem> ReconcilationStatusList { get; set; } = new List<ListCodeByteItem>
        {
        new ListCodeByteItem() { Name = "Matched", Code = 1 },
         new ListCodeByteItem() { Name = "Mismatch", Code = 2 },
         new ListCodeByteItem() { Name = "NotInSavedData", Code = 3 },
          new ListCodeByteItem() { Name = "NotInGSTAutoFill", Code = 4 }
        };
        /// <summary>
        /// Six statuses numbered 1 to 6 with no gaps, running from ExactMatch at 1 to NotInGstr2B
        /// at 6.
        /// </summary>
        public static IList<ListCodeByteItem> Anx2ReconcilationStatusList { get; set; } = new List<ListCodeByteItem>
        {
            new ListCodeByteItem() { Name = "ExactMatch", Code = 1 },
            new ListCodeByteItem() { Name = "PartialMatch", Code = 2 },
            new ListCodeByteItem() { Name = "ProbableMatch", Code = 3 },
            new ListCodeByteItem() { Name = "Mismatch", Code = 4 },
            new ListCodeByteItem() { Name = "NotInPurchaseRegister", Code = 5 },
            new ListCodeByteItem() { Name = "NotInGstr2B", Code = 6 }
        };
        public static List<string> EcomTypeList { get; set; } = new List<string>()
        {
            "Ecom",
            "Non Ecom"
        };
        public static List<string> ViewModeGSTR2List { get; set; } = new List<string>()
        {
            "Saved Data",
            "Auto Filled Data",
            "Download Data"
        };
        public static IList<ListCodeItem> ActionFlagAR2List { get; set; } = new List<ListCodeItem>
       {
        new ListCodeItem() { Name = "Accept", Code = "A" },
         new ListCodeItem() { Name = "Reject", Code = "R" }
       };

        /// <summary>
        /// All three eligibility lists end with "None" but differ in length, so "None" is at index
        /// 3 here and at index 2 in IMPSEligibilityList and IMPGEligibilityList.
        /// </summary>
        public static List<string> B2BEligibilityList { get; set; } = new List<string>()
        {
         "Inputs",
         "Capital",
         "Input services",
         "None"
        };

        public static List<string> IMPSEligibilityList { get; set; } = new List<string>()
        {
         "Inputs",
         "Transfer to ISD",
         "None"
        };
        public static List<string> IMPGEligibilityList { get; set; } = new List<string>()
        {
         "Inputs",
         "Capital goods",
         "None"
        };

        /// <summary>
        /// Has the same name as Anx1List.DocumentTypeList but is a different table: it adds Bill of
        /// Entry, lists Debit before Credit and writes the Names without spaces, so the class name
        /// decides which table a caller gets.
        /// </summary>
        public static IList<ListCodeItem> DocumentTypeList { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "Invoice", Code = "I" },
        new ListCodeItem() { Name = "DebitNote", Code = "D" },
        new ListCodeItem() { Name = "CreditNote", Code = "C" },
        new ListCodeItem() { Name = "BillofEntry", Code = "B" }
        };

        public static IList<ListCodeItem> ExportTypeList { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "With Payment", Code = "WPAY" },
        new ListCodeItem() { Name = "Without Payment", Code = "WOPAY" },
        };

        /// <summary>
        /// Declared as IEnumerable, so callers see no indexer or Count and must enumerate; the
        /// setter also accepts any sequence, not only a List.
        /// </summary>
        public static IEnumerable<ListCodeItem> GoodsOrServiceOrCapitalList { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "Goods", Code = "G" },
        new ListCodeItem() { Name = "Services", Code = "S" },
        new ListCodeItem() { Name = "Capital", Code = "C" },
        new ListCodeItem() { Name = "None", Code = "N" }
        };
        public static IEnumerable<ListCodeItem> GoodsInputOrServiceOrCapitalList { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "GoodsInput", Code = "GI" },
        new ListCodeItem() { Name = "CapitalGood", Code = "CG" },
        new ListCodeItem() { Name = "Services", Code = "S" },
        };

        /// <summary>
        /// Each of the eight entries uses the same string for Name and Code.
        /// </summary>
        public static IEnumerable<ListCodeItem> InwardJobworkDescriptionList { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "EITCCLM", Code = "EITCCLM" },
        new ListCodeItem() { Name = "NRITCCN", Code = "NRITCCN" },
        new ListCodeItem() { Name = "SUPECOM", Code = "SUPECOM" },
        new ListCodeItem() { Name = "OREDMI", Code = "OREDMI" },
        new ListCodeItem() { Name = "OTNRWT", Code = "OTNRWT" },
        new ListCodeItem() { Name = "OTRAT", Code = "OTRAT" },
        new ListCodeItem() { Name = "OTANPS", Code = "OTANPS" },
        new ListCodeItem() { Name = "OTRP", Code = "OTRP" },
        };

        /// <summary>
        /// Codes are fixed strings rather than abbreviations of each Name; the UIN holders entry
        /// uses "P", so lookups should go through Code and not be derived from Name.
        /// </summary>
        public static IList<ListCodeItem> InterUnregisteredSupplierList { get; set; } = new List<ListCodeItem>
        {
        new ListCodeItem() { Name = "Supplies made to Unregistered Persons", Code = "UR" },
        new ListCodeItem() { Name = "Supplies made to Composition Taxable Persons", Code = "COM" },
        new ListCodeItem() { Name = "Supplies made to UIN holders", Code = "P" }
        };
        public static List<string> DocumentListType1 { get; set; } = new List<string>()
        {
        "Eligible",
        "Ineligible"
        };

        public static IList<ListCodeItem> NoteType1 { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "Credit", Code = "C" },
         new ListCodeItem() { Name = "Debit", Code = "D" }
      };
        /// <summary>
        /// IsdDocTypeforInvoice, IsdDocType and IsdDocTypeforCredit hold the same two Names with
        /// different Codes, so "ISD Credit note" resolves to ISDCN, ISDC or ISDCNUR depending on
        /// the table; Name is not a key across them.
        /// </summary>
        public static IList<ListCodeItem> IsdDocTypeforInvoice { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "ISD Invoice", Code = "ISD" },
         new ListCodeItem() { Name = "ISD Credit note", Code = "ISDCN" }
      };
        public static IList<ListCodeItem> IsdDocType { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "ISD Invoice", Code = "ISDI" },
         new ListCodeItem() { Name = "ISD Credit note", Code = "ISDC" }
      };
        public static IList<ListCodeItem> IsdDocTypeforCredit { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "ISD Invoice", Code = "ISDUR" },
         new ListCodeItem() { Name = "ISD Credit note", Code = "ISDCNUR" }
      };
        public static IList<ListCodeItem> TypeOfuser1 { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "Registerd" , Code = "R"},
         new ListCodeItem() { Name = "Unregisterd" ,Code = "UR"}
      };

        /// <summary>
        /// A one-entry table; it and GSTR8ActionFlagList hold the same Delete/"D" pair as separate
        /// instances.
        /// </summary>
        public static IList<ListCodeItem> ISDActionFlag { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "Delete" , Code = "D"  },
      };

        public static List<string> ViewModeGSTR9List { get; set; } = new List<string>()
        {
            "Saved Data",
            "Download Data"
        };

        public static IList<ListCodeItem> Gstr9ActionFlag { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "Delete" , Code = "D"  },
         new ListCodeItem() { Name = "Accept" , Code = "A"  },
         new ListCodeItem() { Name = "" , Code = ""  },
      };

        /// <summary>
        /// Adds New with code "N", which in other tables of this class stands for No Action.
        /// </summary>
        public static IList<ListCodeItem> GSTR7ActionFlagList { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "Delete" , Code = "D"  },
         new ListCodeItem() { Name = "New" , Code = "N"  },
      };
        public static IList<ListCodeItem> GSTR8ActionFlagList { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "Delete" , Code = "D"  },
      };



    }
    
}
