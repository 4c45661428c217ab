/*
 * Links a contract to a service, together with a charge method, unit price, base, rounding and
 * scale type, each marked DataMember.
 */
using System.Data.SqlClient;
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  public class LinkContractService
  {
    [DataMember]
    public long ID { get; set; }

    [DataMember]
    public long ContractID { get; set; }

    [DataMember]
    public long ServiceID { get; set; }
    [DataMember]
    public long ChargeMethodID { get; set; }

    /// <summary>
    /// UnitPrice is a public field, not a property, unlike every other member of this class.
    /// </summary>
    [DataMember]
    public decimal UnitPrice;
    [DataMember]
    public string Base { get; set; }
    [DataMember]
    public Rounding Round { get; set; }
    [DataMember]
    public ScaleType ScaleType { get; set; }

    [DataMember]
    public int State { get; set; }
  }
}
