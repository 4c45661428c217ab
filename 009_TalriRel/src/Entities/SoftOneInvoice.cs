/*
 * Models a request envelope and its payload for a remote document service: top-level routing
 * fields, with DATA holding lists of header, line and section records, one list per document kind.
 * s1DocSuccess models the reply shape, with a success flag, id, message and error details. None of
 * these classes carries serialization attributes. A name-based serializer therefore uses the
 * property names exactly as spelled, so renaming any property changes the field sent or read.
 */
using System.Collections.Generic;

namespace TalriRel.Entities
{
    public class SoftOneInvoice
    {
        public string CLIENTID { get; set; }
        public int APPID { get; set; }
        public string SERVICE { get; set; }
        public string OBJECT { get; set; }
        public string KEY { get; set; }
        public string FORM { get; set; }
        /// <summary>
        /// Only the lists that a given document needs have to be filled, since each list is a
        /// separate property.
        /// </summary>
        public Data DATA { get; set; }

        /// <summary>
        /// Holds the reply to a request. success, id, message, errorcode and error are all plain
        /// values, so a reader must check success itself before trusting id.
        /// </summary>
        public class s1DocSuccess
        {
            public bool success { get; set; }
            public string id { get; set; }
            public string message { get; set; }
            public int errorcode { get; set; }
            public string error { get; set; }
        }
        public class Data
        {


            public List<SALDOC> SALDOC { get; set; }
            public List<PURDOC> PURDOC { get; set; }
            public List<ITEDOC> ITEDOC { get; set; }
            public List<CFNCUSDOC> CFNCUSDOC { get; set; }
            public List<MTRDOC> MTRDOC { get; set; }
            public List<ITELINE> ITELINES { get; set; }
            public List<CASHLINE> CASHLINES { get; set; }
            /// <summary>
            /// SRVLINES takes any objects, so its elements are not typed or checked here.
            /// </summary>
            public List<object> SRVLINES { get; set; }
        }

        /// <summary>
        /// Quantity, price and discount are decimal here, while MTRL and MTRLINESS are int. A value
        /// read from a float source has to be converted to fit.
        /// </summary>
        public class ITELINE
        {
            public int LINENUM { get; set; }
            public string VAT { get; set; }
            public decimal DISC1PRC { get; set; }
            public int MTRL { get; set; }
            public string MTRLOT { get; set; }
            public string CRLOTCODE { get; set; }
            public string CRLOTCODE1 { get; set; }
            public string WHOUSE { get; set; }
            public int MTRLINESS { get; set; }
            public string FINDOCS { get; set; }
            public decimal QTY1 { get; set; }
            public decimal PRICE { get; set; }
        }

        /// <summary>
        /// TRDR is an int on cash lines but a string on SALDOC, PURDOC and CFNCUSDOC, so the same
        /// value needs a conversion between them.
        /// </summary>
        public class CASHLINE
        {
            public int LINENUM { get; set; }
            public decimal LINEVAL { get; set; }
            public int TRDR { get; set; }
        }

        /// <summary>
        /// TRNDATE is a plain string, so its date format is whatever the caller writes; nothing
        /// here parses or checks it.
        /// </summary>
        public class SALDOC
        {
            public string SERIES { get; set; }
            public string FPRMS { get; set; }
            public string WHOUSE { get; set; }
            public string PRSN { get; set; }
            public string TRDBRANCH { get; set; }
            public int SERIESNUM { get; set; }
            public string BRANCH { get; set; }
            public string TRDR { get; set; }
            public string PAYMENT { get; set; }
            public string REMARKS { get; set; }
            public string SHIPMENT { get; set; }
            public string TRNDATE { get; set; }
            public string FINDOCS { get; set; }
            public int CONVMODE { get; set; }
        }

        /// <summary>
        /// Same header shape as SALDOC, but without SHIPMENT.
        /// </summary>
        public class PURDOC
        {
            public string SERIES { get; set; }
            public string FPRMS { get; set; }
            public string WHOUSE { get; set; }
            public string PRSN { get; set; }
            public string TRDBRANCH { get; set; }
            public int SERIESNUM { get; set; }
            public string BRANCH { get; set; }
            public string TRDR { get; set; }
            public string PAYMENT { get; set; }
            public string REMARKS { get; set; }
            public string FINDOCS { get; set; }
            public int CONVMODE { get; set; }
            public string TRNDATE { get; set; }
        }

        /// <summary>
        /// A stock document header with no TRDR, TRDBRANCH or PAYMENT.
        /// </summary>
        public class ITEDOC
        {
            public string SERIES { get; set; }
            public string FPRMS { get; set; }
            public string WHOUSE { get; set; }
            public string PRSN { get; set; }
            public int SERIESNUM { get; set; }
            public string BRANCH { get; set; }
            public string REMARKS { get; set; }
            public string FINDOCS { get; set; }
            public int CONVMODE { get; set; }
            public string TRNDATE { get; set; }
        }

        public class CFNCUSDOC
        {
            public string SERIES { get; set; }
            public string FPRMS { get; set; }
            public string TRDR { get; set; }
            public string TRDBRANCH { get; set; }
            public string PRSN { get; set; }
            public int SERIESNUM { get; set; }
            public string BRANCH { get; set; }
            public string REMARKS { get; set; }
            public string TRNDATE { get; set; }
        }

        /// <summary>
        /// DELIVDATE is typed object, unlike SHPDATE, so it may carry a string, a date or null.
        /// </summary>
        public class MTRDOC
        {
            public string SHIPPINGADDR { get; set; }
            public string SHPZIP { get; set; }
            public string SHPDISTRICT { get; set; }
            public string SHPCITY { get; set; }
            public string SHPDATE { get; set; }
            public object DELIVDATE { get; set; }
            public string WHOUSESEC { get; set; }
            public string BRANCHSEC { get; set; }
        }
    }
}
