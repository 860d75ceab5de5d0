namespace EvviTo.Controls.GSTR
{
	using System;
	using System.Collections.Generic;
	using System.Collections.ObjectModel;
	using System.Data.Entity;
	using System.Diagnostics;
	using System.Linq;
	using System.Runtime.CompilerServices;
	using System.Threading.Tasks;
	using System.Windows;
	using System.Windows.Controls;
	using EvviTo.Core;
	using Newtonsoft.Json;
	using System.Data;
    using GenerateUDIN;
    using static EvviTo.Core.Gstr4;

    public partial class GSTR4Upload : ApiUCBase
    {
		/// <summary>
		/// Stages a delete, in DatabaseContext, of each row in the GSTR4 grids whose identifying
		/// and amount fields are all empty. RemoveRange only marks entities as deleted and nothing
		/// here calls SaveChanges, so the rows leave the database only when that context is next
		/// saved. Each collection is skipped when it is null, so sections without loaded data are
		/// left alone.
		/// </summary>
		private async Task RemoveBlankRows()
		{
			try
			{
				// The delay is not yet complete when awaited, so the method returns to its caller
				// before any collection is scanned.
				await Task.Delay(10);
				// Each block below applies the same pattern: filter one DataSource collection with
				// its own blank-row test, then remove the matches from the matching DbSet.
				if (DataSource.B2BInvs != null)
				{
					List<Gstr4.B2BInv> listB2BInvs = new List<Gstr4.B2BInv>();
					// CTIN counts as blank when it is null or "", but InvoiceNum must be strictly
					// null. For example, a row with CTIN "" and InvoiceNum "" is kept, while the
					// unregistered sections below also treat an empty InvoiceNum as blank.
					listB2BInvs = DataSource.B2BInvs.Where(x => (x.CTIN == "" || x.CTIN == null) && x.Rate == null && x.InvoiceNum == null && x.InvoiceValue == null).ToList<Gstr4.B2BInv>();
					// The count check means RemoveRange is called only when there is at least one
					// blank row to remove.
					if (listB2BInvs.Count > 0)
						DatabaseContext.dbGstr4B2BInv.RemoveRange(listB2BInvs);
				}
				if (DataSource.B2BAInvs != null)
				{
					List<B2BAInv> listB2BAmedment = new List<B2BAInv>();
					listB2BAmedment = DataSource.B2BAInvs.Where(x => (x.CTIN == "" || x.CTIN == null) && x.Rate == null && x.InvoiceNum == null && x.InvoiceValue == null).ToList<Gstr4.B2BAInv>();
					if (listB2BAmedment.Count > 0)
						DatabaseContext.dbGstr4B2BAInv.RemoveRange(listB2BAmedment);
				}
				if (DataSource.B2burs != null)
				{
					List<B2BUr> listB2BUR = new List<B2BUr>();
					// Unregistered B2B rows have no CTIN, so POS takes its place in the blank
					// test, and both POS and InvoiceNum may be null or empty.
					listB2BUR = DataSource.B2burs.Where(x => string.IsNullOrEmpty(x.POS) && x.Rate == null && string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceValue == null).ToList<Gstr4.B2BUr>();
					if (listB2BUR.Count > 0)
						DatabaseContext.dbGstr4B2BUr.RemoveRange(listB2BUR);
				}
				if (DataSource.B2burAs != null)
				{
					List<B2BUrA> listB2BURAmedment = new List<B2BUrA>();
					listB2BURAmedment = DataSource.B2burAs.Where(x => string.IsNullOrEmpty(x.POS) && x.Rate == null && string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceValue == null).ToList<Gstr4.B2BUrA>();
					if (listB2BURAmedment.Count > 0)
						DatabaseContext.dbGstr4B2BUrA.RemoveRange(listB2BURAmedment);
				}
				if (DataSource.ImportServices != null)
				{
					List<ImportService> listImportService = new List<ImportService>();
					// Import-of-services rows also need a null TaxableValue before they are
					// treated as blank. A row that has only a taxable value entered is therefore
					// kept.
					listImportService = DataSource.ImportServices.Where(
						x => string.IsNullOrEmpty(x.POS) && string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceValue == null && x.Rate == null && x.TaxableValue == null).ToList<Gstr4.ImportService>();
					if (listImportService.Count > 0)
						DatabaseContext.dbGstr4ImportService.RemoveRange(listImportService);
				}
				if (DataSource.ImportServiceAmedments != null)
				{
					List<ImportServiceAmedment> listImportServiceAmedment = new List<ImportServiceAmedment>();
					listImportServiceAmedment = DataSource.ImportServiceAmedments.Where(
						x => string.IsNullOrEmpty(x.POS) && string.IsNullOrEmpty(x.InvoiceNum) && x.InvoiceValue == null && x.Rate == null && x.TaxableValue == null).ToList<Gstr4.ImportServiceAmedment>();
					if (listImportServiceAmedment.Count > 0)
						DatabaseContext.dbGstr4ImportServiceAmedment.RemoveRange(listImportServiceAmedment);
				}
				if (DataSource.CreditDebits != null)
				{
					List<CreditDebit> listCreditDebit = new List<CreditDebit>();
					// A credit/debit note is blank only when CTIN, note type, note number and
					// reason are all null or empty and neither NoteValue nor Rate has a value.
					listCreditDebit = DataSource.CreditDebits.Where(
						x => string.IsNullOrEmpty(x.CTIN) && string.IsNullOrEmpty(x.NoteType) && string.IsNullOrEmpty(x.NoteNum) && string.IsNullOrEmpty(x.Reason) && x.NoteValue == null && x.Rate == null).ToList<Gstr4.CreditDebit>();
					if (listCreditDebit.Count > 0)
						DatabaseContext.dbGstr4CDN.RemoveRange(listCreditDebit);
				}
				if (DataSource.CreditDebitAmedments != null)
				{
					List<CreditDebitAmedment> listCreditDebitAmedment = new List<CreditDebitAmedment>();
					listCreditDebitAmedment = DataSource.CreditDebitAmedments.Where(
						x => string.IsNullOrEmpty(x.CTIN) && string.IsNullOrEmpty(x.NoteType) && string.IsNullOrEmpty(x.NoteNum) && string.IsNullOrEmpty(x.Reason) && x.NoteValue == null && x.Rate == null).ToList<Gstr4.CreditDebitAmedment>();
					if (listCreditDebitAmedment.Count > 0)
						DatabaseContext.dbGstr4CDNAmedment.RemoveRange(listCreditDebitAmedment);
				}
				if (DataSource.CreditDebitsUnregister != null)
				{
					List<CDNur> listCreditDebitUnregistered = new List<CDNur>();
					// Unregistered notes have no CTIN, so SupplyType takes its place in the test.
					// The other fields match the registered note test.
					listCreditDebitUnregistered = DataSource.CreditDebitsUnregister.Where(
						x => string.IsNullOrEmpty(x.SupplyType) && string.IsNullOrEmpty(x.NoteType) && string.IsNullOrEmpty(x.NoteNum) && string.IsNullOrEmpty(x.Reason) && x.NoteValue == null && x.Rate == null).ToList<Gstr4.CDNur>();
					if (listCreditDebitUnregistered.Count > 0)
						DatabaseContext.dbGstr4CDNUr.RemoveRange(listCreditDebitUnregistered);
				}
				if (DataSource.CDNURA != null)
				{
					List<CDNurA> listCreditDebitAmedmentUnregistered = new List<CDNurA>();
					listCreditDebitAmedmentUnregistered = DataSource.CDNURA.Where(
						x => string.IsNullOrEmpty(x.SupplyType) && string.IsNullOrEmpty(x.NoteType) && string.IsNullOrEmpty(x.NoteNum) && string.IsNullOrEmpty(x.Reason) && x.NoteValue == null && x.Rate == null).ToList<Gstr4.CDNurA>();
					if (listCreditDebitAmedmentUnregistered.Count > 0)
						DatabaseContext.dbGstr4CDNUrA.RemoveRange(listCreditDebitAmedmentUnregistered);
				}
				if (DataSource.TaxOnOutwardSupply != null)
				{
					List<TXOS> listOutwardSupply = new List<TXOS>();
					// Outward-supply tax rows have no text keys, so only the four numeric fields
					// decide whether a row is blank.
					listOutwardSupply = DataSource.TaxOnOutwardSupply.Where(
						x => x.Rate == null && x.CGSTAmt == null && x.SGSTAmt == null && x.Turnover == null).ToList<Gstr4.TXOS>();
					if (listOutwardSupply.Count > 0)
						DatabaseContext.dbGstr4TaxOnOutSupply.RemoveRange(listOutwardSupply);
				}
				if (DataSource.TaxOnOutwardSupplyAmedment != null)
				{
					List<TXOSA> listOutwardSupplyAmend = new List<TXOSA>();
					listOutwardSupplyAmend = DataSource.TaxOnOutwardSupplyAmedment.Where(
						x => x.Rate == null && x.CGSTAmt == null && x.SGSTAmt == null && x.Turnover == null).ToList<Gstr4.TXOSA>();
					if (listOutwardSupplyAmend.Count > 0)
						DatabaseContext.dbGstr4TaxOnOutSupplyAmedment.RemoveRange(listOutwardSupplyAmend);
				}
				if (DataSource.AdvTaxPaidForReverseCharge != null)
				{
					List<Gstr4.AdvTaxPaid> listAdvTaxPaid = new List<AdvTaxPaid>();
					// POS and SupplyType are compared with null only, so an advance row holding an
					// empty string in either field is not removed.
					listAdvTaxPaid = DataSource.AdvTaxPaidForReverseCharge.Where(
						x => x.POS == null && x.SupplyType == null && x.AdvanceReceivedAmt == null && x.Rate == null).ToList<Gstr4.AdvTaxPaid>();
					if (listAdvTaxPaid.Count > 0)
						DatabaseContext.dbGstr4AdvTaxPaidForReverseCharge.RemoveRange(listAdvTaxPaid);
				}
				if (DataSource.AdvTaxPaidForReverseChargeAmedment != null)
				{
					List<Gstr4.AdvTaxPaidAmedment> listAdvTaxPaidAmedment = new List<AdvTaxPaidAmedment>();
					listAdvTaxPaidAmedment = DataSource.AdvTaxPaidForReverseChargeAmedment.Where(
						x => x.POS == null && x.SupplyType == null && x.AdvanceReceivedAmt == null && x.Rate == null).ToList<Gstr4.AdvTaxPaidAmedment>();
					if (listAdvTaxPaidAmedment.Count > 0)
						DatabaseContext.dbGstr4AdvTaxPaidForReverseChargeAmedment.RemoveRange(listAdvTaxPaidAmedment);
				}
				if (DataSource.AdvanceAdjusted != null)
				{
					List<Gstr4.AdvTaxAdj> listAdvTaxAdj = new List<AdvTaxAdj>();
					listAdvTaxAdj = DataSource.AdvanceAdjusted.Where(
						x => x.POS == null && x.SupplyType == null && x.AdvanceAdjustedAmt == null && x.Rate == null).ToList<Gstr4.AdvTaxAdj>();
					if (listAdvTaxAdj.Count > 0)
						DatabaseContext.dbGstr4AdvTaxAdjusted.RemoveRange(listAdvTaxAdj);
				}
				if (DataSource.AdvanceAdjustedAmedment != null)
				{
					List<Gstr4.AdvTaxAdjAmedment> listAdvTaxAdjAmedment = new List<AdvTaxAdjAmedment>();
					listAdvTaxAdjAmedment = DataSource.AdvanceAdjustedAmedment.Where(
						x => x.POS == null && x.SupplyType == null && x.AdvanceAdjustedAmt == null && x.Rate == null).ToList<Gstr4.AdvTaxAdjAmedment>();
					if (listAdvTaxAdjAmedment.Count > 0)
						DatabaseContext.dbGstr4AdvTaxAdjustedAmedment.RemoveRange(listAdvTaxAdjAmedment);
				}
				if (DataSource.TDSDetails != null)
				{
					List<TDS> listTDSDetail = new List<TDS>();
					// A TDS row is blank when CTIN is null or empty and the gross value and both
					// tax amounts are null.
					listTDSDetail = DataSource.TDSDetails.Where(
						x => string.IsNullOrEmpty(x.CTIN) && x.GrossValue == null && x.SGSTAmt == null && x.CGSTAmt == null).ToList<Gstr4.TDS>();
					if (listTDSDetail.Count > 0)
						DatabaseContext.dbGstr4TDSDetails.RemoveRange(listTDSDetail);
				}
			}
			catch (Exception ex)
			{
				// The exception is logged and not rethrown, so the returned task still completes
				// normally. A failure in one block skips every block after it, while deletes
				// already staged stay staged.
				Logger.Error(ex);
			}
		}

		/// <summary>
		/// Replaces every stored status record for this client, period and form with the current
		/// contents of DataSourceReturnStatus, in one transaction committed at the end.
		/// </summary>
		public async Task SaveReturnStatusData()
		{
			// tx starts as null so the Dispose after the catch block is safe even when
			// BeginTransaction itself throws.
			DbContextTransaction tx = null;
			try
			{
				Logger.Debug("Entered SaveReturnStatusData");

				ProgressPanel.progressText = "Saving to Local...";
				InProgress = true;
				tx = DatabaseReturnStatusContext.Database.BeginTransaction();
				// The existing rows are materialised with ToList before RemoveRange, so the query
				// is no longer open while the same rows are deleted.
				ObservableCollection<ReturnStatusModel> apiSavedData = new ObservableCollection<ReturnStatusModel>(DatabaseReturnStatusContext.dbReturnStatusDetail.Where(s => s.ClientId == TaxPayerID && s.FilingPeriod == FilingPeriod && s.FormName == "GSTR4").ToList());
				if (apiSavedData != null)
				{
					DatabaseReturnStatusContext.dbReturnStatusDetail.RemoveRange(apiSavedData);
					// The delete is saved inside the transaction, so it is undone if an insert
					// fails after this point.
					await DatabaseReturnStatusContext.SaveChangesAsync();
				}
				// Each status record is added along with its child error details, which go into
				// their own set and are not relied on being picked up through the parent.
				foreach (var item in DataSourceReturnStatus)
				{
					DatabaseReturnStatusContext.dbReturnStatusDetail.Add(item);
					if (item.ReturnStatusErrorDetails != null)
					{
						foreach (var error in item.ReturnStatusErrorDetails)
						{
							DatabaseReturnStatusContext.dbReturnStatusErrorDetails.Add(error);
						}
					}
					// Saving after each item writes records one at a time inside the transaction,
					// so an exception partway through undoes them and keeps the old rows.
					await DatabaseReturnStatusContext.SaveChangesAsync();
				}
				// If DataSourceReturnStatus is empty, the loop does nothing and the commit
				// persists only the delete. This leaves no stored status for this client, period
				// and form.
				await DatabaseReturnStatusContext.SaveChangesAsync();
				// Everything saved since BeginTransaction becomes permanent only here, and
				// IsFormDataChanged is cleared only after a successful commit.
				tx.Commit();
				IsFormDataChanged = false;
				ProgressPanel.dbLastAction = "GSTR4 Saved Return Status Data to Database.";
				Logger.Debug("Exited SaveReturnStatusData");
			}
			catch (Exception ex)
			{
				// On failure the transaction is never committed, so disposing it below rolls back
				// the delete and any inserts. IsFormDataChanged also keeps its earlier value.
				Logger.DBError(ex, ProgressPanel);
			}
			// This runs on both the success and failure paths because the catch does not rethrow.
			// The progress flag is therefore always reset.
			tx?.Dispose();
			InProgress = false;
		}
	}
}
