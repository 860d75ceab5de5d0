/*
 * Brings a MySQL database up to the GSTR-9C layout. It adds missing columns to four tables and
 * creates three tables tied to `formgstr9c`. One async method opens a connection through a
 * CommonMethod instance and then runs a fixed sequence of checks. Each check filters the shared
 * cached schema table App.dtTableSchemaInfo by database name, table and, for columns, column name
 * before sending one DDL statement. A step is skipped when the cache shows its column or table
 * already present. The cache is read but not updated in this method.
 */
namespace EvviTo
{
    using System;
    using System.Threading.Tasks;
    using System.Windows;
    using Caliburn.Micro;
    using System.Data;
    /// <summary>
    /// Holds no state of its own; its single static method is called with a connection string and
    /// the schema name to check against.
    /// </summary>
    public class GSTR9CDBChanges
    {
        /// <summary>
        /// cnStr is used only to open the connection. DBName is matched against TABLE_SCHEMA in the
        /// cache, so rows cached for another database on the same server do not count as present.
        /// Callers must await the returned Task to observe a failure, because the catch block
        /// rethrows into it.
        /// </summary>
        public static async Task UpdateGstr9CDBChanges(string cnStr, string DBName)
        {
            // Statements that ran before a failure stay applied. MySQL commits DDL implicitly, so
            // columns or tables already added are not rolled back when a later step throws.
            try
            {
                string strSql = "";
                // One CommonMethod instance is opened once and then issues every statement below.
                // Each statement is awaited before the next check runs, so the DDL executes
                // strictly in the order written.
                CommonMethod SqlTool = new CommonMethod();
                // The connection must be open before the first ExecuteNonQuery. A failure to open
                // reaches the catch before any schema check runs.
                await SqlTool.OpenMySQLConnection(cnStr);


                // Add columns for GSTR-9C tables
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9ctable7reconciliationoftaxableturnover' And COLUMN_NAME='Rev_Sup_Ecom'").Length == 0)
                {
                    // The guard treats a null or empty cache as meaning the column is absent, so
                    // with no cached rows every ALTER and CREATE in this method is sent. MySQL
                    // rejects adding a column that already exists, and that error ends the method
                    // through the catch. DEFAULT '0.00' gives rows already in the table a zero
                    // rather than NULL.
                    strSql = "Alter Table `formgstr9ctable7reconciliationoftaxableturnover` Add Column `Rev_Sup_Ecom` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The next four checks add one column per tax head (CGST, SGST, IGST, cess) to the
                // table 9 reconciliation. Each is checked separately, so a database that already
                // has some of them gets only the missing ones.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9ctable9reconciliationofratewiseliabilityandamtpayable' And COLUMN_NAME='Oth_EcomCgst'").Length == 0)
                {
                    // double(15,2) allows 15 digits with 2 after the point, so the largest value
                    // is 9999999999999.99. A value such as 1234.567 is stored rounded to 1234.57.
                    strSql = "Alter Table `formgstr9ctable9reconciliationofratewiseliabilityandamtpayable` Add Column `Oth_EcomCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9ctable9reconciliationofratewiseliabilityandamtpayable' And COLUMN_NAME='Oth_EcomSgst'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9ctable9reconciliationofratewiseliabilityandamtpayable` Add Column `Oth_EcomSgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9ctable9reconciliationofratewiseliabilityandamtpayable' And COLUMN_NAME='Oth_EcomIgst'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9ctable9reconciliationofratewiseliabilityandamtpayable` Add Column `Oth_EcomIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9ctable9reconciliationofratewiseliabilityandamtpayable' And COLUMN_NAME='Oth_EcomCess'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9ctable9reconciliationofratewiseliabilityandamtpayable` Add Column `Oth_EcomCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }


                // The same four per-head columns are added to the table 11 additional-amount
                // table. The names match those added to table 9, but each check filters on this
                // table's name, so the two tables are tracked independently in the cache.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9ctable11additionalamtpayablebutnotpaid' And COLUMN_NAME='Oth_EcomCgst'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9ctable11additionalamtpayablebutnotpaid` Add Column `Oth_EcomCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9ctable11additionalamtpayablebutnotpaid' And COLUMN_NAME='Oth_EcomSgst'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9ctable11additionalamtpayablebutnotpaid` Add Column `Oth_EcomSgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9ctable11additionalamtpayablebutnotpaid' And COLUMN_NAME='Oth_EcomIgst'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9ctable11additionalamtpayablebutnotpaid` Add Column `Oth_EcomIgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9ctable11additionalamtpayablebutnotpaid' And COLUMN_NAME='Oth_EcomCess'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9ctable11additionalamtpayablebutnotpaid` Add Column `Oth_EcomCess` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // This table gets five columns: a value column plus one cash-paid column per tax
                // head. They follow a different naming pattern from the Oth_Ecom columns above, so
                // code mapping them must use these exact names.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9cauditorrecommendationonadditionalliability' And COLUMN_NAME='ValueOtherEcom'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9cauditorrecommendationonadditionalliability` Add Column `ValueOtherEcom` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9cauditorrecommendationonadditionalliability' And COLUMN_NAME='CgstPaidByCashOtherEcom'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9cauditorrecommendationonadditionalliability` Add Column `CgstPaidByCashOtherEcom` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9cauditorrecommendationonadditionalliability' And COLUMN_NAME='SgstPaidByCashOtherEcom'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9cauditorrecommendationonadditionalliability` Add Column `SgstPaidByCashOtherEcom` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9cauditorrecommendationonadditionalliability' And COLUMN_NAME='IgstPaidByCashOtherEcom'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9cauditorrecommendationonadditionalliability` Add Column `IgstPaidByCashOtherEcom` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9cauditorrecommendationonadditionalliability' And COLUMN_NAME='CessPaidByCashOtherEcom'").Length == 0)
                {
                    strSql = "Alter Table `formgstr9cauditorrecommendationonadditionalliability` Add Column `CessPaidByCashOtherEcom` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // Add tables for GSTR-9C
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9citccashbalancedetails'").Length == 0)
                {
                    // A table check has no COLUMN_NAME condition, so any cached row with this
                    // TABLE_NAME counts as the table existing. The foreign key needs `formgstr9c`
                    // with its `Gstr9CId` key already in place, and InnoDB as the engine. Through
                    // CASCADE, deleting or renumbering a `formgstr9c` row deletes or renumbers its
                    // rows here. BalanceAsOnDate is stored as text, not as a date type, so it
                    // sorts and compares as a string.
                    strSql = "CREATE TABLE `formgstr9citccashbalancedetails` (" +
                        "`Id` int(11) NOT NULL AUTO_INCREMENT, " +
                        "`Gstr9CId` int(11) NOT NULL, " +
                        "`GSTIN` varchar(20) DEFAULT NULL, " +
                        "`BalanceAsOnDate` varchar(20) DEFAULT NULL, " +
                        "`Cash_IgstTotalBalance` double(15,2) DEFAULT '0.00', " +
                        "`Cash_CgstTotalBalance` double(15,2) DEFAULT '0.00', " +
                        "`Cash_SgstTotalBalance` double(15,2) DEFAULT '0.00', " +
                        "`Cash_CessTotalBalance` double(15,2) DEFAULT '0.00', " +
                        "`Cash_IgstTax` double(15,2) DEFAULT '0.00', " +
                        "`Cash_IgstInterest` double(15,2) DEFAULT '0.00', " +
                        "`Cash_IgstPenality` double(15,2) DEFAULT '0.00', " +
                        "`Cash_IgstFee` double(15,2) DEFAULT '0.00', " +
                        "`Cash_IgstOther` double(15,2) DEFAULT '0.00', " +
                        "`Cash_CgstTax` double(15,2) DEFAULT '0.00', " +
                        "`Cash_CgstInterest` double(15,2) DEFAULT '0.00', " +
                        "`Cash_CgstPenality` double(15,2) DEFAULT '0.00', " +
                        "`Cash_CgstFee` double(15,2) DEFAULT '0.00', " +
                        "`Cash_CgstOther` double(15,2) DEFAULT '0.00', " +
                        "`Cash_SgstTax` double(15,2) DEFAULT '0.00', " +
                        "`Cash_SgstInterest` double(15,2) DEFAULT '0.00', " +
                        "`Cash_SgstPenality` double(15,2) DEFAULT '0.00', " +
                        "`Cash_SgstFee` double(15,2) DEFAULT '0.00',  " +
                        "`Cash_SgstOther` double(15,2) DEFAULT '0.00',  " +
                        "`Cash_CessTax` double(15,2) DEFAULT '0.00',  " +
                        "`Cash_CessInterest` double(15,2) DEFAULT '0.00',  " +
                        "`Cash_CessPenality` double(15,2) DEFAULT '0.00',  " +
                        "`Cash_CessFee` double(15,2) DEFAULT '0.00',  " +
                        "`Cash_CessOther` double(15,2) DEFAULT '0.00',  " +
                        "PRIMARY KEY(`Id`),  " +
                        "KEY `Gstr9CId`(`Gstr9CId`),  " +
                        "CONSTRAINT `formgstr9citccashbalancedetails_fk` " +
                        "FOREIGN KEY (`Gstr9CId`) REFERENCES `formgstr9c` (`Gstr9CId`) ON DELETE CASCADE ON UPDATE CASCADE) " +
                        "ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                // The order of the three CREATE statements does not matter, since each references
                // only `formgstr9c` and none of the others.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9ctaxpaidoffsetsummary'").Length == 0)
                {
                    // Holds only CGST and SGST amounts, per payment kind plus a total, unlike the
                    // cash balance table, which also has IGST and cess columns. DebitId is text of
                    // up to 30 characters, while LiabilityId is an integer.
                    strSql = "CREATE TABLE `formgstr9ctaxpaidoffsetsummary` (" +
                        "`Id` int(11) NOT NULL AUTO_INCREMENT," +
                        "`Gstr9CId` int(11) NOT NULL,`DebitId` varchar(30) DEFAULT NULL,`LiabilityId` int(11) DEFAULT NULL," +
                        "`TransactionCode` int(11) DEFAULT NULL ,`TransactionDate` datetime DEFAULT NULL," +
                        "`CgstTaxPaid` double(15,2) DEFAULT '0.00',`CgstInterestPaid` double(15,2) DEFAULT '0.00'," +
                        "`CgstPenaltyPaid` double(15,2) DEFAULT '0.00',`CgstFeesPaid` double(15,2) DEFAULT '0.00'," +
                        "`CgstOtherPaid` double(15,2) DEFAULT '0.00',`CgstTotalPaid` double(15,2) DEFAULT '0.00'," +
                        "`SgstTaxPaid` double(15,2) DEFAULT '0.00',`SgstInterestPaid` double(15,2) DEFAULT '0.00'," +
                        "`SgstPenaltyPaid` double(15,2) DEFAULT '0.00',`SgstFeesPaid` double(15,2) DEFAULT '0.00'," +
                        "`SgstOtherPaid` double(15,2) DEFAULT '0.00',`SgstTotalPaid` double(15,2) DEFAULT '0.00'," +
                        "  PRIMARY KEY (`Id`), KEY `Gstr9CId` (`Gstr9CId`), " +
                        "CONSTRAINT `formgstr9ctaxpaidoffsetsummary_fk` " +
                        "FOREIGN KEY (`Gstr9CId`) REFERENCES `formgstr9c` (`Gstr9CId`) ON DELETE CASCADE ON UPDATE CASCADE) " +
                        "ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(strSql);
                }

                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select($"TABLE_SCHEMA='{DBName}' And TABLE_NAME='formgstr9ctaxpayableandoffsetliability'").Length == 0)
                {
                    // Pairs a Payable and a Paid column for each CGST and SGST kind. The CGST
                    // interest-paid column is named `CgstIntrestPaid`, while the SGST one is
                    // `SgstInterestPaid`; code reading or writing them must use those exact names.
                    strSql = "CREATE TABLE `formgstr9ctaxpayableandoffsetliability` (" +
                        "`Id` int(11) NOT NULL AUTO_INCREMENT," +
                        "`Gstr9CId` int(11) NOT NULL," +
                        "`LiabilityId` int(11) DEFAULT NULL," +
                        "`TransactionCode` int(11) DEFAULT NULL ,`TransactionDate` datetime DEFAULT NULL," +
                        "`CgstTaxPayable` double(15,2) DEFAULT '0.00',`CgstTaxPaid` double(15,2) DEFAULT '0.00'," +
                        "`CgstInterestPayable` double(15,2) DEFAULT '0.00',`CgstIntrestPaid` double(15,2) DEFAULT '0.00'," +
                        "`CgstPenaltyPayable` double(15,2) DEFAULT '0.00',`CgstPenaltyPaid` double(15,2) DEFAULT '0.00'," +
                        "`CgstFeesPayable` double(15,2) DEFAULT '0.00',`CgstFeesPaid` double(15,2) DEFAULT '0.00'," +
                        "`CgstOtherPayable` double(15,2) DEFAULT '0.00',`CgstOtherPaid` double(15,2) DEFAULT '0.00'," +
                        "`CgstTotalPayable` double(15,2) DEFAULT '0.00',`CgstTotalPaid` double(15,2) DEFAULT '0.00'," +
                        "`SgstTaxPayable` double(15,2) DEFAULT '0.00',`SgstTaxPaid` double(15,2) DEFAULT '0.00'," +
                        "`SgstInterestPayable` double(15,2) DEFAULT '0.00',`SgstInterestPaid` double(15,2) DEFAULT '0.00'," +
                        "`SgstPenaltyPayable` double(15,2) DEFAULT '0.00',`SgstPenaltyPaid` double(15,2) DEFAULT '0.00'," +
                        "`SgstFeesPayable` double(15,2) DEFAULT '0.00',`SgstFeesPaid` double(15,2) DEFAULT '0.00'," +
                        "`SgstOtherPayable` double(15,2) DEFAULT '0.00',`SgstOtherPaid` double(15,2) DEFAULT '0.00'," +
                        "`SgstTotalPayable` double(15,2) DEFAULT '0.00',`SgstTotalPaid` double(15,2) DEFAULT '0.00'," +
                        "  PRIMARY KEY (`Id`), KEY `Gstr9CId` (`Gstr9CId`)," +
                        "CONSTRAINT `formgstr9ctaxpayableandoffsetliability_fk` " +
                        "FOREIGN KEY (`Gstr9CId`) REFERENCES `formgstr9c` (`Gstr9CId`) ON DELETE CASCADE ON UPDATE CASCADE) " +
                        "ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(strSql);
                }
            }
            catch (Exception ex)
            {
                // Every failure lands here, including one from opening the connection. The first
                // statement that throws skips all the later ones. The exception is then passed on
                // to the caller.
                var strline = ex.Message;
                // A bare throw keeps the original stack trace, so the caller sees where the
                // failure began rather than this catch block.
                throw;
            }

        }
    }
}
