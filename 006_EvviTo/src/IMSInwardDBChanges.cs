/*
 * Brings an existing MySQL database up to the column and table layout that the IMS tables need. It
 * adds declared-amount and status columns to several existing tables and creates four tables tied
 * to imsmain. UpdateIMSInwardDBChanges opens one connection and walks a fixed list of steps in
 * order. For each step it checks the cached schema rows in App.dtTableSchemaInfo, and only a
 * column or table missing from that snapshot produces a statement. The cache is read but never
 * refreshed here, and the first failing statement ends the run and rethrows.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;

namespace EvviTo
{
    /// <summary>
    /// Holds no state of its own: all work happens in the static method, which reads the
    /// application-wide schema cache on App.
    /// </summary>
    public class IMSInwardDBChanges
    {
        /// <summary>
        /// cnStr only opens the connection, and DBName is used only to filter the cached schema
        /// rows. The ALTER and CREATE statements name no schema, so they run against whichever
        /// database the connection string selects. If DBName differs from that database, the checks
        /// look at one schema while the changes land in another.
        /// </summary>
        public static async Task UpdateIMSInwardDBChanges(string cnStr, string DBName)
        {
            // Each step awaits the previous one, so statements reach the server strictly one after
            // another, in the order written.
            try
            {
                // Reused for every statement; it holds only the most recent one and is not read
                // after each ExecuteNonQuery call.
                string Query = "";
                // Every step below goes through this single CommonMethod instance, and its
                // cnConnection is closed at the end of the try block.
                var SqlTool = new CommonMethod();

                // Must be awaited before any ExecuteNonQuery call; a failure here goes straight to
                // the catch block, and no step runs.
                await SqlTool.OpenMySQLConnection(cnStr);

                // When the cache is missing or empty, every condition below is true without
                // consulting it, so every ALTER and CREATE is sent. In that mode, any column or
                // table that already exists makes MySQL reject its statement. That failure ends
                // the method through the catch, and all later steps are left unapplied.
                bool IsTableSchemaNull = App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0;

                //imsb2bainv
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bainv' And COLUMN_NAME='ItcRedRequired'", DBName)).Length == 0)
                {
                    // The filter above matches cached rows on the TABLE_SCHEMA, TABLE_NAME and
                    // COLUMN_NAME fields, so the cache must carry those three columns. For
                    // example, with DBName "gst01" it becomes TABLE_SCHEMA='gst01' And
                    // TABLE_NAME='imsb2bainv' And COLUMN_NAME='ItcRedRequired'. A Length of 0
                    // means no matching row, so the column is treated as absent and added with
                    // NULL in every existing row.
                    Query = "Alter Table `imsb2bainv` Add Column `ItcRedRequired` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bainv' And COLUMN_NAME='DeclaredIgstAmt'", DBName)).Length == 0)
                {
                    // With DEFAULT '0.00', MySQL fills 0.00 into every existing row when the
                    // column is added and uses it for later inserts that omit the column. The
                    // three amount columns that follow use the same type and default.
                    Query = "Alter Table `imsb2bainv` Add Column `DeclaredIgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bainv' And COLUMN_NAME='DeclaredCgstAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bainv` Add Column `DeclaredCgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bainv' And COLUMN_NAME='DeclaredSgstAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bainv` Add Column `DeclaredSgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bainv' And COLUMN_NAME='DeclaredCessAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bainv` Add Column `DeclaredCessAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                //imsb2bcdnra
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnra' And COLUMN_NAME='ItcRedRequired'", DBName)).Length == 0)
                {
                    // The same five columns added to imsb2bainv above are now added to
                    // imsb2bcdnra, each checked on its own. A database that has only some of them
                    // gets just the missing ones.
                    Query = "Alter Table `imsb2bcdnra` Add Column `ItcRedRequired` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnra' And COLUMN_NAME='DeclaredIgstAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnra` Add Column `DeclaredIgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnra' And COLUMN_NAME='DeclaredCgstAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnra` Add Column `DeclaredCgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnra' And COLUMN_NAME='DeclaredSgstAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnra` Add Column `DeclaredSgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnra' And COLUMN_NAME='DeclaredCessAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnra` Add Column `DeclaredCessAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                //imsecoma
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsecoma' And COLUMN_NAME='ItcRedRequired'", DBName)).Length == 0)
                {
                    // The third table to receive the same five-column set. Because each column has
                    // its own check, the order of these blocks matters only for which statement
                    // runs first when several are missing.
                    Query = "Alter Table `imsecoma` Add Column `ItcRedRequired` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsecoma' And COLUMN_NAME='DeclaredIgstAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsecoma` Add Column `DeclaredIgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsecoma' And COLUMN_NAME='DeclaredCgstAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsecoma` Add Column `DeclaredCgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsecoma' And COLUMN_NAME='DeclaredSgstAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsecoma` Add Column `DeclaredSgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsecoma' And COLUMN_NAME='DeclaredCessAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsecoma` Add Column `DeclaredCessAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                //FOR imsb2bcdnr

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnr' And COLUMN_NAME='ItcRedRequired'", DBName)).Length == 0)
                {
                    // The fourth and last table to receive the ItcRedRequired and declared-amount
                    // columns. The blocks after this one add the two blocked-status columns
                    // instead.
                    Query = "Alter Table `imsb2bcdnr` Add Column `ItcRedRequired` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnr' And COLUMN_NAME='DeclaredIgstAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnr` Add Column `DeclaredIgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnr' And COLUMN_NAME='DeclaredCgstAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnr` Add Column `DeclaredCgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnr' And COLUMN_NAME='DeclaredSgstAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnr` Add Column `DeclaredSgstAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnr' And COLUMN_NAME='DeclaredCessAmt'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnr` Add Column `DeclaredCessAmt` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                // imsb2binv receives only IsRemarksBlocked in this method; its other columns are
                // not checked or changed here.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2binv' And COLUMN_NAME='IsRemarksBlocked'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2binv` Add Column `IsRemarksBlocked` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                // The blocked-status columns follow the same rule as ItcRedRequired: varchar(20)
                // with a NULL default, so existing rows start with no value. The amendment and
                // credit/debit-note tables get both IsItcRedReqBlocked and IsRemarksBlocked.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bainv' And COLUMN_NAME='IsItcRedReqBlocked'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bainv` Add Column `IsItcRedReqBlocked` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bainv' And COLUMN_NAME='IsRemarksBlocked'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bainv` Add Column `IsRemarksBlocked` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnr' And COLUMN_NAME='IsItcRedReqBlocked'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnr` Add Column `IsItcRedReqBlocked` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnr' And COLUMN_NAME='IsRemarksBlocked'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnr` Add Column `IsRemarksBlocked` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnra' And COLUMN_NAME='IsItcRedReqBlocked'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnra` Add Column `IsItcRedReqBlocked` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsb2bcdnra' And COLUMN_NAME='IsRemarksBlocked'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsb2bcdnra` Add Column `IsRemarksBlocked` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                // imsecom, like imsb2binv, receives only IsRemarksBlocked; imsecoma gets both
                // blocked-status columns in the next two steps.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsecom' And COLUMN_NAME='IsRemarksBlocked'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsecom` Add Column `IsRemarksBlocked` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsecoma' And COLUMN_NAME='IsItcRedReqBlocked'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsecoma` Add Column `IsItcRedReqBlocked` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsecoma' And COLUMN_NAME='IsRemarksBlocked'", DBName)).Length == 0)
                {
                    Query = "Alter Table `imsecoma` Add Column `IsRemarksBlocked` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                // This filter has no COLUMN_NAME term, so any cached row for imsimpginv in DBName
                // counts as proof that the table exists. Its columns are not compared with the
                // definition below.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsimpginv'", DBName)).Length == 0)
                {
                    // The statement has no IF NOT EXISTS, so it relies entirely on the check
                    // above. The foreign key needs imsmain to exist with an indexed ImsId column.
                    // ON DELETE CASCADE removes these rows when their imsmain row is deleted, and
                    // ON UPDATE CASCADE carries ImsId changes through.
                    Query = "CREATE TABLE `imsimpginv` (" +
                        "  `Id` int(11) NOT NULL AUTO_INCREMENT," +
                        "`ImsId` int(11) NOT NULL," +
                        "`RTIN` varchar(50) DEFAULT NULL," +
                        "`ReferenceId` varchar(50) DEFAULT NULL," +
                        "`ReferenceDate` datetime DEFAULT NULL," +
                        "`PortCode` varchar(20) DEFAULT NULL," +
                        "`BoeNo` varchar(50) DEFAULT NULL," +
                        "`BoeDate` datetime DEFAULT NULL," +
                        "`ActionFlag` varchar(20) DEFAULT NULL," +
                        "`PrevActionFlag` varchar(20) DEFAULT NULL," +
                        "`TaxableValue` double(15,2) DEFAULT '0.00'," +
                        "`IGSTAmt` double(15,2) DEFAULT '0.00'," +
                        "`InvCessAmt` double(15,2) DEFAULT '0.00'," +
                        "`SupplierRetPeriod` varchar(20) DEFAULT NULL," +
                        "`ReasonOrRemark` text," +
                        "`IsPendingActionBlocked` varchar(20) DEFAULT NULL," +
                        "`CheckSum` varchar(255) DEFAULT NULL," +
                        "`ErrorMessage` text," +
                        "`ErrorCode` varchar(50) DEFAULT NULL, " +
                        "PRIMARY KEY (`Id`)," +
                        "KEY `ImsId` (`ImsId`), " +
                        "CONSTRAINT `imsimpginv_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE" +
                        ") ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    // A successful CREATE TABLE is not added to App.dtTableSchemaInfo, so later
                    // checks still see the snapshot taken before this method ran.
                    await SqlTool.ExecuteNonQuery(Query);
                }

                // Each of the four CREATE TABLE steps is decided independently. When some tables
                // already exist and others do not, only the missing ones are created.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsimpgainv'", DBName)).Length == 0)
                {
                    // This definition adds AmendType, IsReversal, IsItcRedReq, DeclIgst and
                    // DeclCess to the imsimpginv column set. ReasonOrRemark here is varchar(1000)
                    // rather than text. The constraint name imsimpgainv_fk must be unique in the
                    // database, because InnoDB rejects a second foreign key with the same name.
                    Query = "CREATE TABLE `imsimpgainv` (" +
                        "`Id` int(11) NOT NULL AUTO_INCREMENT," +
                        "`ImsId` int(11) NOT NULL," +
                        "`RTIN` varchar(50) DEFAULT NULL," +
                        "`ReferenceId` varchar(50) DEFAULT NULL," +
                        "`ReferenceDate` datetime DEFAULT NULL," +
                        "`PortCode` varchar(20) DEFAULT NULL," +
                        "`BoeNo` varchar(50) DEFAULT NULL," +
                        "`BoeDate` datetime DEFAULT NULL," +
                        " `ActionFlag` varchar(20) DEFAULT NULL," +
                        "`PrevActionFlag` varchar(20) DEFAULT NULL," +
                        "`TaxableValue` double(15,2) DEFAULT '0.00'," +
                        "`IGSTAmt` double(15,2) DEFAULT '0.00'," +
                        "`InvCessAmt` double(15,2) DEFAULT '0.00'," +
                        "`SupplierRetPeriod` varchar(20) DEFAULT NULL," +
                        "`AmendType` varchar(20) DEFAULT NULL," +
                        "`ReasonOrRemark` varchar(1000) DEFAULT NULL," +
                        "`IsReversal` varchar(20) DEFAULT NULL," +
                        "`IsItcRedReq` varchar(20) DEFAULT NULL," +
                        "`DeclIgst` double(15,2) DEFAULT '0.00'," +
                        "`DeclCess` double(15,2) DEFAULT '0.00', " +
                        "`IsPendingActionBlocked` varchar(20) DEFAULT NULL," +
                        "`CheckSum` varchar(255) DEFAULT NULL," +
                        "`ErrorMessage` text," +
                        "`ErrorCode` varchar(50) DEFAULT NULL," +
                        "PRIMARY KEY (`Id`)," +
                        " KEY `ImsId` (`ImsId`),CONSTRAINT `imsimpgainv_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE" +
                        ") ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                // Existence is again judged only by TABLE_SCHEMA and TABLE_NAME in the cached
                // rows.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsimpgsezinv'", DBName)).Length == 0)
                {
                    // This definition adds LegalName and SezGstnRefId to the imsimpginv column set
                    // and keeps ReasonOrRemark as varchar(1000). Its own constraint name,
                    // imsimpgsezinv_fk, lets it coexist with the other three foreign keys on
                    // imsmain.
                    Query = "CREATE TABLE `imsimpgsezinv` (" +
                        "`Id` int(11) NOT NULL AUTO_INCREMENT," +
                        "`ImsId` int(11) NOT NULL," +
                        "`RTIN` varchar(50) DEFAULT NULL," +
                        "`LegalName` varchar(255) DEFAULT NULL," +
                        "`ReferenceId` varchar(50) DEFAULT NULL," +
                        "`ReferenceDate` datetime DEFAULT NULL," +
                        "`PortCode` varchar(20) DEFAULT NULL," +
                        "`BoeNo` varchar(50) DEFAULT NULL," +
                        "`BoeDate` datetime DEFAULT NULL," +
                        "`ActionFlag` varchar(20) DEFAULT NULL," +
                        "`PrevActionFlag` varchar(20) DEFAULT NULL," +
                        "`TaxableValue` double(15,2) DEFAULT '0.00'," +
                        "`IGSTAmt` double(15,2) DEFAULT '0.00'," +
                        "`InvCessAmt` double(15,2) DEFAULT '0.00'," +
                        "`SupplierRetPeriod` varchar(20) DEFAULT NULL," +
                        "`SezGstnRefId` varchar(50) DEFAULT NULL," +
                        "`ReasonOrRemark` varchar(1000) DEFAULT NULL, " +
                        "`IsPendingActionBlocked` varchar(20) DEFAULT NULL," +
                        "`CheckSum` varchar(255) DEFAULT NULL," +
                        "`ErrorMessage` text," +
                        "`ErrorCode` varchar(50) DEFAULT NULL," +
                        "PRIMARY KEY (`Id`)," +
                        " KEY `ImsId` (`ImsId`)," +
                        "CONSTRAINT `imsimpgsezinv_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE" +
                        ") ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(Query);
                }

                // This is the last step, so it runs only if every earlier statement succeeded or
                // was skipped.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='imsimpgsezainv'", DBName)).Length == 0)
                {
                    // This definition combines the extra columns of the two previous tables
                    // (AmendType, SezGstnRefId, IsReversal, IsItcRedReq, DeclIgst, DeclCess).
                    // IGSTAmt here keeps three decimal places with a default of 0.000, while the
                    // other amount columns keep two. ErrorCode is varchar(20) here, against
                    // varchar(50) in the other three tables.
                    Query = "CREATE TABLE `imsimpgsezainv` (" +
                        "`Id` int(11) NOT NULL AUTO_INCREMENT," +
                        "`ImsId` int(11) NOT NULL," +
                        "`RTIN` varchar(50) DEFAULT NULL," +
                        "`LegalName` varchar(255) DEFAULT NULL," +
                        "`ReferenceId` varchar(50) DEFAULT NULL," +
                        "`ReferenceDate` datetime DEFAULT NULL," +
                        "`PortCode` varchar(20) DEFAULT NULL," +
                        "`BoeNo` varchar(50) DEFAULT NULL," +
                        "`BoeDate` datetime DEFAULT NULL," +
                        "`ActionFlag` varchar(20) DEFAULT NULL," +
                        "`PrevActionFlag` varchar(20) DEFAULT NULL," +
                        "`TaxableValue` double(15,2) DEFAULT '0.00'," +
                        "`IGSTAmt` double(15,3) DEFAULT '0.000'," +
                        "`InvCessAmt` double(15,2) DEFAULT '0.00'," +
                        "`SupplierRetPeriod` varchar(20) DEFAULT NULL," +
                        "`SezGstnRefId` varchar(50) DEFAULT NULL," +
                        "`AmendType` varchar(20) DEFAULT NULL," +
                        "`ReasonOrRemark` varchar(1000) DEFAULT NULL," +
                        "`IsPendingActionBlocked` varchar(20) DEFAULT NULL," +
                        "`IsReversal` varchar(20) DEFAULT NULL," +
                        "`IsItcRedReq` varchar(20) DEFAULT NULL," +
                        "`DeclIgst` double(15,2) DEFAULT '0.00'," +
                        "`DeclCess` double(15,2) DEFAULT '0.00'," +
                        "`CheckSum` varchar(255) DEFAULT NULL," +
                        "`ErrorMessage` text,`ErrorCode` varchar(20) DEFAULT NULL," +
                        " PRIMARY KEY (`Id`)," +
                        " KEY `ImsId` (`ImsId`)," +
                        " CONSTRAINT `imsimpgsezainv_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE" +
                        ") ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(Query);
                }
                // Reached only after every step completed without an exception; the catch block
                // does not close the connection.
                SqlTool.cnConnection.Close();
            }
            catch (Exception ex)
            {
                // The message is kept in a local and the exception is passed on, so the returned
                // task faults and callers can tell that not every step was applied.
                string query1234 = ex.Message;
                // A bare throw rethrows the same exception object with its original stack trace,
                // so callers see the server or connection error that stopped the run.
                throw;
            }
        }
    }
}
