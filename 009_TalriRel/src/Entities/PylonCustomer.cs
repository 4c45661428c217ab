/*
 * Plain customer record with name, code, tax number, contact, branch address, phone, email,
 * profession and tax office fields, carrying no serialization attributes.
 */
namespace TalriRel.Entities
{
    public class PylonCustomer
    {
        #region my properties


        

        public string CstmName { get; set; }

        public string CstmCode{ get; set; }

        public string CstmTIN { get; set; }

        public string TrBrName { get; set; }

        public string TrdrContactName { get; set; }

        public string TrBrStrtName { get; set; }

        public string TrBrStreetNumber { get; set; }

        public string TrBrPostalCode { get; set; }

        public string TrBrCityName { get; set; }

        public string TrBrPhone1 { get; set; }

        /// <summary>
        /// Nullable int that starts at 1 on every new instance, so it becomes null or another value
        /// only when set explicitly.
        /// </summary>
        public int? TrBrPrimary { get; set; } = 1;

        public string TrBrRegnName { get; set; }

        public string TrdrContactTIN { get; set; }

        public string TaxOID { get; set; }

        public string TrBrPrfcName { get; set; }

        public string TrBrEmail { get; set; }

        public string TrdrProfessionID { get; set; }

        public string TrBrTaxOfficeRegCode { get; set; }
        #endregion
    }
}
