/*
 * Declares the two-member ScaleType enum; Κλιμακωτό is zero, the default for unset fields.
 */
namespace TalriRel.Entities
{
    public enum ScaleType
    {
        Κλιμακωτό,
        ΕπίΣυνόλου
    }
}
