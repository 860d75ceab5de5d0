/*
 * Gives every part of this partial class one shared static logger, named after the class's full
 * type name, which is read from a stack frame.
 */
using Syncfusion.UI.Xaml.Grid;
using System.IO.Compression;
using System.Reflection;
using System.Xml.XPath;
using EvviTo.API;
using EvviTo.Controls.Common;
using EvviTo.Core;
using static EvviTo.Core.AnnualPurchaseRegisterModel;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR4AAnnualReconciliation
    {
        private static NLogLogger Logger = new NLogLogger(new System.Diagnostics.StackTrace().GetFrame(0).GetMethod().DeclaringType.FullName);
    }
}
