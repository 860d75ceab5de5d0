using System.Windows.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeView : UserControl
    {
        /// <summary>
        /// Its own import form, not a shared control; the named XAML elements carry no bindings, so
        /// wiring must come from elsewhere by name.
        /// </summary>
        public ImpExcelTemplateWithoutOfficeView()
        {
            InitializeComponent();
        }
    }
}
