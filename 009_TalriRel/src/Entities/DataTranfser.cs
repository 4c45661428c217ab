/*
 * Declares an empty public class with no members, fields or behavior.
 */
namespace TalriRel.Entities
{
    public class DataTranfser
    {
    }
}
