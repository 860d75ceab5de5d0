/*
 * Adds any missing columns to a fixed set of formgstr2bdoc* tables in a MySQL database, using
 * ALTER TABLE ... ADD COLUMN, so the layout matches what the rest of the program expects.
 * UpdateGSTR2B opens a connection through a CommonMethod instance. It then checks each table and
 * column pair against the cached schema rows in App.dtTableSchemaInfo, and issues an ALTER only
 * when no row for that schema, table and column exists. The checks are independent and run one
 * after another in a fixed order, each awaited before the next starts. If the cache is null or
 * empty, every ALTER is attempted. Any exception is rethrown, so the steps after a failing one do
 * not run.
 */
using EvviTo.API;
using System;
using System.Windows;
using System.Windows.Threading;
using System.Net.Security;
using MySql.Data.MySqlClient;
using RestSharp;
using System.Linq;
using Newtonsoft.Json;
using System.Data;
using System.Security.Cryptography;
using EvviTo.Controls.Common;
using System.Threading.Tasks;

namespace EvviTo
{
    /// <summary>
    /// Holds a single static method and no fields, so callers never create an instance. The only
    /// state it shares with the rest of the program is the App.dtTableSchemaInfo table, which it
    /// reads but never changes.
    /// </summary>
    public class GSTR2BDBChanges
    {
        /// <summary>
        /// cnStr goes only to OpenMySQLConnection. DBName is used only inside the cache filters,
        /// where it is matched against TABLE_SCHEMA. The ALTER statements name their tables without
        /// a schema prefix, so MySQL applies them to the connection's default database. The cache
        /// check and the ALTER therefore agree only when DBName names that same database. The
        /// returned Task completes after the last awaited ALTER, or faults with the first exception
        /// raised.
        /// </summary>
        public static async Task UpdateGSTR2B(string cnStr, string DBName)
        {
            // The connection open and every ALTER sit inside this one try, so any failure reaches
            // the same catch. MySQL commits each ALTER TABLE implicitly, so columns added before a
            // failure stay in place. A later call adds only what is still missing.
            try
            {
                // Reused for every statement. It only ever holds the text of the ALTER currently
                // being sent, never a batch.
                string mSql = "";

                // One instance serves the whole method: it opens the connection and then executes
                // every statement below.
                CommonMethod SqlTool = new CommonMethod();
                // Awaited before any ExecuteNonQuery so that no ALTER is issued until the open has
                // finished. If the open throws, control goes straight to the catch and no column
                // is touched.
                await SqlTool.OpenMySQLConnection(cnStr);

                // Computed once from the cache as it stands on entry. This method never refreshes
                // the cache, so a column added here is not visible to the later checks. That
                // causes no repeat ALTER, because every table and column pair below is checked
                // exactly once. When this flag is true, all of the roughly seventy statements are
                // sent whatever the database already holds.
                bool IsTableSchemaNull = (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0);

                // The || short-circuits, so Select is never reached on a null or empty cache. For
                // example, with DBName "gstdb" the filter reads TABLE_SCHEMA='gstdb' And
                // TABLE_NAME='formgstr2bdocb2bdata' And COLUMN_NAME='ImsStatus'. Select returns
                // the matching DataRows; a length of 0 means the column is treated as absent. A
                // table missing from the cache looks the same as a missing column, so its ALTER is
                // still sent.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2bdata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    // DEFAULT NULL gives every row already in the table a NULL in the new column.
                    // ADD COLUMN without FIRST or AFTER appends the column at the end of the
                    // table.
                    mSql = "Alter Table `formgstr2bdocb2bdata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    // Awaited so each schema change finishes before the next check runs. If this
                    // call throws, the catch rethrows and every later table and column in the
                    // method is left unchecked for this call.
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Remarks is sized at 1000 characters in every table that gets it. Under a strict
                // MySQL sql_mode, a longer value is rejected on write. Without strict mode, the
                // value is truncated to 1000 characters.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2bdata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2bdata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // The plain ecom table gets the same two columns as the b2b table, ImsStatus then
                // Remarks, with the same widths.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomdata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomdata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Second of the two ecom columns. It is appended after ImsStatus when both are
                // missing.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomdata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomdata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // The two rejected-data tables for b2b and ecom get the same ImsStatus and Remarks
                // pair as their non-rejected counterparts.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2brejecteddata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2brejecteddata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Completes the b2b rejected pair. It is checked on its own, so it is still added
                // if only ImsStatus already exists.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2brejecteddata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2brejecteddata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Same ImsStatus check, for the ecom rejected table.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomrejecteddata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomrejecteddata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Last of the two-column tables. The tables from here on receive longer column
                // sets.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomrejecteddata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomrejecteddata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // From this table through formgstr2bdocecomarejecteddata, each table gets the same
                // seven columns in the same order: ImsStatus, ItcRedReq, DeclIgst, DeclSgst,
                // DeclCgst, DeclCess and Remarks. On a table missing all seven, they are appended
                // in exactly that order. Code that reads or inserts by column position depends on
                // this sequence.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2badata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2badata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // ItcRedReq is varchar(50) in this group of seven-column tables. The same column
                // name is varchar(20) in the impg tables further down.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2badata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2badata` Add Column `ItcRedReq` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // First of the four double columns. Unlike the varchar columns, these default to
                // 0.00 rather than NULL.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2badata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    // double(15,2) allows 15 digits with 2 after the point, so the largest
                    // storable value is 9999999999999.99. Stored values are rounded to two
                    // decimals, so 12.3456 is kept as 12.35. The quoted '0.00' default is
                    // converted by MySQL to the numeric 0, so rows already in the table read back
                    // as zero.
                    mSql = "Alter Table `formgstr2bdocb2badata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Same type and default as DeclIgst. Existing rows again start at zero.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2badata' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2badata` Add Column `DeclSgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Same pattern. Each of the four Decl columns is checked separately, so a partly
                // upgraded table is completed column by column.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2badata' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2badata` Add Column `DeclCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Last of the four numeric columns for this table.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2badata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2badata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Closes the seven-column set for formgstr2bdocb2badata. When all seven were
                // missing, Remarks becomes the table's final column.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2badata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2badata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // formgstr2bdoccdnrdata receives the identical seven-column set, in the same order
                // and with the same types as the b2ba table.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrdata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrdata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // varchar(50), matching the width used for ItcRedReq across this seven-column
                // group.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrdata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrdata` Add Column `ItcRedReq` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Numeric column defaulting to 0.00, like the other Decl columns in this group.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrdata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrdata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrdata' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrdata` Add Column `DeclSgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrdata' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrdata` Add Column `DeclCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // A value beyond the double(15,2) range is handled by MySQL's own rules for
                // out-of-range values on write. Nothing here checks it.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrdata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrdata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Last column for formgstr2bdoccdnrdata.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrdata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrdata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // formgstr2bdoccdnradata follows: the same seven columns, types and order.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnradata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnradata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnradata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnradata` Add Column `ItcRedReq` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // The Decl columns here follow the same double(15,2) DEFAULT '0.00' rule as the
                // tables above.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnradata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnradata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnradata' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnradata` Add Column `DeclSgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnradata' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnradata` Add Column `DeclCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnradata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnradata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Final column for formgstr2bdoccdnradata.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnradata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnradata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // formgstr2bdocecomadata gets the seven-column set too.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomadata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomadata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomadata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomadata` Add Column `ItcRedReq` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomadata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomadata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomadata' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomadata` Add Column `DeclSgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomadata' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomadata` Add Column `DeclCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }
                // Same numeric check as the three before it. It runs straight after DeclCgst with
                // no other step between them.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomadata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomadata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Ends the set for formgstr2bdocecomadata.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomadata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomadata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // The rejected tables for b2ba, cdnr, cdnra and ecoma each get the full seven
                // columns, not the two given to the b2b and ecom rejected tables.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2barejecteddata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2barejecteddata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2barejecteddata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2barejecteddata` Add Column `ItcRedReq` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // The numeric defaults apply here as well, so existing rejected rows read back
                // 0.00 in each Decl column.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2barejecteddata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2barejecteddata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2barejecteddata' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2barejecteddata` Add Column `DeclSgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2barejecteddata' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2barejecteddata` Add Column `DeclCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }
                
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2barejecteddata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2barejecteddata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }
                
                // Final column for formgstr2bdocb2barejecteddata.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocb2barejecteddata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocb2barejecteddata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // formgstr2bdoccdnrrejecteddata, seven columns in the usual order.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrrejecteddata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrrejecteddata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrrejecteddata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrrejecteddata` Add Column `ItcRedReq` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // double(15,2) with a 0.00 default, like every Decl column in the method.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrrejecteddata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrrejecteddata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrrejecteddata' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrrejecteddata` Add Column `DeclSgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrrejecteddata' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrrejecteddata` Add Column `DeclCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrrejecteddata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrrejecteddata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Ends formgstr2bdoccdnrrejecteddata.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrrejecteddata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrrejecteddata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // formgstr2bdoccdnrarejecteddata, seven columns in the usual order.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrarejecteddata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrarejecteddata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrarejecteddata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrarejecteddata` Add Column `ItcRedReq` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrarejecteddata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrarejecteddata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrarejecteddata' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrarejecteddata` Add Column `DeclSgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrarejecteddata' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrarejecteddata` Add Column `DeclCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrarejecteddata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrarejecteddata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Ends formgstr2bdoccdnrarejecteddata.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdoccdnrarejecteddata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdoccdnrarejecteddata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // formgstr2bdocecomarejecteddata is the last table in the seven-column group.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomarejecteddata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomarejecteddata` Add Column `ImsStatus` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomarejecteddata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomarejecteddata` Add Column `ItcRedReq` varchar(50) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomarejecteddata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomarejecteddata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomarejecteddata' And COLUMN_NAME='DeclSgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomarejecteddata` Add Column `DeclSgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomarejecteddata' And COLUMN_NAME='DeclCgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomarejecteddata` Add Column `DeclCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomarejecteddata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomarejecteddata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Last Remarks column in the method. None of the impg tables below receive one.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocecomarejecteddata' And COLUMN_NAME='Remarks'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocecomarejecteddata` Add Column `Remarks` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // The four impg tables that follow each get six columns: DeclCess, DeclIgst,
                // IsReversal, AmendType, ItcRedReq and ImsStatus. They get no DeclSgst, DeclCgst
                // or Remarks. DeclCess comes before DeclIgst here, so a table missing all six gets
                // them appended in that order.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgdata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgdata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Only the two Decl columns DeclCess and DeclIgst exist on the impg tables. Both
                // use the same double(15,2) type with a 0.00 default.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgdata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgdata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // IsReversal and AmendType appear only on the impg tables in this method. Both are
                // varchar(20) with a NULL default.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgdata' And COLUMN_NAME='IsReversal'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgdata` Add Column `IsReversal` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Same width and default as IsReversal.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgdata' And COLUMN_NAME='AmendType'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgdata` Add Column `AmendType` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Here ItcRedReq is varchar(20), not varchar(50). Values that fit the seven-column
                // tables may therefore exceed this width.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgdata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgdata` Add Column `ItcRedReq` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // ImsStatus is likewise varchar(20) on the impg tables, against varchar(50)
                // elsewhere.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgdata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgdata` Add Column `ImsStatus` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }


                // formgstr2bdocimpgsezdata repeats the impg six-column set, with the same order
                // and widths.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezdata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgsezdata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezdata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgsezdata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // varchar(20) with a NULL default, as on formgstr2bdocimpgdata.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezdata' And COLUMN_NAME='IsReversal'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgsezdata` Add Column `IsReversal` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezdata' And COLUMN_NAME='AmendType'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgsezdata` Add Column `AmendType` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezdata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgsezdata` Add Column `ItcRedReq` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezdata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    // Last column for formgstr2bdocimpgsezdata.
                    mSql = "Alter Table `formgstr2bdocimpgsezdata` Add Column `ImsStatus` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }


                // formgstr2bdocimpgrejecteddata gets the same six impg columns.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgrejecteddata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgrejecteddata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgrejecteddata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgrejecteddata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // The same IsReversal definition is used on every impg table.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgrejecteddata' And COLUMN_NAME='IsReversal'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgrejecteddata` Add Column `IsReversal` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgrejecteddata' And COLUMN_NAME='AmendType'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgrejecteddata` Add Column `AmendType` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgrejecteddata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgrejecteddata` Add Column `ItcRedReq` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgrejecteddata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    // Ends formgstr2bdocimpgrejecteddata.
                    mSql = "Alter Table `formgstr2bdocimpgrejecteddata` Add Column `ImsStatus` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }


                // formgstr2bdocimpgsezrejecteddata is the final table, with the same six-column
                // impg set.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezrejecteddata' And COLUMN_NAME='DeclCess'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgsezrejecteddata` Add Column `DeclCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezrejecteddata' And COLUMN_NAME='DeclIgst'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgsezrejecteddata` Add Column `DeclIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Same IsReversal definition as the other three impg tables.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezrejecteddata' And COLUMN_NAME='IsReversal'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgsezrejecteddata` Add Column `IsReversal` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezrejecteddata' And COLUMN_NAME='AmendType'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgsezrejecteddata` Add Column `AmendType` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezrejecteddata' And COLUMN_NAME='ItcRedReq'", DBName)).Length == 0)
                {
                    mSql = "Alter Table `formgstr2bdocimpgsezrejecteddata` Add Column `ItcRedReq` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }

                // Final check in the method. Reaching it means every earlier ALTER either was
                // skipped or completed without throwing.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2bdocimpgsezrejecteddata' And COLUMN_NAME='ImsStatus'", DBName)).Length == 0)
                {
                    // After this statement completes, the method returns. Every listed table now
                    // has its full column set, unless a table was absent or the cache reported a
                    // column that the database lacks.
                    mSql = "Alter Table `formgstr2bdocimpgsezrejecteddata` Add Column `ImsStatus` varchar(20) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(mSql);
                }
            }
            catch (Exception ex)
            {
                string mErrorMsg = ex.Message;
                // A bare throw rethrows the same exception with its original stack trace. The
                // caller's await therefore sees the failure from the open or the ALTER, and the
                // remaining checks are not run.
                throw;
            }
        }
    }
}
