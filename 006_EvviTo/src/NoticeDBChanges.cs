/*
 * Creates the notice tables in a MySQL database when the cached schema table App.dtTableSchemaInfo
 * does not list them for the given database. AddOrUpdateNoticeDBChanges opens a connection through
 * a CommonMethod instance, then runs up to five CREATE TABLE statements in an order that follows
 * their foreign keys. That order is noticemastermain, then noticemaster, then noticedetail, then
 * the two document tables that both reference noticedetail. Tables that already exist are left as
 * they are; no columns are altered here.
 */
using MySql.Data.MySqlClient;
using System;
using System.Threading.Tasks;

namespace EvviTo
{
    public class NoticeDBChanges
    {
        /// <summary>
        /// DBName is matched against TABLE_SCHEMA in the cache, and a null or empty cache makes
        /// every CREATE TABLE run.
        /// </summary>
        public static async Task AddOrUpdateNoticeDBChanges(string cnStr,string DBName)
        {
            try
            {
                string strSQL = "";
                CommonMethod SqlTool = new CommonMethod();
                  await  SqlTool.OpenMySQLConnection(cnStr);
               
                bool IsTableSchemaNull = ((App.dtTableSchemaInfo == null) || (App.dtTableSchemaInfo.Rows.Count == 0));
                // With DBName "clientdb" the filter reads TABLE_SCHEMA='clientdb' And
                // TABLE_NAME='noticemastermain'; zero matching rows means the table is created.
                if ((IsTableSchemaNull) || (App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "noticemastermain")).Length == 0))
                {
                    strSQL = "CREATE TABLE `noticemastermain` (`NoticeMasterMainId` int(11) NOT NULL AUTO_INCREMENT,`ClientId` int(11) DEFAULT NULL,`GSTIN` varchar(20) DEFAULT NULL,`LastFetchedDate` datetime DEFAULT NULL, PRIMARY KEY (`NoticeMasterMainId`)) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                      await  SqlTool.ExecuteNonQuery(strSQL);
                }

             
                if ((IsTableSchemaNull) || (App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "noticemaster")).Length == 0))
                {
                  // Each noticemaster row belongs to one noticemastermain row. Deleting a parent
                  // cascades down through noticedetail to both document tables. DateOfIssue and
                  // DateOfRespond are varchar(20), not datetime, so they are stored as text.
                  strSQL= "CREATE TABLE `noticemaster` (`NoticeMasterId` int(11) NOT NULL AUTO_INCREMENT,`NoticeMasterMainId` int(11) NOT NULL,`ReferenceId` varchar(50) DEFAULT NULL,`ARN` varchar(50) DEFAULT NULL,`UniqueModuleCode` varchar(255) DEFAULT NULL,`AlertType` varchar(255) DEFAULT NULL,`DateOfIssue` varchar(20) DEFAULT NULL,`DateOfRespond` varchar(20) DEFAULT NULL,`Remark` text,PRIMARY KEY (`NoticeMasterId`),KEY `NoticeMasterMainId` (`NoticeMasterMainId`),CONSTRAINT `noticemaster_fk` FOREIGN KEY (`NoticeMasterMainId`) REFERENCES `noticemastermain` (`NoticeMasterMainId`) ON DELETE CASCADE ON UPDATE CASCADE ) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(strSQL);
                }

               

                if ((IsTableSchemaNull) || (App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "noticedetail")).Length == 0))
                {
                  // References noticemaster, so it must be created after that table; its date
                  // fields are also stored as varchar(20) text.
                  strSQL = "CREATE TABLE `noticedetail` (`NoticeDetailId` int(11) NOT NULL AUTO_INCREMENT,`NoticeMasterId` int(11) NOT NULL,`ReferenceId` varchar(50) DEFAULT NULL,`ARN` varchar(50) DEFAULT NULL,`DateOfIssue` varchar(20) DEFAULT NULL,`NoticeType` varchar(255) DEFAULT NULL,`DueDateOfReply` varchar(20) DEFAULT NULL,`PeriodFrom` varchar(20) DEFAULT NULL,`PeriodTo` varchar(20) DEFAULT NULL,PRIMARY KEY (`NoticeDetailId`),KEY `NoticeMasterId` (`NoticeMasterId`),CONSTRAINT `noticedetail_fk` FOREIGN KEY (`NoticeMasterId`) REFERENCES `noticemaster` (`NoticeMasterId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                   await SqlTool.ExecuteNonQuery(strSQL);
                }


                if ((IsTableSchemaNull) || (App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "noticemaindocdetail")).Length == 0))
                {
                   // NoticeB64 is longtext, the largest MySQL text type, so large document content
                   // fits in a single row.
                   strSQL = "CREATE TABLE `noticemaindocdetail` (`Id` int(11) NOT NULL AUTO_INCREMENT,`NoticeDetailId` int(11) NOT NULL,`DocumentName` varchar(255) DEFAULT NULL,`ContentTypes` varchar(50) DEFAULT NULL,`DocumentType` varchar(255) DEFAULT NULL,`DocumentID` varchar(50) DEFAULT NULL,`Hashcode` varchar(255) DEFAULT NULL,`NoticeB64` longtext,PRIMARY KEY (`Id`),KEY `NoticeDetailId` (`NoticeDetailId`),CONSTRAINT `noticemaindocdetail_fk` FOREIGN KEY (`NoticeDetailId`) REFERENCES `noticedetail` (`NoticeDetailId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(strSQL);
                }
               

                if ((IsTableSchemaNull) || (App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "noticesuppdocdetail")).Length == 0))
                {
                    // Same columns as noticemaindocdetail under its own constraint name; both are
                    // children of noticedetail and must be created after it.
                    strSQL = "CREATE TABLE `noticesuppdocdetail` (`Id` int(11) NOT NULL AUTO_INCREMENT,`NoticeDetailId` int(11) NOT NULL,`DocumentName` varchar(255) DEFAULT NULL,`ContentTypes` varchar(50) DEFAULT NULL, `DocumentType` varchar(255) DEFAULT NULL,`DocumentID` varchar(50) DEFAULT NULL,`Hashcode` varchar(255) DEFAULT NULL,`NoticeB64` longtext,PRIMARY KEY (`Id`),KEY `NoticeDetailId` (`NoticeDetailId`),CONSTRAINT `noticesuppdocdetail_fk` FOREIGN KEY (`NoticeDetailId`) REFERENCES `noticedetail` (`NoticeDetailId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                   await SqlTool.ExecuteNonQuery(strSQL);
                }
             
            }
            catch (Exception ex)
            {
                string s = ex.Message;
                // Rethrows unchanged, so a failed CREATE stops the later ones, and tables created
                // before the failure remain.
                throw;
            }
        }

    }
}
