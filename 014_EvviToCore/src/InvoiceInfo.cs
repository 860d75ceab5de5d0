/*
 * Entity Framework entities for an invoice. InvoiceInfo maps to the InvoiceInfo table as the
 * header, with seller, receiver, consignee, totals, reverse-charge tax and signatory fields. Its
 * nested InvoiceDetails maps to the InvoiceDetails table as the line items. The two are joined
 * one-to-many through InvId, so a header's InvoiceDet collection holds the detail rows whose InvId
 * equals its key. Amounts are stored as double, and the types contain no calculation logic.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity.Spatial;

namespace EvviTo.Core
{
    [Table("InvoiceInfo")]
    public class InvoiceInfo
    {
        [Key]
        public int InvId { get; set; }
        public string FilingPeriod { get; set; }
        public string GSTIN { get; set; }
        public string InvoiceName { get; set; }
        /// <summary>
        /// As a non-nullable DateTime, this property is mapped as a required column and stays
        /// DateTime.MinValue if it is never set.
        /// </summary>
        public DateTime InvoiceDate { get; set; }
        public string Address { get; set; }
        public string InvoiceNo { get; set; }
        public string InvoiceState { get; set; }
        public string ReceiverName { get; set; }
        public string ReceiverAddress { get; set; }
        public string ReceiverState { get; set; }
        public string ReceiverStateCode { get; set; }
        public string ReceiverGSTIN { get; set; }      
        public string ConsigneeName { get; set; }
        public string ConsigneeAddress { get; set; }
        public string ConsigneeState { get; set; }
        public string ConsigneeStateCode { get; set; }
        public string ConsigneeGSTIN { get; set; }
        public double InvGrossTotal { get; set; }
        public double InvAddLess { get; set; }
        public double TotalInvAmt { get; set; }   
        public double TotalInvValue { get; set; }
        public double IGSTReverseCharge { get; set; }
        public double CGSTReverseCharge { get; set; }
        public double SGSTReverseCharge { get; set; }
        public double CessReverseCharge { get; set; }
        public string InvoiceFor { get; set; }
        public string Branch { get; set; }
        public string ElectronicRefNo { get; set; }
        public DateTime ElectronicDate { get; set; }
        public string SignatoryName { get; set; }
        public string SignatoryDesignation { get; set; }
        /// <summary>
        /// Names InvId on InvoiceDetails as the foreign key. Being virtual lets EF create
        /// lazy-loading proxies, and ObservableCollection raises change notifications when items
        /// are added or removed.
        /// </summary>
        [ForeignKey("InvId")]
        public virtual ObservableCollection<InvoiceDetails> InvoiceDet { get; set; }

        [Table("InvoiceDetails")]
        public class InvoiceDetails
        {           
            [Key]
            public int ItemId { get; set; }

            /// <summary>
            /// Holds the owning invoice's InvId, and renaming it breaks the ForeignKey link
            /// declared on InvoiceDet.
            /// </summary>
            [Required]
            public int InvId { get; set; }
            public string FilingPeriod { get; set; }
            public int SerialNo { get; set; }
            public string GoodsDescription { get; set; }                
            public string HsnSacCode { get; set; }
            public double Quantity { get; set; }
            public string Unit { get; set; }
            public double Rate { get; set; }
            public double Total { get; set; }
            public double Discount { get; set; }
            public double TaxableValue { get; set; }
            public double GSTRate { get; set; }
            public double IGSTAmt { get; set; }
            public double CGSTAmt { get; set; }
            public double SGSTAmt { get; set; }
            public double CessAmt { get; set; }
        }
    }
    
}
