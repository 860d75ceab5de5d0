using System.Windows.Controls;
using System.ComponentModel;


using Syncfusion.Windows.Tools.Controls;

using System.Windows;
using Microsoft.Win32;


using MySql.Data.MySqlClient;
using System.Windows.Threading;
using Syncfusion.Windows.Shared;
using System.Net.NetworkInformation;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
    }
}
