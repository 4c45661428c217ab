/*
 * Holds debit, credit and balance as protected properties, so outside code can set them only
 * through the three-argument constructor. DataMember still lets the data contract serializer write
 * them.
 */
using System.Runtime.Serialization;

namespace TalriRel.Entities
{
  [DataContract]
  public class Balances
  {
    [DataMember]
    protected float Debit { get; set; }

    [DataMember]
    protected float Credit { get; set; }

    [DataMember]
    protected float Balance { get; set; }

    public Balances()
    {
    }

    /// <summary>
    /// Balance is stored as given; it is not computed from debit and credit.
    /// </summary>
    public Balances(float debit, float credit, float balance)
    {
      this.Debit = debit;
      this.Credit = credit;
      this.Balance = balance;
    }
  }
}
