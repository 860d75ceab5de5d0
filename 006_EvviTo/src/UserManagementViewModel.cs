/*
 * Drives a user-management screen. The constructor builds a fixed table of module permissions for
 * each user level and loads users from MainContext, creating an Admin account with password Admin
 * when the user table is empty. Grid event handlers save rows as they are edited: user rows get
 * their password hashed and are inserted when UID is 0 or updated otherwise, and user-group rows
 * follow the same insert-or-update rule on Id. LoadGroupPermission opens a group panel for one
 * user, adding every distinct taxpayer group the user has no stored row for, with permission 0.
 * Each handler opens its own short-lived MainContext. Failures go to MsgStatusBar, except in
 * deletion, which only logs them.
 */
using Caliburn.Micro;
using Microsoft.CSharp.RuntimeBinder;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using EvviTo.Controls;

namespace EvviTo
{
    class UserManagementViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Static, so every instance shares one logger; all Debug, ErrorMsg and Error calls in the
        /// handlers go through it.
        /// </summary>
        private static NLogLogger Logger = new NLogLogger(typeof(UserManagementViewModel));

        /// <summary>
        /// Each setter below returns early when the new value equals the stored one and raises a
        /// change notification only otherwise; for the collections this is reference equality, so
        /// assigning a new collection always notifies.
        /// </summary>
        private ObservableCollection<UserLevelModel> _UserLevelModelList;
        /// <summary>
        /// The full permission table for all levels, built once by LoadUserLevelModelList;
        /// UserLevelModelData holds the filtered part that is on show.
        /// </summary>
        public ObservableCollection<UserLevelModel> UserLevelModelList
        {
            get { return _UserLevelModelList; }
            set { if (Equals(_UserLevelModelList, value)) return; _UserLevelModelList = value; RaisePropertyChanged("UserLevelModelList"); }
        }

        private ObservableCollection<UserLevelModel> _UserLevelModelData;
        /// <summary>
        /// The rows of UserLevelModelList for the level last picked in the combo box; each
        /// selection replaces it with a new collection instead of changing it in place.
        /// </summary>
        public ObservableCollection<UserLevelModel> UserLevelModelData
        {
            get { return _UserLevelModelData; }
            set { if (Equals(_UserLevelModelData, value)) return; _UserLevelModelData = value; RaisePropertyChanged("UserLevelModelData"); }
        }

        private ObservableCollection<UserManagement> _UserManagementList;
        /// <summary>
        /// Users as read from the database, reloaded in the constructor after the Admin account may
        /// have been created.
        /// </summary>
        public ObservableCollection<UserManagement> UserManagementList
        {
            get { return _UserManagementList; }
            set { if (Equals(_UserManagementList, value)) return; _UserManagementList = value; RaisePropertyChanged("UserManagementList"); }
        }

        private ObservableCollection<UserGroup> _UserGroupList;
        /// <summary>
        /// Group rows for the user whose panel is open; it can hold unsaved rows with Id 0 that
        /// LoadGroupPermission added for groups the user has no stored row for.
        /// </summary>
        public ObservableCollection<UserGroup> UserGroupList
        {
            get { return _UserGroupList; }
            set { if (Equals(_UserGroupList, value)) return; _UserGroupList = value; RaisePropertyChanged("UserGroupList"); }
        }

        private string _MsgStatusBar;
        /// <summary>
        /// Cleared to an empty string at the start of each operation and set to Logger.ErrorMsg(ex)
        /// when one fails.
        /// </summary>
        public string MsgStatusBar
        {
            get { return _MsgStatusBar; }
            set { if (String.Equals(_MsgStatusBar, value, StringComparison.Ordinal)) return; _MsgStatusBar = value; RaisePropertyChanged("MsgStatusBar"); }
        }

