/*
 * Pairs a database name with its connection string as a plain holder that sends no change
 * notifications.
 */
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Threading;
using MySql.Data.MySqlClient;
using System.Windows;

namespace JalneLin
{
    public class ListDBConnection
    {
        public string DBName { get; set; }
        public string ConnectionString { get; set; }
    }
}
