// Stand-in for the Syncfusion.Windows.Shared input boxes the XAML declares (CurrencyTextBox,
// MaskedTextBox): WPF TextBoxes.
using System.Windows.Controls;

namespace Syncfusion.Windows.Shared
{
    public class CurrencyTextBox : TextBox
    {
    }

    public class MaskedTextBox : TextBox
    {
    }
}
