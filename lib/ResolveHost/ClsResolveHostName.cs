using System;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;

namespace ASM970.Lib.ResolveHost
{
    /// <summary>
    /// Resolves a host name to an address within a time limit.
    /// </summary>
    public class ClsResolveHostName
    {
        /// <summary>
        /// True with the address, IPv4 first, in resolvedIP. False, with resolvedIP untouched, for an
        /// empty name, a name that does not resolve, or one that takes longer than timeoutMs.
        /// </summary>
        public bool ResolveHostName(string host, int timeoutMs, ref string resolvedIP)
        {
            if (String.IsNullOrEmpty(host)) return false;

            IPAddress[] addresses;
            try
            {
                Task<IPAddress[]> lookup = Dns.GetHostAddressesAsync(host);
                if (!lookup.Wait(timeoutMs)) return false;
                addresses = lookup.Result;
            }
            catch (Exception)
            {
                return false;
            }
            if (addresses.Length == 0) return false;

            IPAddress found = Array.Find(addresses, a => a.AddressFamily == AddressFamily.InterNetwork) ?? addresses[0];
            resolvedIP = found.ToString();
            return true;
        }
    }
}
