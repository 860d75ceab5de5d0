using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
namespace EvviTo.Controls.GSTR
{
    /// <summary>
    /// Interaction logic for GSTR9.xaml
    /// </summary>
    public partial class GSTR9 : ApiUCBase
    {
        #region Vars

        #endregion

        #region Init

        #endregion

        #region Events

        #endregion

        #region Base Class Overrides

        #endregion

        #region Helper Functions

        #endregion
    }
}
