// Stand-in for CIGetMAC: GetMacClass.GetMACAddress(host, storedKey, remote). 006 builds its licence site key
// from the answer: the MAC addresses of the host's network adapters, 12 hex digits each, joined by commas; an
// answer containing "error" makes it ask again with remote = true. This one reads this machine's adapters
// (loopback and tunnel adapters left out); the adapters of another machine cannot be read here, so for any other
// host it answers with an error text.
using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace CIGetMAC
{
    public class GetMacClass
    {
        /// <summary>
        /// The MAC addresses of the host's adapters, e.g. "00155D012A3B,0A0027000004"; a text containing "error" when
        /// they cannot be read. storedKey is not used here; remote asks for the host to be reached over the network,
        /// which for this machine gives the same adapters.
        /// </summary>
        public string GetMACAddress(string host, string storedKey, bool remote)
        {
            try
            {
                if (!IsThisMachine(host))
                    return "error: the network adapters of " + host + " cannot be read from this machine";
                var addresses = NetworkInterface.GetAllNetworkInterfaces()
                    .Where(n => n.NetworkInterfaceType != NetworkInterfaceType.Loopback && n.NetworkInterfaceType != NetworkInterfaceType.Tunnel)
                    .Select(n => n.GetPhysicalAddress().GetAddressBytes())
                    .Where(bytes => bytes.Length == 6 && bytes.Any(b => b != 0))
                    .Select(bytes => string.Concat(bytes.Select(b => b.ToString("X2"))))
                    .Distinct()
                    .ToList();
                if (addresses.Count == 0)
                    return "error: no network adapter with a MAC address found";
                return string.Join(",", addresses);
            }
            catch (Exception ex)
            {
                return "error: " + ex.Message;
            }
        }

        private static bool IsThisMachine(string host)
        {
            if (string.IsNullOrWhiteSpace(host))
                return true;
            host = host.Trim();
            if (string.Equals(host, Environment.MachineName, StringComparison.OrdinalIgnoreCase)
                || string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                || host == "." || string.Equals(host, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase))
                return true;
            IPAddress[] hostAddresses;
            try { hostAddresses = Dns.GetHostAddresses(host); }
            catch (Exception) { return false; }
            var local = NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses.Select(u => u.Address))
                .ToList();
            return hostAddresses.Any(a => IPAddress.IsLoopback(a) || local.Contains(a));
        }
    }
}
