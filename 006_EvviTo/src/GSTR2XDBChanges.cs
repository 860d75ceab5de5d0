/*
 * Adds missing columns to the GSTR-2X tables of one year database. Invoice number, date and value
 * go on formgstr2xtds and formgstr2xtdsa, and POS goes on formgstr2xtcs and formgstr2xtcsa. Each
 * column is looked up in the cached schema table App.dtTableSchemaInfo and added only when absent,
 * so a rerun adds nothing if the cache already lists the columns. The method opens its own
 * connection through CommonMethod and closes it after the last step.
 */
using System.Threading.Tasks;

namespace EvviTo
{
    /// <summary>
    /// GSTR-2X DB Changes: the invoice details of a TDS credit (InvoiceNum, InvoiceDate,
    /// InvoiceValue, held by Gstr2x.TdsCreditReceived / TdsaCreditReceived) and the place of supply
    /// of a TCS credit (POS), which the screens and the annual GSTR-2X report read, added to a year
    /// database made before them, as GSTR7DBChanges adds them on the deductor's side.
    /// </summary>
    public class GSTR2XDBChanges
    {
        /// <summary>
        /// The lookup filters on DBName while the ALTERs run on whatever database cnStr opens, so
        /// both must name the same database.
        /// </summary>
        public static async Task UpdateGSTR2X(string cnStr, string DBName)
        {
            string MySqlCmd = "";
            CommonMethod SqlTool = new CommonMethod();
            await SqlTool.OpenMySQLConnection(cnStr);

            // A null or empty cache makes every condition below true, so every ALTER is sent
            // without checking.
            bool IsTableSchemaNull = (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0);

            // DataTable.Select filters cached rows by schema, table and column. Zero matches means
            // the column is absent and must be added.
            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2xtds' And COLUMN_NAME='InvoiceNum'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr2xtds` Add Column `InvoiceNum` varchar(50) DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2xtds' And COLUMN_NAME='InvoiceDate'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr2xtds` Add Column `InvoiceDate` datetime DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2xtds' And COLUMN_NAME='InvoiceValue'", DBName)).Length == 0)
            {
                // double(15,2) keeps two decimals. The 0.00 default makes existing rows read as
                // zero rather than null.
                MySqlCmd = @"Alter Table `formgstr2xtds` Add Column `InvoiceValue` double(15,2) DEFAULT '0.00';";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2xtdsa' And COLUMN_NAME='InvoiceNum'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr2xtdsa` Add Column `InvoiceNum` varchar(50) DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2xtdsa' And COLUMN_NAME='InvoiceDate'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr2xtdsa` Add Column `InvoiceDate` datetime DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2xtdsa' And COLUMN_NAME='InvoiceValue'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr2xtdsa` Add Column `InvoiceValue` double(15,2) DEFAULT '0.00';";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            // The same check and column for both TCS tables. The table name is placed into both
            // the filter and the statement.
            foreach (string table in new[] { "formgstr2xtcs", "formgstr2xtcsa" })
            {
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='{1}' And COLUMN_NAME='POS'", DBName, table)).Length == 0)
                {
                    MySqlCmd = "Alter Table `" + table + "` Add Column `POS` varchar(10) DEFAULT NULL;";
                    await SqlTool.ExecuteNonQuery(MySqlCmd);
                }
            }

            // Closes the connection opened at the start of the method.
            SqlTool.cnConnection.Close();
        }
    }
}
