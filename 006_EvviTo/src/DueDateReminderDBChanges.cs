/*
 * Creates three reminder tables (duedateremindermain, duedatereminderdetails and
 * duedatereminderlog) in the given database when the shared schema cache has no entry for them.
 * The check uses only the schema and table name, so an existing table with different columns is
 * left untouched. All three CREATE statements run over one connection opened from cnStr and closed
 * at the end.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvviTo;

namespace EvviTo
{
    public class DueDateReminderDBChanges
    {
        public static async Task AddOrUpdateDueDateReminderTables(string cnStr, string DBName)
        {
            try
            {
        string vstrSQL = "";
        CommonMethod SqlTool = new CommonMethod();
        await SqlTool.OpenMySQLConnection(cnStr);
                // Evaluated once; when the cache is missing or empty, every CREATE is sent, and
                // for tables that already exist the server's error is discarded by
                // ExecuteNonQuery.
                bool IsTableSchemaNull = App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0;
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='duedateremindermain'", DBName)).Length == 0)
                {
                    vstrSQL = "CREATE TABLE `duedateremindermain` (`NotificationId` int(11) NOT NULL AUTO_INCREMENT,`Category` varchar(50) DEFAULT NULL,`CheckAlertOnSoftwareOpen` tinyint(2) DEFAULT '0',  `ShowNotificationInMsgBox` tinyint(2) DEFAULT '0',  PRIMARY KEY (`NotificationId`)) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='duedatereminderdetails'", DBName)).Length == 0)
                {
                    // NotificationId and ClientId are plain int columns with no foreign key, so
                    // this table can be created on its own and nothing cascades from
                    // duedateremindermain.
                    vstrSQL = "CREATE TABLE `duedatereminderdetails` (`ReminderId` int(11) NOT NULL AUTO_INCREMENT,`NotificationId` int(11) NOT NULL,`ClientId` int(11) NOT NULL,`IsEnable` tinyint(2) DEFAULT '0', `Title` varchar(255) DEFAULT NULL,`Category` varchar(255) DEFAULT NULL, `Description` varchar(255) DEFAULT NULL,`AYFY` varchar(50) DEFAULT NULL, `ReturnFrequency` varchar(50) DEFAULT NULL,`ReturnPeriod` varchar(50) DEFAULT NULL, `DueMonth` varchar(50) DEFAULT NULL,`DueDate` int(11) DEFAULT NULL, `Message` text,`ReminderStartBeforeNoOfDays` int(11) DEFAULT NULL, `ReminderDate` datetime DEFAULT NULL,PRIMARY KEY (`ReminderId`)) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='duedatereminderlog'", DBName)).Length == 0)
                {
                    // ReminderId here likewise has no constraint tying log rows to
                    // duedatereminderdetails.
                    vstrSQL = "CREATE TABLE `duedatereminderlog` (`Id` int(11) NOT NULL AUTO_INCREMENT,`ReminderId` int(11) NOT NULL,`Category` varchar(50) DEFAULT NULL, `LogDate` datetime DEFAULT NULL,`ClientId` int(11) DEFAULT NULL, `Message` text,PRIMARY KEY (`Id`)) ENGINE=InnoDB DEFAULT CHARSET=utf8;";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }
                SqlTool.cnConnection.Close();
            }
            catch (Exception e)
            {
                string vMsg = e.Message;
                throw;
            }
        }
    }
}
