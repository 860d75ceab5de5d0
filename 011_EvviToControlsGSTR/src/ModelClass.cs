using System.Windows;
using System.Windows.Controls;

namespace EvviTo.Controls.GSTR
{
}
