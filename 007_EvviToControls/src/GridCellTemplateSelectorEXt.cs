/*
 * Picks the grid cell template for each row from the application resources. A row whose AckPdf is
 * set gets "OpenAck", and any other row gets "SaveAck". A null item gets no template.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Ink;
using System.Windows.Media;
using System.Windows.Media.Animation;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using DialogResult = System.Windows.Forms.DialogResult;
using OpenFileDialog = System.Windows.Forms.OpenFileDialog;
using System.Windows.Forms.Integration;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;
using Button = System.Windows.Controls.Button;
using Window = System.Windows.Window;
using Image = System.Windows.Controls.Image;
using ColorConverter = System.Windows.Media.ColorConverter;
using Application = System.Windows.Application;

namespace EvviTo.Controls
{
    /// <summary>
    /// Each call reads AckPdf from the row and looks the template up by key in the application
    /// resources.
    /// </summary>
    public class GridCellTemplateSelectorEXt : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            try
            {
                if (item == null)
                    return null;

                // If the item is not a RetFileStatus, the cast yields null and reading AckPdf
                // throws. The catch then turns that into a null template, as it does when a
                // resource key is missing.
                if ((item as RetFileStatus).AckPdf != null)
                    return Application.Current.FindResource("OpenAck") as DataTemplate;

                return Application.Current.FindResource("SaveAck") as DataTemplate;
            }
            catch { }
            return null;
        }
    }
}
