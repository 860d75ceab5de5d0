/*
 * Brings a MySQL database up to the GSTR-3B layout by creating five detail tables, each linked to
 * a row of formgstr3b, when the cached schema table does not list them. One CommonMethod instance
 * opens the connection from cnStr and then runs each CREATE TABLE in turn. The shared
 * App.dtTableSchemaInfo cache decides which statements run: when it is null or empty every
 * statement is tried, otherwise only those for tables it lacks under DBName. Every new table has a
 * foreign key on formgstr3b.Gstr3BId, so that parent table must already exist for the statements
 * to succeed.
 */
using System;
using System.Threading.Tasks;

namespace EvviTo
{
    public class GSTR3BDBChanges
    {
        /// <summary>
        /// GSTR 3B - DB Change
        /// </summary>
        public static async Task UpdateGSTR3B(string cnStr, string DBName)
        {
            CommonMethod SqlTool;
            try
            {
                string MySqlCmd = "";
                // The connection has to be opened before any ExecuteNonQuery call below, because
                // every statement in this method runs through this same SqlTool instance.
                SqlTool = new CommonMethod();
                await SqlTool.OpenMySQLConnection(cnStr);

                //If DT schema is already loaded - don't reload everytime
                bool IsTableSchemaNull = (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0);

                // With no cached schema every CREATE TABLE is attempted. A table that already
                // exists makes the statement fail; ExecuteNonQuery swallows that error, and the
                // tables after it are still tried.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr3bb2barejecteddetail'", DBName)).Length == 0)
                {
                    // Amount columns are double(15,2), so they keep two decimals with up to 13
                    // digits before the point; a value such as 1234.567 is stored as 1234.57. ON
                    // DELETE CASCADE means deleting a formgstr3b row also removes all of its rows
                    // here, and changing its Gstr3BId updates them to the new value.
                    MySqlCmd = @"CREATE TABLE `formgstr3bb2barejecteddetail` ( `Id` int(11) NOT NULL AUTO_INCREMENT," + "`Gstr3BId` int(11) NOT NULL," + "`Ctin` varchar(20) DEFAULT NULL," + "`TradeName` varchar(255) DEFAULT NULL," + "`InvoiceType` varchar(50) DEFAULT NULL," + "`InvoiceValue` double(15,2) DEFAULT '0.000'," + "`TaxableValue` double(15,2) DEFAULT '0.000'," + "`Igst` double(15,2) DEFAULT '0.00'," + "`Cgst` double(15,2) DEFAULT '0.000'," + "`Sgst` double(15,2) DEFAULT '0.00', " + "`Cess` double(15,2) DEFAULT '0.000', " + "`Remarks` varchar(1000) DEFAULT NULL," + "`SupplyPeriod` varchar(20) DEFAULT NULL," + "`FormType` varchar(20) DEFAULT NULL," + "`InvoiceNo` varchar(20) DEFAULT NULL," + "`InvoiceDate` datetime DEFAULT NULL," + "`OrgInvoiceNo` varchar(20) DEFAULT NULL," + "`OrgInvoiceDate` datetime DEFAULT NULL, " + " PRIMARY KEY (`Id`)," + "  KEY `Gstr3BId` (`Gstr3BId`), " + " CONSTRAINT `formgstr3bb2barejecteddetail_fk` FOREIGN KEY (`Gstr3BId`) REFERENCES `formgstr3b` (`Gstr3BId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(MySqlCmd);
                }

                // Each lookup must match both DBName and the table name, so a table of the same
                // name cached under another schema does not count as present.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr3bcdnrrejecteddetail'", DBName)).Length == 0)
                {
                    // Same shape as the B2B table, but rows are identified by NoteNo, NoteDate and
                    // NoteType instead of invoice number and date, and there are no
                    // original-invoice columns.
                    MySqlCmd = @"CREATE TABLE `formgstr3bcdnrrejecteddetail` ( `Id` int(11) NOT NULL AUTO_INCREMENT,"+ "`Gstr3BId` int(11) NOT NULL," + "`Ctin` varchar(20) DEFAULT NULL," + "`TradeName` varchar(255) DEFAULT NULL,"+ "`InvoiceType` varchar(50) DEFAULT NULL," + "`InvoiceValue` double(15,2) DEFAULT '0.00'," + "`TaxableValue` double(15,2) DEFAULT '0.00'," + "`Igst` double(15,2) DEFAULT '0.00'," + "`Cgst` double(15,2) DEFAULT '0.00'," + "`Sgst` double(15,2) DEFAULT '0.00'," + "`Cess` double(15,2) DEFAULT '0.00'," + "`Remarks` varchar(1000) DEFAULT NULL," + "`SupplyPeriod` varchar(20) DEFAULT NULL," + "`FormType` varchar(20) DEFAULT NULL," + "`NoteNo` varchar(20) DEFAULT NULL," + "`NoteDate` datetime DEFAULT NULL," + "`NoteType` varchar(20) DEFAULT NULL," + "PRIMARY KEY (`Id`),"+ "KEY `Gstr3BId` (`Gstr3BId`),"+ "CONSTRAINT `formgstr3bcdnrrejecteddetail_fk` FOREIGN KEY (`Gstr3BId`) REFERENCES `formgstr3b` (`Gstr3BId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(MySqlCmd);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr3bcdnrarejecteddetail'", DBName)).Length == 0)
                {
                    // Adds OrgNoteNo and OrgNoteDate beside the note fields, has no FormType
                    // column unlike the previous table, and widens NoteType to varchar(50).
                    MySqlCmd = @"CREATE TABLE `formgstr3bcdnrarejecteddetail` ( `Id` int(11) NOT NULL AUTO_INCREMENT," + "`Gstr3BId` int(11) NOT NULL," + "`Ctin` varchar(20) DEFAULT NULL," + "`TradeName` varchar(255) DEFAULT NULL," + "`InvoiceType` varchar(50) DEFAULT NULL," + "`InvoiceValue` double(15,2) DEFAULT '0.00'," + "`TaxableValue` double(15,2) DEFAULT '0.00'," + "`Igst` double(15,2) DEFAULT '0.00'," + "`Cgst` double(15,2) DEFAULT '0.00'," + "`Sgst` double(15,2) DEFAULT '0.00'," + "`Cess` double(15,2) DEFAULT '0.00'," + "`Remarks` varchar(1000) DEFAULT NULL," + "`SupplyPeriod` varchar(20) DEFAULT NULL," + "`NoteNo` varchar(20) DEFAULT NULL," + "`NoteDate` datetime DEFAULT NULL," + "`NoteType` varchar(50) DEFAULT NULL," + "`OrgNoteNo` varchar(20) DEFAULT NULL," + "`OrgNoteDate` datetime DEFAULT NULL," + "PRIMARY KEY (`Id`)," + "KEY `Gstr3BId` (`Gstr3BId`)," + "CONSTRAINT `formgstr3bcdnrarejecteddetail_fk` FOREIGN KEY (`Gstr3BId`) REFERENCES `formgstr3b` (`Gstr3BId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(MySqlCmd);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr3becomarejecteddetail'", DBName)).Length == 0)
                {
                    // Unlike the tables above, this one has no Ctin, TradeName or InvoiceValue
                    // columns; it records Rtin and Stin with their names, plus invoice and
                    // original-invoice number and date.
                    MySqlCmd = @"CREATE TABLE `formgstr3becomarejecteddetail` (`Id` int(11) NOT NULL AUTO_INCREMENT," + "`Gstr3BId` int(11) NOT NULL," + "`TaxableValue` double(15,2) DEFAULT '0.00'," + "`Igst` double(15,2) DEFAULT '0.00'," + "`Cgst` double(15,2) DEFAULT '0.00'," + "`Sgst` double(15,2) DEFAULT '0.00'," + "`Cess` double(15,2) DEFAULT '0.00'," + "`Remarks` varchar(1000) DEFAULT NULL," + "`SupplyPeriod` varchar(20) DEFAULT NULL," + "`FormType` varchar(20) DEFAULT NULL," + "`Rtin` varchar(20) DEFAULT NULL," + "`RtinName` varchar(255) DEFAULT NULL," + "`Stin` varchar(20) DEFAULT NULL," + "`StinName` varchar(255) DEFAULT NULL," + "`InvoiceNo` varchar(20) DEFAULT NULL," + "`InvoiceDate` datetime DEFAULT NULL," + "`OrgInvoiceNo` varchar(20) DEFAULT NULL," + "`OrgInvoiceDate` datetime DEFAULT NULL," + "PRIMARY KEY (`Id`)," + "KEY `Gstr3BId` (`Gstr3BId`), " + "CONSTRAINT `formgstr3becomarejecteddetail_fk` FOREIGN KEY (`Gstr3BId`) REFERENCES `formgstr3b` (`Gstr3BId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(MySqlCmd);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr3bpastliabilitybreakupdetail'", DBName)).Length == 0)
                {
                    // Holds IGST, CGST, SGST and cess amounts per ReturnPeriod for one Gstr3BId;
                    // like the other tables it uses InnoDB, which is what enforces the foreign key
                    // and its cascades.
                    MySqlCmd = @"CREATE TABLE `formgstr3bpastliabilitybreakupdetail` (`Id` int(11) NOT NULL AUTO_INCREMENT," + "`Gstr3BId` int(11) NOT NULL," + "`ReturnPeriod` varchar(20) DEFAULT NULL," + "`IGSTAmt` double(15,2) DEFAULT '0.00'," + "`CGSTAmt` double(15,2) DEFAULT '0.00'," + "`SGSTAmt` double(15,2) DEFAULT '0.00'," + "`CessAmt` double(15,2) DEFAULT '0.00'," + "PRIMARY KEY (`Id`)," + "KEY `Gstr3BId` (`Gstr3BId`)," + "CONSTRAINT `formgstr3bpastliabilitybreakupdetail_fk` FOREIGN KEY (`Gstr3BId`) REFERENCES `formgstr3b` (`Gstr3BId`) ON DELETE CASCADE ON UPDATE CASCADE) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(MySqlCmd);
                }               
            }
            catch (Exception ex)
            {
                var str = ex.Message;
                // A bare throw rethrows the same exception with its original stack trace, so the
                // caller sees the failure; any table after the failing statement is not attempted.
                throw;
            }
        }
    }
}
