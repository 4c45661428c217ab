/*
 * Declares the three-member Rounding enum; Αυτόματο is value zero, so it is the default.
 */
namespace TalriRel.Entities
{
    public enum Rounding
    {
        Αυτόματο,
        Κάτω,
        Πάνω
    }
}
