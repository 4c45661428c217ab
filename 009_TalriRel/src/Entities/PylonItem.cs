/*
 * Item record with code, name, two ID strings and a decimal price, without serialization
 * attributes.
 */
using System.ServiceModel.Web;

namespace TalriRel.Entities
{
    public class PylonItem
    {

            public string ItemCode { get; set; }
            public string ItemName { get; set; }
            public string ItemUniID { get; set; }
            public string ItemFpaID { get; set; }
            public decimal ItemPrice { get; set; }

    }
}
