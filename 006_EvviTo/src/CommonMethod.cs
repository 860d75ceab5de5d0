/*
 * Holds one MySQL connection per instance: OpenMySQLConnection creates and opens it,
 * ExecuteNonQuery runs statements on it, and callers close it through the public field.
 */
using MySql.Data.MySqlClient;
using System;
using System.Data;
using System.Threading.Tasks;

namespace EvviTo
{
    public class CommonMethod
    {
        public MySql.Data.MySqlClient.MySqlConnection cnConnection;
        //Open MYSQL Connection
        public async Task OpenMySQLConnection(string cnStr)
        {
            cnConnection = new MySqlConnection(cnStr);
            await cnConnection.OpenAsync();
        }
        public async Task ExecuteNonQuery(string strSQL)
        {
            try
            {
                // Reopens a closed connection first; any failure here or during execution is
                // caught and dropped, so the method never throws and reports no outcome.
                if (cnConnection.State != ConnectionState.Open)
                    await cnConnection.OpenAsync();
                try
                {
                    MySqlCommand Command = new MySqlCommand(strSQL, cnConnection);
                    // Zero disables the command timeout, so long-running schema changes wait for
                    // the server instead of failing.
                    Command.CommandTimeout = 0;
                    await Command.ExecuteNonQueryAsync();
                }
                catch
                {

                }

            }
            catch
            {

            }
        }
    }
}
