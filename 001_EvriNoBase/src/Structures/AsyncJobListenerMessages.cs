/*
 * Provides one string constant whose value matches its own name.
 */
namespace EvriNo.Base.Structures
{
    public static class AsyncJobListenerMessages
    {
        public const string ExecuteTransfSync = "ExecuteTransfSync";
    }
}
