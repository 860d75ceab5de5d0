/*
 * Declares a four-level notice store mapped with data annotation attributes: a NoticeMasterMain
 * row per client and GSTIN owns NoticeMasterDB notices, each notice owns NoticeDetailDB entries,
 * and each entry owns main and supporting document rows. Each [ForeignKey] on a collection names
 * the integer key property on the child type that links a child row to its parent. Properties
 * marked [NotMapped] are not stored in any table and have to be filled in memory after loading.
 */
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    [Table("NoticeMasterMain")]
    public class NoticeMasterMain
    {
        [Key]
        public int NoticeMasterMainId { get; set; }
        public int ClientId { get; set; }
        public string GSTIN { get; set; }

        /// <summary>
        /// Names NoticeMasterDB.NoticeMasterMainId as the key tying each notice back to this row;
        /// the property is virtual, so a derived proxy type can override it, for instance to load
        /// the notices on first access.
        /// </summary>
        [ForeignKey("NoticeMasterMainId")]
        public virtual ObservableCollection<NoticeMasterDB> Notices { get; set; }

        [Table("NoticeMaster")]
        public class NoticeMasterDB
        {
            [Key]
            public int NoticeMasterId { get; set; }
            /// <summary>
            /// [Required] on an int never fails, since an int cannot be null; an unset parent id of
            /// 0 still passes validation, so the caller must set the parent link.
            /// </summary>
            [Required]
            public int NoticeMasterMainId { get; set; }
            public string ReferenceId { get; set; }
            public string ARN { get; set; }
            public string UniqueModuleCode { get; set; }
            /// <summary>
            /// Descriptions and status are kept in memory only; a mapper that honours [NotMapped]
            /// neither saves them nor fills them on load, so they stay null until set.
            /// </summary>
            [NotMapped]
            public string UniqueModuleDesc { get; set; }
            public string AlertType { get; set; }
            [NotMapped]
            public string AlertDesc { get; set; }
            public string DateOfIssue { get; set; }
            public string DateOfRespond { get; set; }
            public string Remark { get; set; }
            [NotMapped]
            public string NoticeStatus { get; set; }

            [ForeignKey("NoticeMasterId")]
            public virtual ObservableCollection<NoticeDetailDB> NoticeDetails { get; set; }

            [Table("NoticeDetail")]
            public class NoticeDetailDB
            {
                [Key]
                public int NoticeDetailId { get; set; }
                [Required]
                public int NoticeMasterId { get; set; }
                public string ReferenceId { get; set; }
                public string ARN { get; set; }
                public string DateOfIssue { get; set; }
                public string NoticeType { get; set; }
                [NotMapped]
                public string NoticeDesc { get; set; }
                public string DueDateOfReply { get; set; }
                public string PeriodFrom { get; set; }
                public string PeriodTo { get; set; }

                [ForeignKey("NoticeDetailId")]
                public virtual ObservableCollection<NoticeMainDocDB> MainDocDetails { get; set; }

                public virtual ObservableCollection<NoticeSuppDocDB> SupportingDocDetails { get; set; }

                /// <summary>
                /// Main and supporting document rows have identical members in separate tables,
                /// each keeping its content as a string in NoticeB64 next to a Hashcode; nothing
                /// here checks one against the other.
                /// </summary>
                [Table("NoticeMainDocDetail")]
                public class NoticeMainDocDB
                {
                    [Key]
                    public int Id { get; set; }
                    [Required]
                    public int NoticeDetailId { get; set; }  // Foreign key for NoticeDetailDB
                    public string DocumentName { get; set; }
                    public string ContentTypes { get; set; }
                    public string DocumentType { get; set; }
                    public string DocumentID { get; set; }
                    public string Hashcode { get; set; }
                    public string NoticeB64 { get; set; }
                }
                [Table("NoticeSuppDocDetail")]
                public class NoticeSuppDocDB
                {
                    [Key]
                    public int Id { get; set; }
                    [Required]
                    public int NoticeDetailId { get; set; }  // Foreign key for NoticeDetailDB
                    public string DocumentName { get; set; }
                    public string ContentTypes { get; set; }
                    public string DocumentType { get; set; }
                    public string DocumentID { get; set; }
                    public string Hashcode { get; set; }
                    public string NoticeB64 { get; set; }
                }
            }
        }
    }
}
