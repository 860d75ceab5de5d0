/*
 * Brings a MySQL database up to the layout used for IMS data: a header table `imsmain`, eight
 * detail tables that each point back to it, and a `Remark` column on every detail table.
 * UpdateIMSDBChanges opens a connection through one CommonMethod instance. Before each CREATE
 * TABLE or ALTER TABLE it checks the shared cached schema DataTable App.dtTableSchemaInfo, and
 * runs only the statements whose table or column is not listed there for the given database. The
 * header table comes first because every detail table declares a foreign key to it. The column
 * additions come last so they also cover detail tables created in the same run.
 */
using System;
using System.Data;
using System.Threading.Tasks;

namespace EvviTo
{
    /// <summary>
    /// Holds no instance state; its only member is static, so callers use it without creating an
    /// object.
    /// </summary>
    public class IMSOutDBChanges
    {
        /// <summary>
        /// cnStr goes to OpenMySQLConnection unchanged. DBName is used only to match the
        /// TABLE_SCHEMA value of cached rows, so a DBName that matches no cached row makes every
        /// check miss and every statement run. The returned Task completes after the statements
        /// have run one after another, each awaited before the next check.
        /// </summary>
        public static async Task UpdateIMSDBChanges(string cnStr, string DBName)
        {
            try
            {
                // Reused for every statement; each branch overwrites it before executing, so
                // nothing from an earlier branch carries over.
                string strSQL = "";
                // The same instance serves every statement below, and the open call is awaited
                // before any of them is executed through it.
                CommonMethod SqlTool = new CommonMethod();
            await    SqlTool.OpenMySQLConnection(cnStr);

                // True when the cache is null or has no rows; it short-circuits every check below,
                // so all eight CREATE TABLE and all eight ALTER TABLE statements are sent. Because
                // it is tested first in each condition, Select is never called on a null cache.
                bool IsTableSchemaNull = ((App.dtTableSchemaInfo == null) || (App.dtTableSchemaInfo.Rows.Count == 0));

                        // DataTable.Select takes a filter expression. With DBName "clientdb" the
                        // filter reads TABLE_SCHEMA='clientdb' And TABLE_NAME='imsmain', and an
                        // empty result array (Length 0) means the table is treated as absent and
                        // is created.
                        if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "imsmain")).Length == 0)
                {
                    // ImsId is the auto-increment key that all eight detail tables reference, so
                    // this table must exist before any of them is created, or their foreign key
                    // definitions would refer to a missing table.
                    strSQL = "CREATE TABLE `imsmain` (`ImsId` int(11) NOT NULL AUTO_INCREMENT, `ClientId` int(11) DEFAULT NULL, `GSTIN` varchar(20) DEFAULT NULL, `FilingPeriod` varchar(20) DEFAULT NULL, `FormName` varchar(20) DEFAULT NULL, `ImsDownloadDate` datetime DEFAULT NULL, PRIMARY KEY(`ImsId`)) ENGINE = InnoDB DEFAULT CHARSET = utf8; ";
                    await SqlTool.ExecuteNonQuery(strSQL);
                }

                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "imssupb2binv")).Length == 0)
                {
                    // Each detail table links its rows to one imsmain row through ImsId, indexed
                    // by the ImsId key. With ON DELETE CASCADE, deleting an imsmain row deletes
                    // its rows here too, and ON UPDATE CASCADE carries a changed ImsId over. Rate
                    // in this table keeps three decimal places, while the other Rate columns keep
                    // two.
                    strSQL = "CREATE TABLE `imssupb2binv` (`Id` int(11) NOT NULL AUTO_INCREMENT, `ImsId` int(11) NOT NULL,`FormType` varchar(20) DEFAULT NULL, `Flag` varchar(20) DEFAULT NULL, `CFS` varchar(20) DEFAULT NULL, `CTIN` varchar(50) DEFAULT NULL, `ImsAction` varchar(50) DEFAULT NULL, `CounterPartyFlag` varchar(20) DEFAULT NULL, `ETIN` varchar(50) DEFAULT NULL, `InvoiceNum` varchar(50) DEFAULT NULL, `InvoiceDate` datetime DEFAULT NULL, `InvoiceType` varchar(255) DEFAULT NULL, `Checksum` varchar(1000) DEFAULT NULL, `DifferentialPercent` double(15, 2) DEFAULT '0.00', `OriginalPeriod` varchar(20) DEFAULT NULL, `InvoiceSourceType` varchar(50) DEFAULT NULL, `IRN` varchar(255) DEFAULT NULL, `IRNDate` datetime DEFAULT NULL, `POS` varchar(255) DEFAULT NULL, `ReverseCharge` varchar(50) DEFAULT NULL, `UploadedBy` varchar(50) DEFAULT NULL, `InvoiceValue` double(15, 2) DEFAULT '0.00', `LineNo` int(11) DEFAULT NULL, `Rate` double(15, 3) DEFAULT '0.000', `TaxableValue` double(15, 2) DEFAULT '0.00', `IGSTAmt` double(15, 2) DEFAULT '0.00',  `CGSTAmt` double(15, 2) DEFAULT '0.00', `SGSTAmt` double(15, 2) DEFAULT '0.00', `InvCessAmt` double(15, 2) DEFAULT '0.00', PRIMARY KEY(`Id`),  KEY `ImsId` (`ImsId`),  CONSTRAINT `imssupb2binv_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE = InnoDB DEFAULT CHARSET = utf8; ";
                   await SqlTool.ExecuteNonQuery(strSQL);
                }

                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "imssupb2bainv")).Length == 0)
                {
                    // Differs from imssupb2binv by the OrgInvoiceNum and OrgInvoiceDate columns,
                    // and by having no InvoiceSourceType, IRN or IRNDate columns.
                    strSQL = "CREATE TABLE `imssupb2bainv` (`Id` int(11) NOT NULL AUTO_INCREMENT,`ImsId` int(11) NOT NULL, `FormType` varchar(50) DEFAULT NULL, `Flag` varchar(20) DEFAULT NULL, `CFS` varchar(20) DEFAULT NULL, `CTIN` varchar(50) DEFAULT NULL, `ImsAction` varchar(50) DEFAULT NULL, `CounterPartyFlag` varchar(20) DEFAULT NULL, `ETIN` varchar(50) DEFAULT NULL, `OrgInvoiceNum` varchar(50) DEFAULT NULL, `OrgInvoiceDate` datetime DEFAULT NULL, `InvoiceNum` varchar(50) DEFAULT NULL, `InvoiceDate` datetime DEFAULT NULL,  `InvoiceType` varchar(50) DEFAULT NULL, `Checksum` varchar(1000) DEFAULT NULL,  `DifferentialPercent` double(15, 2) DEFAULT '0.00', `OriginalPeriod` varchar(50) DEFAULT NULL, `POS` varchar(255) DEFAULT NULL, `ReverseCharge` varchar(20) DEFAULT NULL, `UploadedBy` varchar(50) DEFAULT NULL, `InvoiceValue` double(15, 2) DEFAULT '0.00',  `LineNo` int(11) DEFAULT NULL, `Rate` double(15, 2) DEFAULT '0.00',  `TaxableValue` double(15, 2) DEFAULT '0.00',  `IGSTAmt` double(15, 2) DEFAULT '0.00',  `CGSTAmt` double(15, 2) DEFAULT '0.00',  `SGSTAmt` double(15, 2) DEFAULT '0.00',  `InvCessAmt` double(15, 2) DEFAULT '0.00',  PRIMARY KEY(`Id`),  KEY `ImsId` (`ImsId`),  CONSTRAINT `imssupb2bainv_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE = InnoDB DEFAULT CHARSET = utf8; ";
                  await  SqlTool.ExecuteNonQuery(strSQL);
                }

                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "imssupcdnr")).Length == 0)
                {

                    // In place of InvoiceValue this table has NoteValue, with NoteNum, NoteDate
                    // and NoteType. It also has PreGST and DelinkFlag, and its IGSTAmt keeps three
                    // decimal places, unlike the other amount columns.
                    strSQL = "CREATE TABLE `imssupcdnr` ( `Id` int(11) NOT NULL AUTO_INCREMENT, `ImsId` int(11) NOT NULL, `FormType` varchar(50) DEFAULT NULL, `CFS` varchar(20) DEFAULT NULL, `CTIN` varchar(50) DEFAULT NULL, `ImsAction` varchar(50) DEFAULT NULL, `CounterPartyFlag` varchar(50) DEFAULT NULL, `Flag` varchar(20) DEFAULT NULL, `Checksum` varchar(1000) DEFAULT NULL, `InvoiceNum` varchar(50) DEFAULT NULL, `InvoiceDate` datetime DEFAULT NULL, `PreGST` varchar(20) DEFAULT NULL, `POS` varchar(255) DEFAULT NULL, `ReverseCharge` varchar(20) DEFAULT NULL, `InvoiceType` varchar(255) DEFAULT NULL,  `DelinkFlag` varchar(20) DEFAULT NULL, `DifferentialPercent` double(15, 2) DEFAULT '0.00', `OriginalPeriod` varchar(20) DEFAULT NULL, `InvoiceSourceType` varchar(50) DEFAULT NULL,  `IRN` varchar(255) DEFAULT NULL,  `IRNDate` datetime DEFAULT NULL, `NoteDate` datetime DEFAULT NULL, `NoteNum` varchar(50) DEFAULT NULL, `NoteType` varchar(50) DEFAULT NULL, `UploadedBy` varchar(20) DEFAULT NULL, `NoteValue` double(15, 2) DEFAULT '0.00', `LineNo` int(11) DEFAULT NULL, `Rate` double(15, 2) DEFAULT '0.00', `TaxableValue` double(15, 2) DEFAULT '0.00', `IGSTAmt` double(15, 3) DEFAULT '0.000', `CGSTAmt` double(15, 2) DEFAULT '0.00', `SGSTAmt` double(15, 2) DEFAULT '0.00', `InvCessAmt` double(15, 2) DEFAULT '0.00', PRIMARY KEY(`Id`),  KEY `ImsId` (`ImsId`),  CONSTRAINT `imssupcdnr_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE = InnoDB DEFAULT CHARSET = utf8; ";
                   await SqlTool.ExecuteNonQuery(strSQL);
                
                }

                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "imssupcdnra")).Length == 0)
                {

                    // Same columns as imssupcdnr plus OriginalNoteNum and OriginalNoteDate, but
                    // without InvoiceSourceType, IRN and IRNDate; IGSTAmt here keeps two decimal
                    // places.
                    strSQL = "CREATE TABLE `imssupcdnra` ( `Id` int(11) NOT NULL AUTO_INCREMENT, `ImsId` int(11) NOT NULL, `FormType` varchar(20) DEFAULT NULL, `CFS` varchar(20) DEFAULT NULL, `CTIN` varchar(50) DEFAULT NULL, `ImsAction` varchar(20) DEFAULT NULL, `CounterPartyFlag` varchar(20) DEFAULT NULL, `Flag` varchar(20) DEFAULT NULL, `Checksum` varchar(1000) DEFAULT NULL, `InvoiceNum` varchar(50) DEFAULT NULL, `InvoiceDate` datetime DEFAULT NULL, `PreGST` varchar(20) DEFAULT NULL, `POS` varchar(255) DEFAULT NULL, `ReverseCharge` varchar(20) DEFAULT NULL, `InvoiceType` varchar(50) DEFAULT NULL, `DelinkFlag` varchar(20) DEFAULT NULL, `DifferentialPercent` double(15, 2) DEFAULT '0.00', `OriginalPeriod` varchar(20) DEFAULT NULL, `OriginalNoteDate` datetime DEFAULT NULL, `OriginalNoteNum` varchar(50) DEFAULT NULL, `NoteDate` datetime DEFAULT NULL,  `NoteNum` varchar(50) DEFAULT NULL,  `NoteType` varchar(20) DEFAULT NULL, `UploadedBy` varchar(20) DEFAULT NULL, `NoteValue` double(15, 2) DEFAULT '0.00', `LineNo` int(11) DEFAULT NULL, `Rate` double(15, 2) DEFAULT '0.00', `TaxableValue` double(15, 2) DEFAULT '0.00', `IGSTAmt` double(15, 2) DEFAULT '0.00', `CGSTAmt` double(15, 2) DEFAULT '0.00', `SGSTAmt` double(15, 2) DEFAULT '0.00', `InvCessAmt` double(15, 2) DEFAULT '0.00',  PRIMARY KEY(`Id`),  KEY `ImsId` (`ImsId`),  CONSTRAINT `imssupcdnra_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE = InnoDB DEFAULT CHARSET = utf8; ";
                  await  SqlTool.ExecuteNonQuery(strSQL);
                   
                }

                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "imssupecomb2binv")).Length == 0)
                {
                    // The four tables whose names start with imssupecom have RTIN, ActionFlag and
                    // SupplyType columns and none of CTIN, CFS, Flag or CounterPartyFlag; code
                    // writing to them needs a different column list from the four tables above.
                    strSQL = "CREATE TABLE `imssupecomb2binv` ( `Id` int(11) NOT NULL AUTO_INCREMENT, `ImsId` int(11) NOT NULL, `FormType` varchar(20) DEFAULT NULL, `ImsAction` varchar(50) DEFAULT NULL, `RTIN` varchar(50) DEFAULT NULL, `STIN` varchar(50) DEFAULT NULL, `ActionFlag` varchar(20) DEFAULT NULL, `InvoiceType` varchar(50) DEFAULT NULL, `InvoiceValue` double(15, 2) DEFAULT '0.00', `POS` varchar(255) DEFAULT NULL, `InvoiceDate` datetime DEFAULT NULL, `InvoiceNum` varchar(50) DEFAULT NULL, `SupplyType` varchar(50) DEFAULT NULL, `Checksum` varchar(1000) DEFAULT NULL, `LineNo` int(11) DEFAULT NULL, `Rate` double(15, 2) DEFAULT '0.00', `TaxableValue` double(15, 2) DEFAULT '0.00', `IGSTAmt` double(15, 2) DEFAULT '0.00', `CGSTAmt` double(15, 2) DEFAULT '0.00', `SGSTAmt` double(15, 2) DEFAULT '0.00', `InvCessAmt` double(15, 2) DEFAULT '0.00',  PRIMARY KEY(`Id`),  KEY `ImsId` (`ImsId`),  CONSTRAINT `imssupecomb2binv_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE = InnoDB DEFAULT CHARSET = utf8; ";
                   await SqlTool.ExecuteNonQuery(strSQL);
                }

                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "imssupecomurp2binv")).Length == 0)
                {
                    // Same layout as imssupecomb2binv but without an STIN column.
                    strSQL = "CREATE TABLE `imssupecomurp2binv` (`Id` int(11) NOT NULL AUTO_INCREMENT,`ImsId` int(11) NOT NULL, `FormType` varchar(20) DEFAULT NULL,`ImsAction` varchar(20) DEFAULT NULL, `RTIN` varchar(20) DEFAULT NULL, `ActionFlag` varchar(20) DEFAULT NULL, `InvoiceValue` double(15, 2) DEFAULT '0.00', `POS` varchar(255) DEFAULT NULL, `InvoiceDate` datetime DEFAULT NULL, `InvoiceNum` varchar(50) DEFAULT NULL, `InvoiceType` varchar(50) DEFAULT NULL, `SupplyType` varchar(20) DEFAULT NULL, `Checksum` varchar(1000) DEFAULT NULL, `LineNo` int(11) DEFAULT NULL, `Rate` double(15, 2) DEFAULT '0.00', `TaxableValue` double(15, 2) DEFAULT '0.00',  `IGSTAmt` double(15, 2) DEFAULT '0.00',  `CGSTAmt` double(15, 2) DEFAULT '0.00',  `SGSTAmt` double(15, 2) DEFAULT '0.00',  `InvCessAmt` double(15, 2) DEFAULT '0.00',  PRIMARY KEY(`Id`),  KEY `ImsId` (`ImsId`),  CONSTRAINT `imssupecomurp2binv_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE = InnoDB DEFAULT CHARSET = utf8; ";
                  await  SqlTool.ExecuteNonQuery(strSQL);
                }

                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "imssupecomab2bainv")).Length == 0)
                {
                   // Adds OriginalInvoiceNum and OriginalInvoiceDate to the imssupecomb2binv
                   // layout, keeping STIN.
                   strSQL = "CREATE TABLE `imssupecomab2bainv` (`Id` int(11) NOT NULL AUTO_INCREMENT, `ImsId` int(11) NOT NULL, `FormType` varchar(20) DEFAULT NULL, `ImsAction` varchar(20) DEFAULT NULL, `RTIN` varchar(20) DEFAULT NULL, `STIN` varchar(20) DEFAULT NULL, `ActionFlag` varchar(20) DEFAULT NULL, `InvoiceType` varchar(50) DEFAULT NULL, `InvoiceValue` double(15, 2) DEFAULT '0.00', `POS` varchar(255) DEFAULT NULL, `InvoiceDate` datetime DEFAULT NULL, `InvoiceNum` varchar(50) DEFAULT NULL, `OriginalInvoiceDate` datetime DEFAULT NULL, `OriginalInvoiceNum` varchar(20) DEFAULT NULL, `SupplyType` varchar(20) DEFAULT NULL, `Checksum` varchar(1000) DEFAULT NULL, `LineNo` int(11) DEFAULT NULL, `Rate` double(15, 2) DEFAULT '0.00',`TaxableValue` double(15, 2) DEFAULT '0.00', `IGSTAmt` double(15, 2) DEFAULT '0.00', `CGSTAmt` double(15, 2) DEFAULT '0.00', `SGSTAmt` double(15, 2) DEFAULT '0.00', `InvCessAmt` double(15, 2) DEFAULT '0.00',  PRIMARY KEY(`Id`),  KEY `ImsId` (`ImsId`),  CONSTRAINT `imssupecomab2bainv_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE = InnoDB DEFAULT CHARSET = utf8; ";
                    await SqlTool.ExecuteNonQuery(strSQL);
                }

                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}'", DBName, "imssupecomaurp2bainv")).Length == 0)
                {
                   // Adds OriginalInvoiceNum and OriginalInvoiceDate to the imssupecomurp2binv
                   // layout, so like that table it has no STIN column.
                   strSQL = "CREATE TABLE `imssupecomaurp2bainv` (`Id` int(11) NOT NULL AUTO_INCREMENT, `ImsId` int(11) NOT NULL, `FormType` varchar(20) DEFAULT NULL, `ImsAction` varchar(20) DEFAULT NULL, `RTIN` varchar(20) DEFAULT NULL, `ActionFlag` varchar(20) DEFAULT NULL, `InvoiceValue` double(15, 2) DEFAULT '0.00',  `POS` varchar(255) DEFAULT NULL, `InvoiceDate` datetime DEFAULT NULL, `InvoiceNum` varchar(20) DEFAULT NULL, `OriginalInvoiceDate` datetime DEFAULT NULL,  `OriginalInvoiceNum` varchar(20) DEFAULT NULL,  `SupplyType` varchar(20) DEFAULT NULL,  `InvoiceType` varchar(255) DEFAULT NULL,  `Checksum` varchar(1000) DEFAULT NULL,  `LineNo` int(11) DEFAULT NULL,  `Rate` double(15, 2) DEFAULT '0.00',  `TaxableValue` double(15, 2) DEFAULT '0.00',  `IGSTAmt` double(15, 2) DEFAULT '0.00',  `CGSTAmt` double(15, 2) DEFAULT '0.00',  `SGSTAmt` double(15, 2) DEFAULT '0.00',  `InvCessAmt` double(15, 2) DEFAULT '0.00',  PRIMARY KEY(`Id`),  KEY `ImsId` (`ImsId`),  CONSTRAINT `imssupecomaurp2bainv_fk` FOREIGN KEY (`ImsId`) REFERENCES `imsmain` (`ImsId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE = InnoDB DEFAULT CHARSET = utf8; ";
                   await SqlTool.ExecuteNonQuery(strSQL);
                }

                // Column checks filter on COLUMN_NAME as well, so the cache needs that column. A
                // table created earlier in this call has no row in the cache yet, so its check
                // also finds nothing and Remark is added. This is how new tables get a Remark
                // column, since none of the CREATE statements define one; existing tables lacking
                // it get it the same way.
                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}' And COLUMN_NAME='{2}'", DBName, "imssupb2binv", "Remark")).Length == 0)
                {
                    // If the table already has Remark but the cache does not list it, MySQL
                    // rejects this ALTER as a duplicate column. The exception then leaves the
                    // method through the catch below and skips the remaining steps.
                    strSQL = "Alter Table `imssupb2binv` Add Column `Remark` varchar(1000) DEFAULT NULL;";
                   await SqlTool.ExecuteNonQuery(strSQL);
                }

                
                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}' And COLUMN_NAME='{2}'", DBName, "imssupb2bainv", "Remark")).Length == 0)
                {
                    strSQL = "Alter Table `imssupb2bainv` Add Column `Remark` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(strSQL);
                }

                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}' And COLUMN_NAME='{2}'", DBName, "imssupcdnr", "Remark")).Length == 0)
                {
                    strSQL = "Alter Table `imssupcdnr` Add Column `Remark` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(strSQL);
                }


                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}' And COLUMN_NAME='{2}'", DBName, "imssupcdnra", "Remark")).Length == 0)
                {
                    strSQL = "Alter Table `imssupcdnra` Add Column `Remark` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(strSQL);
                }

                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}' And COLUMN_NAME='{2}'", DBName, "imssupecomb2binv", "Remark")).Length == 0)
                {
                    strSQL = "Alter Table `imssupecomb2binv` Add Column `Remark` varchar(1000) DEFAULT NULL;";
                   await SqlTool.ExecuteNonQuery(strSQL);
                }


                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}' And COLUMN_NAME='{2}'", DBName, "imssupecomurp2binv", "Remark")).Length == 0)
                {
                    strSQL = "Alter Table `imssupecomurp2binv` Add Column `Remark` varchar(1000) DEFAULT NULL;";
                  await SqlTool.ExecuteNonQuery(strSQL);
                }

                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}' And COLUMN_NAME='{2}'", DBName, "imssupecomab2bainv", "Remark")).Length == 0)
                {
                    strSQL = "Alter Table `imssupecomab2bainv` Add Column `Remark` varchar(1000) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(strSQL);
                }

                // Last of the eight column additions; they follow the same table order as the
                // CREATE statements, one awaited statement at a time.
                if ((IsTableSchemaNull) || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}' And COLUMN_NAME='{2}'", DBName, "imssupecomaurp2bainv", "Remark")).Length == 0)
                {
                    strSQL = "Alter Table `imssupecomaurp2bainv` Add Column `Remark` varchar(1000) DEFAULT NULL;";
                   await SqlTool.ExecuteNonQuery(strSQL);
                }
             
            }
            catch (Exception ex)
            {
                string s = ex.Message;
                // Rethrows the same exception with its original stack trace, so a failure at any
                // step stops all later steps and reaches the caller; statements already executed
                // are not undone here.
                throw;
            }
        }

    }
}
