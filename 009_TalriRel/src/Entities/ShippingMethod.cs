/*
 * Data contract for a shipping method whose ID, code and description are protected, so outside
 * code fills them only through the three-argument constructor.
 */
using System.Runtime.Serialization;
using System.ServiceModel.Web;

namespace TalriRel.Entities
{
    [DataContract]
    public class ShippingMethod
    {
        /// <summary>
        /// DataContractSerializer still writes and reads these nonpublic members because they carry
        /// DataMember.
        /// </summary>
        [DataMember]
        protected string ID { get; set; }
        [DataMember]
        protected string Code { get; set; }
        [DataMember]
        protected string Description { get; set; }

        public ShippingMethod()
        {

        }

        public ShippingMethod(string ID, string Code, string Description)
        {
            this.ID = ID;
            this.Code = Code;
            this.Description = Description;
        }
    }

	
}
