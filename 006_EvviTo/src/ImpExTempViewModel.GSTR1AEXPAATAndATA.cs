using System;
using System.Linq;
using MySql.Data.MySqlClient;
using System.ComponentModel;
using System.Windows.Controls;
using EvviTo;
using Caliburn.Micro;
using System.Data.OleDb;
using System.Data.Common;
using System.Text.RegularExpressions;
using System.Data;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExTempViewModel : Workspace, INotifyPropertyChanged
    {
        public bool ImpGSTR1AexpaWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                // Leaves out blank rows, the column header row ('Export Type') and the summary
                // row, so only invoice lines reach the grouping below.
                da = new OleDbDataAdapter("select * from [expa$] Where ([F1] IS NOT NULL AND [F1] <> 'Export Type' AND [F1] <>'Summary For EXPA')", con);
                
                da.TableMappings.Add("expa$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }


                MySqlCommand selCmd = new MySqlCommand();
                // Ordering by Gstr1Id means ExecuteScalar returns the lowest id when several saved
                // returns match this client and period.
                selCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                selCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = selCmd.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    // The insert and LAST_INSERT_ID() run as one batch on the same connection, so
                    // ExecuteScalar returns the id of the row just inserted.
                    selCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    selCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    selCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    selCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    selCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    selCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    selCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    selCmd.Parameters.AddWithValue("@AppVersion", "");
                    selCmd.Parameters.AddWithValue("@HashCode", "");
                    selCmd.Parameters.AddWithValue("@AppMode", "");
                    selCmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1Id = selCmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    // Replace mode keeps rows flagged 'U' and removes all others. The IS NULL test
                    // is needed because a NULL flag never satisfies <> 'U' in SQL.
                    selCmd = new MySqlCommand("Delete from formgstr1exportinvamedment  where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    selCmd.ExecuteNonQuery();

                }
                // This snapshot is read after the delete and before any insert. Rows added later
                // in this run are not in it, so the duplicate checks below only see rows that were
                // already stored.
                string strOrigInv = "Select * from formgstr1exportinvamedment  where Gstr1Id=" + Gstr1Id;
                selCmd = new MySqlCommand(strOrigInv, cnGST);
                MySqlDataAdapter datOrigDetilas = new MySqlDataAdapter(strOrigInv, cnGST);
                DataTable dtbl17ExportInvAm = new DataTable("formgstr1exportinvamedment");
                datOrigDetilas.Fill(dtbl17ExportInvAm);


                // One group per distinct F1..F9 combination, which is one invoice. Rate (F11) and
                // values (F12, F13) are not part of the key, so an invoice with several rates
                // stays a single group.
                DataTable dtGroup = dt.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F7", "F8", "F9");
                dt.DefaultView.Sort = "F11 Asc";
                double dblCess = 0;
                foreach (DataRow dtRow in dtGroup.Rows)
                {
                    // null, not "": a first row with a blank rate is then imported too, at rate 0.
                    dblRate = null;
                    dblCess = 0;
                    dblTaxableVal = 0;

                    DataRow[] dtRowGrp;
                    string strExpr;
                    // Blank cells in F2..F9 come back as DBNull. Isnull maps them to '' so they
                    // match the empty string produced by ToString() on the group key.
                    strExpr = "F1= '" + dtRow[0] + "' AND Isnull(F2,'')= '" + dtRow[1] + "' AND Isnull(F3,'')= '" + dtRow[2] + "' AND Isnull(F4,'')= '" + dtRow[3] + "' AND Isnull(F5,'')= '" + dtRow[4] + "' AND Isnull(F6,'')= '" + dtRow[5] + "' AND Isnull(F7,'')= '" + dtRow[6].ToString()+ "' AND IsNull(F8,'')= '" + dtRow[7].ToString() + "' AND Isnull(F9,'') = '" + dtRow[8].ToString() + "'";
                    dtRowGrp = dt.Select(strExpr, "F11 Asc");
                    // The clone is retyped before any rows are imported, so the F11..F13 values
                    // are converted to double and Compute can sum them numerically.
                    DataTable dtbl2 = dt.Clone();
                    dtbl2.Columns["F11"].DataType = typeof(double);
                    dtbl2.Columns["F12"].DataType = typeof(double);
                    dtbl2.Columns["F13"].DataType = typeof(double);

                    foreach (DataRow rw in dtRowGrp)
                    {
                        dtbl2.ImportRow(rw);
                    }

                    foreach (DataRow dtDataRow in dtRowGrp)
                    {
                        // Writes one row per change of rate within the invoice's lines and skips
                        // the invoice entirely if the same export type and invoice number already
                        // exist in the snapshot. Repeated rates on later lines of the same group
                        // are covered by the Sum below, not inserted again.
                        if (dblRate != dtDataRow[10].ToString() && dtbl17ExportInvAm.Select("ExportType='" + dtDataRow[0].ToString() + "' and InvoiceNo= '" + dtDataRow[3].ToString() + "'").Length == 0)
                        {
                            dblRate = dtDataRow[10].ToString();
                            dblCess = 0;
                            dblTaxableVal = 0;
                            // F12 is summed as the taxable value and F13 as the cess. For
                            // example, with rate 18, F12 lines of 600 and 400, and F13 empty, the
                            // taxable value is 1000.
                            if (!Convert.IsDBNull(dtbl2.Compute("Sum(F12)", dtDataRow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dtDataRow[10].ToString() + "")))
                            {
                                // The rate is placed into the filter unquoted, so it is matched as
                                // a number against the double F11 column.
                                dblTaxableVal = (double)dtbl2.Compute("Sum(F12)", dtDataRow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dtDataRow[10].ToString() + "");
                            }
                            if (!Convert.IsDBNull(dtbl2.Compute("Sum(F13)", dtDataRow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dtDataRow[10].ToString() + "")))
                            {
                                dblCess = (double)dtbl2.Compute("Sum(F13)", dtDataRow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + dtDataRow[10].ToString() + "");
                            }

                            selCmd = new MySqlCommand("Insert Into formgstr1exportinvamedment (Gstr1Id,ExportType,OriginalInvoiceNo,OriginalInvoiceDate,InvoiceNo,InvoiceDate,InvoiceValue,ShippingBillNo,ShippingBillDate,ShippingBillPortCode,Rate,TaxableValue,IGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@ExportType,@OriginalInvoiceNo,@OriginalInvoiceDate,@InvoiceNo,@InvoiceDate,@InvoiceValue,@ShippingBillNo,@ShippingBillDate,@ShippingBillPortCode,@Rate,@TaxableValue,@IGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            selCmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            selCmd.Parameters.AddWithValue("@ExportType", dtDataRow[0].ToString().Trim());
                            selCmd.Parameters.AddWithValue("@OriginalInvoiceNo", dtDataRow[1].ToString().Trim());
                            // A date cell holding '/' or '-' is parsed as text. An empty cell is
                            // passed through unchanged. Any other value is treated as an OLE
                            // Automation serial, for example 43101 becomes 1 January 2018.
                            if (dtDataRow[2].ToString().Contains("/") || dtDataRow[2].ToString().Contains("-"))
                            {
                                selCmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dtDataRow[2]));
                            }
                            else if (string.IsNullOrEmpty(dtDataRow[2].ToString()))
                                selCmd.Parameters.AddWithValue("@OriginalInvoiceDate", dtDataRow[2]);
                            else
                                selCmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dtDataRow[2].ToString())));
                            selCmd.Parameters.AddWithValue("@InvoiceNo", dtDataRow[3].ToString().Trim());
                            if (dtDataRow[4].ToString().Contains("/") || dtDataRow[4].ToString().Contains("-"))
                            {
                                selCmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dtDataRow[4]));
                            }
                            else if (string.IsNullOrEmpty(dtDataRow[4].ToString()))
                                selCmd.Parameters.AddWithValue("@InvoiceDate", dtDataRow[4]);
                            else
                                selCmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dtDataRow[4].ToString())));

                            selCmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(dtDataRow[5].ToString()) ? 0 : dtDataRow[5]));
                            selCmd.Parameters.AddWithValue("@ShippingBillNo", dtDataRow[7].ToString().Trim());
                            if (dtDataRow[8].ToString().Contains("/") || dtDataRow[8].ToString().Contains("-"))
                            {
                                selCmd.Parameters.AddWithValue("@ShippingBillDate", Convert.ToDateTime(dtDataRow[8]));
                            }
                            else if (string.IsNullOrEmpty(dtDataRow[8].ToString()))
                                selCmd.Parameters.AddWithValue("@ShippingBillDate", dtDataRow[8]);
                            else
                                selCmd.Parameters.AddWithValue("@ShippingBillDate", DateTime.FromOADate(Convert.ToDouble(dtDataRow[8].ToString())));

                            // The port code is passed as the raw cell value, not trimmed.
                            selCmd.Parameters.AddWithValue("@ShippingBillPortCode", dtDataRow[6]);
                            // WOPAY rows always store rate 0, so their IGST comes out as 0
                            // whatever the sheet shows.
                            if (dtDataRow[10].ToString() != "" && dtDataRow[0].ToString().ToUpper() != "WOPAY")
                            {
                                dblRate = dtDataRow[10].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }


                            selCmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            selCmd.Parameters.AddWithValue("@Rate", dblRate);
                            double dblApplicablePct = (dtDataRow[9].ToString() == "" || dtDataRow[9].ToString() == " " || dtDataRow[9].ToString() == "0") ? 1 : Convert.ToDouble(dtDataRow[9]);
                            // IGST = rate × taxable / 100 × applicable % (blank = 1); for example 18 and 1000 gives 180.
                            // Export amendments only ever fill IGST, never CGST or SGST.
                            selCmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                            // Cess is the F13 sum for this rate, or 0.
                            selCmd.Parameters.AddWithValue("@InvCessAmt", dblCess);
                            // A blank, single-space or "0" differential percent is stored as NULL
                            // rather than 0.
                            if (dtDataRow[9].ToString() == "" || dtDataRow[9].ToString() == " " || dtDataRow[9].ToString() == "0")
                            {
                                selCmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                selCmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dtDataRow[9].ToString()) ? 0 : dtDataRow[9]));
                            }
                            selCmd.ExecuteNonQuery();
                            dblRate = dtDataRow[10].ToString();
                        }




                    }

                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure ends the whole sheet. Rows inserted before the failure are rolled
                // back with the delete, and "EXPA," is appended to the error list.
                Logger.DBError(ex, prgBar);
                strError = strError + "EXPA,";
                return false;
            }
        }
        /// <summary>
        /// Picks the sheet layout by searching for the 'Applicable % of Tax Rate' header in F2.
        /// Returns true whichever branch runs; a failure inside shows only through strError.
        /// </summary>
        public bool ImpGSTR1Aat()
        {
            da = new OleDbDataAdapter("select * from [at$] Where [F1] IS NOT NULL", con);
            da.TableMappings.Add("at$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            DataRow[] dtRowGrp;

            string strExpr;
            strExpr = "F2 = 'Applicable % of Tax Rate'";
            dtRowGrp = dbset.Tables[0].Select(strExpr);
            if (dtRowGrp.Length == 0)
            {
                ImpGSTR1Aatold();
            }
            else
            {
                ImpGSTR1AatWithDP();
            }
            return true;
        }
        /// <summary>
        /// Advance-received layout without a differential column: F1 place of supply, F2 rate, F3
        /// amount, F4 cess.
        /// </summary>
        public bool ImpGSTR1Aatold()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [at$] Where [F1] IS NOT NULL", con);
                da.TableMappings.Add("at$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }


                MySqlCommand selCmd = new MySqlCommand();
                selCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                selCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = selCmd.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    selCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    selCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    selCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    selCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    selCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    selCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    selCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    selCmd.Parameters.AddWithValue("@AppVersion", "");
                    selCmd.Parameters.AddWithValue("@HashCode", "");
                    selCmd.Parameters.AddWithValue("@AppMode", "");
                    selCmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1Id = selCmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    selCmd = new MySqlCommand("Delete from formgstr1taxliability  where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    selCmd.ExecuteNonQuery();

                }

                string strOrigInv = "Select * from formgstr1taxliability  where Gstr1Id=" + Gstr1Id;
                selCmd = new MySqlCommand(strOrigInv, cnGST);
                MySqlDataAdapter datOrigDetilas = new MySqlDataAdapter(strOrigInv, cnGST);
                DataTable dtbl17TaxLiability = new DataTable("formgstr1taxliability");
                datOrigDetilas.Fill(dtbl17TaxLiability);

                foreach (DataRow dtDataRow in dt.Rows)
                {
                    // Index 0 and the header and summary labels are skipped, so only data rows are
                    // imported.
                    if (dt.Rows.IndexOf(dtDataRow) >= 1 && dtDataRow[0].ToString() != "Summary For Advance Received (11B)" && dtDataRow[0].ToString() != "Place Of Supply")
                    {
                        // Existing rows are matched on place-of-supply code and numeric rate. A
                        // code such as "7" pads to "07", and "29-Karnataka" yields "29".
                        DataRow[] dtRows = dtbl17TaxLiability.Select("POS = '" + dtDataRow[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dtDataRow[1].ToString() != "" ? dtDataRow[1].ToString() : "0") + "");
                        if (dtRows.Length == 0)
                        {
                            selCmd = new MySqlCommand("Insert Into formgstr1taxliability (Gstr1Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                            selCmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);

                            if (dtDataRow[1].ToString() != "")
                            {
                                dblRate = dtDataRow[1].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            // An empty amount cell counts as 0.
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dtDataRow[2].ToString()) ? 0 : dtDataRow[2]);
                            selCmd.Parameters.AddWithValue("@POS", dtDataRow[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            // The first two characters of the GSTIN are compared with the
                            // place-of-supply code. When they are equal the supply is INTRA and
                            // tax is split in half. For example, 18% on 1000 gives CGST 90 and
                            // SGST 90; otherwise IGST is 180.
                            if (gstin.ToString().Substring(0, 2).Trim() == dtDataRow[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                selCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                selCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                selCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                selCmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                selCmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                selCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                selCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                selCmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            selCmd.Parameters.AddWithValue("@Rate", dblRate);

                            selCmd.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            // Cess is taken from the sheet as given, not computed from the rate.
                            selCmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dtDataRow[3].ToString()) ? 0 : dtDataRow[3]));
                            selCmd.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "AT,";
                return false;
            }
        }
        /// <summary>
        /// Layout with a differential column: F1 differential percent, F2 rate, F3 amount, F4 cess.
        /// This is why every index after the place of supply is one higher than in ImpGSTR1Aatold.
        /// </summary>
        public bool ImpGSTR1AatWithDP()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [at$] Where [F1] IS NOT NULL", con);
                da.TableMappings.Add("at$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);

                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }


                MySqlCommand selCmd = new MySqlCommand();
                selCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                selCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                object Gstr1Id = selCmd.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    selCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    selCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    selCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    selCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    selCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    selCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    selCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    selCmd.Parameters.AddWithValue("@AppVersion", "");
                    selCmd.Parameters.AddWithValue("@HashCode", "");
                    selCmd.Parameters.AddWithValue("@AppMode", "");
                    selCmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1Id = selCmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    selCmd = new MySqlCommand("Delete from formgstr1taxliability  where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    selCmd.ExecuteNonQuery();

                }

                string strOrigInv = "Select * from formgstr1taxliability  where Gstr1Id=" + Gstr1Id;
                selCmd = new MySqlCommand(strOrigInv, cnGST);
                MySqlDataAdapter datOrigDetilas = new MySqlDataAdapter(strOrigInv, cnGST);
                DataTable dtbl17TaxLiability = new DataTable("formgstr1taxliability");
                datOrigDetilas.Fill(dtbl17TaxLiability);

                foreach (DataRow dtDataRow in dt.Rows)
                {
                    if (dt.Rows.IndexOf(dtDataRow) >= 1 && dtDataRow[0].ToString() != "Summary For Advance Received (11B)" && dtDataRow[0].ToString() != "Place Of Supply")
                    {
                        DataRow[] dtRows = dtbl17TaxLiability.Select("POS = '" + dtDataRow[0].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dtDataRow[2].ToString() != "" ? dtDataRow[2].ToString() : "0") + "");
                        if (dtRows.Length == 0)
                        {
                            selCmd = new MySqlCommand("Insert Into formgstr1taxliability (Gstr1Id,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,DifferentialPercent) values (@Gstr1Id,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@DifferentialPercent)", cnGST);
                            selCmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);

                            if (dtDataRow[2].ToString() != "")
                            {
                                dblRate = dtDataRow[2].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dtDataRow[3].ToString()) ? 0 : dtDataRow[3]);
                            double dblApplicablePct = (dtDataRow[1].ToString() == "" || dtDataRow[1].ToString() == " " || dtDataRow[1].ToString() == "0") ? 1 : Convert.ToDouble(dtDataRow[1]);
                            selCmd.Parameters.AddWithValue("@POS", dtDataRow[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            if (gstin.ToString().Substring(0, 2).Trim() == dtDataRow[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                selCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                selCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                selCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2 * dblApplicablePct);
                                selCmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                selCmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100 * dblApplicablePct);
                                selCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                selCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                selCmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            selCmd.Parameters.AddWithValue("@Rate", dblRate);

                            selCmd.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            selCmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dtDataRow[4].ToString()) ? 0 : dtDataRow[4]));
                            // A blank, single-space or "0" differential percent is stored as NULL
                            // rather than 0.
                            if (dtDataRow[1].ToString() == "" || dtDataRow[1].ToString() == " " || dtDataRow[1].ToString() == "0")
                            {
                                selCmd.Parameters.AddWithValue("@DifferentialPercent", null);
                            }
                            else
                            {
                                selCmd.Parameters.AddWithValue("@DifferentialPercent", Convert.ToDouble(string.IsNullOrEmpty(dtDataRow[1].ToString()) ? 0 : dtDataRow[1]));
                            }
                            selCmd.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "AT,";
                return false;
            }
        }
        /// <summary>
        /// Uses F3 as the non-empty filter and F4 as the layout marker, because the amended sheet
        /// has the financial year and original month ahead of the place of supply.
        /// </summary>
        public bool ImpGSTR1Aata()
        {
            da = new OleDbDataAdapter("select * from [ata$] Where [F3] IS NOT NULL", con);
            da.TableMappings.Add("ata$", "TestTable");
            dbset = new DataSet();
            da.Fill(dbset);
            DataRow[] dtRowGrp;

            string strExpr;
            strExpr = "F4 = 'Applicable % of Tax Rate'";
            dtRowGrp = dbset.Tables[0].Select(strExpr);
            if (dtRowGrp.Length == 0)
            {
                ImpGSTR1Aataold();
            }
            else
            {
                ImpGSTR1AataWithDP();
            }
            return true;

        }
        /// <summary>
        /// Amended advance layout: F1 financial year, F2 original month, F3 place of supply, F4
        /// rate, F5 amount, F6 cess.
        /// </summary>
        public bool ImpGSTR1Aataold()
        {
            MySqlTransaction tx = null;
            try
            {
                da = new OleDbDataAdapter("select * from [ata$] Where [F3] IS NOT NULL", con);
                da.TableMappings.Add("ata$", "TestTable");
                dbset = new DataSet();
                da.Fill(dbset);
                DataTable dt = dbset.Tables[0];

                if (cnGST.State == ConnectionState.Closed) { cnGST.Open(); }


                MySqlCommand selCmd = new MySqlCommand();
                object Gstr1Id;
                // Declared outside the row loop, so a row with an empty year cell reuses the
                // financial year of the previous data row.
                string originalYear = "";
                string strFinYear = "";
                selCmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=" + TPClientID + " and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                selCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                Gstr1Id = selCmd.ExecuteScalar();
                if (Gstr1Id == null)
                {
                    selCmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    selCmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    selCmd.Parameters.AddWithValue("@GSTIN", gstin);
                    selCmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    selCmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    selCmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    selCmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    selCmd.Parameters.AddWithValue("@AppVersion", "");
                    selCmd.Parameters.AddWithValue("@HashCode", "");
                    selCmd.Parameters.AddWithValue("@AppMode", "");
                    selCmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    Gstr1Id = selCmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    selCmd = new MySqlCommand("Delete from formgstr1taxliabilityamedment  where Gstr1Id=" + Gstr1Id + " and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    selCmd.ExecuteNonQuery();

                }

                string strOrigInv = "Select * from formgstr1taxliabilityamedment  where Gstr1Id=" + Gstr1Id;
                selCmd = new MySqlCommand(strOrigInv, cnGST);
                MySqlDataAdapter datOrigDetilas = new MySqlDataAdapter(strOrigInv, cnGST);
                DataTable dtbl17AdvRec = new DataTable("formgstr1taxliabilityamedment");
                datOrigDetilas.Fill(dtbl17AdvRec);

                foreach (DataRow dtDataRow in dt.Rows)
                {
                    // Header and summary rows are recognised by their labels in F1 and F3; index 0
                    // is always skipped.
                    if (dt.Rows.IndexOf(dtDataRow) >= 1 && dtDataRow[0].ToString().StartsWith("Summary For Amended Tax Liability(Advance Received)") == false && dtDataRow[2].ToString() != "Original Place Of Supply")
                    {
                            // January to March fall in the second calendar year of the financial
                            // year. For example, "2017-18" with "Feb" gives "2018", and with "Nov"
                            // gives "2017".
                            MatchCollection m = Regex.Matches(dtDataRow[1].ToString(), "^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            if (!string.IsNullOrEmpty(dtDataRow[0].ToString()))
                            {
                                strFinYear = dtDataRow[0].ToString();
                            }
                            if (!string.IsNullOrEmpty(strFinYear))
                            {
                                if (m.Count > 0) { originalYear = "20" + strFinYear.Split(new char[] { '-' })[1]; }
                                else
                                {
                                    originalYear = strFinYear.Split(new char[] { '-' })[0];
                                }
                            }
                            string originalMonth = "";
                            // The year 2017 is used only to generate month names for comparison.
                            DateTime ddate = new DateTime(2017, 1, 1);
                            for (int i = 1; i <= 12; i++)
                            {
                                ddate = new DateTime(2017, i, 1);
                                // Compares against the current culture's abbreviated month name.
                                // Result is MMYYYY, for example "022018". If no month matches, an
                                // empty string is stored.
                                if (dtDataRow[1].ToString().ToUpper().StartsWith(ddate.ToString("MMM").ToUpper()))
                                {
                                    originalMonth = i.ToString().PadLeft(2, '0') + originalYear;
                                    break;
                                }
                            }
                        // Duplicates are matched on place of supply, rate and original month, so the
                        // same code and rate for two different months are both imported.
                        DataRow[] dtRows = dtbl17AdvRec.Select("POS = '" + dtDataRow[2].ToString().PadLeft(2, '0').Substring(0, 2) + "' AND Rate= " + (dtDataRow[3].ToString() != "" ? dtDataRow[3].ToString() : "0") + " AND OriginalMonth = '" + originalMonth + "'");
                        if (dtRows.Length == 0)
                        {
                            selCmd = new MySqlCommand("Insert Into formgstr1taxliabilityamedment (Gstr1Id,OriginalMonth,POS,Rate,SupplyType,AdvanceReceivedAmt,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@OriginalMonth,@POS,@Rate,@SupplyType,@AdvanceReceivedAmt,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt)", cnGST);
                            selCmd.Parameters.AddWithValue("@Gstr1Id", Gstr1Id);
                            selCmd.Parameters.AddWithValue("@OriginalMonth", originalMonth);
                            if (dtDataRow[3].ToString() != "")
                            {
                                dblRate = dtDataRow[3].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(dtDataRow[4].ToString()) ? 0 : dtDataRow[4]);
                            selCmd.Parameters.AddWithValue("@POS", dtDataRow[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                            // INTRA or INTER is decided by comparing the GSTIN state prefix with
                            // the place-of-supply code, with the same half-split rule as in the
                            // other advance imports.
                            if (gstin.ToString().Substring(0, 2).Trim() == dtDataRow[2].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                            {
                                selCmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                selCmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                selCmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100 * dblTaxableVal) / 2);
                                selCmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                            }
                            else
                            {
                                selCmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                selCmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                selCmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                selCmd.Parameters.AddWithValue("@SupplyType", "INTER");
                            }
                            selCmd.Parameters.AddWithValue("@Rate", dblRate);

                            selCmd.Parameters.AddWithValue("@AdvanceReceivedAmt", dblTaxableVal);
                            // Cess is taken from the sheet as given, not computed from the rate.
                            selCmd.Parameters.AddWithValue("@InvCessAmt", Convert.ToDouble(string.IsNullOrEmpty(dtDataRow[5].ToString()) ? 0 : dtDataRow[5]));
                            selCmd.ExecuteNonQuery();
                        }
                    }
                }
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError = strError + "ATA,";
                return false;
            }
        }
    }
}
