/*
 * Carries a bank's ID, code and description in protected properties that outside code can fill
 * only through the constructor. DataMember still includes them when the object is serialized as a
 * data contract.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class Bank
  {
    [DataMember]
    protected string ID { get; set; }
    [DataMember]
    protected string Code { get; set; }
    [DataMember]
    protected string Description { get; set; }

    public Bank()
    {
    }

    public Bank(string ID, string Code, string Description)
    {
      this.ID = ID;
      this.Code = Code;
      this.Description = Description;
    }
  }
}
