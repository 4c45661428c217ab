/*
 * Internal serializable record for a document numbering entry. It holds a code, prints and payment
 * IDs as strings, the current number as an int, and the invoice type as a nested object that holds
 * only an ID.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    internal class DocNumber
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public MyInvoiceType myInvoiceType { get; set; }

        [DataContract]
        public class MyInvoiceType
        {
            [DataMember]
            public string ID { get; set; }
        }


        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Prints { get; set; }

        [DataMember]
        public string CashPayID { get; set; }

        [DataMember]
        public string CardPayID { get; set; }

        [DataMember]
        public int Number { get; set; }

        public DocNumber()
        {

        }
        /// <summary>
        /// The invoice type wrapper is created only for a non-blank InvoiceTypeID. Null, "" or
        /// whitespace leave myInvoiceType null, so readers must check it before reading its ID.
        /// </summary>
        public DocNumber(string ID, string InvoiceTypeID, string Code, string Prints, int Number, string CashPayID, string CardPayID)
        {
            this.ID = ID;
            if (!string.IsNullOrWhiteSpace(InvoiceTypeID))
            {
                myInvoiceType = new MyInvoiceType();
                myInvoiceType.ID = InvoiceTypeID;
            }
            else
            {
                myInvoiceType = null;
            }
            this.Code = Code;
            this.Prints = Prints;
            this.Number = Number;
            this.CashPayID = CashPayID;
            this.CardPayID = CardPayID;

        }
    }
}
