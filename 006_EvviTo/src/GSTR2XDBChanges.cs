using System.Threading.Tasks;

namespace EvviTo
{
    /// <summary>
    /// GSTR-2X DB Changes: adds to the per-year database the GSTR-2X columns the screens and the
    /// annual GSTR-2X report read that a database made before them lacks (the place of supply of
    /// the TCS credits).
    /// </summary>
    public class GSTR2XDBChanges
    {
        /// <summary>
        /// GSTR 2X - DB Change
        /// </summary>
        public static async Task UpdateGSTR2X(string cnStr, string DBName)
        {
            string MySqlCmd = "";
            CommonMethod SqlTool = new CommonMethod();
            await SqlTool.OpenMySQLConnection(cnStr);

            //If DT schema is already loaded - don't reload everytime
            bool IsTableSchemaNull = (App.dtTableSchemaInfo == null || App.dtTableSchemaInfo.Rows.Count == 0);

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2xtcs' And COLUMN_NAME='POS'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr2xtcs` Add Column `POS` varchar(10) DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }

            if (IsTableSchemaNull || App.dtTableSchemaInfo.Select(string.Format("TABLE_SCHEMA='{0}' And TABLE_NAME='formgstr2xtcsa' And COLUMN_NAME='POS'", DBName)).Length == 0)
            {
                MySqlCmd = @"Alter Table `formgstr2xtcsa` Add Column `POS` varchar(10) DEFAULT NULL;";
                await SqlTool.ExecuteNonQuery(MySqlCmd);
            }
        }
    }
}
