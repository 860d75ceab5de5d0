/*
 * Plain data carrier that groups member identity, credentials and document details with a list of
 * strings, with no behaviour or validation of its own.
 */
using System.Collections.Generic;

namespace EvviTo.Controls.GSTR
{
    public class UDINModel
    {
        public string MembershipNo { get; set; }
        public string MemberPassword { get; set; }
        public string MemberName { get; set; }
        public string MemberEmail { get; set; }
        public string MemberPAN { get; set; }
        public string DocumentType { get; set; }
        public string ParticularOfSection { get; set; }
        /// <summary>
        /// Kept as text, so no date format is checked here.
        /// </summary>
        public string DateOfSigningReport { get; set; }
        public string DocumentDescription { get; set; }
        public string InternalRemark { get; set; }
        /// <summary>
        /// Not initialized, so it is null until assigned.
        /// </summary>
        public List<string> UdinDetails { get; set; }
    }
}
