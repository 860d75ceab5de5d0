/*
 * Loads note rows for the GSTR1A CDNR section from a sheet-shaped DataTable into MySQL. It handles
 * two column layouts: an older one and a newer one that carries more columns. Both methods follow
 * the same path. They filter out heading rows, find or create the FormGstr1 header for the client
 * and period, and optionally clear earlier non-uploaded rows inside a transaction. They then group
 * the sheet rows by note and insert one formgstr1cdnr row per note and rate. They share the open
 * connection cnGST and the fields dblRate and dblTaxableVal, and they report failure by appending
 * to strError and returning false.
 */
using Syncfusion.DocIO;
using Syncfusion.DocIO.DLS;
using Syncfusion.DocToPDFConverter;
using System;
using System.ComponentModel;
using System.Data;
using System.Data.Odbc;
using System.Linq;
using System.Windows;
using System.Windows.Interactivity;
using Caliburn.Micro;
using MySql.Data.MySqlClient;
using Syncfusion.UI.Xaml.Grid;
using Syncfusion.XlsIO;
using EvviTo.API;
using System.Security.Cryptography;
using System.ServiceModel.Configuration;
using Syncfusion.Pdf;
using Syncfusion.Pdf.Graphics;
using EvviTo.Core;
using Newtonsoft.Json.Linq;
using RestSharp;
using System.Windows.Controls;
using System.Net.Http;
using EvviTo.Controls;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Imports the older layout, where column index 8 holds the rate, 9 the taxable value, 10
        /// the cess and 11 the pre-GST flag. It returns true only after the transaction commits.
        /// </summary>
        public bool ImpGSTR1AcdnrOld(DataTable cdnMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable CDNs = new DataTable();
                // Drops rows whose first column repeats the heading text or whose F5 is null.
                // CopyToDataTable throws when nothing matches, so an empty sheet ends in the catch
                // block and returns false.
                CDNs = cdnMainTable.Select("(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND (F5 IS NOT NULL)", "F4").CopyToDataTable();
                // Sorting the default view by F9 fixes the order of the distinct groups built
                // later, and so the order in which lines are numbered.
                CDNs.DefaultView.Sort = "F9 Asc";
                // The connection is opened only if closed and is left open afterwards for the
                // caller.
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();

                object data;
                string noteNo = "";
                int lineNo = 1;
                // ExecuteScalar returns null when no saved GSTR1A header exists; with several
                // headers, the ORDER BY makes the lowest Gstr1Id win.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod" +
                    " and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                data = cmd.ExecuteScalar();
                if (data == null)
                {
                    // LAST_INSERT_ID comes back through ExecuteScalar, so data holds the new
                    // header id either way. The header is created before the transaction begins
                    // and is outside the rollback.
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    data = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Without append mode, earlier rows for this header are removed, except those
                // flagged 'U'. The explicit IS NULL test is needed because NULL <> 'U' is not true
                // in SQL, so those rows would otherwise survive.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", data);
                    cmd.ExecuteNonQuery();
                }

                // This snapshot is read once, after the delete, and is what the duplicate-note
                // check searches. Rows inserted by this loop are never added to it, so they do not
                // block later groups of the same note.
                string cdnqry = "Select * from formgstr1cdnr  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(cdnqry, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", data);
                MySqlDataAdapter adap = new MySqlDataAdapter(cmd);
                DataTable cdnTable = new DataTable("formgstr1cdnr");
                adap.Fill(cdnTable);

                // Each distinct combination of these eight columns becomes one group, which is one
                // note with its invoice and place data. All its rate lines are then written from
                // the matching sheet rows.
                DataTable cdnTaxTable = CDNs.DefaultView.ToTable(true, "F1", "F2", "F3", "F4", "F5", "F6", "F8", "F12");
                double Cess = 0;
                foreach (DataRow row in cdnTaxTable.Rows)
                {
                    // null, not "", so that a first line with a blank rate (sorted first) is
                    // written too.
                    dblRate = null;
                    Cess = 0;
                    dblTaxableVal = 0;
                    if (noteNo.ToString().Trim() != row[3].ToString().Trim())
                    {
                        lineNo = 0;
                    }

                    noteNo = row[3].ToString().Trim();
                    DataRow[] rows;
                    // Rebuilds the group's key as a filter. Isnull(...,'') is used on the columns
                    // that may be empty, because the distinct values of null cells print as "" and
                    // would not match a plain equality.
                    string column = "Isnull(F1,'')= '" + row[0].ToString() + "' AND F2= '" + row[1].ToString() + "'" +
                        "  AND F3= '" + row[2] + "' AND F4= '" + row[3] + "' AND F5= '" + row[4] + "'" +
                        "  AND Isnull(F6,'')= '" + row[5] + "' AND F8= '" + row[6] + "' AND Isnull(F12,'')= '" + row[7].ToString() + "'";

                    rows = CDNs.Select(column, "F9 Asc");
                    // Clone copies the schema without rows, so the rate, value and cess columns
                    // can still be retyped to double. ImportRow then converts the text values,
                    // letting Compute sum them as numbers and compare F9 numerically.
                    DataTable CDN = CDNs.Clone();
                    CDN.Columns["F9"].DataType = typeof(double);
                    CDN.Columns["F10"].DataType = typeof(double);
                    CDN.Columns["F11"].DataType = typeof(double);
                    foreach (DataRow dRow in rows)
                    {
                        CDN.ImportRow(dRow);
                    }
                    foreach (DataRow taxRow in rows)
                    {
                        if (!(dblRate == taxRow[8].ToString()) && cdnTable.Select("CGSTIN = '" + taxRow[0].ToString() + "' AND NoteNum= '" + taxRow[3].ToString() + "'").Length == 0)
                        {
                            lineNo = lineNo + 1;
                            dblRate = taxRow[8].ToString();
                            Cess = 0;
                            dblTaxableVal = 0;
                            if (taxRow[8].ToString() != "" && taxRow[9].ToString() != null && taxRow[9].ToString() != "")
                            {
                                // Taxable value is the sum over the group of all rows with this
                                // rate. For example, two 18 rows with values 100 and 50 give 150.
                                dblTaxableVal = (double)CDN.Compute("Sum(F10)", "F9=" + taxRow[8].ToString() + "" ?? "");
                            }
                            if (taxRow[10].ToString() != null && taxRow[10].ToString() != "")
                            {
                                // With a blank rate the row's own cess is used, since a filter
                                // like "F9=" cannot be built. Otherwise cess is summed across rows
                                // with the same rate, as the taxable value is.
                                Cess = taxRow[8].ToString() == "" ? Convert.ToDouble(taxRow[10]) : (double)CDN.Compute("Sum(F11)", "F9=" + taxRow[8].ToString() + "" ?? "");
                            }
                            cmd = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue" +
            ",Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo) values " +
                                "(@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue" +
                                ",@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)", cnGST);

                            cmd.Parameters.AddWithValue("@Gstr1Id", data);
                            // The recipient id is upper-cased and trimmed, and anything past 15
                            // characters is cut off.
                            if (taxRow[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", taxRow[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", taxRow[0].ToString().ToUpper().Trim());
                            }
                            cmd.Parameters.AddWithValue("@InvoiceNum", taxRow[1].ToString().Trim());
                            // Text containing '/' or '-' is parsed as a date string. An empty
                            // value is passed through as it is. Anything else is read as an Excel
                            // serial number through FromOADate, and a non-numeric value there
                            // throws and fails the whole import.
                            if (taxRow[2].ToString().Contains('/') | taxRow[2].ToString().Contains('-'))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(taxRow[2]));
                            }
                            else if (string.IsNullOrEmpty(taxRow[2].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", taxRow[2]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(taxRow[2].ToString())));
                            }

                            cmd.Parameters.AddWithValue("@NoteNum", taxRow[3]);
                            if (taxRow[4].ToString().Contains('/') | taxRow[4].ToString().Contains('-'))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(taxRow[4]));
                            }
                            else if (string.IsNullOrEmpty(taxRow[4].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", taxRow[4]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(taxRow[4].ToString())));
                            }

                            cmd.Parameters.AddWithValue("@NoteType", taxRow[5]);
                            cmd.Parameters.AddWithValue("@PreGSTRegime", taxRow[11]);
                            // A row that has a recipient id is marked B2B; without one the field
                            // is stored empty.
                            if (!string.IsNullOrEmpty(taxRow[0].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }

                            // A blank rate is stored as "0", so all three tax amounts below come
                            // out as 0.
                            if (taxRow[8].ToString() != "")
                            {
                                dblRate = taxRow[8].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }
                            // With a blank rate no sum was taken above, so this single row's own
                            // taxable value is used, or 0 if it is empty too.
                            if (taxRow[8].ToString() == "")
                                dblTaxableVal = Convert.ToDouble(string.IsNullOrEmpty(taxRow[9].ToString()) ? 0 : taxRow[9]);
                            // The place column is left-padded to two characters, so "7" becomes
                            // "07", and compared with the first two characters of the filer's
                            // gstin. A match splits the tax into equal CGST and SGST halves. For
                            // example, 18% on 150 gives 13.5 each. A mismatch puts the full 27
                            // into IGST.
                            if (taxRow[6].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2) == taxRow[6].ToString().PadLeft(2, '0').Substring(0, 2).Trim())
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else
                            {
                                // With no place value the recipient id's first two characters are
                                // compared instead. If that id is shorter than two characters,
                                // Substring throws and the import fails.
                                if (taxRow[0].ToString().Substring(0, 2) == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }

                            // An empty invoice value is stored as 0; any other text must convert
                            // to a double.
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(taxRow[7].ToString()) ? 0 : taxRow[7]));
                            cmd.Parameters.AddWithValue("@LineNo", lineNo);
                            // Rate goes in as the string held in dblRate, which is the sheet's
                            // rate or "0".
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", Cess);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // Commit happens only after every group has been inserted, so one failing row
                // makes the import all-or-nothing for this section.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed, so the logged exception is the original one.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // On any failure this section is reported in strError and false is returned. The
                // delete and the rows inserted before the error are rolled back.
                Logger.DBError(ex, prgBar);
                // strError collects the names of failed sections, with a trailing comma after
                // each.
                strError += "CDNR,";
                return false;
            }
        }
        /// <summary>
        /// Imports the newer layout, following the same flow as the older method. Here rows need
        /// F6, the rate sits at column index 10, the taxable value at 11, the cess at 12 and the
        /// pre-GST flag at 13. Each distinct rate in a group is written once.
        /// </summary>
        public bool ImpGSTR1AcdnrNew(DataTable cdnMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable CDNs = new DataTable();
                // Heading rows and rows with a null F6 are dropped. As in the older layout, no
                // matching rows makes CopyToDataTable throw and the method return false.
                CDNs = cdnMainTable.Select("(F1 IS NOT NULL AND F1 <> 'GSTIN/UIN of Recipient') AND (F6 IS NOT NULL)", "F5").CopyToDataTable();
                // The distinct groups follow the F11 rate order, because ToTable reads rows
                // through this sorted view.
                CDNs.DefaultView.Sort = "F11 Asc";
                if (cnGST.State == ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();

                object data;
                string noteNo = "";
                int lineNo = 1;
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod" +
                    " and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                data = cmd.ExecuteScalar();
                if (data == null)
                {
                    cmd = new MySqlCommand("Insert Into FormGstr1 (ClientId,GSTIN,FilingPeriod,GrossTurnOver,ViewMode,CurrentGrossTurnOver,AppVersion,HashCode,AppMode,FormName) Values (@ClientId,@GSTIN,@FilingPeriod,@GrossTurnOver,@ViewMode,@CurrentGrossTurnOver,@AppVersion,@HashCode,@AppMode,@FormName);Select LAST_INSERT_ID()", cnGST);
                    cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                    cmd.Parameters.AddWithValue("@GSTIN", gstin);
                    cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);
                    cmd.Parameters.AddWithValue("@GrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@ViewMode", "Saved Data");
                    cmd.Parameters.AddWithValue("@CurrentGrossTurnOver", 0);
                    cmd.Parameters.AddWithValue("@AppVersion", "");
                    cmd.Parameters.AddWithValue("@HashCode", "");
                    cmd.Parameters.AddWithValue("@AppMode", "");
                    cmd.Parameters.AddWithValue("@FormName", "GSTR1A");
                    data = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1cdnr where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", data);
                    cmd.ExecuteNonQuery();
                }

                string cdnqry = "Select * from formgstr1cdnr  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(cdnqry, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", data);
                MySqlDataAdapter adap = new MySqlDataAdapter(cmd);
                DataTable cdnTable = new DataTable("formgstr1cdnr");
                adap.Fill(cdnTable);

                // The group key has nine columns here. The note number used for line numbering
                // sits at position 3 of this distinct table.
                DataTable cdnTaxTable = CDNs.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F10", "F14");
                double Cess = 0;
                foreach (DataRow row in cdnTaxTable.Rows)
                {
                    // In this layout dblRate is not used to detect a new rate, so its starting
                    // value has no effect on which rows are written.
                    dblRate = "";
                    Cess = 0;
                    dblTaxableVal = 0;
                    if (noteNo.ToString().Trim() != row[3].ToString().Trim())
                    {
                        lineNo = 0;
                    }
                    noteNo = row[3].ToString().Trim();
                    DataRow[] rows;
                    // Same group filter as the older layout, extended to the newer key columns.
                    // Isnull is used where cells may be empty.
                    string column = "Isnull(F1,'')= '" + row[0].ToString() + "' AND F3= '" + row[1].ToString() + "'" +
                        "  AND F4= '" + row[2] + "' AND F5= '" + row[3] + "'" +
                        "  AND F6= '" + row[4] + "'" +
                        "  AND F7 = '" + row[5] + "'" +
                        "  AND Isnull(F8,'')= '" + row[6] + "'" +
                        "  AND F10 = '" + row[7] + "'"
                        + " AND Isnull(F14,'')= '" + row[8].ToString() + "'";

                    rows = CDNs.Select(column, "F11 Asc");
                    DataTable CDN = CDNs.Clone();
                    // F11 to F13 are retyped on the empty clone so the imported text becomes
                    // numeric for the Compute calls.
                    CDN.Columns["F11"].DataType = typeof(double);
                    CDN.Columns["F12"].DataType = typeof(double);
                    CDN.Columns["F13"].DataType = typeof(double);
                    foreach (DataRow dRow in rows)
                    {
                        CDN.ImportRow(dRow);
                    }
                    foreach (DataRow taxRow in rows)
                    {
                        // Writes a row only for the first sheet row carrying each rate text.
                        // Reference equality with First picks that row even when equal rates are
                        // not adjacent. The duplicate-note check uses the note number at index 4
                        // against the snapshot loaded before the loop.
                        if (rows.First(r => r[10].ToString() == taxRow[10].ToString()) == taxRow && cdnTable.Select("CGSTIN = '" + taxRow[0].ToString() + "' AND NoteNum= '" + taxRow[4].ToString() + "'").Length == 0)
                        {
                            lineNo = lineNo + 1;
                            dblRate = taxRow[10].ToString();
                            Cess = 0;
                            dblTaxableVal = 0;
                            // A blank rate is matched with "F11 IS NULL", because "F11=" would not
                            // parse. Compute returns DBNull when no row matches or all values are
                            // null, and then the value stays 0.
                            if (!Convert.IsDBNull(CDN.Compute("Sum(F12)", taxRow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + taxRow[10].ToString())))
                            {
                                dblTaxableVal = (double)CDN.Compute("Sum(F12)", taxRow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + taxRow[10].ToString());
                            }
                            // Cess is summed the same way for the same rate, and stays 0 when the
                            // sum is DBNull.
                            if (!Convert.IsDBNull(CDN.Compute("Sum(F13)", taxRow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + taxRow[10].ToString())))
                            {
                                Cess = (double)CDN.Compute("Sum(F13)", taxRow[10].ToString() == "" ? "F11 IS NULL" : "F11=" + taxRow[10].ToString());
                            }
                            cmd = new MySqlCommand("Insert Into formgstr1cdnr (Gstr1Id,CGSTIN,NoteType,NoteNum,NoteDate,InvoiceNum,InvoiceDate,InvoiceValue" +
            ",Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,PreGSTRegime,LineNo,TaxableValue,CDNApplicableTo) values " +
                                "(@Gstr1Id,@CGSTIN,@NoteType,@NoteNum,@NoteDate,@InvoiceNum,@InvoiceDate,@InvoiceValue" +
                                ",@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@PreGSTRegime,@LineNo,@TaxableValue,@CDNApplicableTo)", cnGST);

                            cmd.Parameters.AddWithValue("@Gstr1Id", data);
                            if (taxRow[0].ToString().ToUpper().Trim().Length > 15)
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", taxRow[0].ToString().ToUpper().Trim().Substring(0, 15));
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CGSTIN", taxRow[0].ToString().ToUpper().Trim());
                            }
                            // In this layout the invoice number is at index 2, the invoice date at
                            // 3 and the note date at 5. They go through the same date rules as in
                            // the older layout.
                            cmd.Parameters.AddWithValue("@InvoiceNum", taxRow[2].ToString().Trim());
                            if (taxRow[3].ToString().Contains('/') | taxRow[3].ToString().Contains('-'))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(taxRow[3]));
                            }
                            else if (string.IsNullOrEmpty(taxRow[3].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", taxRow[3]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(taxRow[3].ToString())));
                            }

                            cmd.Parameters.AddWithValue("@NoteNum", taxRow[4]);
                            if (taxRow[5].ToString().Contains('/') | taxRow[5].ToString().Contains('-'))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", Convert.ToDateTime(taxRow[5]));
                            }
                            else if (string.IsNullOrEmpty(taxRow[5].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", taxRow[5]);
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@NoteDate", DateTime.FromOADate(Convert.ToDouble(taxRow[5].ToString())));
                            }

                            cmd.Parameters.AddWithValue("@NoteType", taxRow[6]);
                            // Pre-GST regime is read from index 13 and passed through unchanged.
                            cmd.Parameters.AddWithValue("@PreGSTRegime", taxRow[13]);

                            if (!string.IsNullOrEmpty(taxRow[0].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "B2B");
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@CDNApplicableTo", "");
                            }

                            // A blank rate is stored as "0", so the amounts computed from it are
                            // 0.
                            if (taxRow[10].ToString() != "")
                            {
                                dblRate = taxRow[10].ToString();
                            }
                            else
                            {
                                dblRate = "0";
                            }

                            // The place value at index 8 is trimmed before padding, so " 7" still
                            // becomes "07". Equal state prefixes give CGST and SGST of rate ×
                            // value / 200 each. Otherwise IGST gets rate × value / 100.
                            if (taxRow[8].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2).Trim() == taxRow[8].ToString().Trim().PadLeft(2, '0').Substring(0, 2))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }
                            else
                            {
                                // Falls back to the recipient id's prefix when the place value is
                                // empty. An id shorter than two characters throws here.
                                if (taxRow[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", ((Convert.ToDouble(dblRate) / 100) * dblTaxableVal) / 2);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", (Convert.ToDouble(dblRate) * dblTaxableVal) / 100);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                }
                            }

                            // The invoice value at index 9 becomes 0 when empty.
                            cmd.Parameters.AddWithValue("@InvoiceValue", Convert.ToDouble(string.IsNullOrEmpty(taxRow[9].ToString()) ? 0 : taxRow[9]));
                            cmd.Parameters.AddWithValue("@LineNo", lineNo);
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", Cess);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // Everything is committed together; any exception before this point lands in the
                // catch block.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // The rollback is attempted only when the transaction was begun. Failures before
                // that, such as an empty filter result, skip it.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                strError += "CDNR,";
                return false;
            }
        }
    }
}
