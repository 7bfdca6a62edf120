/*
 * Holds three fixed message texts as read-only properties, each returning a string literal; none
 * is looked up by culture or from a resource file, so every read gives the same English text.
 */
namespace Velroren.Welnenex.LicenseServiceManager.Properties
{
    /// <summary>
    /// Message texts of the license request form.
    /// </summary>
    internal static class Resources
    {
        internal static string MessageBox_Title_Error
        {
            get { return "Error"; }
        }

        internal static string MessageBox_Content_NoSerialNumber
        {
            get { return "No serial number is stored for this product. The request is made without one."; }
        }

        internal static string MessageBox_Content_FailedToSendLicenseRequest
        {
            get { return "The license request could not be handed to the mail program. Create the request file and send it to technical support."; }
        }
    }
}
