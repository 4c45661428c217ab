/*
 * Plain class with ID, code and description strings and no serialization attributes.
 */
using System.ServiceModel.Web;

namespace TalriRel.Entities
{
    public class ProjectType
    {
        public string ID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
    }
}
