/*
 * Builds the text of a license request. CustomerInfo and MachineInformation hold plain fields.
 * LicenseRequest joins the product, customer and license type with machine text gathered through
 * AddMachineInformation or AddFullMachineInfo. Its ToString renders the whole request, with the
 * machine blocks last, in the order they were added.
 */
using System;
using System.Text;

namespace LicenseManager
{
    /// <summary>
    /// The customer's details that a license request carries.
    /// </summary>
    public class CustomerInfo
    {
        /// <summary>
        /// Customer fields start empty, so an unfilled request prints each label with nothing after
        /// it.
        /// </summary>
        public string FirstName { get; set; } = string.Empty;
        public string LastName { get; set; } = string.Empty;
        public string CustomerName { get; set; } = string.Empty;
        public string EmailAddress { get; set; } = string.Empty;
        public string FirstContactNumber { get; set; } = string.Empty;
        public string Address { get; set; } = string.Empty;
    }

    /// <summary>
    /// Identifies the computer a license is requested for.
    /// </summary>
    public class MachineInformation
    {
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string OperatingSystem { get; set; }
        /// <summary>IP and Ethernet addresses, separated by spaces.</summary>
        public string NetworkAddresses { get; set; }
        /// <summary>The license manager's id of this computer; null when it gives none.</summary>
        public string HostId { get; set; }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Host name: " + HostName);
            sb.AppendLine("User name: " + UserName);
            sb.AppendLine("Operating system: " + OperatingSystem);
            sb.AppendLine("Network addresses: " + NetworkAddresses);
            // The host id line is left out when the id is null or empty, so such a machine renders
            // as four lines.
            if (!string.IsNullOrEmpty(HostId))
                sb.AppendLine("Host id: " + HostId);
            return sb.ToString();
        }
    }

    /// <summary>
    /// A request for a license: the product, the customer and the computer.
    /// </summary>
    public class LicenseRequest
    {
        /// <summary>
        /// Read-only and created with the request, so callers fill its properties instead of
        /// replacing it.
        /// </summary>
        public CustomerInfo CustomerInfo { get; } = new CustomerInfo();
        public string ProductName { get; set; }
        public string ProductVersion { get; set; }
        public Version FullVersionInfo { get; set; }
        public string SerialNumber { get; set; }
        public bool StandAlone { get; set; } = true;
        public int LicenseCount { get; set; } = 1;
        public bool RoamingLicense { get; set; }
        /// <summary>
        /// Starts empty so that += and the Contains check work before any machine is added.
        /// </summary>
        public string StringOfMachineInformation { get; set; } = string.Empty;

        public void AddMachineInformation(MachineInformation info)
        {
            // Null is ignored; any other call appends one more block, even one identical to a
            // block already there.
            if (info != null)
                StringOfMachineInformation += info.ToString();
        }

        /// <summary>Adds the information unless the text already holds it.</summary>
        public void AddFullMachineInfo(MachineInformation info)
        {
            // The duplicate test compares the whole rendered block, so the same host with changed
            // addresses counts as new and is appended.
            if (info != null && !StringOfMachineInformation.Contains(info.ToString()))
                AddMachineInformation(info);
        }

        public override string ToString()
        {
            var sb = new StringBuilder();
            sb.AppendLine("Product: " + ProductName + " " + ProductVersion);
            sb.AppendLine("Serial number: " + SerialNumber);
            sb.AppendLine("Customer: " + CustomerInfo.FirstName + " " + CustomerInfo.LastName + ", " + CustomerInfo.CustomerName);
            sb.AppendLine("E-mail: " + CustomerInfo.EmailAddress + "  Phone: " + CustomerInfo.FirstContactNumber);
            // A stand-alone license ignores count and roaming; otherwise, LicenseCount 5 with
            // RoamingLicense gives "Team license for 5 users, roaming".
            sb.AppendLine(StandAlone ? "Stand-alone license" : "Team license for " + LicenseCount + " users" + (RoamingLicense ? ", roaming" : ""));
            // Append rather than AppendLine, because each machine block already ends with a
            // newline.
            sb.Append(StringOfMachineInformation);
            return sb.ToString();
        }
    }
}
