/*
 * Describes one alternative code of an item, with a quantity, dimensions and two float bounds. It
 * is serialized as a data contract, and the item is referenced through a nested object that holds
 * only its ID.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class AlterCode
  {
    [DataMember]
    public string ID { get; set; }

    [DataMember]
    public AlterCode.MyItem myItem { get; set; }

    [DataMember]
    public string Code { get; set; }

    [DataMember]
    public float Quantity { get; set; }

    [DataMember]
    public float Length { get; set; }
    [DataMember]
    public float Width { get; set; }
    [DataMember]
    public float Height { get; set; }
    [DataMember]
    public float Weigth { get; set; }
    [DataMember]
    public float MinSintelestisOrofou { get; set; }
    [DataMember]
    public float MaxSintelestisOrofou { get; set; }

    [DataMember]
    public bool Deleted { get; set; }

    public AlterCode()
    {
    }

    /// <summary>
    /// Sets only ID, item, code, quantity and the deleted flag. Length, Width, Height, Weigth,
    /// MinSintelestisOrofou and MaxSintelestisOrofou stay 0 unless they are assigned afterwards.
    /// </summary>
    public AlterCode(
      string ID,
      string ItemID,
      string Code,
      float Quantity,
      bool Deleted)
    {
      this.myItem = new AlterCode.MyItem();
      this.ID = ID;
      this.myItem.ID = ItemID;
      this.Code = Code;
      this.Quantity = Quantity;
      this.Deleted = Deleted;
    }

    [DataContract]
    public class MyItem
    {
      [DataMember]
            public string ID { get; set; }
    }
  }
}
