// Stands in for DevExpress.Utils.DefaultBoolean (DevExpress 21.2): a three-state flag.
namespace DevExpress.Utils
{
    public enum DefaultBoolean
    {
        True = 0,
        False = 1,
        Default = 2
    }
}
