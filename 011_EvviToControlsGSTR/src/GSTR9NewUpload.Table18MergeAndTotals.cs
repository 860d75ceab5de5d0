/*
 * Collapses the return's Table 18 HSN summary rows into one row per distinct mix of action flag,
 * HSN/SAC, rate, unit, concessional flag and description, summing their amounts. The merged rows
 * are then written through the database context. The other methods are event handlers that forward
 * to the matching table-total calculation with null arguments. Every method catches any exception
 * and passes it with the progress panel to the logger, so errors are never thrown back to the
 * caller.
 */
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
                // The rows are copied first because the summary collection is replaced below; the
                // grouping and the sums read only this copy.
                var data = new List<Gstr9.Table18HsnInSupplySummary>();

                foreach (var newData in DataSource.Table18_HsnInSupplySummary)
                {
                    data.Add(newData);
                }

                // An empty summary skips the delete, leaving nothing to remove.
                if (DataSource.Table18_HsnInSupplySummary.Count() > 0)
                {
                    // The old rows are marked for deletion here and saved together with the
                    // merged ones below.
                    DatabaseContext.dbGstr9Table18.RemoveRange(DataSource.Table18_HsnInSupplySummary);
                }

                // The fresh collection receives only the merged rows, so old and merged rows never
                // sit in it together.
                DataSource.Table18_HsnInSupplySummary = new ObservableCollection<Gstr9.Table18HsnInSupplySummary>();

                // merge to form new list;
                var newTable18Data = data
                    .Select(x => new { x.ActionFlag, x.HsnSac, x.Rate, x.UnitOfMeasure, x.IsConcesstional, x.Description })
                    .Distinct();

                // Distinct on an anonymous type compares all six properties by value, so each pass
                // builds exactly one merged row. For example, two rows with equal keys and taxable
                // values of 100 and 50 yield one row with a taxable value of 150.
                foreach (var item in newTable18Data)
                {
                    Gstr9.Table18HsnInSupplySummary newItem = new Gstr9.Table18HsnInSupplySummary();

                    // Id is set to 0 rather than reusing an old row's key, and Gstr9Id ties the
                    // merged row to the current return.
                    newItem.Id = 0;
                    newItem.Gstr9Id = DataSource.Gstr9Id;
                    newItem.ActionFlag = item.ActionFlag;
                    newItem.HsnSac = item.HsnSac;
                    newItem.Description = item.Description;
                    // Each amount is summed over all copied rows sharing every field of this
                    // distinct mix.
                    var matching = data.Where(x => x.ActionFlag == item.ActionFlag && x.HsnSac == item.HsnSac && x.Rate == item.Rate && x.UnitOfMeasure == item.UnitOfMeasure && x.IsConcesstional == item.IsConcesstional && x.Description == item.Description).ToList();
                    newItem.ActualTax = matching.Sum(x => x.ActualTax);
                    newItem.Cess = matching.Sum(x => x.Cess);
                    newItem.Cgst = matching.Sum(x => x.Cgst);
                    newItem.Igst = matching.Sum(x => x.Igst);
                    newItem.Sgst = matching.Sum(x => x.Sgst);
                    newItem.TaxableValue = matching.Sum(x => x.TaxableValue);
                    newItem.TotalTax = matching.Sum(x => x.TotalTax);
                    newItem.UnitOfMeasure = item.UnitOfMeasure;
                    newItem.IsConcesstional = item.IsConcesstional;
                    // Quantity is summed like the tax amounts, while rate and unit come from the
                    // distinct key, since every matching row shares them.
                    newItem.Quantity = matching.Sum(x => x.Quantity);
                    newItem.Rate = item.Rate;
                    DataSource.Table18_HsnInSupplySummary.Add(newItem);
               
            }
                DatabaseContext.SaveChanges();
            }
            catch (Exception exp)
            {
                Logger.DBError(exp, ProgressPanel);
            }
        }
        /// <summary>
        /// Sender and event arguments are ignored; the handler calls the Table 5 total with nulls
        /// and logs any failure instead of letting it escape the event.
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
        /// <summary>
        /// Follows the same forwarding pattern as the Table 5 handler, here for the Table 4 total.
        /// </summary>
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
        /// <summary>
        /// The Table 6, 8 and 10 handlers repeat this pattern, each calling only its own total.
        /// </summary>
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
