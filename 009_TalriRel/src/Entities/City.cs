/*
 * Data contract for a city with a code and description; its prefecture link is a plain PrefID
 * string, not a nested reference object.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class City
  {
    [DataMember]
    public string ID { get; set; }

    [DataMember]
    public string Code { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public string PrefID { get; set; }
  }
}
