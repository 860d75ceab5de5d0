using System.Windows.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeView : UserControl
    {
        /// <summary>
        /// Its own import form, not a shared control; the XAML binds its elements to the view model
        /// explicitly (bindings and cal:Message.Attach).
        /// </summary>
        public ImpExcelTemplateWithoutOfficeView()
        {
            InitializeComponent();
        }
    }
}
