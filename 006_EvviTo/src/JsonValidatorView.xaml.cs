using System.Windows.Controls;

namespace EvviTo
{
    public partial class JsonValidatorView : UserControl
    {
        /// <summary>
        /// The XAML holds only an empty Grid.
        /// </summary>
        public JsonValidatorView()
        {
            InitializeComponent();
        }
    }
}
