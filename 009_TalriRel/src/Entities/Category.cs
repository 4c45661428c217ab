/*
 * Data contract for a category that may sit under a parent category, which it references by ID
 * through a nested object.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class Category
  {
    [DataMember]
    public string ID { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public Category.MyParent myParent { get; set; }

    /// <summary>
    /// This is the only constructor, so every Category needs an ID, a name and a parent ID. For
    /// example, a ParentID of "" or null gives a null myParent, a top-level category, while a
    /// ParentID of "7" gives a wrapper with ID "7".
    /// </summary>
    public Category(string ID, string name, string ParentID)
    {
      this.ID = ID;
      if (!string.IsNullOrWhiteSpace(ParentID))
      {
        this.myParent = new Category.MyParent();
        this.myParent.ID = ParentID;
      }
      else
        this.myParent = (Category.MyParent) null;
      this.Name = name;
    }

    [DataContract]
    public class MyParent
    {
      [DataMember]
            public string ID { get; set; }
    }
  }
}
