/*
 * The host settings that the asset server's services share: this machine's host name.
 */
using System.Net;

namespace Jallavik.WindowsServices.Common
{
    public class ServiceConfiguration
    {
        private ServiceConfiguration()
        {
        }

        public static string GetHostName()
        {
            return Dns.GetHostName();
        }
    }
}
