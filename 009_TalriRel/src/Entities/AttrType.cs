/*
 * Data contract for an attribute type with a code, description, notes and an active flag; it has
 * no references and no logic.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class AttrType
  {
    [DataMember]
    public string ID { get; set; }

    [DataMember]
    public string Code { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public string Notes { get; set; }

    [DataMember]
    public bool Active { get; set; }
  }
}
