/*
 * Backs a TRAN-1 stock workspace tab. The constructor sets the tab header from the taxpayer name,
 * stores the form info and opens a TRAN1Context on the connection string for the selected year.
 * FYChanged rebuilds that context the same way when the year selection changes, and the change
 * notification on DatabaseContext tells bindings to pick up the new instance. The browser and
 * credential properties only store values and raise change notifications.
 */
using SHDocVw;
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using EvviTo.API;
using EvviTo.Controls;
using EvviTo.Controls.Common;
using EvviTo.Core;
using Caliburn.Micro;

namespace EvviTo
{
    class TRAN1StockViewModel : Workspace
    {
        private InternetExplorer _wb;
        private string _strUserName;
        private string _strPassword;

        private InternetExplorer wb
        {
            get => _wb;
            set
            {
                // Skipping equal values avoids raising a change notification when nothing changed;
                // the same guard appears on every property setter here.
                if (Equals(_wb, value)) return;
                _wb = value;
                RaisePropertyChanged("wb");
            }
        }
        private string strUserName
        {
            get => _strUserName;
            set
            {
                if (string.Equals(_strUserName, value, StringComparison.Ordinal)) return;
                _strUserName = value;
                RaisePropertyChanged("strUserName");
            }
        }
        private string strPassword
        {
            get => _strPassword;
            set
            {
                if (string.Equals(_strPassword, value, StringComparison.Ordinal)) return;
                _strPassword = value;
                RaisePropertyChanged("strPassword");
            }
        }
        private TRAN1Context _DatabaseContext;

        public TRAN1Context DatabaseContext
        {
            get => _DatabaseContext;
            set
            {
                if (Equals(_DatabaseContext, value)) return;
                _DatabaseContext = value;
                RaisePropertyChanged("DatabaseContext");
            }
        }
        /// <summary>
        /// Opens the stock screen for the taxpayer and year the Navigator passes, on that year's
        /// database.
        /// </summary>
        public TRAN1StockViewModel(EvviTo.Core.SharedModel.TPFormInfo tpfInfo)
        {
            Header = "TRAN-1 - " + tpfInfo.TaxPayerName;
            FormInfo = tpfInfo;
            // The context is built synchronously before LoadData's first await, so it exists once
            // the constructor returns; if building it throws, the error is swallowed and
            // DatabaseContext stays null.
            LoadData();
        }
        public async void LoadData()
        {
            try
            {
                DatabaseContext = new TRAN1Context(Shared.GetCnStrFor(FormInfo.SelYear));
                await Task.Delay(10);
            }
            catch { }
        }
        /// <summary>
        /// Ignores sender and event args and reads FormInfo.SelYear, so the bound year must already
        /// hold the new selection when this runs.
        /// </summary>
        public void FYChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                DatabaseContext = new TRAN1Context(Shared.GetCnStrFor(FormInfo.SelYear));
            }
            catch { }
        }
        public void Wb_DocumentComplete(object pDisp, ref object URL)
        {
            
        }

        
    }
}
