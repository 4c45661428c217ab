/*
 * Plain contract record with a numeric ID, code, description, notes and two flags; it carries no
 * data contract attributes.
 */
namespace TalriRel.Entities
{
  public class Contract
    {
        public long ID { get; set; }
        public string Code { get; set; }
        public string Description { get; set; }
        public bool Active { get; set; }
        public string Notes { get; set; }
        public bool CDO { get; set; }
    }
}
