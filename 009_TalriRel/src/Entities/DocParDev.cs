/*
 * Internal serializable record with an ID, a plate and a DIPETHE value, all stored as strings.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    internal class DocParDev
    {

        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string Plate { get; set; }

        [DataMember]
        public string DIPETHE { get; set; }
        public DocParDev()
        {

        }

        /// <summary>
        /// Each argument is turned into text with ToString, so none of them may be null.
        /// </summary>
        public DocParDev(object ID, object Plate, object DIPETHE)
        {
            this.ID = ID.ToString();
            this.Plate = Plate.ToString();
            this.DIPETHE = DIPETHE.ToString();
        }
    }
}
