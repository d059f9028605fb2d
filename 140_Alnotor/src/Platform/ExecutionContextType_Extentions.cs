/*
 * Agnostic may run on both server and client, Server and Client only on their own side, and only
 * Agnostic passes CanRunFromAgnostic.
 */
namespace Alnotor.Platform
{
    public static class ExecutionContextType_Extentions
    {
        public static bool CanRunOnServer(this ExecutionContextType type)
        {
            return (type == ExecutionContextType.Agnostic) || (type == ExecutionContextType.Server);
        }

        public static bool CanRunFromAgnostic(this ExecutionContextType type)
        {
            return (type == ExecutionContextType.Agnostic);
        }

        public static bool CanRunOnClient(this ExecutionContextType type)
        {
            return (type == ExecutionContextType.Agnostic) || (type == ExecutionContextType.Client);
        }
    }
}
