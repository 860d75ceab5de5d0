using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using EvviTo.Core;
using EvviTo.Controls.Common;
// ReSharper disable LocalVariableHidesMember
// ReSharper disable RedundantStringFormatCall
// ReSharper disable RedundantToStringCall
namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9NewUpload : ApiUCBase
    {
        private void MergeTable18Data()
        {
            try
            {
                // Copy the rows first, because the collection is deleted and replaced below and
                // the merge must still read the old values.
                var data = new List<Gstr9.Table18HsnInSupplySummary>();

                foreach (var newData in DataSource.Table18_HsnInSupplySummary)
                {
                    data.Add(newData);
                }

                // An empty summary skips the delete and its save, leaving nothing to remove.
                if (DataSource.Table18_HsnInSupplySummary.Count() > 0)
                {
                    // The old rows are deleted and saved before the merged ones are built, so a
                    // failure after this point leaves the table emptied in the database.
                    DatabaseContext.dbGstr9Table18.RemoveRange(DataSource.Table18_HsnInSupplySummary);
                    DatabaseContext.SaveChanges();
                }

                DataSource.Table18_HsnInSupplySummary = new ObservableCollection<Gstr9.Table18HsnInSupplySummary>();

                // merge to form new list;
                var newTable18Data = data
                    .Select(x => new { x.ActionFlag, x.HsnSac, x.Rate, x.UnitOfMeasure, x.IsConcesstional, x.Description })
                    .Distinct();

                // One row is produced per distinct mix of flag, code, rate, unit, concession and
                // description. For example, two rows with the same code at rate 18 and quantities
                // 5 and 3 become one row with quantity 8.
                foreach (var item in newTable18Data)
                {
                    Gstr9.Table18HsnInSupplySummary newItem = new Gstr9.Table18HsnInSupplySummary();

                    // Id 0 marks the row as new, so it is inserted rather than matched to a
                    // deleted row.
                    newItem.Id = 0;
                    newItem.Gstr9Id = DataSource.Gstr9Id;
                    newItem.ActionFlag = item.ActionFlag;
                    newItem.HsnSac = item.HsnSac;
                    newItem.Description = item.Description;
                    // Each amount is summed over all copied rows sharing this HsnSac and Rate,
                    // whatever their other fields hold.
                    newItem.ActualTax = data.Where(x => x.HsnSac == item.HsnSac && x.Rate == item.Rate).Sum(x => x.ActualTax);
                    newItem.Cess = data.Where(x => x.HsnSac == item.HsnSac && x.Rate == item.Rate).Sum(x => x.Cess);
                    newItem.Cgst = data.Where(x => x.HsnSac == item.HsnSac && x.Rate == item.Rate).Sum(x => x.Cgst);
                    newItem.Igst = data.Where(x => x.HsnSac == item.HsnSac && x.Rate == item.Rate).Sum(x => x.Igst);
                    newItem.Sgst = data.Where(x => x.HsnSac == item.HsnSac && x.Rate == item.Rate).Sum(x => x.Sgst);
                    newItem.TaxableValue = data.Where(x => x.HsnSac == item.HsnSac && x.Rate == item.Rate).Sum(x => x.TaxableValue);
                    newItem.TotalTax = data.Where(x => x.HsnSac == item.HsnSac && x.Rate == item.Rate).Sum(x => x.TotalTax);
                    newItem.UnitOfMeasure = item.UnitOfMeasure;
                    newItem.IsConcesstional = item.IsConcesstional;
                    newItem.Quantity = data.Where(x => x.HsnSac == item.HsnSac && x.Rate == item.Rate).Sum(x => x.Quantity);
                    newItem.Rate = item.Rate;
                    DataSource.Table18_HsnInSupplySummary.Add(newItem);
               
            }
                DatabaseContext.SaveChanges();
            }
            catch (Exception exp)
            {
                // Errors are logged to the progress panel and not rethrown, so the caller carries
                // on.
                Logger.DBError(exp, ProgressPanel);
            }
        }
        /// <summary>
        /// Event handlers for table value changes; each passes null sender and args on to the
        /// matching total calculation and logs any error instead of letting it reach the UI.
        /// </summary>
        private void CalculateTotalTable5(object sender, EventArgs e)
        {
            try
            {
                CalculateTotalForTable5(null, null);
            }
            catch (Exception exp)
            {
                Logger.DBError(exp, ProgressPanel);
            }
        }
        private void CalculateTotalTable4(object sender, EventArgs e)
        {
            try
            {
                CalculateTotalForTable4(null, null);
            }
            catch (Exception exp)
            {
                Logger.DBError(exp, ProgressPanel);
            }
        }
        private void CalculateTotalTable6(object sender, EventArgs e)
        {
            try
            {
                CalculateTotalForTable6(null, null);
            }
            catch (Exception exp)
            {
                Logger.DBError(exp, ProgressPanel);
            }
        }
        private void CalculateTotalTable8(object sender, EventArgs e)
        {
            try
            {
                CalculateTotalForTable8(null, null);
            }
            catch (Exception exp)
            {
                Logger.DBError(exp, ProgressPanel);
            }
        }
        private void CalculateTotalTable10(object sender, EventArgs e)
        {
            try
            {
                CalculateTotalForTable10(null, null);
            }
            catch (Exception exp)
            {
                Logger.DBError(exp, ProgressPanel);
            }
        }
    }
}
