/*
 * Shared monitor that keeps the history and recover-count device exchanges from interleaving.
 */
namespace QualeNor.Service.EJX910.Model.Operations
{
    public static class OperationLockObject
    {
        public static object LockObject = new object();
    }
}
