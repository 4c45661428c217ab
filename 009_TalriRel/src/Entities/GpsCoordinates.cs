/*
 * Serializable GPS position for a device and a user at a given date and time, with latitude and
 * longitude as decimals. A wrapper class holds a list of such positions.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
    [DataContract]
    public class GpsCoordinates
    {
        [DataMember]
        public string ID { get; set; }

        [DataMember]
        public string DeviceID { get; set; }

        [DataMember]
        public string Date { get; set; }

        [DataMember]
        public string Time { get; set; }

        [DataMember]
        public string UserName { get; set; }

        [DataMember]
        public string CusCode { get; set; }

        [DataMember]
        public decimal Latitude { get; set; }

        [DataMember]
        public decimal Longitude { get; set; }
    }


    /// <summary>
    /// Lets a batch of positions travel as one object. Lines stays null until it is assigned.
    /// </summary>
    public class ListGpsCoordinates
    {
        [DataMember]
        public List<GpsCoordinates> Lines { get; set; }
    }
}
