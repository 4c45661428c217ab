/*
 * Data contract for a shelf with code and notes, tied to its warehouse through the nested
 * MyWarehouse holding only an ID.
 */
using System.Runtime.Serialization;
using System.ServiceModel.Web;

namespace TalriRel.Entities
{
    [DataContract]
    public class Shelf
    {
        [DataMember]
        public string ID { get; set; }
        [DataMember]
        public string Code { get; set; }
        [DataMember]
        public string Notes { get; set; }
        [DataContract]
        public class MyWarehouse
        {
            [DataMember]
            public string ID { get; set; }

        }
        [DataMember]
        public MyWarehouse myWarehouse { get; set; }

        /// <summary>
        /// Leaves myWarehouse null, so callers must create it before setting its ID.
        /// </summary>
        public Shelf() { }
        public Shelf(string ID, string Code, string Notes, string WarehouseID)
        {
            // Created first because the nested ID is set on it below; without this the assignment
            // throws NullReferenceException.
            myWarehouse = new MyWarehouse();
            this.ID = ID;
            this.Code = Code;
            this.Notes = Notes;
            this.myWarehouse.ID = WarehouseID;
        }
    }
}
