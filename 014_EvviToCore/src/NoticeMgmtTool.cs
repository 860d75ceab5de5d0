/*
 * Merges notice data parsed from JSON into an in-memory NoticeMasterMain tree, updating matching
 * entries in place and appending new ones. ExtractNoticesFromJSon fills the notice list, matching
 * on reference id and ARN. ExtractNoticeDetailsFromJSon then attaches detail, main-document and
 * supporting-document entries to the notice whose reference id matches the given one. The detail
 * step finds nothing to attach to unless such a notice is already in the list, so the list
 * extraction has to run first. Parent ids are copied into child rows at the moment of each call.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.JsonModels;

namespace EvviTo.Core
{
    public static class NoticeMgmtTool
    {
        /// <summary>
        /// Upserts one NoticeMasterDB per JSON notice, keyed on the pair (refId, arn); when notices
        /// is null, the only effect is that the collection gets created.
        /// </summary>
        public static void ExtractNoticesFromJSon(NoticeJson jNotice, NoticeMasterMain dsNotice)
        {
            // Creates the list on first use so the lookups and adds below never meet null.
            if (dsNotice.Notices == null)
            {
                dsNotice.Notices = new ObservableCollection<NoticeMasterMain.NoticeMasterDB>();
            }

            if(jNotice.notices != null)
            {
                foreach (NoticeJson.NoticeDtl Notice in jNotice.notices)
                {
                    bool bAdd = false;
                    // A match needs both values equal, so a known refId arriving with a different
                    // arn yields a new row. Duplicates within one JSON list collapse into one row,
                    // and the later entry's values win.
                    NoticeMasterMain.NoticeMasterDB dsNoticeMain = dsNotice.Notices.FirstOrDefault(x => x.ReferenceId == Notice.refId && x.ARN == Notice.arn);
                    if (dsNoticeMain == null)
                    {
                        dsNoticeMain = new NoticeMasterMain.NoticeMasterDB();
                        bAdd = true;
                    }
                    // Matched rows are overwritten field by field, and null text values from the
                    // JSON become empty strings.
                    dsNoticeMain.AlertType = Notice?.alertCd.ToString() ?? "";
                    dsNoticeMain.ARN = Notice?.arn ?? "";
                    dsNoticeMain.DateOfIssue = Notice.dateOfIssue ?? "";
                    dsNoticeMain.DateOfRespond = Notice.dateOfRespond ?? "";
                    // Every touched row, new or existing, is linked to the parent's current
                    // NoticeMasterMainId.
                    dsNoticeMain.NoticeMasterMainId = dsNotice.NoticeMasterMainId;
                    dsNoticeMain.ReferenceId = Notice.refId ?? "";
                    dsNoticeMain.UniqueModuleCode = Notice.moduleCd.ToString() ?? "";
                    // Only new rows need adding, because updated rows already sit in the
                    // collection.
                    if (bAdd)
                    {
                        dsNotice.Notices.Add(dsNoticeMain);
                    }
                }
            }
          
        }
        /// <summary>
        /// Builds the detail for the one notice found by ReferenceID from a single JSON detail
        /// object. Nothing happens if jNotice is null or no notice has that reference id.
        /// </summary>
        public static void ExtractNoticeDetailsFromJSon(NoticeDetailJson jNotice, NoticeMasterMain dsNotice, string ReferenceID)
        {
            if (dsNotice.Notices == null)
            {
                dsNotice.Notices = new ObservableCollection<NoticeMasterMain.NoticeMasterDB>();
            }

            if (jNotice != null)
            {
                NoticeMasterMain.NoticeMasterDB DBMasterDB = dsNotice.Notices.FirstOrDefault(x => x.ReferenceId == ReferenceID);
                if (DBMasterDB != null)
                {
                    if (DBMasterDB.NoticeDetails == null)
                    {
                        DBMasterDB.NoticeDetails = new ObservableCollection<NoticeMasterMain.NoticeMasterDB.NoticeDetailDB>();
                    }
                    bool bAdd = false;
                    // A detail matches on the given ReferenceID plus the JSON arn. A detail is
                    // built, filled and added only when there is no match; a matching detail is
                    // left as it is, documents included.
                    NoticeMasterMain.NoticeMasterDB.NoticeDetailDB DBNoticeDetail = DBMasterDB.NoticeDetails.FirstOrDefault(x => x.ReferenceId == ReferenceID && x.ARN == jNotice.arn);
                    if (DBNoticeDetail == null)
                    {
                        bAdd = true;
                        DBNoticeDetail = new NoticeMasterMain.NoticeMasterDB.NoticeDetailDB();
                        DBNoticeDetail.ARN = jNotice?.arn ?? "";
                        DBNoticeDetail.DateOfIssue = jNotice?.dateOfIssue ?? "";
                        DBNoticeDetail.DueDateOfReply = jNotice?.dueDateOfReply ?? "";
                        if (bAdd || DBNoticeDetail.MainDocDetails == null)
                        {
                            DBNoticeDetail.MainDocDetails = new ObservableCollection<NoticeMasterMain.NoticeMasterDB.NoticeDetailDB.NoticeMainDocDB>();
                        }
                        if (bAdd || DBNoticeDetail.SupportingDocDetails == null)
                        {
                            DBNoticeDetail.SupportingDocDetails = new ObservableCollection<NoticeMasterMain.NoticeMasterDB.NoticeDetailDB.NoticeSuppDocDB>();
                        }
                        // Links the detail to its notice through the notice's current
                        // NoticeMasterId.
                        DBNoticeDetail.NoticeMasterId = DBMasterDB.NoticeMasterId;
                        DBNoticeDetail.NoticeType = jNotice?.noticeType.ToString();
                        // Periods are stored as month-dash-year text, and a missing part leaves
                        // its side empty: fromMonth "04" with a null fromYear gives "04-". When
                        // taxPeriod is null, both period fields stay unset.
                        if (jNotice.taxPeriod != null)
                        {
                            DBNoticeDetail.PeriodFrom = String.Format("{0}-{1}", jNotice.taxPeriod?.fromMonth ?? "", jNotice.taxPeriod?.fromYear ?? "");
                            DBNoticeDetail.PeriodTo = String.Format("{0}-{1}", jNotice.taxPeriod?.toMonth ?? "", jNotice.taxPeriod?.toYear ?? "");
                        }
                        DBNoticeDetail.ReferenceId = ReferenceID;
                        if (jNotice.maindocs != null)
                        {
                            foreach (NoticeDetailJson.DocDetail JMainDoc in jNotice.maindocs)
                            {
                                // Entries without dcupdtls are skipped. Documents are matched on
                                // their id, so a repeated id within maindocs updates the earlier
                                // entry instead of adding a second one.
                                if (JMainDoc.dcupdtls != null)
                                {
                                    bool bAddDoc = false;
                                    NoticeMasterMain.NoticeMasterDB.NoticeDetailDB.NoticeMainDocDB DocDB = DBNoticeDetail.MainDocDetails.FirstOrDefault(x => x.DocumentID == JMainDoc.dcupdtls.id);
                                    if (DocDB == null)
                                    {
                                        bAddDoc = true;
                                        DocDB = new NoticeMasterMain.NoticeMasterDB.NoticeDetailDB.NoticeMainDocDB();
                                    }
                                    // NoticeDetailId is read from the detail as it stands now,
                                    // before the detail is added to its notice.
                                    DocDB.NoticeDetailId = DBNoticeDetail.NoticeDetailId;
                                    DocDB.ContentTypes = JMainDoc.dcupdtls?.ct ?? "";
                                    DocDB.DocumentID = JMainDoc.dcupdtls?.id ?? "";
                                    DocDB.DocumentName = JMainDoc.dcupdtls?.docName ?? "";
                                    DocDB.DocumentType = JMainDoc.dcupdtls?.ty ?? "";
                                    DocDB.Hashcode = JMainDoc.dcupdtls?.hash ?? "";
                                    if (bAddDoc)
                                    {
                                        DBNoticeDetail.MainDocDetails.Add(DocDB);
                                    }
                                }
                            }
                        }
                         // Supporting documents go through the same id-keyed merge, into their own
                         // collection.
                         if (jNotice.suppdocs != null)
                        {
                            foreach (NoticeDetailJson.DocDetail JSupDoc in jNotice.suppdocs)
                            {
                                if (JSupDoc.dcupdtls != null)
                                {
                                    bool bAddSupp = false;
                                    NoticeMasterMain.NoticeMasterDB.NoticeDetailDB.NoticeSuppDocDB DocDB = DBNoticeDetail.SupportingDocDetails.FirstOrDefault(x => x.DocumentID == JSupDoc.dcupdtls.id);
                                    if (DocDB == null)
                                    {
                                        bAddSupp = true;
                                        DocDB = new NoticeMasterMain.NoticeMasterDB.NoticeDetailDB.NoticeSuppDocDB();
                                    }
                                    DocDB.NoticeDetailId = DBNoticeDetail.NoticeDetailId;
                                    DocDB.ContentTypes = JSupDoc.dcupdtls?.ct ?? "";
                                    DocDB.DocumentID = JSupDoc.dcupdtls?.id ?? "";
                                    DocDB.DocumentName = JSupDoc.dcupdtls?.docName ?? "";
                                    DocDB.DocumentType = JSupDoc.dcupdtls?.ty ?? "";
                                    DocDB.Hashcode = JSupDoc.dcupdtls?.hash ?? "";
                                    if (bAddSupp)
                                    {
                                        DBNoticeDetail.SupportingDocDetails.Add(DocDB);
                                    }
                                }
                            }
                        }
                        // The detail joins its notice only after its document lists are filled.
                        if (bAdd)
                        {
                            DBMasterDB.NoticeDetails.Add(DBNoticeDetail);
                        }
                    }
                    
                }
            }
        }
    }
}
