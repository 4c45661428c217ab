/*
 * Describes a scheduled event and its supporting records as serializable contracts. An Event ties
 * an appointment, a user and a customer together, keeping the customer both as CustomerID and as
 * an embedded Customer object. It has start and end times as DateTime values, a list of materials
 * and an optional order. A CRMOrder likewise carries a SupplierID next to a Supplier object, along
 * with its own materials list. EventType is a plain code-and-description lookup.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    internal class Event
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string AppointmentID { get; set; }

        [DataMember]
        public string UserID { get; set; }

        [DataMember]
        public string CustomerID { get; set; }

        /// <summary>
        /// Nothing here keeps myCustomer and CustomerID in step, so a caller who fills one must
        /// also set the other if consumers read both.
        /// </summary>
        [DataMember]
        public Customer myCustomer { get; set; }

        [DataMember]
        public DateTime StartTime { get; set; }

        [DataMember]
        public DateTime EndTime { get; set; }

        [DataMember]
        public string CarNo { get; set; }

        [DataMember]
        public string Description { get; set; }

        [DataMember]
        public string TypeID { get; set; }

        [DataMember]
        public string ProjectID { get; set; }

        /// <summary>
        /// These materials are separate from Order.Materials, and nothing copies items between the
        /// two lists.
        /// </summary>
        [DataMember]
        public List<CRMMaterial> Materials { get; set; }

        [DataMember]
        public string AdditionalTasks { get; set; }

        [DataMember]
        public string SupplierDeliveryNote { get; set; }

        [DataMember]
        public string SupplierInvoice { get; set; }

        [DataMember]
        public string SupplierReceipt { get; set; }

        [DataMember]
        public CRMOrder Order { get; set; }

        [DataMember]
        public string Notes { get; set; }
        public Event()
        {
        }


    }


    [DataContract]
    public class CRMMaterial
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string ItemID { get; set; }

        [DataMember]
        public string Description { get; set; }

        /// <summary>
        /// Quantity is a decimal, so fractional amounts such as 2.5 are kept exactly.
        /// </summary>
        [DataMember]
        public decimal Quantity { get; set; }
    }

    [DataContract]
    public class CRMOrder
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string SupplierID { get; set; }

        [DataMember]
        public Supplier MySupplier { get; set; }


        [DataMember]
        public List<CRMMaterial> Materials { get; set; }
    }


    [DataContract]
    public class EventType
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Code { get; set; }

        [DataMember]
        public string Description { get; set; }
    }
}
