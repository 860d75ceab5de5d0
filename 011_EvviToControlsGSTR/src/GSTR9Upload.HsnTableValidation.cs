/*
 * Validates every row of two HSN summary tables held in DataSource (Table17_HsnOutSupplySummary
 * and Table18_HsnInSupplySummary), each from its own button handler running the same set of
 * checks. A handler first clears ErrorCode and ErrorMessage on all rows, then walks the rows once.
 * For each failed rule it sets ErrorCode to "Error" and appends a message, so one row can carry
 * several messages joined by ", ". A local flag records whether any row failed, and that decides
 * which summary MessageBox appears. Exceptions are only logged through the shared static Logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using EvviTo.Controls.Common;
using EvviTo.Core;

namespace EvviTo.Controls.GSTR
{
    public partial class GSTR9Upload : ApiUCBase
    {

        /// <summary>
        /// Checks every Table 17 row in place: concession flag, HSN presence and length, duplicate
        /// key, quantity and UQC rules for service versus non-service HSN, and tax arithmetic.
        /// Results live only in each row's ErrorCode and ErrorMessage; the method returns nothing.
        /// </summary>
        private void btnValidateTable17_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts true and is cleared by any failed rule on any row, so one bad row is
                // enough to show the error summary.
                bool flag = true;
                // A null or empty collection skips everything, including the MessageBox, so the
                // click then gives no feedback at all.
                if (this.DataSource.Table17_HsnOutSupplySummary != null && this.DataSource.Table17_HsnOutSupplySummary.Count > 0)
                {
                    // Clearing all rows before checking is needed because later steps append to
                    // ErrorMessage; without it, messages from an earlier click would pile up and
                    // stale errors would remain on rows that are now correct.
                    foreach (Gstr9.Table17HsnOutSupplySummary obj in this.DataSource.Table17_HsnOutSupplySummary)
                    {
                        obj.ErrorCode = "";
                        obj.ErrorMessage = "";
                    }
                    // The loop variable must be a fresh local per row because the duplicate lambda
                    // below captures it and compares other rows against it.
                    using (IEnumerator<Gstr9.Table17HsnOutSupplySummary> enumerator = this.DataSource.Table17_HsnOutSupplySummary.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            Gstr9.Table17HsnOutSupplySummary current = enumerator.Current;
                            if (string.IsNullOrEmpty(current.IsConcesstional))
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                // Each rule uses this pattern: if ErrorMessage is empty, the text
                                // is used as is; otherwise it is appended after ", ". For example,
                                // a row missing both the concession flag and the HSN ends with
                                // "Flag to Identify Concession (Y/N) is not provided., HSN not
                                // provided."
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Flag to Identify Concession (Y/N) is not provided.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Flag to Identify Concession (Y/N) is not provided.";
                            }
                            // The three branches are exclusive, so a row gets at most one HSN
                            // message. Only the trimmed length is tested. "12" fails as too short,
                            // "123456789" fails as too long, and any length from 4 to 8 passes. A
                            // whitespace-only HSN is not empty, trims to length 0 and is reported
                            // as too short.
                            if (string.IsNullOrEmpty(current.HsnSac))
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "HSN not provided.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", HSN not provided.";
                            }
                            else if (current.HsnSac.Trim().Length < 4)
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Invalid HSN. HSN must be 4 digit if turnover < 5 Cr and 6 or 8 digit for turnover > 5 Cr.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Invalid HSN. HSN must be 4 digit if turnover < 5 Cr and 6 or 8 digit for turnover > 5 Cr.";
                            }
                            else if (current.HsnSac.Trim().Length > 8)
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Invalid HSN. HSN can not be more than 8 digit.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Invalid HSN. HSN can not be more than 8 digit.";
                            }
                            // The duplicate check runs only when both HSN and UQC are present. It
                            // scans the whole collection for each row, so the cost grows with the
                            // square of the row count.
                            if (!string.IsNullOrEmpty(current.HsnSac) && !string.IsNullOrEmpty(current.UnitOfMeasure))
                            {
                                List<Gstr9.Table17HsnOutSupplySummary> list = this.DataSource.Table17_HsnOutSupplySummary.Where<Gstr9.Table17HsnOutSupplySummary>(x =>
                               {
                                   // Rows match on trimmed HSN, equal Rate, non-null UQC equal
                                   // after trimming, and an identical concession string (exact,
                                   // case-sensitive, untrimmed). Rate is nullable, so two rows
                                   // with no rate count as equal.
                                   if (!string.IsNullOrEmpty(x.HsnSac) && x.HsnSac.Trim() == current.HsnSac.Trim() && (x.Rate == current.Rate && x.UnitOfMeasure != null && x.UnitOfMeasure.Trim() == current.UnitOfMeasure.Trim()))
                                   {
                                       return x.IsConcesstional == current.IsConcesstional;
                                   }
                                   return false;
                               }).ToList<Gstr9.Table17HsnOutSupplySummary>();
                                // The list always contains the current row itself, so a count
                                // above 1 means at least one other row shares the key. Every row
                                // in such a group gets flagged when its own turn comes.
                                if (list != null && list.Count<Gstr9.Table17HsnOutSupplySummary>() > 1)
                                {
                                    flag = false;
                                    current.ErrorCode = "Error";
                                    if (string.IsNullOrEmpty(current.ErrorMessage))
                                        current.ErrorMessage = "Duplicate Entry found for Combination of HSN + UQC + Rate";
                                    else
                                        current.ErrorMessage = current.ErrorMessage + ", Duplicate Entry found for Combination of HSN + UQC + Rate";
                                }
                            }
                            // Service HSN is detected by an untrimmed "99" prefix. Here only a
                            // positive quantity fails; a null, zero or negative quantity passes.
                            if (!string.IsNullOrEmpty(current.HsnSac) && current.HsnSac.StartsWith("99") && (current.Quantity.HasValue && current.Quantity.HasValue && current.Quantity.Value > 0.0))
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Quantity must not be provided for Service HSN.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Quantity must not be provided for Service HSN.";
                            }
                            // For non-service HSN, a null quantity becomes 0 and fails, as does an
                            // explicit 0. A negative quantity is not caught by this rule.
                            if (!string.IsNullOrEmpty(current.HsnSac) && !current.HsnSac.StartsWith("99") && current.Quantity.GetValueOrDefault() == 0.0)
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Quantity must be > 0. Minimum Quantity as per schema is 0.01.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Quantity must be > 0. Minimum Quantity as per schema is 0.01.";
                            }
                            // Expected tax is TaxableValue × Rate / 100, rounded to 2 places, with
                            // missing values taken as 0. For example, 10000 at rate 18 gives
                            // 1800.00. This check runs even on rows with no HSN.
                            double d = Math.Round(current.TaxableValue.GetValueOrDefault() * (current.Rate.GetValueOrDefault() / 100.0), 2);
                            double num1 = current.Igst.GetValueOrDefault();
                            double num2 = current.Cgst.GetValueOrDefault();
                            double num3 = current.Sgst.GetValueOrDefault();
                            // The three tax amounts are summed with nulls as 0 and rounded to 2
                            // places before comparing. For example, Cgst 900 and Sgst 895 with no
                            // Igst give 1795.00.
                            double num4 = Math.Round(num1 + num2 + num3, 2);
                            // The sign is dropped so overstated and understated tax are treated
                            // alike.
                            double num5 = d - num4;
                            if (num5 < 0.0)
                                num5 = -num5;
                            // The tolerance is strict. Expected 1800 against actual 1795 gives a
                            // difference of 5 and passes; a difference of exactly 10 also passes;
                            // actual 1780 gives 20 and fails.
                            if (num5 > 10.0)
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Difference between Taxable Value * Rate and Total Tax  > 10 Rs.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Difference between Taxable Value * Rate and Total Tax  > 10 Rs.";
                            }
                            // The UQC rule splits on the same "99" prefix as the quantity rules.
                            // Service rows must leave UQC empty, and non-service rows must fill
                            // it. Rows with no HSN skip both branches.
                            if (!string.IsNullOrEmpty(current.HsnSac) && current.HsnSac.StartsWith("99") && !string.IsNullOrEmpty(current.UnitOfMeasure))
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "UQC i.e. Unit of Measurement must not be provided for Service HSN.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", UQC i.e. Unit of Measurement must not be provided for Service HSN.";
                            }
                            else if (!string.IsNullOrEmpty(current.HsnSac) && !current.HsnSac.StartsWith("99") && string.IsNullOrEmpty(current.UnitOfMeasure))
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "UQC i.e. Unit of Measurement not provided it is mandatory for Non Service HSN";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", UQC i.e. Unit of Measurement not provided it is mandatory for Non Service HSN.";
                            }
                        }
                    }
                    // This runs only after every row has been checked, so the user sees one
                    // message for the whole table.
                    if (flag)
                        MessageBox.Show("Data Validated Successfully. No Error found.");
                    else
                        MessageBox.Show("Error found in few records marks with color.");
                }
            }
            catch (Exception ex)
            {
                // On an exception the rows keep whatever markings were already applied, and the
                // user sees no summary message.
                GSTR9Upload.Logger.Error(ex);
            }
        }

        /// <summary>
        /// Runs the same checks on Table18_HsnInSupplySummary rows, with the same messages and the
        /// same 10-unit tax tolerance. Any change to one handler's rules has to be made in both to
        /// keep the two tables validated alike.
        /// </summary>
        private void btnValidateTable18_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                bool flag = true;
                // As with Table 17, a missing or empty list produces no message box.
                if (this.DataSource.Table18_HsnInSupplySummary != null && this.DataSource.Table18_HsnInSupplySummary.Count > 0)
                {
                    // The reset pass clears all markings before any check. The checks run in a
                    // single pass, so a row's messages never depend on whether another row was
                    // checked before or after it.
                    foreach (Gstr9.Table18HsnInSupplySummary insupplySummary in this.DataSource.Table18_HsnInSupplySummary)
                    {
                        insupplySummary.ErrorCode = "";
                        insupplySummary.ErrorMessage = "";
                    }
                    using (IEnumerator<Gstr9.Table18HsnInSupplySummary> enumerator = this.DataSource.Table18_HsnInSupplySummary.GetEnumerator())
                    {
                        while (enumerator.MoveNext())
                        {
                            Gstr9.Table18HsnInSupplySummary current = enumerator.Current;
                            if (string.IsNullOrEmpty(current.IsConcesstional))
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Flag to Identify Concession (Y/N) is not provided.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Flag to Identify Concession (Y/N) is not provided.";
                            }
                            // The same length window of 4 to 8 trimmed characters applies, and
                            // only one HSN message can be added per row.
                            if (string.IsNullOrEmpty(current.HsnSac))
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "HSN not provided.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", HSN not provided.";
                            }
                            else if (current.HsnSac.Trim().Length < 4)
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Invalid HSN. HSN must be 4 digit if turnover < 5 Cr and 6 or 8 digit for turnover > 5 Cr.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Invalid HSN. HSN must be 4 digit if turnover < 5 Cr and 6 or 8 digit for turnover > 5 Cr.";
                            }
                            else if (current.HsnSac.Trim().Length > 8)
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Invalid HSN. HSN can not be more than 8 digit.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Invalid HSN. HSN can not be more than 8 digit.";
                            }
                            if (!string.IsNullOrEmpty(current.HsnSac) && !string.IsNullOrEmpty(current.UnitOfMeasure))
                            {
                                // Duplicates are found within Table 18 only. The key is trimmed
                                // HSN, Rate, trimmed UQC and the exact concession string.
                                List<Gstr9.Table18HsnInSupplySummary> list = this.DataSource.Table18_HsnInSupplySummary.Where<Gstr9.Table18HsnInSupplySummary>(x =>
                               {
                                   if (!string.IsNullOrEmpty(x.HsnSac) && x.HsnSac.Trim() == current.HsnSac.Trim() && (x.Rate == current.Rate && x.UnitOfMeasure != null && x.UnitOfMeasure.Trim() == current.UnitOfMeasure.Trim()))
                                   {
                                       return x.IsConcesstional == current.IsConcesstional;
                                   }
                                   return false;
                               }).ToList<Gstr9.Table18HsnInSupplySummary>();
                                // The count includes the row being checked, so a pair of matching
                                // rows flags both rows.
                                if (list != null && list.Count<Gstr9.Table18HsnInSupplySummary>() > 1)
                                {
                                    flag = false;
                                    current.ErrorCode = "Error";
                                    if (string.IsNullOrEmpty(current.ErrorMessage))
                                        current.ErrorMessage = "Duplicate Entry found for Combination of HSN + UQC + Rate";
                                    else
                                        current.ErrorMessage = current.ErrorMessage + ", Duplicate Entry found for Combination of HSN + UQC + Rate";
                                }
                            }
                            // The service test again uses the untrimmed "99" prefix, so an HSN
                            // with leading spaces is treated as non-service by this and the later
                            // rules.
                            if (!string.IsNullOrEmpty(current.HsnSac) && current.HsnSac.StartsWith("99") && (current.Quantity.HasValue && current.Quantity.HasValue && current.Quantity.Value > 0.0))
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Quantity must not be provided for Service HSN.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Quantity must not be provided for Service HSN.";
                            }
                            // A missing quantity on a non-service row counts as 0 and is reported.
                            if (!string.IsNullOrEmpty(current.HsnSac) && !current.HsnSac.StartsWith("99") && current.Quantity.GetValueOrDefault() == 0.0)
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Quantity must be > 0. Minimum Quantity as per schema is 0.01.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Quantity must be > 0. Minimum Quantity as per schema is 0.01.";
                            }
                            // Missing taxable value or rate makes the expected tax 0. A row with
                            // tax amounts but no rate therefore fails once those amounts exceed
                            // 10.
                            double d = Math.Round(current.TaxableValue.GetValueOrDefault() * (current.Rate.GetValueOrDefault() / 100.0), 2);
                            double num1 = current.Igst.GetValueOrDefault();
                            double num2 = current.Cgst.GetValueOrDefault();
                            double num3 = current.Sgst.GetValueOrDefault();
                            double num4 = Math.Round(num1 + num2 + num3, 2);
                            double num5 = d - num4;
                            if (num5 < 0.0)
                                num5 = -num5;
                            // Differences up to and including 10 pass; only larger gaps add the
                            // message.
                            if (num5 > 10.0)
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "Difference between Taxable Value * Rate and Total Tax  > 10 Rs.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", Difference between Taxable Value * Rate and Total Tax  > 10 Rs.";
                            }
                            // These two branches exclude each other, so a row gets at most one UQC
                            // message.
                            if (!string.IsNullOrEmpty(current.HsnSac) && current.HsnSac.StartsWith("99") && !string.IsNullOrEmpty(current.UnitOfMeasure))
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "UQC i.e. Unit of Measurement must not be provided for Service HSN.";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", UQC i.e. Unit of Measurement must not be provided for Service HSN.";
                            }
                            else if (!string.IsNullOrEmpty(current.HsnSac) && !current.HsnSac.StartsWith("99") && string.IsNullOrEmpty(current.UnitOfMeasure))
                            {
                                flag = false;
                                current.ErrorCode = "Error";
                                if (string.IsNullOrEmpty(current.ErrorMessage))
                                    current.ErrorMessage = "UQC i.e. Unit of Measurement not provided it is mandatory for Non Service HSN";
                                else
                                    current.ErrorMessage = current.ErrorMessage + ", UQC i.e. Unit of Measurement not provided it is mandatory for Non Service HSN.";
                            }
                        }
                    }
                    // False here means at least one row in Table 18 received ErrorCode "Error".
                    if (flag)
                        MessageBox.Show("Data Validated Successfully. No Error found.");
                    else
                        MessageBox.Show("Error found in few records marks with color.");
                }
            }
            catch (Exception ex)
            {
                // Exceptions go to the static Logger shared by the class, without a message to the
                // user.
                GSTR9Upload.Logger.Error(ex);
            }
        }
    }
}
