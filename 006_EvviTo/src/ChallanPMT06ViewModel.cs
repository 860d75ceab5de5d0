/*
 * Backs a tab for one taxpayer's challan form. The constructor takes a TPFormInfo, builds the tab
 * header, sets LicenseVersion from the application licence, and starts loading the portal login
 * and a year-specific GSTContext. Both loaders are async void and not awaited, so the constructor
 * returns before they finish, and bound views pick up their values through property-change
 * notifications. ChallanThroughChrome passes a data source from an event to ToolboxViewModel and
 * triggers its toolbox action.
 */
using System;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using System.Windows.Threading;
using NLog;
using NLog.Fluent;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.Windows.Tools.Controls;
using Newtonsoft.Json;
using System.Data.Entity;
using EvviTo.Controls;
using EvviTo.Core;
using static EvviTo.Core.SharedModel;
using RestSharp.Extensions;
using TaxPro.Update;
using System.Diagnostics;

namespace EvviTo
{
	internal class ChallanPMT06ViewModel : Workspace
	{
		private static NLogLogger Logger = new NLogLogger(typeof(ChallanPMT06ViewModel));

		private SHDocVw.InternetExplorer _wb;

		private SHDocVw.InternetExplorer wb
		{
			get { 
				return _wb; 
			}
			set
			{
				if (Equals(_wb, value)) return;
				_wb = value;
				RaisePropertyChanged("wb");
			}
		}

		private string _ChallanGSTIN;
		public string ChallanGSTIN
		{
			get { return _ChallanGSTIN; }
			set
			{
				if (string.Equals(_ChallanGSTIN, value, StringComparison.Ordinal)) return;
				_ChallanGSTIN = value;
				RaisePropertyChanged("ChallanGSTIN");
			}
		}

		private string _gstUserId;

		public string GstUserId
		{
			get { return _gstUserId; }
			set
			{
				if (string.Equals(_gstUserId, value, StringComparison.Ordinal)) return;
				_gstUserId = value;
				RaisePropertyChanged("GstUserId");
			}
		}
		private bool _licenseVersion;

		public bool LicenseVersion
		{
			get { return _licenseVersion; }
			set
			{
				if (_licenseVersion == value) return;
				_licenseVersion = value;
				RaisePropertyChanged("LicenseVersion");
			}
		}
		private string _gstPassword;

		public string GstPassword
		{
			get { return _gstPassword; }
			set
			{
				if (string.Equals(_gstPassword, value, StringComparison.Ordinal)) return;
				_gstPassword = value;
				RaisePropertyChanged("GstPassword");
			}
		}

		private GSTContext _DatabaseContext;
		public GSTContext DatabaseContext
		{
			get { return _DatabaseContext; }
			set
			{
				if (Equals(_DatabaseContext, value)) return;
				_DatabaseContext = value;
				RaisePropertyChanged("DatabaseContext");
			}
		}

		public ChallanPMT06ViewModel(TPFormInfo tpfInfo)
		{
			try
			{
				Logger.Debug("Entered Constructor");
				FormInfo = tpfInfo;
				ChallanGSTIN = FormInfo.GSTIN;
				// LicenseVersion is false only for an expired demo licence; every other licence
				// type sets it true.
				if (App.LicenseVersion != App.LicenseTypes.DemoExpired)
				{
					LicenseVersion = true;
				}
				else
				{
					LicenseVersion = false;
				}
				// Names longer than 20 characters are cut to their first 20 plus ".."; a
				// 25-character name shows 20 characters and the dots.
				if (FormInfo.TaxPayerName.Length > 20)
					Header = "Challan -PMT06 - " + FormInfo.TaxPayerName.Substring(0, 20) + "..";
				else
					Header = "Challan -PMT06 - " + FormInfo.TaxPayerName;
				LoadLoginDetails();
				LoadSavedChallanList();
				Logger.Debug("Exited Constructor");
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public async void LoadSavedChallanList()
		{
			try
			{
				Logger.Debug("Entered LoadSavedChallanList");
				// The connection string comes from Shared.GetCnStrFor for the year in
				// FormInfo.SelYear, and FYChanged builds the context the same way when the year
				// selection changes.
				DatabaseContext = new GSTContext(Shared.GetCnStrFor(FormInfo.SelYear));
				await Task.Delay(10);
				Logger.Debug("Exited LoadSavedChallanList");
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public void FYChanged(object sender, SelectionChangedEventArgs e)
		{
			try
			{
				Logger.Debug("Entered FYChanged");
				// Reads FormInfo.SelYear as it stands when the selection event fires and replaces
				// DatabaseContext, which raises a property-change notification for bound views.
				DatabaseContext = new GSTContext(Shared.GetCnStrFor(FormInfo.SelYear));
				Logger.Debug("Exited FYChanged");
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public void DeleteChallan()
		{

		}

		public void NewChallan()
		{

		}
		public void LoadChallan()
		{

		}

		public async void LoadLoginDetails()
		{
			try
			{
				using (var db = new MainContext())
				{
					// Only the two portal credential columns are projected, for the first taxpayer
					// row with a matching TPClientId; with no match nothing is assigned.
					// ConfigureAwait(false) lets the setters that follow run off the UI thread.
					var fechedData = await db.dbTaxPayerInfo.Where(x => x.TPClientId == FormInfo.TaxPayerID).Select(x => new { x.GSTPortalUserName, x.GSTPortalPassword }).FirstOrDefaultAsync().ConfigureAwait(false);
					if (fechedData != null)
					{
						GstUserId = fechedData.GSTPortalUserName;
						GstPassword = fechedData.GSTPortalPassword;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}

		public async void ChallanThroughChrome(object sender, CiEntityChallanDataSourceEventArgs e)
		{
			try
			{
				Logger.Debug("Entered ChallanThroughChrome");
				var st = new GroupViewItem() { Text = "Login with DataSource" };
				// DataSource is assigned first so that it is already in place when ToolBoxClick
				// runs with the "Login with DataSource" item.
				ToolboxViewModel.DataSource = e.EntityChallanDataSource;
				ToolboxViewModel.ToolBoxClick(st, FormInfo);
				await Task.Delay(10);
				Logger.Debug("Exited ChallanThroughChrome");
			}
			catch (Exception ex)
			{
				Logger.Error(ex);
			}
		}
	}
}
