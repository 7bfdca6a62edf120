namespace LicenseManager.Resources
{
    /// <summary>
    /// Messages that LicManager leaves in ExpMsg.
    /// </summary>
    internal static class LicManagerRes
    {
        /// <summary>No license key is installed.</summary>
        internal static string LME0001 { get { return "No license key was found for this product."; } }
        /// <summary>The installed key is not valid.</summary>
        internal static string LME0002 { get { return "The license key is not valid."; } }
        /// <summary>The key is a paid license, which does not expire.</summary>
        internal static string LEM0003 { get { return "This is a paid license; it does not expire."; } }
        /// <summary>The trial has run out.</summary>
        internal static string LEM0004 { get { return "The trial license has expired."; } }
        /// <summary>The license was not activated within its grace period.</summary>
        internal static string LME0005 { get { return "The activation grace period is over. Please activate your license."; } }
    }
}
