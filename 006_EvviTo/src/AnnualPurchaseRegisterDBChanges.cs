/*
 * Adds the Remark text column to annualpurchaseregisterdetails in the given database unless the
 * shared schema cache already lists it, using a connection opened from cnStr and closed after the
 * statement.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using EvviTo;

namespace EvviTo
{
    public class AnnualPurchaseRegisterDBChanges
    {
        public static async Task UpdateAnnualPurchaseRegisterInfo(string cnStr, string DBName)
        {
            try
            {
        string vstrSQL = "";
        CommonMethod SqlTool = new CommonMethod();
        await SqlTool.OpenMySQLConnection(cnStr);
                // The || short-circuits, so Select runs only on a non-empty cache; a missing or
                // empty cache always sends the ALTER.
                if (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0 || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='annualpurchaseregisterdetails' And COLUMN_NAME='Remark'", DBName)).Length == 0)
                {
                    vstrSQL = "Alter Table `annualpurchaseregisterdetails` Add Column `Remark` Text DEFAULT NULL;";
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
