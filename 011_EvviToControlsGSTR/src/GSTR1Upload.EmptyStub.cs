using GenerateUDIN;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;
using EvviTo.Controls.Common;
using Newtonsoft.Json;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Controls;
using Syncfusion.Windows.Tools.Controls;
using Syncfusion.XlsIO;
using Syncfusion.Data.Extensions;
using Syncfusion.Windows.Shared;

namespace EvviTo.Controls.GSTR {
    public partial class GSTR1Upload : ApiUCBase {
    }
}
