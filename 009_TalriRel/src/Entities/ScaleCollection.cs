/*
 * Plain record pairing a starting quantity with a unit price, plus its own ID, an LSCID value and
 * a state.
 */
using System.Data.SqlClient;

namespace TalriRel.Entities
{
  public class ScaleCollection
  {
    public long ID { get; set; }
    public long LSCID { get; set; }
    public decimal FromQty { get; set; }
    public decimal UnitPrice { get; set; }
    public int State { get; set; }
  }
}
