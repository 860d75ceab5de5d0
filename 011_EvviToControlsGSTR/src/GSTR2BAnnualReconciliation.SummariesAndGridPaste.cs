/*
 * Holds the reconciliation summary collections and the licence-year property for the GSTR-2B
 * annual reconciliation control, along with a grid paste handler. Each summary property reads and
 * writes its value through the dependency property system. When the licence year changes, the
 * callback recomputes LicenseVersion from the year, FYAutoFill and the current version. Before a
 * paste, the handler appends one blank row per copied line to the grid's item source, using the
 * type of the current row.
 */
#region NameSpaces
using Microsoft.Win32;
using Newtonsoft.Json;
using Syncfusion.Data.Extensions;
using Syncfusion.UI.Xaml.Grid;
using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls.Common;
using ApkgBase = EvviTo.Core;
#endregion NameSpaces

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR2BAnnualReconciliation : ApiUCBase
    {
        #region Properties Decration
        /// <summary>
        /// Each summary property only wraps GetValue and SetValue, so a value set by binding or
        /// style is read back here cast to the summary collection type.
        /// </summary>
        public ObservableCollection<ApkgBase.ReconciliationSmryModel> B2bReconciliationSummary
        {
            get
            {
                return (ObservableCollection<ApkgBase.ReconciliationSmryModel>)GetValue(B2bReconciliationSummaryProperty);
            }
            set
            {
                SetValue(B2bReconciliationSummaryProperty, value);
            }
        }

        public ObservableCollection<ApkgBase.ReconciliationSmryModel> B2baReconciliationSummary
        {
            get
            {
                return (ObservableCollection<ApkgBase.ReconciliationSmryModel>)GetValue(B2baReconciliationSummaryProperty);
            }
            set
            {
                SetValue(B2baReconciliationSummaryProperty, value);
            }
        }

        public ObservableCollection<ApkgBase.ReconciliationSmryModel> CdnrReconciliationSummary
        {
            get
            {
                return (ObservableCollection<ApkgBase.ReconciliationSmryModel>)GetValue(CdnrReconciliationSummaryProperty);
            }
            set
            {
                SetValue(CdnrReconciliationSummaryProperty, value);
            }
        }

        public ObservableCollection<ApkgBase.ReconciliationSmryModel> CdnraReconciliationSummary
        {
            get
            {
                return (ObservableCollection<ApkgBase.ReconciliationSmryModel>)GetValue(CdnraReconciliationSummaryProperty);
            }
            set
            {
                SetValue(CdnraReconciliationSummaryProperty, value);
            }
        }

        public ObservableCollection<ApkgBase.ReconciliationSmryModel> ImpgSezReconciliationSummary
        {
            get
            {
                return (ObservableCollection<ApkgBase.ReconciliationSmryModel>)GetValue(ImpgSezReconciliationSummaryProperty);
            }
            set
            {
                SetValue(ImpgSezReconciliationSummaryProperty, value);
            }
        }

        public event EventHandler FYAutoFillChanged;
        public event EventHandler FYSavedDataChanged;
        public event EventHandler SendWhatsApp;
        public string LicenseYear
        {
            get { return (string)GetValue(LicenseYearProperty); }
            set { SetValue(LicenseYearProperty, value); }
        }
        /// <summary>
        /// Casts the changed object to this control, then overwrites LicenseVersion with the result
        /// of Shared.CheckFYLicenseAvailable. That call is given LicenseYear, FYAutoFill and the
        /// existing LicenseVersion, so the new version can depend on the old one.
        /// </summary>
        private static void LicenseYearCallBack(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            GSTR2BAnnualReconciliation _obj = (GSTR2BAnnualReconciliation)d;
            _obj.LicenseVersion = Shared.CheckFYLicenseAvailable(_obj.LicenseYear, _obj.FYAutoFill, _obj.LicenseVersion);
        }

        #endregion Properties Decration

        #region Events

        private void SfGrid_GridPasteContent(object sender, GridCopyPasteEventArgs e)
        {
            try
            {
                // Splitting the clipboard text on "\n" always yields one extra element, so it is left out of the count.
                int lineCount = Regex.Split(Clipboard.GetText(), "\n").Count() - 1;// Set this line count in loop to recreate the objects and set the data in each cell.

                SfDataGrid dataGrid = (SfDataGrid)sender;
                dynamic collection = dataGrid.ItemsSource; // Get Collection from Datagrid

                // New rows take the runtime type of the current row. If no row is current, GetType
                // throws, the exception is logged, and no rows are added.
                Type type = dataGrid.CurrentItem.GetType();// Get Type Reference

                for (int i = 0; i < lineCount; i++)
                {
                    dynamic new_rec_obj = Activator.CreateInstance(type);// Create new Instance for paste data

                    // Add is bound dynamically at run time. Blank rows go onto the end of the
                    // ItemsSource, and if the source has no Add method the failure lands in the
                    // catch block.
                    collection.Add(new_rec_obj);// Pass the New Objects
                }
            }
            catch (Exception ex)
            {
                // Log Exception
                Logger.Error(ex);
            }
        }
        #endregion
    }
}
