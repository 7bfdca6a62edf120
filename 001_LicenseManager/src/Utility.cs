using System;
using System.Diagnostics;
using System.IO;
using System.Net.Mail;

namespace LicenseManager
{
    /// <summary>
    /// Folders of the product's data and the support e-mails with the license log.
    /// </summary>
    public static class Utility
    {
        /// <summary>
        /// The vendor folder under which each product keeps its data.
        /// </summary>
        internal const string VendorFolder = "Example Vendor";

        /// <summary>
        /// The current user's folder for this product's data, created when missing. Before a host
        /// names its product the folder is the library's own.
        /// </summary>
        public static string CurrentUserProductDataPath
        {
            get
            {
                string product = RLMLicenseController.Instance.Product;
                string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), VendorFolder,
                    string.IsNullOrEmpty(product) ? "LicenseManager" : product);
                Directory.CreateDirectory(path);
                return path;
            }
        }

        /// <summary>
        /// The license log that LocalFileLogger writes.
        /// </summary>
        public static string LogFilePath
        {
            get { return new LocalFileLogger().LogFilePath; }
        }

        /// <summary>
        /// Composes a support e-mail about a failed activation, with the license log and the
        /// license file (when given) attached, and hands it to the mail program.
        /// </summary>
        public static bool EmailLicenseActivationErrorLog(LicenseRequest request, string licenseFilePath, int tries)
        {
            string body = "License activation failed." + Environment.NewLine;
            if (request != null)
                body += request.ToString();
            return SendSupportMail("License activation problem: " + request?.ProductName, body, licenseFilePath, tries);
        }

        /// <summary>
        /// Composes a support e-mail about a failed license release, with the license log and the
        /// license file attached, and hands it to the mail program.
        /// </summary>
        public static bool EmailLicenseReleaseErrorLog(string product, string serialNumber, string licenseFilePath, int tries)
        {
            string body = "License release failed." + Environment.NewLine + "Product: " + product + Environment.NewLine + "Serial number: " + serialNumber;
            return SendSupportMail("License release problem: " + product, body, licenseFilePath, tries);
        }

        /// <summary>
        /// Writes the message as an .eml file and opens it with the program the machine has for
        /// mail, trying up to the given number of times; true when the mail program took it.
        /// </summary>
        public static bool SendSupportMail(string subject, string body, string licenseFilePath, int tries)
        {
            string folder = Path.Combine(Path.GetTempPath(), "LicenseSupportMail" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(folder);
            using (var message = new MailMessage("user@localhost", AppStrings.appEMail, subject, body))
            {
                foreach (string file in new[] { LogFilePath, licenseFilePath })
                {
                    if (!string.IsNullOrEmpty(file) && File.Exists(file))
                        message.Attachments.Add(new Attachment(file));
                }
                message.Headers.Add("X-Unsent", "1");
                using (var client = new SmtpClient { DeliveryMethod = SmtpDeliveryMethod.SpecifiedPickupDirectory, PickupDirectoryLocation = folder })
                    client.Send(message);
                message.Attachments.Dispose();
            }

            string eml = Directory.GetFiles(folder, "*.eml")[0];
            for (int i = 0; i < Math.Max(1, tries); i++)
            {
                try
                {
                    Process.Start(eml);
                    return true;
                }
                catch (Exception ex)
                {
                    EventLogger.LogErrorMessage(ex);
                }
            }
            return false;
        }
    }
}
