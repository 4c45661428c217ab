namespace AlnoRexWMS.Entities
{
    /// <summary>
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
