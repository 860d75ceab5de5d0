/*
 * Carries a list of filed-return records, each made of string fields plus one DateTime, dof.
 */
using System;
using System.Collections.Generic;

namespace EvviTo.JsonModels
{
    public class EFiledReturn
    {
        public class ReturnFiledDetails
        {
            public string arn { get; set; }
            public string ret_prd { get; set; }
            public string mof { get; set; }
            /// <summary>
            /// This property is non-nullable, so a missing dof leaves default(DateTime), and text
            /// that is not a date fails deserialization.
            /// </summary>
            public DateTime dof { get; set; }
            public string rtntype { get; set; }
            public string status { get; set; }
            public string valid { get; set; }
        }

        public List<ReturnFiledDetails> EFiledlist { get; set; }
    }
}
