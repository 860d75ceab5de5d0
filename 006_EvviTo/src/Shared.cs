/*
 * Static helpers shared by the screens: financial-year and filing-period text, property copying by
 * reflection, MySQL connection strings built from DbSetting entries, a character-shift encoding
 * pair and a per-year license check. The year helpers slice the "start-end" text by position, so
 * they rely on four-digit years joined by a single dash. GetCnStrFor and GetDBName resolve the
 * same DbSetting entry by its upper-cased DBFor name.
 */
using System;
using System.Linq;
using System.Data;
using System.Data.Common;
using System.Windows;
using System.IO.IsolatedStorage;
using System.Security.Cryptography;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Reflection;
using System.ComponentModel;
using Microsoft.Win32;
using System.Windows.Markup;
using System.Windows.Controls.Primitives;

namespace EvviTo
{
    public static class Shared
    {
        public static bool blnRetoreUtility { get; set; }

        public static string GetFYFromdate()
        {
            string strFY;
            // The financial year runs from April to March. In months 4 to 12 of year Y the result
            // is "Y-(Y+1)", and in months 1 to 3 it is "(Y-1)-Y".
            if (((DateTime.Today.Month) >= 4) && ((DateTime.Today.Month) <= 12))
            {
                strFY = DateTime.Today.Year.ToString() + "-" + (DateTime.Today.Year + 1).ToString();
            }
            else
            {
                strFY = (DateTime.Today.Year - 1).ToString() + "-" + (DateTime.Today.Year).ToString();
            }
            return strFY;
        }

        public static string GetReturnFilingPeriod(string strMonth, string strFinYear)
        {
            string strRetFilingPeriod = "";
            if (strMonth is null || strFinYear is null)
            {
                return strRetFilingPeriod;
            }

            // Months "01", "02", "03" and the code "16" take the second year, read from index 5,
            // while other months take the first four characters. For "YYYY-ZZZZ", "02" gives
            // "02ZZZZ" and "05" gives "05YYYY".
            if (strMonth == "01" || strMonth == "02" || strMonth == "03" || strMonth == "16")
            {
                strRetFilingPeriod = strMonth + strFinYear.ToString().Substring(5);
            }
            else
            {
                strRetFilingPeriod = strMonth + strFinYear.ToString().Substring(0, 4);
            }
            return strRetFilingPeriod;
        }

        /// <summary>
        /// The returned text is strToMonth joined to the year part that the condition below
        /// selects, sliced the same way as in GetReturnFilingPeriod.
        /// </summary>
        public static string GetReturnQuarterFilingPeriod(string strFromMonth, string strToMonth, string strFinYear)
        {
            string strRetFilingPeriod = "";
            if (strFromMonth is null || strToMonth is null|| strFinYear is null)
            {
                return strRetFilingPeriod;
            }
            //3 months 
            if (strFromMonth == "01" || strFromMonth == "02" || strFromMonth == "03" || strFromMonth == "16" && 
                strToMonth == "01" || strToMonth == "02" || strToMonth == "03" || strToMonth == "16")
            {
                strRetFilingPeriod = strFromMonth + strFinYear.ToString().Substring(5);
                strRetFilingPeriod = strToMonth + strFinYear.ToString().Substring(5);
            }
            else
            {
                strRetFilingPeriod = strFromMonth + strFinYear.ToString().Substring(0, 4);
                strRetFilingPeriod = strToMonth + strFinYear.ToString().Substring(0, 4);
            }
            return strRetFilingPeriod;
        }

