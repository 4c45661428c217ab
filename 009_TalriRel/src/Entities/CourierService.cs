/*
 * Serializable courier service record whose members are all protected, so values enter only
 * through the six-argument constructor or through deserialization. The constructor copies each
 * argument into the matching property without checks, so null strings stay null.
 */
using System;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class CourierService
    {
        [DataMember]
        protected string ID { get; set; }

        [DataMember]
        protected string Code { get; set; }

        [DataMember]
        protected string Description { get; set; }

        [DataMember]
        protected string ShippingMethodID { get; set; }

        [DataMember]
        protected bool isDefault { get; set; }

        /// <summary>
        /// The property name, spelling included, is the serialized member name, so renaming it
        /// changes the contract.
        /// </summary>
        [DataMember]
        protected bool isDissalowed { get; set; }


        public CourierService()
        {
        }

        public CourierService(String ID, String Code, String Description, String ShippingMethodID, bool isDefault, bool isDissalowed)
        {
            this.ID = ID;
            this.Code = Code;
            this.Description = Description;
            this.ShippingMethodID = ShippingMethodID;
            this.isDefault = isDefault;
            this.isDissalowed = isDissalowed;
        }
    }
}
