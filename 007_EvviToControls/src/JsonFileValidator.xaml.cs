/*
 * Lets the user pick a JSON file and a JSON schema file, checks the file against the schema with
 * Newtonsoft.Json.Schema, and lists the resulting errors. The browse buttons and the form combo
 * box only fill the two path text boxes; the Validate button reads those boxes and passes them to
 * ValidateJsonAgainstSchema. That method reports a failure to read or parse by returning a null
 * error list, which the click handler turns into a message box, while schema violations are shown
 * in the ErrorList control.
 */
using Newtonsoft.Json.Linq;
using Newtonsoft.Json.Schema;
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Forms;
using System.Windows.Media.Animation;
using EvviTo.API;
using MessageBox = System.Windows.MessageBox;
using ValidationError = Newtonsoft.Json.Schema.ValidationError;

namespace EvviTo.Controls
{
    /// <summary>
    /// Interaction logic for JsonFileValidator.xaml
    /// </summary>
    public partial class JsonFileValidator : System.Windows.Controls.UserControl, System.Windows.Markup.IComponentConnector
    {
        public IList<string> SchemaErrorList { get; set; }

        public JsonFileValidator()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Puts the chosen path in the JSON path box; cancelling the dialog leaves the box
        /// unchanged.
        /// </summary>
        private void btnBrowseJsonFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();

                dlg.Filter = "Error Report File(*.json) | *.json";
                dlg.Title = "Select json file";

                DialogResult result = dlg.ShowDialog();

                if (result == DialogResult.Cancel)
                {
                    return;
                }

                this.txtJsonFilePath.Text = dlg.FileName;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        /// <summary>
        /// Same as the JSON browse handler but fills the schema path box, which
        /// cboForm_SelectionChanged also writes.
        /// </summary>
        private void btnBrowseJsonSchemaFile_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                OpenFileDialog dlg = new OpenFileDialog();

                dlg.Filter = "Error Report File(*.json) | *.json";
                dlg.Title = "Select json schema file";

                DialogResult result = dlg.ShowDialog();

                if (result == DialogResult.Cancel)
                {
                    return;
                }

                this.txtJsonSchemaFilePath.Text = dlg.FileName;

            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }
        private void btnValidate_Click(object sender, RoutedEventArgs e)
        {
            try
            {
               // Paths are taken from the text boxes as they stand, so a hand-typed path works as
               // well as a browsed one.
               JSonValidatorResponse response = ValidateJsonAgainstSchema(this.txtJsonFilePath.Text, this.txtJsonSchemaFilePath.Text);

                // The previous run's list is emptied first, so a successful run leaves no old
                // errors in it.
                if (SchemaErrorList != null)
                {
                    SchemaErrorList.Clear();
                }

                if (response.Valid == false)
                {
                    // A null error list means reading or parsing threw, so the user is told the
                    // files could not be read or parsed.
                    if (response.ErrorList != null)
                    {
                        this.SchemaErrorList = response.ErrorList;
                        this.ErrorList.ItemsSource = SchemaErrorList;
                    }
                    else
                    {
                        MessageBox.Show("Validation could not be performed. Check that both files exist and contain valid JSON.");
                    }
                }
                else {
                    MessageBox.Show("Validation Successful. File is valid as per schema.");
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Static and free of UI state, so it can be called without the control. Any exception from
        /// reading either file, parsing or validating is caught and reported as Valid false with a
        /// null ErrorList; a completed check gives its Valid flag with whatever error strings were
        /// produced.
        /// </summary>
        public static JSonValidatorResponse ValidateJsonAgainstSchema(String strJsonFilePath, String strJsonSchemaFilePath)
        {
            try
            {
                //Json schema
                string schemaJson = System.IO.File.ReadAllText(strJsonSchemaFilePath);
                string json = System.IO.File.ReadAllText(strJsonFilePath);

                //Parse schema
                JSchema schema = JSchema.Parse(schemaJson);

                //Load Json file to be tested
                JObject jsonObj = JObject.Parse(json);

                //declare the list of errors 
                IList<string> errorList = new List<string>();

                //validate json object against schema passed
                bool valid = jsonObj.IsValid(JSchema.Parse(schemaJson), out IList<ValidationError> messages);

                //Parse the error message and get data elements from x path
                if (messages != null)
                {
                    // Error strings come from Shared.ParseJsonValidationError with ErrorType.None;
                    // otherwise errorList stays the empty list created above.
                    errorList = Shared.ParseJsonValidationError(messages, ErrorType.None);
                }
                return new JSonValidatorResponse { Valid = valid, ErrorList = errorList };
            }
            catch (Exception ex)
            {
                var strMsg = ex.Message;
                return new JSonValidatorResponse { Valid = false, ErrorList = null };
            }
        }

        /// <summary>
        /// Points the schema box at a file under the application's base directory named after the
        /// selected form, e.g. GSTR3B gives &lt;base&gt;Schema\GSTR3B.json. Each named branch
        /// builds the same path the final else would, so any other form name follows the same
        /// pattern; nothing checks that the file exists until Validate reads it.
        /// </summary>
        private void cboForm_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cboForm.SelectedItem.ToString() == "GSTR1")
                txtJsonSchemaFilePath.Text = System.AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + "GSTR1.json";

            else if (cboForm.SelectedItem.ToString() == "GSTR2")
                txtJsonSchemaFilePath.Text = System.AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + "GSTR2.json";

            else if (cboForm.SelectedItem.ToString() == "GSTR4")
                txtJsonSchemaFilePath.Text = System.AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + "GSTR4.json";

            else if (cboForm.SelectedItem.ToString() == "GSTR3B")
                txtJsonSchemaFilePath.Text = System.AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + "GSTR3B.json";

            else if (cboForm.SelectedItem.ToString() == "GSTR6")
                txtJsonSchemaFilePath.Text = System.AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + "GSTR6.json";

            else if (cboForm.SelectedItem.ToString() == "GSTR7")
                txtJsonSchemaFilePath.Text = System.AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + "GSTR7.json";

            else
                txtJsonSchemaFilePath.Text = System.AppDomain.CurrentDomain.BaseDirectory + "Schema\\" + cboForm.SelectedItem.ToString() + ".json";
        }
    }
}
