using System.Windows.Controls;

namespace EvviTo
{
    public partial class JsonValidatorView : UserControl
    {
        /// <summary>
        /// The XAML hosts the JSON file validator.
        /// </summary>
        public JsonValidatorView()
        {
            InitializeComponent();
        }
    }
}
