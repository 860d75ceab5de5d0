using System.ComponentModel;
using Caliburn.Micro;
using Microsoft.Win32;
using PrideTor;
using EvviTo.Controls.GSTR;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using System.Windows;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using System.Data.SqlClient;
using Notifications.Wpf;
using System.Net.Http;
using RestSharp;
using System.Dynamic;

namespace EvviTo
{
    public partial class ReconcilationReportViewModel : Workspace, INotifyPropertyChanged
    {
    }
}
