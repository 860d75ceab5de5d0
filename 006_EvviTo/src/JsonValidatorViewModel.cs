/*
 * Supplies the workspace tab for JSON file validation with a fixed list of return form names for
 * the view to bind to. Setting the list raises a change notification so the bound selector
 * refreshes.
 */
namespace EvviTo
{
    using System;
    using System.Collections.Generic;
    using Caliburn.Micro;
    using System.IO;
    using System.Xml.Serialization;
    using System.Windows.Forms;
    using EvviTo.Controls;
    using EvviTo.Core;
    using Newtonsoft.Json;
    using RestSharp;
    using Newtonsoft.Json.Linq;
    using NLog;

    class JsonValidatorViewModel : Workspace
    {        
        public IList<string> lstForms
        {
            get { return _lstForms; }
            set
            {
                if (object.Equals(_lstForms, value))
                {
                    return;
                }
                _lstForms = value;
                RaisePropertyChanged("lstForms");
            }
        }

        /// <summary>
        /// These are the default contents. The setter compares by reference, so assigning a new
        /// list with the same names still raises a change.
        /// </summary>
        IList<string> _lstForms = new List<string>() { "GSTR1", "GSTR3B", "GSTR2", "GSTR4", "GSTR6", "GSTR7", "GSTR9", "GSTR9A", "GSTR9C_GenerateCertificate", "GSTR9C_GenerateHash" };

        public JsonValidatorViewModel()
        {
            Header = "Json File Validator";
        }
    }
}
