/*
 * Entity Framework entity mapped to the InvoiceMasterDet table, holding one goods or service line:
 * serial number, description, quantity, unit, rate and HsnSacCode.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace EvviTo.Core
{
    [Table("InvoiceMasterDet")]
    public class GoodsorServiceMaster
    {
        [Key]
        public int ID { get; set; }
        public int SerialNo { get; set; }
        public string GoodsDescription { get; set; }
        public double Quantity { get; set; }
        public string Unit { get; set; }
        public double Rate { get; set; }
        public string HsnSacCode { get; set; }
    }
} 
