/*
 * Static helpers shared by the controls. One shows a modal prompt window and returns what the user
 * typed. Others check dates and license years and turn dates into financial-year strings of the
 * form "yyyy-yyyy", where the year starts in April. Two validate a JSON payload against a schema
 * file named after the form, found in the Schema folder under the application base directory, and
 * ParseJsonValidationError flattens nested schema errors into text lines. The last group reads and
 * writes the API setting and login objects as indented JSON files.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using System;
using System.Globalization;
using System.IO;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using EvviTo.API;
using System.Text.RegularExpressions;

namespace EvviTo.Controls
{
    /// <summary>
    /// Shared functions
    /// </summary>
    public static class Shared
    {
        /// <summary>
        /// Shows the input box.
        /// </summary>
        /// <param name="Title">The title.</param>
        /// <param name="InputLabelText">The input label text.</param>
        /// <param name="PasswordBoxVisibiity">The password box visibiity.</param>
        /// <param name="InputBoxVisibility">The input box visibility.</param>
        /// <returns></returns>
        static private string ShowInputBox(string Title, string InputLabelText, Visibility PasswordBoxVisibiity, Visibility InputBoxVisibility)
        {
            // ShowDialog blocks until the window closes, so the control read back afterwards
            // already holds the user's entry. The visible box decides the result: the input box is
            // checked first, then the password box, and if neither is visible the result is an
            // empty string.
            Window win = new Window();
            win.Width = 500;
            win.Height = 150;
            win.ResizeMode = ResizeMode.NoResize;
            win.WindowStyle = WindowStyle.None;
            win.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            win.ShowActivated = true;
            win.Content = new InputBoxControl(Title, InputLabelText,PasswordBoxVisibiity, InputBoxVisibility);
            win.ShowDialog();
            InputBoxControl tc = ((InputBoxControl)win.Content);
            if (tc.InputBoxVisibility == Visibility.Visible)
                return tc.UserInput;

            else if (tc.PasswordBoxVisibility == Visibility.Visible)
                return tc.UserPassword;

            return "";
        }

        /// <summary>
        /// Shows the input box.
        /// </summary>
        /// <param name="Title">The title.</param>
        /// <param name="MsgText">The MSG text.</param>
        /// <returns></returns>
        public static string ShowInputBox(string Title, string MsgText)
        {
            // Shows only the text box, so the typed text is returned.
            return ShowInputBox(Title, MsgText, System.Windows.Visibility.Collapsed, System.Windows.Visibility.Visible);
        }

        public static string ShowPasswordBox(string Title, string MsgText)
        {
            // Shows only the password box, so the typed password is returned.
            return ShowInputBox(Title, MsgText, System.Windows.Visibility.Visible, System.Windows.Visibility.Collapsed);
        }

        /// <summary>
        /// Checks the date.
        /// </summary>
        /// <param name="date">The date.</param>
        /// <returns></returns>
        public static bool CheckDate(string date)
        {
            // Null or empty input returns false without parsing. Otherwise any string
            // DateTime.Parse accepts under the current culture counts as a date, and a parse
            // exception becomes false.
            if (String.IsNullOrEmpty(date))
                return false;
            try
            {
                DateTime.Parse(date);
                return true;
            }
            catch
            {
                return false;
            }
        }


        /// <summary>
        /// Checks the fy license available.
        /// </summary>
        /// <param name="LicenseFY">The license fy.</param>
        /// <param name="FYSelected">The FY selected.</param>
        /// <param name="LicVersion">if set to <c>true</c> [lic version].</param>
        /// <returns></returns>
        public static bool CheckFYLicenseAvailable(string LicenseFY, string FYSelected, bool LicVersion = true)
        {
            // Only the first four characters of each value are compared, as years. With LicenseFY
            // "2019-2020" and FYSelected "2020-2021", 2019 < 2020 gives false, while an equal or
            // later license year gives true. Either value must be non-empty and start with four
            // digits, or Substring or Convert.ToInt16 throws out of the method.
            if (!string.IsNullOrEmpty(LicenseFY) && !string.IsNullOrEmpty(FYSelected) && Convert.ToInt16(LicenseFY.Substring(0, 4)) < Convert.ToInt16(FYSelected.Substring(0, 4)))
            {
                return false;

            }
            else if (!string.IsNullOrEmpty(LicenseFY) && !string.IsNullOrEmpty(FYSelected) && Convert.ToInt16(LicenseFY.Substring(0, 4)) >= Convert.ToInt16(FYSelected.Substring(0, 4)))
            {
                return true;

            }
            else
            {
                // When either value is missing, the answer is simply LicVersion, which defaults to
                // true.
                if (LicVersion)
                    return true;
                else
                    return false;
            }
        }


        /// <summary>
        /// Validates the pattern.
        /// </summary>
        /// <param name="inputval">The inputval.</param>
        /// <param name="regxpatrn">The regxpatrn.</param>
        /// <returns></returns>
        public static bool checkPattern(string inputval, string regxpatrn)
        {           
            // The input is trimmed before matching and must not be null. IsMatch succeeds on a
            // match anywhere in the text unless the pattern is anchored.
            Regex Objregex = new Regex(regxpatrn);
            return Objregex.IsMatch(inputval.Trim());
        }

        /// <summary>
        /// Validates the json.
        /// </summary>
        /// <param name="strFormNo">The string form no.</param>
        /// <param name="strPayLoad">The string pay load.</param>
        /// <returns></returns>
        public static JSonValidatorResponse ValidateJson(string strFormNo, string strPayLoad)
        {
            // Any failure, such as a missing schema file, payload text that is not a JSON object,
            // or a bad schema, lands in the catch and returns Valid false with a null ErrorList.
            // ANX1 and ANX2, matched without regard to case, load the schema through a reader that
            // can follow references. All other forms parse the schema text directly and flatten
            // the detailed errors through ParseJsonValidationError.
            string jsonStringValue = "";
            JSonValidatorResponse jsonValidate;
            try
            {


                // The schema text is read for every form, so a missing file fails here before
                // either branch runs.
                jsonStringValue = System.IO.File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + strFormNo + ".json");

                if (strFormNo.ToUpper() == "ANX1" || strFormNo.ToUpper() == "ANX2")
                {
                    using (StreamReader sr = File.OpenText(AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + strFormNo + ".json"))
                    {
                        using (JsonTextReader reader = new JsonTextReader(sr))
                        {
                            var resolver = new JSchemaUrlResolver();
                            // The URL resolver together with a BaseUri set to the schema file's
                            // own path lets references in the schema resolve relative to that
                            // file.
                            var schema = JSchema.Load(reader, new JSchemaReaderSettings
                            {
                                Resolver = resolver,
                                BaseUri = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + strFormNo + ".json")
                            });

                            var item = JObject.Parse(strPayLoad);
                            IList<string> lstStr;
                            // This overload returns plain error messages, so the ANX lists carry
                            // no line or path prefix.
                            bool isvaliJson = item.IsValid(schema, out lstStr);
                            

                            jsonValidate = new JSonValidatorResponse()
                            {
                                Valid = isvaliJson,
                                ErrorList = lstStr
                            };

                            return jsonValidate;
                        }
                    }
                }
                else
                {

                    var item = JObject.Parse(strPayLoad);

                    List<string> m;
                    {

                        IList<ValidationError> Errors;
                        bool isvaliJson = item.IsValid(JSchema.Parse(jsonStringValue), out Errors);

                        // An empty or missing error list forces the result to valid.
                        if (Errors == null || Errors.Count == 0)
                        {
                            isvaliJson = true;
                        }

                        // A null error list becomes an empty list, so callers get a non-null list
                        // on this path.
                        if (Errors != null)
                            m = ParseJsonValidationError(Errors);
                        else
                            m = new List<string>();

                        jsonValidate = new JSonValidatorResponse()
                        {
                            Valid = isvaliJson,
                            ErrorList = m
                        };
                        return jsonValidate;
                    }
                }

            }
            catch (Exception ex)
            {

                var er = ex.Message;                
                // The exception message is not passed on. A null ErrorList is how callers can tell
                // this failure apart from a payload that merely failed the schema.
                jsonValidate = new JSonValidatorResponse()
                {
                    Valid = false,
                    ErrorList = null
                };
                return jsonValidate;

            }

        }

        /// <summary>
        /// Parses the json validation error.
        /// </summary>
        /// <param name="errors">The errors.</param>
        /// <param name="ParentErrotype">The parent errotype.</param>
        /// <returns></returns>
        public static List<string> ParseJsonValidationError(IList<ValidationError> errors, ErrorType ParentErrotype = ErrorType.None)
        {
            // Each error becomes one line, for example "Line Number : 3 Position : 7  ErrorMsg :
            // ... Path : ...". Child errors are processed recursively and appended after their
            // parent. Any exception stops the walk and returns the lines gathered so far.
            List<string> strErrors = new List<string>();
            try
            {
               string strError = "";
               foreach (ValidationError error in errors)
               {

                    // Message and Path are appended only when present, so an error with neither
                    // keeps just the position text.
                    strError = string.Format("Line Number : {0} Position : {1} ",error.LineNumber,error.LinePosition);
                    if (!string.IsNullOrEmpty(error.Message))
                        strError = string.Format("{0} ErrorMsg : {1} ",strError, error.Message);
                    if (!string.IsNullOrEmpty(error.Path))
                        strError = string.Format("{0} Path : {1} ",strError , error.Path);

                    // A line already in the list at this level is skipped, so identical errors are
                    // reported once.
                    if (!strErrors.Contains(strError) )
                    {
                        // AnyOf errors, and Required errors whose parent is an AnyOf, are normally
                        // dropped, since their child errors give the detail. They are kept only
                        // when they are the single error at their level; for example, a lone AnyOf
                        // error with no siblings is still reported.
                        if ((error.ErrorType != ErrorType.Required || ParentErrotype != ErrorType.AnyOf) && error.ErrorType != ErrorType.AnyOf)
                        {
                            strErrors.Add(strError);
                        }
                        else
                        {
                            {
                                if (errors.Count == 1)
                                    strErrors.Add(strError);
                            }
                        }
                    }                    

                    List<string> lstError = null;
                    if (error.ChildErrors != null)
                        lstError = ParseJsonValidationError(error.ChildErrors, error.ErrorType);
                    if (lstError != null)
                    {
                        foreach (var err in lstError)
                        {
                            // Child lines are added without the duplicate check, so the same text
                            // can appear under more than one parent.
                            strErrors.Add(err);
                        }
                    }
               }
            }
            catch
            {
            }
            return strErrors;

        }

        /// <summary>
        /// Validates the json against schema.
        /// </summary>
        /// <param name="strFormNo">The string form no.</param>
        /// <param name="strPayLoad">The string pay load.</param>
        /// <returns></returns>
        public static JSonValidatorResponse ValidateJsonAgainstSchema(string strFormNo, string strPayLoad)
        {
            // Works like the ANX1/ANX2 branch of ValidateJson but for any form. It returns schema
            // messages, or Valid false with a null ErrorList when the file, schema or payload
            // cannot be read.
            try
            {

                string jsonStringValue = System.IO.File.ReadAllText(AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + strFormNo + ".json");

                using (StreamReader sr = File.OpenText(AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + strFormNo + ".json"))
                {
                    using (JsonTextReader reader = new JsonTextReader(sr))
                    {
                        var resolver = new JSchemaUrlResolver();
                        var schema = JSchema.Load(reader, new JSchemaReaderSettings
                        {
                            Resolver = resolver,
                            BaseUri = new Uri(AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + strFormNo + ".json")
                        });

                        var item = JObject.Parse(strPayLoad);
                        IList<string> lstStr;
                        bool isvaliJson = item.IsValid(schema, out lstStr);
                        JSonValidatorResponse jsonValidate = new JSonValidatorResponse()
                        {
                            Valid = isvaliJson,
                            ErrorList = lstStr
                        };

                        return jsonValidate;
                    }
                }

            }
            catch (Exception ex)
            {

                var er = ex.Message;
                JSonValidatorResponse jsonValidate = new JSonValidatorResponse()
                {
                    Valid = false,
                    ErrorList = null
                };
                return jsonValidate;

            }
        }

        /// <summary>
        /// Gets the curr fy.
        /// </summary>
        /// <returns></returns>
        public static string GetCurrFY()
        {
            // The current year switches from May onwards. In month 5 of 2024 the result is
            // "2024-2025", and in month 4 it is still "2023-2024".
            if (System.DateTime.Today.Month >= 5)
                return System.DateTime.Today.Year.ToString() + "-" + (System.DateTime.Today.Year + 1).ToString();
            else
                return (System.DateTime.Today.Year - 1).ToString() + "-" + (System.DateTime.Today.Year).ToString();
        }

        /// <summary>
        /// Gets the prevision fy.
        /// </summary>
        /// <returns></returns>
        public static string GetPrevFY()
        {
            string strCurrFY = GetCurrFY();
            // Steps back one year from the first year of the current value, so "2024-2025" becomes
            // "2023-2024".
            return string.Format("{0}-{1}" ,(Convert.ToInt32(strCurrFY.Substring(0, 4)) - 1).ToString(), strCurrFY.Substring(0, 4));
        }

        /// <summary>
        /// Gets the financial year from invoice date.
        /// </summary>
        /// <param name="InvoiceDate">The invoice date.</param>
        /// <returns></returns>
        public static string GetFinancialYearFromInvoiceDate(System.DateTime InvoiceDate)
        {
            // Unlike GetCurrFY, the year here switches from April. A month-4 invoice in 2024 gives
            // "2024-2025", and a month-3 invoice gives "2023-2024".
            if (InvoiceDate.Month >= 4)
                return InvoiceDate.Year.ToString() + "-" + (InvoiceDate.Year + 1).ToString();
            else
                return (InvoiceDate.Year - 1).ToString() + "-" + (InvoiceDate.Year).ToString();
        }

        /// <summary>
        /// Gets the financial year start date.
        /// </summary>
        /// <param name="strFY">The string fy.</param>
        /// <returns></returns>
        public static System.DateTime FYStartDate(string strFY)
        {
            // Takes the first four characters as the year and returns the first of April of that
            // year. The invariant culture keeps the fixed day/month pattern independent of machine
            // settings.
            return DateTime.ParseExact("01/04/" + strFY.Substring(0, 4), "dd/MM/yyyy", CultureInfo.InvariantCulture);
        }


        /// <summary>
        /// Gets the financial year end date.
        /// </summary>
        /// <param name="strFY">The string fy.</param>
        /// <returns></returns>
        public static System.DateTime FYEndDate(string strFY)
        {
            // Characters 5 to 8 are the second year of a "yyyy-yyyy" value, so the string must be
            // at least nine characters long. The result is the thirty-first of March of that year.
            return DateTime.ParseExact("31/03/" + strFY.Substring(5, 4), "dd/MM/yyyy", CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Gets the return filing period.
        /// </summary>
        /// <param name="strMonth">The string month.</param>
        /// <param name="strFinYear">The string fin year.</param>
        /// <returns></returns>
        public static string GetReturnFilingPeriod(string strMonth, string strFinYear)
        {
            // Returns the month code followed by a year from the financial-year string, or an
            // empty string if either input is empty or the parse fails. Codes 13, 14, 15 and 17
            // take the first year, and codes 16, 18 and 19 take the second.
            string strRet = "";
            try
            {
                if (string.IsNullOrEmpty(strMonth) || string.IsNullOrEmpty(strFinYear))
                    return strRet;
                else if (strMonth == "13" || strMonth == "14" || strMonth == "15" || strMonth == "17")
                {
                    strRet = strMonth + strFinYear.ToString().Substring(0, 4);

                }
                else if (strMonth == "16" || strMonth == "18" || strMonth == "19")
                {
                    // Substring(5) takes everything after the dash, for example "2024" from
                    // "2023-2024".
                    strRet = strMonth + strFinYear.ToString().Substring(5);

                }
                else
                {
                    // For ordinary months, January to March fall in the second year. So month "02"
                    // with "2023-2024" gives "022024", and month "07" gives "072023".
                    var date = DateTime.ParseExact(strMonth, "MM", new CultureInfo("en-US"));
                    if (date.Month == 1 || date.Month == 2 || date.Month == 3)
                        strRet = date.Month.ToString("00") + strFinYear.ToString().Substring(5);
                    else
                        strRet = date.Month.ToString("00") + strFinYear.ToString().Substring(0, 4);
                }
            }
            catch (Exception ex)
            {
                // A failure is reported in a blocking message box rather than thrown, and the
                // empty string is returned.
                MessageBox.Show(ex.Message);
            }

            return strRet;

        }


        /// <summary>
        /// Loads the API setting.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        /// <returns></returns>
        public static APISetting LoadAPISetting(string FileName = "ApiSetting.json")
        {
            // A relative file name resolves against the current working directory. A missing file
            // yields a new object with default values instead of an error.
            if (File.Exists(FileName))
            {
                return JsonConvert.DeserializeObject<APISetting>(File.ReadAllText(FileName));
            }
            else
            {
                return new APISetting();
            }     
        }

        /// <summary>
        /// Loads the API login details.
        /// </summary>
        /// <param name="FileName">Name of the file.</param>
        /// <returns></returns>
        public static APILoginDetails LoadAPILoginDetails(string FileName = "ApiLoginDetails.json")
        {
            // Uses the same rule as LoadAPISetting: a missing file gives a new default object.
            if (File.Exists(FileName))
            {
                return JsonConvert.DeserializeObject<APILoginDetails>(File.ReadAllText(FileName));
            }
            else
            {
                return new APILoginDetails();
            }
                
        }

        /// <summary>
        /// Saves the API setting.
        /// </summary>
        /// <param name="ApiSetting">The API setting.</param>
        /// <param name="FileName">Name of the file.</param>
        public static void SaveAPISetting(APISetting ApiSetting, string FileName = "ApiSetting.json")
        {
            // Overwrites the whole file with indented JSON under the same default name that
            // LoadAPISetting reads.
            File.WriteAllText(FileName, JsonConvert.SerializeObject(ApiSetting, Formatting.Indented));
        }

        /// <summary>
        /// Saves the API login details.
        /// </summary>
        /// <param name="ApiLoginDetails">The API login details.</param>
        /// <param name="FileName">Name of the file.</param>
        public static void SaveAPILoginDetails(APILoginDetails ApiLoginDetails, string FileName = "ApiLoginDetails.json")
        {
            // Overwrites the whole file that LoadAPILoginDetails reads by default.
            File.WriteAllText(FileName, JsonConvert.SerializeObject(ApiLoginDetails, Formatting.Indented));
        }
    }
}
