/*
 * slBooExit carries a Boo script's result; slScriptModule fixes the result type to object.
 */
namespace DalreTix.Base.Scripting
{
    public class slBooExit
    {
        public object Result;
    }
    public class slScriptModule:slBaseScriptModule<object>
    {
    }
}
