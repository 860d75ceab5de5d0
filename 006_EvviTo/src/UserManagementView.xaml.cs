/*
 * Code-behind for the user management view. Its constructor only loads the XAML layout through
 * InitializeComponent.
 */
using System;
using System.Windows.Controls;
using Caliburn.Micro;
using EvviTo.Controls.Common;
using System.ComponentModel.Composition;

namespace EvviTo
{
    public partial class UserManagementView : System.Windows.Controls.UserControl
    {
        public UserManagementView()
        {
            InitializeComponent();         
        }

        private void GridCheckBoxColumn_Changed(object sender, EventArgs e)
        {
        }
    }
}
