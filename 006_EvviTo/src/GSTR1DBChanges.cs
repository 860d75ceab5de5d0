/*
 * Adds five tables for GSTR-1 data to the given database when App.dtTableSchemaInfo has no entry
 * for them: two HSN summary tables and a declaration table with two child tables holding liability
 * and balance figures. Every table depends on formgstr1 through Gstr1Id, either directly or
 * through the declaration table, with cascading delete and update. The statements run in order
 * over one connection opened from cnStr, and a rejected CREATE is discarded by ExecuteNonQuery
 * instead of stopping the sequence.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvviTo;

namespace EvviTo
{
    public class GSTR1DBChanges
    {
        public static async Task UpdateGstr1DBChanges(string cnStr, string DBName)
        {
            try
            {
        string vstrSQL = "";
        CommonMethod SqlTool = new CommonMethod();
        await SqlTool.OpenMySQLConnection(cnStr);
                // Evaluated once; a missing or empty cache sends all five CREATE statements, and
                // those for tables that already exist fail on the server and are ignored.
                bool IsTableSchemaNull = App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0;
                // Presence is judged by schema and table name alone; an existing table with a
                // different column layout is not changed.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr1hsnb2bsummary'", DBName)).Length == 0)
                {
                    // The b2b and b2c summary tables share the same column layout. Their foreign
                    // key requires a formgstr1 table keyed by Gstr1Id, which this method does not
                    // create. Deleting a formgstr1 row removes its summary rows through ON DELETE
                    // CASCADE.
                    vstrSQL = "CREATE TABLE `formgstr1hsnb2bsummary` (`HsnSumId` int(11) NOT NULL AUTO_INCREMENT,`Gstr1Id` int(11) NOT NULL,`ctlUploadFlag` varchar(20) DEFAULT NULL,`ActionFlag` varchar(20) DEFAULT NULL,`CheckSum` varchar(75) DEFAULT NULL,`SNo` int(11) DEFAULT NULL,`HsnSac` varchar(20) DEFAULT NULL,`Description` text,`UserDescription` text,`UnitOfMeasure` varchar(75) DEFAULT NULL,`Quantity` double(15,2) DEFAULT '0.00',`TotalValue` double(15,2) DEFAULT '0.00',`Rate` double(15,2) DEFAULT '0.00',`TaxableValue` double(15,2) DEFAULT '0.00',`IGSTAmt` double(15,2) DEFAULT '0.00',`CGSTAmt` double(15,2) DEFAULT '0.00',`SGSTAmt` double(15,2) DEFAULT NULL,`InvCessAmt` double(15,2) DEFAULT '0.00',`ErrorCode` varchar(255) DEFAULT NULL,`ErrorMessage` varchar(255) DEFAULT NULL,`TotalAmount` double(15,2) DEFAULT '0.00',PRIMARY KEY (`HsnSumId`),KEY `Gstr1Id` (`Gstr1Id`),CONSTRAINT `formgstr1hsnb2bsummary_fk` FOREIGN KEY (`Gstr1Id`) REFERENCES `formgstr1` (`Gstr1Id`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr1hsnb2csummary'", DBName)).Length == 0)
                {
                    // MySQL requires foreign key constraint names to be unique within a database,
                    // so each table names its own constraint after itself with an _fk suffix.
                    vstrSQL = "CREATE TABLE `formgstr1hsnb2csummary` (`HsnSumId` int(11) NOT NULL AUTO_INCREMENT,`Gstr1Id` int(11) NOT NULL,`ctlUploadFlag` varchar(20) DEFAULT NULL,`ActionFlag` varchar(20) DEFAULT NULL,`CheckSum` varchar(75) DEFAULT NULL,`SNo` int(11) DEFAULT NULL,`HsnSac` varchar(20) DEFAULT NULL,`Description` text,`UserDescription` text,`UnitOfMeasure` varchar(75) DEFAULT NULL,`Quantity` double(15,2) DEFAULT '0.00',`TotalValue` double(15,2) DEFAULT '0.00',`Rate` double(15,2) DEFAULT '0.00',`TaxableValue` double(15,2) DEFAULT '0.00',`IGSTAmt` double(15,2) DEFAULT '0.00',`CGSTAmt` double(15,2) DEFAULT '0.00',`SGSTAmt` double(15,2) DEFAULT NULL,`InvCessAmt` double(15,2) DEFAULT '0.00',`ErrorCode` varchar(255) DEFAULT NULL,`ErrorMessage` varchar(255) DEFAULT NULL,`TotalAmount` double(15,2) DEFAULT '0.00',PRIMARY KEY (`HsnSumId`),KEY `Gstr1Id` (`Gstr1Id`),CONSTRAINT `formgstr1hsnb2csummary_fk` FOREIGN KEY (`Gstr1Id`) REFERENCES `formgstr1` (`Gstr1Id`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr1adeclarationdetails'", DBName)).Length == 0)
                {
                    // This table must be created before the two below, because their foreign keys
                    // reference its Gstr1ADeclId. If this CREATE fails, theirs fail too and those
                    // errors are also dropped.
                    vstrSQL = "CREATE TABLE `formgstr1adeclarationdetails` (`Gstr1ADeclId` int(11) NOT NULL AUTO_INCREMENT,`Gstr1Id` int(11) NOT NULL,`GSTIN` varchar(20) DEFAULT NULL,`ReturnPeriod` varchar(20) DEFAULT NULL,`Gstr2BStaleStatus` varchar(50) DEFAULT NULL,`DeclTimeStamp` varchar(50) DEFAULT NULL,`Checksum` varchar(255) DEFAULT NULL,PRIMARY KEY (`Gstr1ADeclId`),KEY `Gstr1Id` (`Gstr1Id`),CONSTRAINT `formgstr1adeclarationdetails_fk` FOREIGN KEY (`Gstr1Id`) REFERENCES `formgstr1` (`Gstr1Id`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr1adeclarationliabilitydetails'", DBName)).Length == 0)
                {
                    // The cascade runs in two steps: deleting a formgstr1 row deletes its
                    // declaration rows, and that deletes their liability rows here.
                    vstrSQL = "CREATE TABLE `formgstr1adeclarationliabilitydetails` (`Id` int(11) NOT NULL AUTO_INCREMENT, `Gstr1ADeclId` int(11) NOT NULL,`LiabilityType` varchar(50) DEFAULT NULL,`ReturnPeriod` varchar(20) DEFAULT NULL,`SecName` varchar(20) DEFAULT NULL,`Checksum` varchar(255) DEFAULT NULL,`TotalTaxableIncome` double(15,2) DEFAULT '0.00',`TotalIgst` double(15,2) DEFAULT '0.00',`TotalCgst` double(15,2) DEFAULT '0.00',`TotalSgst` double(15,2) DEFAULT '0.00',`TotalCess` double(15,2) DEFAULT '0.00',`TotalValue` double(15,2) DEFAULT '0.00',PRIMARY KEY (`Id`),KEY `Gstr1ADeclId` (`Gstr1ADeclId`),CONSTRAINT `formgstr1adeclarationliabilitydetails_fk` FOREIGN KEY (`Gstr1ADeclId`) REFERENCES `formgstr1adeclarationdetails` (`Gstr1ADeclId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr1adeclarationbalancedetails'", DBName)).Length == 0)
                {
                    // This table has the same parent and cascade as the liability table. There is
                    // no unique key on BalanceType, so a declaration may hold several rows of the
                    // same type.
                    vstrSQL = "CREATE TABLE `formgstr1adeclarationbalancedetails` ( `Id` int(11) NOT NULL AUTO_INCREMENT,`Gstr1ADeclId` int(11) NOT NULL,`BalanceType` varchar(50) DEFAULT NULL,`Checksum` varchar(255) DEFAULT NULL, `IgstBalance` double(15,2) DEFAULT '0.00', `CgstBalance` double(15,2) DEFAULT '0.00',`SgstBalance` double(15,2) DEFAULT '0.00', `CessBalance` double(15,2) DEFAULT '0.00',`TotalBalance` double(15,2) DEFAULT '0.00',PRIMARY KEY (`Id`),KEY `Gstr1ADeclId` (`Gstr1ADeclId`),CONSTRAINT `formgstr1adeclarationbalancedetails_fk` FOREIGN KEY (`Gstr1ADeclId`) REFERENCES `formgstr1adeclarationdetails` (`Gstr1ADeclId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }
                SqlTool.cnConnection.Close();
            }
            catch (Exception e)
            {
                string vMsg = e.Message;
                // throw; keeps the original stack trace for the caller.
                throw;
            }

        }
    }
}
