/*
 * Adds invoice columns to the GSTR-7 TDS tables of a MySQL database with ALTER TABLE ... ADD
 * COLUMN, skipping each column that App.dtTableSchemaInfo already lists for DBName. One
 * CommonMethod instance opens the connection from cnStr and runs the statements in order. When the
 * cache is null or empty, all eleven statements are tried. The tables formgstr7tds, formgstr7tdsa,
 * formgstr7returntds and formgstr7returntdsa must already exist, since ALTER TABLE cannot add a
 * column to a missing table.
 */
using System.Threading.Tasks;
using System.Windows;

namespace EvviTo
{
    /// <summary>
    /// GSTR-7 DB Changes
    /// </summary>
    public class GSTR7DBChanges
    {
        /// <summary>
        /// GSTR 7 - DB Change
        /// </summary>
        public static async Task UpdateGSTR7(string cnStr, string DBName)
        {
            string MySqlCmd = "";
            CommonMethod SqlTool = new CommonMethod();
            // There is no try/catch here: an exception from opening the connection or from any
            // awaited statement ends the method and reaches the caller, and the columns after it
            // are not added.
            await SqlTool.OpenMySQLConnection(cnStr);
            
            //If DT schema is already loaded - don't reload everytime
            bool IsTableSchemaNull = (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0);

            // Each lookup matches schema, table and column together, so every column is judged on
            // its own. For example, if the cache lists InvoiceNum for formgstr7tds but not
            // InvoiceDate, only the InvoiceDate statement below runs.
            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr7tds' And COLUMN_NAME='InvoiceNum'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr7tds` Add Column `InvoiceNum` varchar(50) DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr7tds' And COLUMN_NAME='InvoiceDate'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr7tds` Add Column `InvoiceDate` datetime DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr7tds' And COLUMN_NAME='InvoiceValue'", DBName)).Length == 0)
            {
                // double(15,2) keeps two decimals, and DEFAULT '0.00' gives rows that already
                // exist a value of 0 rather than NULL when the column is added.
                MySqlCmd = @"Alter Table `formgstr7tds` Add Column `InvoiceValue` double(15,2) DEFAULT '0.00';";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr7tdsa' And COLUMN_NAME='InvoiceNum'", DBName)).Length == 0)
            {
                // formgstr7tdsa gets five columns in all: the current InvoiceNum, InvoiceDate and
                // InvoiceValue, plus OrgInvoiceNum, OrgInvoiceDate and OrgInvoiceValue.
                MySqlCmd = @"Alter Table `formgstr7tdsa` Add Column `InvoiceNum` varchar(50) DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr7tdsa' And COLUMN_NAME='OrgInvoiceNum'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr7tdsa` Add Column `OrgInvoiceNum` varchar(50) DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr7tdsa' And COLUMN_NAME='InvoiceDate'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr7tdsa` Add Column `InvoiceDate` datetime DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr7tdsa' And COLUMN_NAME='OrgInvoiceDate'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr7tdsa` Add Column `OrgInvoiceDate` datetime DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr7tdsa' And COLUMN_NAME='InvoiceValue'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr7tdsa` Add Column `InvoiceValue` double(15,2) DEFAULT '0.00';";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }


            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr7tdsa' And COLUMN_NAME='OrgInvoiceValue'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr7tdsa` Add Column `OrgInvoiceValue` double(15,2) DEFAULT '0.00';";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }


            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr7returntds' And COLUMN_NAME='TotalGSTIN'", DBName)).Length == 0)
            {
                // TotalGSTIN is added to both return tables as a nullable int, so existing rows
                // hold NULL until a value is written.
                MySqlCmd = @"Alter Table `formgstr7returntds` Add Column `TotalGSTIN` int(11) DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr7returntdsa' And COLUMN_NAME='TotalGSTIN'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr7returntdsa` Add Column `TotalGSTIN` int(11) DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

        }

    }
}
