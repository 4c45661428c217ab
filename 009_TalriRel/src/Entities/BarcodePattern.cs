/*
 * Data contract for a barcode pattern: its mask string, description, number of decimal digits and
 * an active flag, with no logic of its own.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class BarcodePattern
  {
    [DataMember]
    public string ID { get; set; }

    [DataMember]
    public string Mask { get; set; }

    [DataMember]
    public string Description { get; set; }

    [DataMember]
    public int DecimalDigits { get; set; }

    [DataMember]
    public bool Active { get; set; }
  }
}