        private string _GroupPermissionForUser;
        /// <summary>
        /// Heading of the group panel; LoadGroupPermission appends the selected user's name.
        /// </summary>
        public string GroupPermissionForUser
        {
            get { return _GroupPermissionForUser; }
            set { if (String.Equals(_GroupPermissionForUser, value, StringComparison.Ordinal)) return; _GroupPermissionForUser = value; RaisePropertyChanged("GroupPermissionForUser"); }
        }

        private Visibility _GroupPermissionVisible; 
        /// <summary>
        /// Hidden rather than Collapsed, so the panel keeps its layout space while invisible;
        /// LoadGroupPermission shows it and CloseGroupPermission hides it again.
        /// </summary>
        public Visibility GroupPermissionVisible
        {
            get { return _GroupPermissionVisible; }
            set { if (_GroupPermissionVisible == value) return; _GroupPermissionVisible = value; RaisePropertyChanged("GroupPermissionVisible"); }
        }

        public UserManagementViewModel()
        {
            try
            {
                // Set through the properties so the bound view gets notifications for these
                // starting values.
                MsgStatusBar = "";
                GroupPermissionForUser = "Group Permission";
                GroupPermissionVisible = Visibility.Hidden;
                Logger.Debug("Entered Constructor");

                // Starts empty, so the filtered grid has a non-null source before any level is
                // picked.
                UserLevelModelData = new ObservableCollection<UserLevelModel>();
                LoadUserLevelModelList();

                using (var db = new MainContext())
                {
                    UserManagementList = new ObservableCollection<UserManagement>(db.dbUserManagement.ToList());
                    // Runs only on an empty user table: it creates one account with UserName
                    // Admin, UserLevel Admin, AllowDeletion 1 and the hash of Admin as its
                    // password, so there is always an account to log in with.
                    if (UserManagementList.Count() == 0)
                    {
                        UserManagement newRecord = db.dbUserManagement.Create();
                        newRecord.UserName = "Admin";
                        newRecord.AllowDeletion = 1;
                        newRecord.DeletionPassword = "";
                        // Stored hashed, in the same form SaveUserManagement writes.
                        newRecord.UserPassword = UserManagement.HashPassword("Admin");
                        newRecord.UserLevel = "Admin";
                        newRecord.GroupPermission = "";
                        db.dbUserManagement.Add(newRecord);
                        db.SaveChanges();
                    }
                    // Reloaded after the possible insert, so the new Admin row appears with its
                    // values as stored.
                    UserManagementList = new ObservableCollection<UserManagement>(db.dbUserManagement.ToList());
                }
                Logger.Debug("Exited Constructor");
            }
            catch (Exception ex)
            {
                // Any exception, such as a database that cannot be reached, ends up in the status
                // bar instead of failing construction; any collection not assigned by then stays
                // null.
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Static level names shared by all instances; they match the LevelName values used in the
        /// permission table.
        /// </summary>
        public static List<string> UserLevelList { get; set; } = new List<string>() { "Admin", "Operator", "TaxPayer", "Accounts" };

        /// <summary>
        /// Filters the permission table by the combo box's SelectedValue as text. For example,
        /// picking Operator yields the eight Operator rows, Ids 9 to 16.
        /// </summary>
        public void cboLevel_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cboList = sender as ComboBox;
            // An empty selection keeps the previous filtered rows.
            if (cboList.SelectedValue.ToString() != "")
            {
                UserLevelModelData = new ObservableCollection<UserLevelModel>(UserLevelModelList.Where(x => x.LevelName == cboList.SelectedValue.ToString()).ToList());
            }
        }

        /// <summary>
        /// Builds 32 rows: the same eight module names for each of the four levels Admin, Operator,
        /// TaxPayer and Accounts, each row with a permission code RW, RO or NA.
        /// </summary>
        private void LoadUserLevelModelList()
        {
            // A new collection on every call, so calling again replaces the table instead of
            // appending to it, and the setter raises a notification.
            UserLevelModelList = new ObservableCollection<UserLevelModel>();

            UserLevelModel newLevel = new UserLevelModel();
            newLevel.Id = 1;
            newLevel.LevelName = "Admin";
            newLevel.ModuleName = "User Management";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            // A new instance before each Add; reusing one object would put the same row into the
            // list several times and overwrite its values.
            newLevel = new UserLevelModel();
            newLevel.Id = 2;
            newLevel.LevelName = "Admin";
            newLevel.ModuleName = "APP Setting";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 3;
            newLevel.LevelName = "Admin";
            newLevel.ModuleName = "TaxPayer Info";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 4;
            newLevel.LevelName = "Admin";
            newLevel.ModuleName = "Import Data";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 5;
            newLevel.LevelName = "Admin";
            newLevel.ModuleName = "Return and Challan";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 6;
            newLevel.LevelName = "Admin";
            newLevel.ModuleName = "Activity Log";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 7;
            newLevel.LevelName = "Admin";
            newLevel.ModuleName = "Download Data (API)";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 8;
            newLevel.LevelName = "Admin";
            newLevel.ModuleName = "Upload Data (API)";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            // Operator rows.
            newLevel = new UserLevelModel();
            newLevel.Id = 9;
            newLevel.LevelName = "Operator";
            newLevel.ModuleName = "User Management";
            newLevel.ModulePermission = "NA";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 10;
            newLevel.LevelName = "Operator";
            newLevel.ModuleName = "APP Setting";
            newLevel.ModulePermission = "RO";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 11;
            newLevel.LevelName = "Operator";
            newLevel.ModuleName = "TaxPayer Info";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 12;
            newLevel.LevelName = "Operator";
            newLevel.ModuleName = "Import Data";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 13;
            newLevel.LevelName = "Operator";
            newLevel.ModuleName = "Return and Challan";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 14;
            newLevel.LevelName = "Operator";
            newLevel.ModuleName = "Activity Log";
            newLevel.ModulePermission = "RO";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 15;
            newLevel.LevelName = "Operator";
            newLevel.ModuleName = "Download Data (API)";
            newLevel.ModulePermission = "NA";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 16;
            newLevel.LevelName = "Operator";
            newLevel.ModuleName = "Upload Data (API)";
            newLevel.ModulePermission = "NA";
            UserLevelModelList.Add(newLevel);

            // TaxPayer rows.
            newLevel = new UserLevelModel();
            newLevel.Id = 17;
            newLevel.LevelName = "TaxPayer";
            newLevel.ModuleName = "User Management";
            newLevel.ModulePermission = "NA";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 18;
            newLevel.LevelName = "TaxPayer";
            newLevel.ModuleName = "APP Setting";
            newLevel.ModulePermission = "RO";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 19;
            newLevel.LevelName = "TaxPayer";
            newLevel.ModuleName = "TaxPayer Info";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 20;
            newLevel.LevelName = "TaxPayer";
            newLevel.ModuleName = "Import Data";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 21;
            newLevel.LevelName = "TaxPayer";
            newLevel.ModuleName = "Return and Challan";
            newLevel.ModulePermission = "RO";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 22;
            newLevel.LevelName = "TaxPayer";
            newLevel.ModuleName = "Activity Log";
            newLevel.ModulePermission = "RO";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 23;
            newLevel.LevelName = "TaxPayer";
            newLevel.ModuleName = "Download Data (API)";
            newLevel.ModulePermission = "NA";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.Id = 24;
            newLevel.LevelName = "TaxPayer";
            newLevel.ModuleName = "Upload Data (API)";
            newLevel.ModulePermission = "NA";
            UserLevelModelList.Add(newLevel);

            // Accounts rows.
            newLevel = new UserLevelModel();
            newLevel.Id = 25;
            newLevel.LevelName = "Accounts";
            newLevel.ModuleName = "User Management";
            newLevel.ModulePermission = "NA";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.LevelName = "Accounts";
            newLevel.ModuleName = "APP Setting";
            newLevel.ModulePermission = "NA";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.LevelName = "Accounts";
            newLevel.ModuleName = "TaxPayer Info";
            newLevel.ModulePermission = "RO";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.LevelName = "Accounts";
            newLevel.ModuleName = "Import Data";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.LevelName = "Accounts";
            newLevel.ModuleName = "Return and Challan";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.LevelName = "Accounts";
            newLevel.ModuleName = "Activity Log";
            newLevel.ModulePermission = "RO";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.LevelName = "Accounts";
            newLevel.ModuleName = "Download Data (API)";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);

            newLevel = new UserLevelModel();
            newLevel.LevelName = "Accounts";
            newLevel.ModuleName = "Upload Data (API)";
            newLevel.ModulePermission = "RW";
            UserLevelModelList.Add(newLevel);
        }

