/*
 * Loads GSTR1A e-commerce amendment rows from Excel data into two MySQL detail tables, and holds
 * the properties the import screen binds to. Each import filters caption rows out of a DataTable
 * whose columns are named F1, F2 and so on. It then finds or creates the client's FormGstr1 header
 * row for the filing period and may delete earlier rows. Next it groups the sheet rows and inserts
 * one row per rate, with summed taxable value and cess split into IGST or into halved CGST and
 * SGST. Both imports share cnGST, the fields dblRate and dblTaxableVal, and strError, which
 * records a failed sheet.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Xml.Serialization;
using Syncfusion.XlsIO;
using System.Data;
using System.Collections.ObjectModel;
using EvviTo.API;
using System.Data.SqlClient;
using EvviTo.Core;
using System.Windows.Controls;
using EvviTo.Controls;
using System.Windows.Interactivity;
using System.ServiceModel;
using System.ComponentModel.DataAnnotations;
using MySql.Data.MySqlClient;
using System.Text.RegularExpressions;
using Notifications.Wpf;
using EvviTo.Controls.GSTR;

namespace EvviTo
{
    public partial class ImpExcelTemplateWithoutOfficeViewModel : Workspace, INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties below. AppendON decides, in both import methods,
        /// whether earlier detail rows not flagged 'U' are deleted before new rows are written.
        /// </summary>
        private string _importFilePath;
        private string _selectedForm;
        private string _selectedFormFY;
        private string _filingPeriod;
        private ProgressControlModel _prgBar;
        private bool _appendON;
        private bool _checkGSTINWithFileName;
        private bool _otherVersionOfExcel;
        private ObservableCollection<SheetNameItem> _lstImportSheetItems;
        private bool blnB2BMonthError;

        #region Properties
        public string ImportFilePath
        {
            get { return _importFilePath; }
            set
            {
                // Ordinal comparison, so a change in letter case alone counts as a change and
                // raises the notification, while assigning the same string again raises nothing.
                if (string.Equals(_importFilePath, value, StringComparison.Ordinal))
                    return;
                _importFilePath = value;
                RaisePropertyChanged("ImportFilePath");
            }
        }
        public string SelectedForm
        {
            get { return _selectedForm; }
            set
            {
                if (string.Equals(_selectedForm, value, StringComparison.Ordinal))
                    return;
                _selectedForm = value;
                RaisePropertyChanged("SelectedForm");
            }
        }

        public string SelectedFormFY
        {
            get { return _selectedFormFY; }
            set
            {
                if (string.Equals(_selectedFormFY, value, StringComparison.Ordinal))
                    return;
                _selectedFormFY = value;
                RaisePropertyChanged("SelectedFormFY");
            }
        }

        public string filingPeriod
        {
            get { return _filingPeriod; }
            set
            {
                if (string.Equals(_filingPeriod, value, StringComparison.Ordinal))
                    return;
                _filingPeriod = value;
                RaisePropertyChanged("filingPeriod");
            }
        }
        /// <summary>
        /// Passed to Logger.DBError when an import fails.
        /// </summary>
        public ProgressControlModel prgBar
        {
            get { return _prgBar; }
            set
            {
                if (Object.Equals(_prgBar, value))
                    return;
                _prgBar = value;
                RaisePropertyChanged("prgBar");
            }
        }

        /// <summary>
        /// Has no field of its own: it reads and writes dbm, so an assignment made to dbm directly
        /// raises no notification for lstForms.
        /// </summary>
        public string[] lstForms
        {
            get { return dbm; }
            set
            {
                // Arrays do not override Equals, so this compares references: assigning a new
                // array with the same items still raises the notification.
                if (Object.Equals(dbm, value))
                    return;
                dbm = value;
                RaisePropertyChanged("lstForms");
            }
        }

        /// <summary>
        /// When false, both imports delete this period's detail rows that are not flagged 'U'
        /// before inserting. When true, earlier rows stay and are only used to skip duplicates.
        /// </summary>
        public bool AppendON
        {
            get { return _appendON; }
            set
            {
                if (_appendON == value)
                    return;
                _appendON = value;
                RaisePropertyChanged("AppendON");
            }
        }

        public bool CheckGSTINWithFileName
        {
            get { return _checkGSTINWithFileName; }
            set
            {
                if (_checkGSTINWithFileName == value)
                    return;
                _checkGSTINWithFileName = value;
                RaisePropertyChanged("CheckGSTINWithFileName");
            }
        }

        public bool OtherVersionOfExcel
        {
            get { return _otherVersionOfExcel; }
            set
            {
                if (_otherVersionOfExcel == value)
                    return;
                _otherVersionOfExcel = value;
                RaisePropertyChanged("OtherVersionOfExcel");
            }
        }

        public ObservableCollection<SheetNameItem> lstImportSheetItems
        {
            get { return _lstImportSheetItems; }
            set
            {
                // ObservableCollection compares by reference here, so only a different collection
                // instance raises the notification; item changes are reported by the collection
                // itself.
                if (Object.Equals(_lstImportSheetItems, value))
                    return;
                _lstImportSheetItems = value;
                RaisePropertyChanged("lstImportSheetItems");
            }
        }

        /// <summary>
        /// Reads and writes dbr; as with lstForms, List&lt;string&gt; equality is by reference.
        /// </summary>
        public List<string> SheetNameList
        {
            get { return dbr; }
            set
            {
                if (Object.Equals(dbr, value))
                    return;
                dbr = value;
                RaisePropertyChanged("SheetNameList");
            }
        }

        public int SelectIndex
        {
            get { return _SelectIndex; }
            set
            {
                if (_SelectIndex == value)
                    return;
                _SelectIndex = value;
                RaisePropertyChanged("SelectIndex");
            }
        }

        public bool inProgress
        {
            get { return _inProgress; }
            set
            {
                if (_inProgress == value)
                    return;
                _inProgress = value;
                RaisePropertyChanged("inProgress");
            }
        }

        public string progressText
        {
            get { return _progressText; }
            set
            {
                if (string.Equals(_progressText, value, StringComparison.Ordinal))
                    return;
                _progressText = value;
                RaisePropertyChanged("progressText");
            }
        }

        public string dbLastAction
        {
            get { return _dbLastAction; }
            set
            {
                if (string.Equals(_dbLastAction, value, StringComparison.Ordinal))
                    return;
                _dbLastAction = value;
                RaisePropertyChanged("dbLastAction");
            }
        }

        #endregion

        #region EComm

        /// <summary>
        /// Writes amended invoice rows from a table already named F1 to F12. F1 fills RTIN, F3 and
        /// F4 the original invoice number and date, F5 and F6 InvNo and InvoiceDate, F7 the invoice
        /// value, F8 the invoice type, F9 the place of supply, F10 the rate, F11 the summed taxable
        /// value and F12 the summed cess. Returns true after commit, or false after logging.
        /// </summary>
        public bool ImpGSTR1AEcomAURP2BA(DataTable ecoaurp2baMainTable)
        {
            // Starts null so the catch can tell whether the transaction had begun when the failure
            // happened.
            MySqlTransaction tx = null;
            try
            {

                DataTable dtecoaurp2ba = new DataTable();
                // Drops rows with no recipient or revised number and the caption rows that hold
                // column titles. Sorting by F5 keeps rows of one revised invoice number together.
                // CopyToDataTable throws when no row passes, which lands in the catch and returns
                // false.
                dtecoaurp2ba = ecoaurp2baMainTable.Select("F1 is Not NULL AND F1 <> 'Recipient GSTIN/UIN' and F5 IS NOT NULL and F5 <> 'Revised details'", "F5").CopyToDataTable();

                // The connection is shared by the class; it is opened only when closed and is not
                // closed here, so later imports reuse it.
                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }
                MySqlCommand cmd = new MySqlCommand();
                int iSrNo = 0;

                // Takes the earliest saved GSTR1A header for this client and period; its Gstr1Id
                // keys every detail row written below.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                object objgstr1AID = cmd.ExecuteScalar();
                // ExecuteScalar gives null when no header exists. The header is then created with
                // zero turnover and empty version fields, and LAST_INSERT_ID in the same batch
                // returns its new id. This runs before BeginTransaction, so a later rollback
                // leaves the new header in place.
                if (objgstr1AID == null)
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
                    objgstr1AID = cmd.ExecuteScalar();
                }

                // The transaction starts only after the header exists, so the delete and all
                // inserts of this sheet belong to one unit of work.
                tx = cnGST.BeginTransaction();
                // ctlUploadFlag IS NULL is named explicitly because in SQL a NULL flag does not
                // satisfy <> 'U' on its own; without it, rows with no flag would survive the
                // delete.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1ecomurptobadetail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", objgstr1AID);
                    cmd.ExecuteNonQuery();
                }

                // Loaded after the delete and used only for the duplicate lookup by RTIN and
                // InvNo. It is not refreshed as rows are inserted, so later rate lines of an
                // invoice written in this run are not blocked by its first line.
                string sqlEc2ba = "Select * from formgstr1ecomurptobadetail  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sqlEc2ba, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", objgstr1AID);
                MySqlDataAdapter viewda = new MySqlDataAdapter(cmd);
                DataTable dtec2ba = new DataTable("formgstr1ecomurptobadetail");
                viewda.Fill(dtec2ba);

                // One master row per distinct invoice, taken over every column except F2 and the
                // rate, value and cess columns. Rows that differ only by rate collapse into one.
                // ToTable keeps first-occurrence order, so the F5 order from the Select above
                // carries over.
                DataTable dtEcommAURP2BAMaster = dtecoaurp2ba.DefaultView.ToTable(true, "F1", "F3", "F4", "F5", "F6", "F7", "F8", "F9");

                // This sort affects only the DefaultView. Select below passes its own sort on F10,
                // so rows of one invoice come out grouped by rate.
                dtecoaurp2ba.DefaultView.Sort = "F10 Asc";

                // F12 holds the cess total of the current rate group. dblRate and dblTaxableVal
                // are class fields, reset for each master row so no total leaks from one invoice
                // into the next.
                double F12 = 0;
                string _prevPlace = "";

                foreach (DataRow drMaster in dtEcommAURP2BAMaster.Rows)
                {
                    dblRate = "";
                    F12 = 0;
                    dblTaxableVal = 0;

                    // Master rows come ordered by F5, so equal revised numbers are adjacent and
                    // SrNo counts the rate lines within one number. For example, an invoice with
                    // rates 5 and 18 gets SrNo 1 and 2, and the next number starts again at 1.
                    if (_prevPlace.ToString().Trim() != drMaster[3].ToString().Trim())
                    {
                        iSrNo = 0;
                    }
                    _prevPlace = drMaster[3].ToString().Trim();

                    DataRow[] filteredRows;
                    // Matches all eight master values. F8 and F9 go through Isnull so a blank cell
                    // matches the empty string that DBNull.ToString() gives in the master row.
                    string _strEComm = "F1= '" + drMaster[0] + "' AND F3= '" + drMaster[1] + "' AND F4= '" + drMaster[2] + "' AND F5= '" + drMaster[3] + "' AND F6= '" + drMaster[4] + "' AND F7= '" + drMaster[5] + "' AND Isnull(F8,'')= '" + drMaster[6].ToString() + "' AND IsNull(F9,'')= '" + drMaster[7].ToString() + "'";
                    filteredRows = dtecoaurp2ba.Select(_strEComm, "F10 Asc");

                    // A clone with F10 to F12 typed as double lets Compute sum them and compare
                    // F10 as a number rather than as text; only this invoice's rows are imported
                    // into it.
                    DataTable sortedTable = dtecoaurp2ba.Clone();
                    sortedTable.Columns["F10"].DataType = typeof(double);
                    sortedTable.Columns["F11"].DataType = typeof(double);
                    sortedTable.Columns["F12"].DataType = typeof(double);

                    foreach (DataRow row in filteredRows)
                    {
                        sortedTable.ImportRow(row);
                    }

                    foreach (DataRow dr in filteredRows)
                    {
                        // A new row is written only when the rate differs from the previous row's
                        // rate (the rows come sorted by rate) and this recipient and revised
                        // invoice are not already saved.
                        // Repeated rate lines of the same invoice are folded into one row.
                        if (dblRate != dr[9].ToString() && dtec2ba.Select("RTIN = '" + dr[0].ToString() + "' AND InvNo= '" + dr[4].ToString() + "'").Length == 0)
                        {
                            // Sums over this invoice's rows at the current rate. For example, two
                            // rate-18 rows with taxable 100 and 50 give dblTaxableVal 150.
                            iSrNo++;
                            dblRate = dr[9].ToString();
                            F12 = 0;
                            dblTaxableVal = 0;
                            // Compute returns DBNull when no matching row holds a value; the total
                            // then stays 0.
                            if (!Convert.IsDBNull(sortedTable.Compute("Sum(F11)", "F10=" + dr[9].ToString() + "")))
                            {
                                dblTaxableVal = (double)sortedTable.Compute("Sum(F11)", "F10=" + dr[9].ToString() + "");
                            }
                            if (!Convert.IsDBNull(sortedTable.Compute("Sum(F12)", "F10=" + dr[9].ToString() + "")))
                            {
                                F12 = (double)sortedTable.Compute("Sum(F12)", "F10=" + dr[9].ToString() + "");
                            }
                            cmd = new MySqlCommand("Insert Into formgstr1ecomurptobadetail (Gstr1Id,RTIN,OriginalRTIN,OriginalInvNo,OriginalInvoiceDate,InvNo,InvoiceDate,SupplierInvoiceVal,POS,SupplyType,InvoiceType,SrNo,Rate,TaxableValue,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt) values (@Gstr1Id,@RTIN,@OriginalRTIN,@OriginalInvNo,@OriginalInvoiceDate,@InvNo,@InvoiceDate,@SupplierInvoiceVal,@POS,@SupplyType,@InvoiceType,@SrNo,@Rate,@TaxableValue,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt);", cnGST);
                            // Rows whose F1 holds one of these caption texts get no insert.
                            if (dr[0].ToString() != "Recipient GSTIN/UIN" && dr[0].ToString() != "No. of Recipients" && dr[0].ToString() != "Summary For Supplies U/s 9(5)-15A-URP2B")
                            {
                                cmd.Parameters.AddWithValue("@Gstr1Id", objgstr1AID);
                                // RTIN is upper-cased, trimmed and cut to its first 15 characters.
                                // OriginalRTIN is filled from the same F1 value, as no separate
                                // column is read for it.
                                if (dr[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmd.Parameters.AddWithValue("@RTIN", dr[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@RTIN", dr[0].ToString().ToUpper().Trim());
                                }
                                if (dr[0].ToString().ToUpper().Trim().Length > 15)
                                {
                                    cmd.Parameters.AddWithValue("@OriginalRTIN", dr[0].ToString().ToUpper().Trim().Substring(0, 15));
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OriginalRTIN", dr[0].ToString().ToUpper().Trim());
                                }
                                cmd.Parameters.AddWithValue("@OriginalInvNo", dr[2].ToString().Trim());
                                // Text containing '/' or '-' is parsed by Convert.ToDateTime under
                                // the current culture, and an empty cell gives null. Anything else
                                // is read as a spreadsheet serial day number through
                                // DateTime.FromOADate; non-numeric text there throws and ends the
                                // sheet in the catch.
                                if (dr[3].ToString().Contains("/") || dr[3].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", Convert.ToDateTime(dr[3]));
                                }
                                else if (string.IsNullOrEmpty(dr[3].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@OriginalInvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[3].ToString())));
                                }
                                cmd.Parameters.AddWithValue("@InvNo", dr[4].ToString().Trim());
                                if (dr[5].ToString().Contains("/") || dr[5].ToString().Contains("-"))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", Convert.ToDateTime(dr[5]));
                                }
                                else if (string.IsNullOrEmpty(dr[5].ToString()))
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", null);
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceDate", DateTime.FromOADate(Convert.ToDouble(dr[5].ToString())));
                                }
                                // An empty invoice value is stored as 0.
                                cmd.Parameters.AddWithValue("@SupplierInvoiceVal", Convert.ToDouble(string.IsNullOrEmpty(dr[6].ToString()) ? 0 : dr[6]));

                                // SEZ rows are always INTER with zero CGST and SGST; only the
                                // with-payment kind carries IGST.
                                if (dr[7].ToString() == "SEZ supplies with payment" || dr[7].ToString() == "SEZ supplies without payment")
                                {
                                    // "28" is stored as "37". Otherwise F9 is left-padded to two
                                    // characters and cut to two, so "7" becomes "07" and "27-xyz"
                                    // becomes "27". A blank F9 falls back to the first two
                                    // characters of the recipient GSTIN.
                                    if (dr[8].ToString() == "28")
                                    {
                                        cmd.Parameters.AddWithValue("@POS", "37");
                                    }
                                    else if (dr[8].ToString() != "" && dr[8].ToString() != null)
                                    {
                                        cmd.Parameters.AddWithValue("@POS", dr[8].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@POS", dr[0].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    }
                                    if (dr[7].ToString() == "SEZ supplies with payment")
                                    {
                                        // IGST is rate times taxable value over 100; rate 18 on
                                        // 150 gives 27.
                                        cmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    }
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                                else if (dr[8].ToString() != "")
                                {
                                    // Outside SEZ rows, "28" is not remapped here; the padded F9
                                    // prefix is used as it stands.
                                    cmd.Parameters.AddWithValue("@POS", dr[8].ToString().Trim().PadLeft(2, '0').Substring(0, 2));
                                    // When the supplier gstin's first two characters equal the
                                    // place of supply, the supply is INTRA and the tax is halved
                                    // between CGST and SGST. For example, 18 percent of 150 gives
                                    // 13.5 each; otherwise the full 27 goes to IGST.
                                    if (gstin.ToString().Substring(0, 2).Trim() == dr[8].ToString().Trim().PadLeft(2, '0').Substring(0, 2).Trim())
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                }
                                else
                                {
                                    // With no place of supply, both the stored POS and the INTRA
                                    // or INTER choice use the first two characters of the
                                    // recipient GSTIN; an F1 shorter than two characters makes
                                    // Substring throw.
                                    cmd.Parameters.AddWithValue("@POS", dr[0].ToString().Substring(0, 2).Trim());
                                    if (dr[0].ToString().Substring(0, 2).Trim() == gstin.ToString().Substring(0, 2).Trim())
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                    }
                                    else
                                    {
                                        cmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                        cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                        cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                    }
                                }
                                // Maps the sheet's invoice type text to a short code; any other
                                // text is stored as an empty code.
                                if (dr[7].ToString() == "Regular" || dr[7].ToString() == "Regular B2B")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "R");
                                }
                                else if (dr[7].ToString() == "SEZ supplies with payment")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "SEWP");
                                }
                                else if (dr[7].ToString() == "SEZ supplies without payment")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "SEWOP");
                                }
                                else if (dr[7].ToString() == "Deemed Exp")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "DE");
                                }
                                else if (dr[7].ToString() == "Sale from Bonded WH")
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "CWB");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@InvoiceType", "");
                                }

                                cmd.Parameters.AddWithValue("@SrNo", iSrNo);
                                // The rate goes in as the F10 text of the first row of the group,
                                // not as a converted number.
                                cmd.Parameters.AddWithValue("@Rate", dblRate);
                                cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                                cmd.Parameters.AddWithValue("@InvCessAmt", F12);

                                cmd.ExecuteNonQuery();
                            }
                        }
                    }
                }

                // Reached only when every master row was processed without an exception.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback errors are swallowed so that the original exception is the one logged.
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                Logger.DBError(ex, prgBar);
                // Assignment replaces whatever strError held before, unlike the += used by the 2CA
                // import.
                strError = "ECOMAURP2BA,";
                return false;
            }
        }

        /// <summary>
        /// Reads the "ecoaurp2c" sheet of wb and renames its columns F1, F2 and so on by position,
        /// which the filter expressions of the import depend on. It returns true whatever the inner
        /// import returns, so a failure shows only through strError and the log.
        /// </summary>
        public bool ImpGSTR1Aecoaurp2c()
        {
            IWorksheet worksheetB2C = wb.Worksheets["ecoaurp2c"];
            // ComputedFormulaValues exports the results of formula cells rather than their formula
            // text.
            var ecoaurp2cMainTable = worksheetB2C.ExportDataTable(worksheetB2C.UsedRange, ExcelExportDataTableOptions.ComputedFormulaValues);

            for (int intCol = 0; intCol < ecoaurp2cMainTable.Columns.Count; intCol++)
            {
                ecoaurp2cMainTable.Columns[intCol].ColumnName = string.Format("F{0}", intCol + 1);
            }

            ImpGSTR1AECOMAURP2CA(ecoaurp2cMainTable);
            return true;
        }

        /// <summary>
        /// Writes one row per distinct F1, F2 and place of supply (F3) and per rate (F4), with F5
        /// summed as taxable value and F6 as cess. OriginalMonth is built from F1 and F2, and the
        /// place decides the tax split. Returns true after commit, or false after logging.
        /// </summary>
        public bool ImpGSTR1AECOMAURP2CA(DataTable ecoaurp2caMainTable)
        {
            MySqlTransaction tx = null;
            try
            {
                DataTable dtecoaurp2ca = new DataTable();
                // Drops the caption rows, whose F3 holds "Place Of Supply" or whose F4 holds
                // "Rate", and rows without a rate or a place. CopyToDataTable throws when nothing
                // is left, which ends in the catch.
                dtecoaurp2ca = ecoaurp2caMainTable.Select("F4 is Not NULL And Trim(F3) IS NOT NULL AND TRIM(F3) Not like '%Place Of Supply%' AND F4 NOT like '%Rate%'").CopyToDataTable();

                // F3 is trimmed in place so it equals the trimmed master value used in the row
                // filter below.
                var salesColumns = dtecoaurp2ca.Columns.Cast<DataColumn>().Where(c => c.ColumnName == "F3").ToArray();
                foreach (DataRow salesRow in dtecoaurp2ca.Rows)
                {
                    foreach (DataColumn salesColumn in salesColumns)
                    {
                        salesRow.SetField<string>(salesColumn, salesRow.Field<string>(salesColumn).Trim());
                    }
                }

                if (cnGST.State == System.Data.ConnectionState.Closed)
                {
                    cnGST.Open();
                }

                MySqlCommand cmd = new MySqlCommand();

                // Same header lookup and creation as in the 2BA import, again done before the
                // transaction begins.
                cmd = new MySqlCommand("Select Gstr1Id from FormGstr1 where ClientId=@ClientId and FilingPeriod=@FilingPeriod and ViewMode='Saved Data' and FormName = 'GSTR1A' order by Gstr1Id", cnGST);
                cmd.Parameters.AddWithValue("@ClientId", TPClientID);
                cmd.Parameters.AddWithValue("@FilingPeriod", filingPeriod);

                object objgstr1AID = cmd.ExecuteScalar();
                if (objgstr1AID == null)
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
                    objgstr1AID = cmd.ExecuteScalar();
                }

                tx = cnGST.BeginTransaction();
                // Same rule as the 2BA delete: rows flagged 'U' are kept, and rows with a NULL
                // flag are removed.
                if (!AppendON)
                {
                    cmd = new MySqlCommand("Delete from formgstr1ecomurptocadetail  where Gstr1Id=@Gstr1Id and (ctlUploadFlag <> 'U' or ctlUploadFlag IS NULL)", cnGST);
                    cmd.Parameters.AddWithValue("@Gstr1Id", objgstr1AID);
                    cmd.ExecuteNonQuery();
                }

                string sqlEc2ca = "Select * from formgstr1ecomurptocadetail  where Gstr1Id=@Gstr1Id";
                cmd = new MySqlCommand(sqlEc2ca, cnGST);
                cmd.Parameters.AddWithValue("@Gstr1Id", objgstr1AID);
                MySqlDataAdapter viewda = new MySqlDataAdapter(cmd);
                DataTable dtec2ca = new DataTable("formgstr1ecomurptocadetail");
                viewda.Fill(dtec2ca);

                // One master row per distinct combination of F1, F2 and F3; rows that differ only
                // in rate or amounts fall under the same master row.
                DataTable dtEcommAURP2CAMaster = dtecoaurp2ca.DefaultView.ToTable(true, "F1", "F2", "F3");

                dtecoaurp2ca.DefaultView.Sort = "F4 Asc";

                double F12 = 0;
                int iSrNo = 0;
                foreach (DataRow drMaster in dtEcommAURP2CAMaster.Rows)
                {
                    dblRate = "";
                    F12 = 0;
                    dblTaxableVal = 0;

                    string sHeader = "";
                    DataRow[] filteredRows;
                    // F1 and F2 go through Isnull so blank cells match the empty text of the
                    // master row; F3 matches because both sides were trimmed.
                    string _strEComm = "Isnull(F1,'')= '" + drMaster[0].ToString().Trim() + "' AND Isnull(F2,'')= '" + drMaster[1].ToString().Trim() + "' AND F3='" + drMaster[2].ToString().Trim() + "'";
                    filteredRows = dtecoaurp2ca.Select(_strEComm, "F4 Asc");

                    // Numeric F4 to F6 let Compute sum the amounts and compare the rate as a
                    // number.
                    DataTable sortedTable = dtecoaurp2ca.Clone();
                    sortedTable.Columns["F4"].DataType = typeof(double);
                    sortedTable.Columns["F5"].DataType = typeof(double);
                    sortedTable.Columns["F6"].DataType = typeof(double);

                    foreach (DataRow row in filteredRows)
                    {
                        sortedTable.ImportRow(row);
                    }

                    foreach (DataRow dr in filteredRows)
                    {
                        // Rows come sorted by rate, so only the first row of each run of equal
                        // rates is handled, and the Compute sums cover the rest of that run.
                        if (dblRate != dr[3].ToString())
                        {
                            // A month starting with Jan, Feb or Mar takes the year after the dash
                            // in F1; any other month takes the part before it.
                            Regex r = new Regex(@"^(?i)(jan(uary)?|feb(ruary)?|mar(ch)?)", RegexOptions.IgnoreCase);
                            MatchCollection matchsale1 = r.Matches(dr[1].ToString());

                            // For example, F1 "2024-25" with F2 "Feb" gives "2025", and with F2
                            // "Jul" gives "2024". A blank F1 leaves sHeader empty.
                            if (!string.IsNullOrEmpty(dr[0].ToString()))
                            {
                                if (matchsale1.Count > 0)
                                {
                                    sHeader = "20" + dr[0].ToString().Split('-')[1];
                                }
                                else
                                {
                                    sHeader = dr[0].ToString().Split('-')[0];
                                }
                            }
                            string _originalMonth = "";
                            DateTime dt = new DateTime(2017, 1, 1);
                            // Compares F2 with each month's abbreviated name in the current
                            // culture; the year 2017 only serves to build a date for each month.
                            // "Feb" with sHeader "2025" gives "022025". No match leaves
                            // OriginalMonth empty.
                            for (int i = 1; i <= 12; i++)
                            {
                                dt = new DateTime(2017, i, 1);
                                if (dr[1].ToString().ToUpper().StartsWith(dt.ToString("MMM").ToUpper()))
                                {
                                    _originalMonth = i.ToString().PadLeft(2, '0') + sHeader;
                                    break;
                                }
                            }

                            if (!string.IsNullOrEmpty(dr[1].ToString()))
                            {
                                // Skips a rate already saved for this month and place (28 as the
                                // 37 it is stored as). The rate is put into the filter unquoted,
                                // so it must be numeric text.
                                if (dtec2ca.Select("OriginalMonth ='" + _originalMonth + "' AND POS = '" + (dr[2].ToString() == "28" ? "37" : dr[2].ToString().PadLeft(2, '0').Substring(0, 2)) + "' AND Rate= " + dr[3] + "" + "").Length > 0)
                                {
                                    continue;
                                }
                            }
                            else if (dtec2ca.Select("POS = '" + (dr[2].ToString() == "28" ? "37" : dr[2].ToString()) + "' AND Rate= " + dr[3] + "" + "").Length > 0)
                            {
                                continue;
                            }
                            iSrNo++;
                            dblRate = dr[3].ToString();
                            F12 = 0;
                            dblTaxableVal = 0;
                            // Example: rows at rates 5, 5 and 12 with taxable values 100, 200 and
                            // 50 give two inserts, rate 5 with 300 and rate 12 with 50.
                            if (!Convert.IsDBNull(sortedTable.Compute("Sum(F5)", "F4=" + dr[3].ToString() + "")))
                            {
                                dblTaxableVal = (double)sortedTable.Compute("Sum(F5)", "F4=" + dr[3].ToString() + "");
                            }
                            if (!Convert.IsDBNull(sortedTable.Compute("Sum(F6)", "F4=" + dr[3].ToString() + "")))
                            {
                                F12 = (double)sortedTable.Compute("Sum(F6)", "F4=" + dr[3].ToString() + "");
                            }
                            cmd = new MySqlCommand("Insert Into formgstr1ecomurptocadetail (Gstr1Id,SupplyType,TaxableValue,Rate,IGSTAmt,CGSTAmt,SGSTAmt,InvCessAmt,POS,OriginalMonth) values (@Gstr1Id,@SupplyType,@TaxableValue,@Rate,@IGSTAmt,@CGSTAmt,@SGSTAmt,@InvCessAmt,@POS,@OriginalMonth) ", cnGST);
                            cmd.Parameters.AddWithValue("@Gstr1Id", objgstr1AID);
                            cmd.Parameters.AddWithValue("@OriginalMonth", _originalMonth);
                            // "28" is stored as "37", other places are padded and cut to two
                            // characters, and a blank place stays empty.
                            if (dr[2].ToString() == "28")
                            {
                                cmd.Parameters.AddWithValue("@POS", "37");
                            }
                            else if (!string.IsNullOrEmpty(dr[2].ToString()))
                            {
                                cmd.Parameters.AddWithValue("@POS", dr[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim());
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@POS", dr[2].ToString().Trim());
                            }
                            // A filled place is compared with the supplier gstin's first two
                            // characters after the same "28" to "37" mapping. Equal means INTRA
                            // with the tax halved, different means INTER with full IGST. A blank
                            // place is treated as INTRA.
                            if (dr[2].ToString() != "")
                            {
                                if (gstin.ToString().Substring(0, 2).Trim() == (dr[2].ToString() == "28" ? "37" : dr[2].ToString().PadLeft(2, '0').Substring(0, 2).Trim()))
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTRA");
                                }
                                else
                                {
                                    cmd.Parameters.AddWithValue("@IGSTAmt", ((Convert.ToDouble(dblRate) * dblTaxableVal) / 100));
                                    cmd.Parameters.AddWithValue("@CGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SGSTAmt", 0);
                                    cmd.Parameters.AddWithValue("@SupplyType", "INTER");
                                }
                            }
                            else
                            {
                                cmd.Parameters.AddWithValue("@IGSTAmt", 0);
                                cmd.Parameters.AddWithValue("@CGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SGSTAmt", (Convert.ToDouble(dblRate) / 100) * dblTaxableVal / 2);
                                cmd.Parameters.AddWithValue("@SupplyType", "INTRA");

                            }
                            cmd.Parameters.AddWithValue("@Rate", dblRate);
                            cmd.Parameters.AddWithValue("@TaxableValue", dblTaxableVal);
                            cmd.Parameters.AddWithValue("@InvCessAmt", F12);
                            cmd.ExecuteNonQuery();
                        }
                    }
                }

                // Reached only when every master row was processed without an exception.
                tx.Commit();
                return true;
            }
            catch (Exception ex)
            {
                if (tx != null) { try { tx.Rollback(); } catch (Exception) { } }
                // Any failure above ends the whole sheet. The delete and the rows inserted before
                // the failure are rolled back.
                Logger.DBError(ex, prgBar);
                // += keeps the codes of earlier failed sheets, so strError can list several of
                // them.
                strError += "ECOMAURP2CA,";
                return false;
            }
        }

        #endregion
    }
}
