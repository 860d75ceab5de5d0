/*
 * Brings formcmp08table3amountliabletopay up to date by adding six double(15,2) columns defaulting
 * to 0.00: taxable value, CGST and SGST for an OutService group and an OutEcom group. Each column
 * is looked up in App.dtTableSchemaInfo by schema, table and column name and added only when no
 * row matches. All statements share one CommonMethod connection that is opened first and closed
 * after the last check.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvviTo;

namespace EvviTo
{
    public class CMP08DBChanges
    {
        public static async Task UpdateCmp08DBChanges(string cnStr, string DBName)
        {
            try
            {
        string vstrSQL = "";
        CommonMethod SqlTool = new CommonMethod();
        await SqlTool.OpenMySQLConnection(cnStr);
                // Computed once so each check below can skip its Select; when true, all six ALTERs
                // are sent whatever the table already holds.
                bool IsTableSchemaNull = App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0;
                // Example: with DBName db1 the filter reads TABLE_SCHEMA='db1' And
                // TABLE_NAME='formcmp08table3amountliabletopay' And
                // COLUMN_NAME='OutServiceTaxableValue'; one matching cache row makes Length 1 and
                // the ALTER is skipped.
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formcmp08table3amountliabletopay' And COLUMN_NAME='OutServiceTaxableValue'", DBName)).Length == 0)
                {
                    vstrSQL = "Alter Table `formcmp08table3amountliabletopay` Add Column `OutServiceTaxableValue` double(15,2) DEFAULT '0.00';";
                    // If the column already exists, as can happen when the cache was empty, MySQL
                    // rejects the ALTER with a duplicate-column error that ExecuteNonQuery
                    // discards, so the remaining checks still run.
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }
                
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formcmp08table3amountliabletopay' And COLUMN_NAME='OutServiceSupplyCgst'", DBName)).Length == 0)
                {
                    vstrSQL = "Alter Table `formcmp08table3amountliabletopay` Add Column `OutServiceSupplyCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formcmp08table3amountliabletopay' And COLUMN_NAME='OutServiceSupplySgst'", DBName)).Length == 0)
                {
                    vstrSQL = "Alter Table `formcmp08table3amountliabletopay` Add Column `OutServiceSupplySgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }
                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formcmp08table3amountliabletopay' And COLUMN_NAME='OutEcomTaxableValue'", DBName)).Length == 0)
                {
                    vstrSQL = "Alter Table `formcmp08table3amountliabletopay` Add Column `OutEcomTaxableValue` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formcmp08table3amountliabletopay' And COLUMN_NAME='OutEcomSupplyCgst'", DBName)).Length == 0)
                {
                    vstrSQL = "Alter Table `formcmp08table3amountliabletopay` Add Column `OutEcomSupplyCgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }

                if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formcmp08table3amountliabletopay' And COLUMN_NAME='OutEcomSupplySgst'", DBName)).Length == 0)
                {
                    vstrSQL = "Alter Table `formcmp08table3amountliabletopay` Add Column `OutEcomSupplySgst` double(15,2) DEFAULT '0.00';";
                    await SqlTool.ExecuteNonQuery(vstrSQL);
                }
                SqlTool.cnConnection.Close();
            }
            catch (Exception e)
            {
                string vMsg = e.Message;
                // throw; rethrows with the original stack trace, so callers see failures from
                // opening the connection or filtering the cache.
                throw;
            }

        }
    }
}