        /// <summary>
        /// When a checkbox cell changes, marks the current row as not yet validated so that the
        /// grid raises row validation again; that event is handled by SaveUserManagement or
        /// SaveGroupPermission, which write the row.
        /// </summary>
        public void CurrentCellValueChanged(object sender, CurrentCellValueChangedEventArgs args)
        {
            int iRowIndex = args.RowColumnIndex.RowIndex;
            SfDataGrid gridList = sender as SfDataGrid;
            // The raw column index counts non-data columns the grid may add; the resolver turns it
            // into an index into Columns before the cell type is read.
            int columnIndex = GridIndexResolver.ResolveToGridVisibleColumnIndex(gridList, args.RowColumnIndex.ColumnIndex);
            if (gridList.Columns[columnIndex].CellType == "CheckBox")
            {
                gridList.GetValidationHelper().SetCurrentRowValidated(false);
            }
        }

        /// <summary>
        /// Handles row validation on the user grid: the edited row is written to the database in a
        /// new context.
        /// </summary>
        public async void SaveUserManagement(object sender, RowValidatingEventArgs args)
        {
            try
            {
                MsgStatusBar = "";
                Logger.Debug("Entered SaveUserManagement");
                using (var db = new MainContext())
                {
                    UserManagement rec = args.RowData as UserManagement;
                    // Whatever UserPassword holds when the row is validated is replaced by its
                    // hash, both in the saved record and in the row object bound to the grid.
                    rec.UserPassword = UserManagement.HashPassword(rec.UserPassword);
                    // A UID of 0 means the row has never been stored, so it is inserted; any other
                    // value is treated as an existing row.
                    if (rec.UID == 0)
                    {
                        db.dbUserManagement.Add(rec);
                        db.Entry(rec).State = System.Data.Entity.EntityState.Added;
                        await db.SaveChangesAsync();
                    }
                    else
                    {
                        // Attaching the row as Modified makes the new context update every mapped
                        // column of that row, not only the edited cells.
                        db.Entry(rec).State = System.Data.Entity.EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited SaveUserManagement");
            }
            catch (Exception ex)
            {
                // The status bar shows the failure; the grid row keeps its edited values, with the
                // password already replaced by its hash.
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Shows the group panel for the clicked user and fills UserGroupList with that user's
        /// stored group rows plus a new row for each taxpayer group not yet stored.
        /// </summary>
        public void LoadGroupPermission(UserManagement sender)
        {
            try
            {
                MsgStatusBar = "";
                GroupPermissionVisible = Visibility.Visible;
                GroupPermissionForUser = "Group Permission for User :" + sender.UserName;
                Logger.Debug("Entered LoadGroupPermission");

                string selectedUserName = sender.UserName;
                // For Admin the panel is shown with its heading, but the list is not reloaded and
                // keeps whatever rows it held before.
                if (selectedUserName == "Admin")
                    return;

                using (var db = new MainContext())
                {
                    UserGroupList = new ObservableCollection<UserGroup>(db.dbUserGroup.Where(x => x.UserName == selectedUserName).ToList());
                    // Distinct non-null taxpayer groups. For example, if the user has a stored row
                    // for group A and taxpayers use groups A and B, the list holds the stored A
                    // row and a new B row with permission 0 and Id 0.
                    foreach (string TPGroup in db.dbTaxPayerInfo.Where(x => x.Group != null).Select(x => x.Group).Distinct().ToList())
                    {
                        // Only groups without a row for this user are added, so stored permissions
                        // are never replaced by default ones.
                        if (UserGroupList.Where(x => x.GroupName == TPGroup).Count() == 0)
                        {
                            UserGroup userGroup = new UserGroup();
                            userGroup.UserName = selectedUserName;
                            userGroup.GroupPermission = 0;
                            userGroup.GroupName = TPGroup;
                            UserGroupList.Add(userGroup);
                        }
                    }
                }
                Logger.Debug("Exited LoadGroupPermission");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Saves a group row as soon as a cell changes, so a checkbox change is written without
        /// waiting for row validation.
        /// </summary>
        public async void SaveGroupPermissionOnChecked(object sender, CurrentCellValueChangedEventArgs e)
        {
            try
            {
                MsgStatusBar = "";
                Logger.Debug("Entered SaveGroupPermissionOnChecked");
                using (var db = new MainContext())
                {
                    UserGroup rec = e.Record as UserGroup;
                    // Rows that LoadGroupPermission added have Id 0 until stored, so they are
                    // inserted; stored rows are attached as Modified and updated.
                    if (rec.Id == 0)
                    {
                        db.dbUserGroup.Add(rec);
                        await db.SaveChangesAsync();
                    }
                    else
                    {
                        db.Entry(rec).State = System.Data.Entity.EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited SaveGroupPermissionOnChecked");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Same insert-or-update rule as SaveGroupPermissionOnChecked, run when the group grid
        /// validates a row.
        /// </summary>
        public async void SaveGroupPermission(object sender, RowValidatingEventArgs args)
        {
            try
            {
                MsgStatusBar = "";
                Logger.Debug("Entered SaveGroupPermission");
                using (var db = new MainContext())
                {
                    UserGroup rec = args.RowData as UserGroup;
                    if (rec.Id == 0)
                    {
                        db.dbUserGroup.Add(rec);
                        await db.SaveChangesAsync();
                    }
                    else
                    {
                        db.Entry(rec).State = System.Data.Entity.EntityState.Modified;
                        await db.SaveChangesAsync();
                    }
                }
                Logger.Debug("Exited SaveGroupPermission");
            }
            catch (Exception ex)
            {
                MsgStatusBar = Logger.ErrorMsg(ex);
            }
        }

        /// <summary>
        /// Only hides the panel; UserGroupList keeps its rows until LoadGroupPermission runs again.
        /// </summary>
        public void CloseGroupPermission()
        {
            GroupPermissionVisible = Visibility.Hidden;
        }

        /// <summary>
        /// Context-menu delete: walks from the menu item to its ContextMenu and on to the grid it
        /// was opened on, then deletes each selected row in its own context.
        /// </summary>
        public async void OnDeleteClick(object sender, RoutedEventArgs e)
        {
            try
            {
                var menuItem = (MenuItem)sender;
                var contextMenu = (ContextMenu)menuItem.Parent;
                var item = (SfDataGrid)contextMenu.PlacementTarget;
                var itmSource = item.ItemsSource;
                // A copy of the selection is iterated, because removing rows from the items source
                // can change SelectedItems during the loop.
                foreach (var row in item.SelectedItems.ToList())
                {
                    using (var db = new MainContext())
                    {
                        // Marking the detached row as Deleted attaches it to this context, and
                        // SaveChangesAsync deletes it by its key.
                        db.Entry(row).State = System.Data.Entity.EntityState.Deleted;
                        // The row is removed from the items source only after the save completes,
                        // so a failed delete leaves it on screen; rows deleted before the failure
                        // stay deleted.
                        await db.SaveChangesAsync();
                        ((dynamic)itmSource).Remove(row);
                    }
                }
            }
            catch (Exception ex)
            {
                // Errors here are only logged; the status bar is not updated.
                Logger.Error(ex);
            }

        }
    }
}
