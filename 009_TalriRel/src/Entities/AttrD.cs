/*
 * Data contract for one attribute detail value: an ID, a description and an active flag. It links
 * to its parent attribute through a nested object that holds only that attribute's ID.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class AttrD
  {
    [DataMember]
    public string ID { get; set; }

    [DataMember]
    public AttrD.MyAttribute myAttribute { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public bool Active { get; set; }

    [DataContract]
    public class MyAttribute
    {
      [DataMember]
      public string ID { get; set; }
    }
  }
}
