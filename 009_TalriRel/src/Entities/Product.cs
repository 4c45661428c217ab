/*
 * Data contract for a product row with code, alternative code, model, description and price
 * fields, each held as a string.
 */
using System.Runtime.Serialization;
using System.ServiceModel.Web;

namespace TalriRel.Entities
{
    /// <summary>
    /// With no access modifier the class is internal, usable only inside this assembly.
    /// </summary>
    [DataContract]
    class Product
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Typology { get; set; }
        [DataMember]
        public string MDSCodeID { get; set; }
        [DataMember]
        public string MDSCode { get; set; }
        [DataMember]
        public string Description { get; set; }
        [DataMember]
        public string AlternativeCodeID { get; set; }
        [DataMember]
        public string AlternativeCode { get; set; }
        [DataMember]
        public string Model { get; set; }
        /// <summary>
        /// Price is text, not a number, so callers must parse it before any arithmetic and handle
        /// null or empty values.
        /// </summary>
        [DataMember]
        public string Price { get; set; }


    }
}
