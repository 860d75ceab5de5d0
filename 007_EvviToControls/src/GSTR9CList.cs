/*
 * Supplies static option lists, most of them plain strings and two of them Name/Code pairs, all
 * created at type initialization and exposed through public setters. In the string lists the text
 * itself is the only value an entry carries, so anything that matches a selection against these
 * lists depends on its exact spelling. Several lists hold alternative forms of a sentence
 * fragment, such as "I" and "We" or "have been" and "have not been".
 */
using System.Collections.Generic;

namespace EvviTo.Controls
{
    public static class GSTR9CList
    {
        /// <summary>
        /// Ten labels, RSN1 through RSN10, in numeric order; the trailing comma after the last item
        /// is allowed by the collection initializer and adds no entry.
        /// </summary>
        public static List<string> ReasonNoList
        {
            get; set;

        } = new List<string>()
        {
             "RSN1",
             "RSN2",
             "RSN3",
             "RSN4",
             "RSN5",
             "RSN6",
             "RSN7",
             "RSN8",
                "RSN9",
             "RSN10",
        };
        public static List<string> IWeList
        {
            get; set;

        } = new List<string>()
        {
             "I",
             "We"
        };

        public static List<string> AccountTypeList { get; set; } = new List<string>()
        {
            "profit and loss account",
            "income and expenditure account"
        };
        public static List<string> AuditTypeList { get; set; } = new List<string>()
        {
             "Institute of Chartered Accountants of India",
             "Institute of Cost Accountants of India",
             "Institute of Company Secretary of India",
             "Others",
        };
        public static List<string> DocumentStatusList { get; set; } = new List<string>()
        {
             "has maintained the books of accounts, records and documents",
             "has not maintained books of accounts/records/documents specified below",
        };
        public static List<string> HaveHaveNotList { get; set; } = new List<string>()
        {
             "have been",
              "have not been"
        };
        /// <summary>
        /// Plural and singular wordings of the same phrase ("were"/"was") come first in pairs,
        /// followed by one affirmative phrase, for five entries in all.
        /// </summary>
        public static List<string> InfoStateList { get; set; } = new List<string>()
        {
            "were not provided",
            "was not provided",
            "were partially provided",
            "was partially provided",
            "have obtained all"
        };

        public static List<string> InNotInAgreementList { get; set; } = new List<string>()
        {
            "in agreement",
            "not in agreement"
        };

        /// <summary>
        /// The Part B1 and Part B2 tables share code "2" for the same entry, but the observation
        /// entry is "5" in B1 and "4" in B2; each Name starts with its own code number.
        /// </summary>
        public static IList<ListCodeItem> QualificationTypePartB1List { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "2. List of Documents not maintained" , Code = "2"},
         new ListCodeItem() { Name = "3(a). observations/ comments / discrepancies / inconsistencies in accounts and records maintained" ,Code = "3(a)"},
         new ListCodeItem() { Name = "5.Observation/qualification in Form 9C", Code = "5"}
      };
        public static IList<ListCodeItem> QualificationTypePartB2List { get; set; } = new List<ListCodeItem>
      {
         new ListCodeItem() { Name = "2. List of Documents not maintained" , Code = "2"},
         new ListCodeItem() { Name = "4.Observation/qualification in Form 9C", Code = "4"}
      };

        public static List<string> DocUploadTypeList { get; set; } = new List<string>()
        {
            "Balance Sheet",
            "Profit and Loss Statements",
            "PAN",
            "AADHAR" ,
            "Otherdocument Details 1" ,
            "Otherdocument Details 2"
        };

    }
}
