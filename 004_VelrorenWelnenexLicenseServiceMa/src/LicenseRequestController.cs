using System.IO;
using System.Xml.Linq;

namespace LicenseManager
{
    /// <summary>
    /// Writes a license request as an XML file and sends it to technical support.
    /// </summary>
    public class LicenseRequestController
    {
        private static LicenseRequestController s_instance;
        private LicenseRequest m_lastRequest;

        public static LicenseRequestController Instance()
        {
            return s_instance ?? (s_instance = new LicenseRequestController());
        }

        /// <summary>The request file's name.</summary>
        public string FileName
        {
            get { return "licenseRequest.xml"; }
        }

        /// <summary>The request file in the application's folder, where the request form reads it.</summary>
        public string FullFileName
        {
            get { return Path.Combine(UtilXmlPersist.GetAppPath(), FileName); }
        }

        public void CreateLicenseRequest(LicenseRequest request)
        {
            CreateLicenseRequest(request, FullFileName);
        }

        /// <summary>
        /// Writes the customer, the product, the license wanted and the machine information.
        /// </summary>
        public void CreateLicenseRequest(LicenseRequest request, string fileName)
        {
            CustomerInfo c = request.CustomerInfo;
            new XDocument(new XElement("LicenseRequest",
                new XElement("Customer",
                    new XElement("FirstName", c.FirstName),
                    new XElement("LastName", c.LastName),
                    new XElement("Company", c.CustomerName),
                    new XElement("EmailAddress", c.EmailAddress),
                    new XElement("ContactNumber", c.FirstContactNumber),
                    new XElement("Address", c.Address)),
                new XElement("Product",
                    new XElement("Name", request.ProductName),
                    new XElement("Version", request.ProductVersion),
                    new XElement("FullVersion", request.FullVersionInfo),
                    new XElement("SerialNumber", request.SerialNumber)),
                new XElement("License",
                    new XElement("StandAlone", request.StandAlone),
                    request.StandAlone ? null : new XElement("LicenseCount", request.LicenseCount),
                    request.StandAlone ? null : new XElement("Roaming", request.RoamingLicense)),
                new XElement("MachineInformation", request.StringOfMachineInformation))).Save(fileName);
            m_lastRequest = request;
        }

        /// <summary>
        /// Hands the last request, with the request file attached, to the mail program as
        /// Utility does with its support e-mails; true when the mail program took it.
        /// </summary>
        public bool EmailLicenseRequest()
        {
            return Utility.SendSupportMail("License request: " + m_lastRequest.ProductName, m_lastRequest.ToString(), FullFileName, 1);
        }
    }
}