        /// <summary>
        /// Copies each readable public property of Src onto the same-named Dest property when that
        /// property is writable. Names missing on Dest are skipped, a null Src leaves Dest
        /// untouched, and a type mismatch makes SetValue throw.
        /// </summary>
        public static void CopySimpleObj(object Src, object Dest)
        {
            if (Src != null)
            {
                var sourceProperties = from p in Src.GetType().GetProperties()
                                            where p.CanRead
                                            select p;

                foreach (PropertyInfo sourceProperty in sourceProperties)
                {
                    var destProperty = Dest.GetType().GetProperty(sourceProperty.Name);
                    if (destProperty != null && destProperty.CanWrite)
                    {
                        destProperty.SetValue(Dest, sourceProperty.GetValue(Src, null), null);
                    }
                }
            }
        }


        /// <summary>
        /// The DBFor names of DbSetting.json that GetCnStrFor and GetDBName take.
        /// </summary>
        public static class SQLDatabaseType
        {
            public const string MASTER = "MASTER";
        }

        public static string GetCnStrFor(string CnStrForDB)
        {
            // DBFor is upper-cased but the argument is not, so callers must pass upper-case names
            // such as SQLDatabaseType.MASTER. With no match, db is null and the next line throws.
            var db = App.DbSetting.dbConfigs.Where(x => x.DBFor.ToUpper() == CnStrForDB).FirstOrDefault();

            // An empty Port leaves the builder's default port. Otherwise the port text is parsed
            // by Convert.ToUInt32, which throws on non-numeric text.
            if (string.IsNullOrEmpty(db.Port))
            {
                MySql.Data.MySqlClient.MySqlConnectionStringBuilder connString = new MySql.Data.MySqlClient.MySqlConnectionStringBuilder
                {
                    Server = db.DBHost,
                    Database = db.DBName,
                    UserID = db.DBUserID,
                    Password = db.DBPassword
                };
                return connString.ConnectionString;
            }

            MySql.Data.MySqlClient.MySqlConnectionStringBuilder connStringPort = new MySql.Data.MySqlClient.MySqlConnectionStringBuilder
            {
                Server = db.DBHost,
                Database = db.DBName,
                UserID = db.DBUserID,
                Password = db.DBPassword,
                Port = Convert.ToUInt32(db.Port)
            };
            return connStringPort.ConnectionString;

        }

        public static string GetDBName(string DBString)
        {
            // Uses the same lookup as GetCnStrFor. With no matching entry, FirstOrDefault returns
            // null and reading DBName throws.
            return App.DbSetting.dbConfigs.Where(x => x.DBFor.ToUpper() == DBString).FirstOrDefault().DBName;
        }


        public static string EncryptString(string strIn)
        {
            try
            {
                string EncStr = "";
                for (int i = 0; i <= strIn.Length - 1; i++)
                {
                    EncStr = EncStr + (char)(strIn[i] + ('\u007f'));
                }
                return EncStr;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        public static string DecryptString(string strIn)
        {
            try
            {
                string DecStr = "";
                strIn = strIn.Replace("?", "Ÿ");
                for (int i = 0; i <= strIn.Length - 1; i++)
                {
                    DecStr = DecStr + Convert.ToChar(strIn[i] - ('\u007f'));
                }
                // Replace 'non-printable' characters with spaces
                DecStr = DecStr.Replace("ù", " ");
                return DecStr;
            }
            catch (Exception ex)
            {
                return "";
            }
        }

        public static void HandleLicenseForFY(string SelectedFY)
        {
            if (App.LicenseVersion == App.LicenseTypes.SingleUser || App.LicenseVersion == App.LicenseTypes.Multiuser)
            {
                // Only the starting years are compared, read from the first four characters as
                // Int16. A later selected year only shows a warning and does not stop the caller,
                // and other license types are not checked.
                if (Convert.ToInt16(SelectedFY.Substring(0, 4)) > Convert.ToInt16(App.LicenseFY.Substring(0, 4)))
                {
                    System.Windows.Forms.MessageBox.Show($"Your License does not support for F.Y. {SelectedFY}. " +
                                   $"For your licenseing for F.Y. {SelectedFY}. For details call Northwind Soft Services - 000 - 0000000");

                }
            }
        }






    }
}
