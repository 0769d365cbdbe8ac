/*
 * Gives access to the process-wide HttpRuntime cache, first constructing a single HttpRuntime
 * instance under a lock on the Program type.
 */
using System.Web;

namespace GARLADOR.Cache
{
    internal static class Program
    {
        /// <summary>
        /// Only ever tested for null, to record that construction has happened.
        /// </summary>
        private static HttpRuntime _httpRuntime = null;
        public static System.Web.Caching.Cache Cache
        {
            get
            {
                EnsureHttpRuntime();
                return HttpRuntime.Cache;
            }
        }
        private static void EnsureHttpRuntime()
        {
            if (null == _httpRuntime)
            {
                try
                {
                    System.Threading.Monitor.Enter(typeof(Program));
                    // Rechecked inside the lock so that two threads passing the outer check
                    // together cannot each create an instance.
                    if (null == _httpRuntime)
                    {
                        _httpRuntime = new HttpRuntime();
                    }
                }
                finally
                {
                    System.Threading.Monitor.Exit(typeof(Program));
                }
            }
        }
    }
}
