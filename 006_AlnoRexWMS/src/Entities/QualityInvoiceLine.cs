using AlnoRexWMS.Entities;
using System.Data.SqlClient;
using AlnoRexWMS.Functions;

namespace AlnoRexWMS.Entities
{
    /// <summary>
    /// Quantity is a double here, unlike the float on Item and the decimal on Sistatiko.
    /// Date and Time are separate strings; Quantity is the only numeric field.
    /// </summary>
    public class QualityInvoiceLine
    {
        public string ID { get; set; }
        public string InvoiceLineID { get; set; }
        public string PPEDID { get; set; }
        public string Date { get; set; }
        public string Time { get; set; }
        public double Quantity { get; set; }
        public string Value { get; set; }


    }
}
