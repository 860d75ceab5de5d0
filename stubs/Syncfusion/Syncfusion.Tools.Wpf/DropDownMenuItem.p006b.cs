// Stand-in for Syncfusion.Windows.Tools.Controls.DropDownMenuItem: an item of a drop-down button's
// menu; the program reads only its Header (the text of the chosen item).
using System.Windows.Controls;

namespace Syncfusion.Windows.Tools.Controls
{
    public partial class DropDownMenuItem : MenuItem
    {
    }
}
