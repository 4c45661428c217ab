/*
 * Holds one invoice type's settings as a data contract: an id, code and description, flags for
 * selling, lot tracking and cancellation, a print form name, and the AADE classification, document
 * and VAT codes. Every property is protected, so outside code fills an instance only through the
 * full constructor or by deserialization, and reads it only from a derived class or through the
 * serialized form. DataContractSerializer writes members marked [DataMember] whatever their access
 * level, so these protected properties still appear in the serialized data.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class InvoiceType
    {
        [DataMember]
        protected long ID { get; set; }
        [DataMember]
        protected string Code { get; set; }
        [DataMember]
        protected string Description { get; set; }
        [DataMember]
        protected bool isNegativeSell { get; set; }
        [DataMember]
        protected bool isSalesPolicy { get; set; }
        [DataMember]
        protected string Type { get; set; }
        [DataMember]
        protected bool isTypeLotTracking { get; set; }
        [DataMember]
        protected bool Active { get; set; }
        [DataMember]
        protected string MyHtmlPrintFormName { get; set; }
        [DataMember]
        protected string AADEDOTCODE { get; set; }
        [DataMember]
        protected string AADECLASSIFICATIONCODE { get; set; }
        [DataMember]
        protected string AADECLASSIFICATIONTYPECODE { get; set; }
        [DataMember]
        protected string AADEVATCODE { get; set; }
        [DataMember]
        protected bool AADECLASSFROMLINES { get; set; }
        [DataMember]
        protected bool isCancelType { get; set; }
        [DataMember]
        protected bool isCancelAllowed { get; set; }
        [DataMember]
        protected string CancelDOTID { get; set; }
        [DataMember]
        protected bool AadeIsDeliveryNote { get; set; }
        [DataMember]
        protected bool isSupplierDot { get; set; }
        [DataMember]
        protected bool AadeIsFuelInvoice { get; set; }
        [DataMember]
        protected string specialInvoiceCategory { get; set; }

        /// <summary>
        /// An instance built with this constructor has null strings and false flags, and they
        /// cannot be changed from outside because every setter is protected. DataContractSerializer
        /// creates instances without calling any constructor.
        /// </summary>
        public InvoiceType() { }

        /// <summary>
        /// Takes every serialized property in one call and copies each argument onto the property
        /// of the same name; the lower-case parameter active goes to Active. No argument is checked
        /// or defaulted, so a null string stays null.
        /// </summary>
        public InvoiceType(long ID, string Code, string Description, bool isNegativeSell, bool isSalesPolicy, string Type, bool isTypeLotTracking, bool active,
                           string MyHtmlPrintFormName, string AADEDOTCODE, string AADECLASSIFICATIONCODE, string AADECLASSIFICATIONTYPECODE, string AADEVATCODE,
                           bool AADECLASSFROMLINES, bool isCancelType, bool isCancelAllowed, string CancelDOTID, bool AadeIsDeliveryNote, bool isSupplierDot, bool AadeIsFuelInvoice,
                           string specialInvoiceCategory)
        {
            this.ID = ID;
            this.Code = Code;
            this.Description = Description;
            this.isNegativeSell = isNegativeSell;
            this.isSalesPolicy = isSalesPolicy;
            this.Type = Type;
            this.isTypeLotTracking = isTypeLotTracking;
            this.Active = active;
            this.MyHtmlPrintFormName = MyHtmlPrintFormName;

            // The assignments are grouped differently from the parameter list, but each one is
            // independent, so their order has no effect.
            this.AADEDOTCODE = AADEDOTCODE;
            this.AADECLASSIFICATIONCODE = AADECLASSIFICATIONCODE;
            this.AADECLASSFROMLINES = AADECLASSFROMLINES;
            this.isCancelType = isCancelType;
            this.isCancelAllowed = isCancelAllowed;
            this.CancelDOTID = CancelDOTID;

            this.AADECLASSIFICATIONTYPECODE = AADECLASSIFICATIONTYPECODE;
            this.AADEVATCODE = AADEVATCODE;
            this.AadeIsDeliveryNote = AadeIsDeliveryNote;
            this.isSupplierDot = isSupplierDot;

            this.AadeIsFuelInvoice = AadeIsFuelInvoice;
            this.specialInvoiceCategory = specialInvoiceCategory;
        }
    }
}
