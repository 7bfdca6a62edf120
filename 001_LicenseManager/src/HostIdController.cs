using System;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace LicenseManager
{
    /// <summary>
    /// The ids of this computer, of the kinds that the license manager's rlmhostid command names.
    /// </summary>
    public class HostIdController
    {
        private static HostIdController s_instance;

        public static HostIdController Instance()
        {
            return s_instance ?? (s_instance = new HostIdController());
        }

        /// <summary>
        /// This computer's id of the given kind (addresses separated by spaces); null for a
        /// hardware key, which this computer does not have.
        /// </summary>
        public string GetHostId(RLMHostIDParameters kind)
        {
            var up = NetworkInterface.GetAllNetworkInterfaces()
                .Where(n => n.OperationalStatus == OperationalStatus.Up && n.NetworkInterfaceType != NetworkInterfaceType.Loopback);
            switch (kind)
            {
                case RLMHostIDParameters.ip:
                case RLMHostIDParameters.internet:
                    return string.Join(" ", up.SelectMany(n => n.GetIPProperties().UnicastAddresses)
                        .Where(a => a.Address.AddressFamily == AddressFamily.InterNetwork).Select(a => a.Address.ToString()));
                case RLMHostIDParameters.ether:
                    return string.Join(" ", up.Select(n => n.GetPhysicalAddress().ToString().ToLowerInvariant()).Where(a => a.Length > 0));
                case RLMHostIDParameters.host:
                    return Dns.GetHostName();
                case RLMHostIDParameters.user:
                    return Environment.UserName;
                default:
                    return null;
            }
        }

        /// <summary>
        /// Host name, user, operating system and the network addresses (IP and Ethernet) of this
        /// computer.
        /// </summary>
        public MachineInformation GetWholeMachineInfo()
        {
            return new MachineInformation
            {
                HostName = GetHostId(RLMHostIDParameters.host),
                UserName = GetHostId(RLMHostIDParameters.user),
                OperatingSystem = Environment.OSVersion.ToString(),
                NetworkAddresses = (GetHostId(RLMHostIDParameters.ip) + " " + GetHostId(RLMHostIDParameters.ether)).Trim(),
            };
        }
    }
}
