using System.Xml.Serialization;

using System.ComponentModel.DataAnnotations;

namespace EvviTo.Core
{
    public class GSTR2BTools
    {
        public GSTR2BTools()
        {
        }
    }
}
