/*
 * Data contract for an attribute, linked to its attribute type through a nested object that holds
 * only the type's ID.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class Attributes
  {
    [DataMember]
    public string ID { get; set; }

    [DataMember]
    public Attributes.MyAttrType myAttrType { get; set; }

    [DataMember]
    public string Code { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public string Notes { get; set; }

    /// <summary>
    /// Digits is a plain int with no range check, and it is 0 when not set.
    /// </summary>
    [DataMember]
    public int Digits { get; set; }

    [DataMember]
    public bool Active { get; set; }

    [DataContract]
    public class MyAttrType
    {
      [DataMember]
      public string ID { get; set; }
    }
  }
}
