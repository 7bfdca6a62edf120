using System.Drawing;

namespace LicenseManager.Properties
{
    /// <summary>
    /// Resources of the license screens. The bitmaps are blank placeholders.
    /// </summary>
    internal static class Resources
    {
        internal static string ManageLicenses
        {
            get { return "&Manage Licenses..."; }
        }

        internal static Bitmap shild_uac
        {
            get { return new Bitmap(16, 16); }
        }

        internal static Bitmap sign_warning_32
        {
            get { return new Bitmap(32, 32); }
        }
    }
}
