/*
 * Invoice record with customer and branch details, series, payment code, shipping data, user
 * fields and a list of PylonLine entries. Most string fields start as empty strings, so readers
 * can use them without null checks, while the branch, warehouse, supplier, BOID, tracking and
 * creator fields and the line list start null.
 */
using System.Collections.Generic;

namespace TalriRel.Entities
{
    public class PylonInvoice
    {

        #region MyProperties

        /// <summary>
        /// shippingChargeValue and DiscountPerc are non-nullable decimals, so an unset value is 0,
        /// not missing.
        /// </summary>
        public decimal shippingChargeValue { get; set; }
        public decimal DiscountPerc { get; set; }

        public string CstmID { get; set; } = "";
        public string CstmName { get; set; } = "";
        public string CstmTIN { get; set; } = "";
        public string CstmEmail { get; set; } = "";
        public string SeriesCode { get; set; } = "";
        public string SeriesID { get; set; } = "";
        public string CsbrName { get; set; } = "";
        public string PmmtCode { get; set; } = "";
        public string Notes { get; set; } = "";
        public string emailInvoice { get; set; } = "";
        public string Street { get; set; } = "";
        public string StreetNumber { get; set; } = "";
        public string PostalCode { get; set; } = "";
        public string City { get; set; } = "";
        public string Phone1 { get; set; } = "";
        public string Region { get; set; } = "";
        public string userField1 { get; set; } = "";
        public string userField2 { get; set; } = "";



        public string TrdrContactName { get; set; } = "";
        public string TrBrStrtName { get; set; } = "";
        public string TrBrStreetNumber { get; set; } = "";
        public string TrBrPostalCode { get; set; } = "";
        public string TrBrCityName { get; set; } = "";
        public string TrBrPhone1 { get; set; } = "";

        /// <summary>
        /// Starts at 1, as PylonCustomer.TrBrPrimary does, so a new invoice has it set without any
        /// assignment.
        /// </summary>
        public int? TrBrPrimary { get; set; } = 1;

        public string TrBrRegnName { get; set; } = "";
        public string TrdrContactTIN { get; set; } = "";






        /// <summary>
        /// Null until a caller assigns a list; iterating it on a fresh instance throws
        /// NullReferenceException.
        /// </summary>
        public List<PylonLine> pylonLines { get; set; }
        /// <summary>
        /// These ID strings have no initializer, unlike the fields above, and stay null when unset.
        /// </summary>
        public string BraID { get; set; }
        public string BraID2 { get; set; }
        public string WarID { get; set; }
        public string WarID2 { get; set; }
        public string SupplierID { get; set; }
        public string SupplierSiteID { get; set; }
        public string FirstBOID { get; set; }
        public string TrdrTaxOfficeName { get; set; } = "";
        public string TrBrPrfcName { get; set; } = "";
        public string TrBrEmail { get; set; } = "";
        public string TrackingNumber { get; set; }

        public string agent { get; set; } = "";

        public string justification { get; set; } = "";

        public string shipCode { get; set; } = "";

        public string TransportPurposeID { get; set; } = "";

        public string usCarrierId { get; set; } = "";

        public string shippingChargeCode { get; set; } = "";

        /// <summary>
        /// CreatedUsername also has no initializer, so it is null rather than empty on a new
        /// instance.
        /// </summary>
        public string CreatedUsername { get; set; }

        #endregion
    }
}
