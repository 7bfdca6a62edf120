using System;

namespace LicenseManager
{
    public static class UtilXmlPersist
    {
        /// <summary>
        /// The folder the application runs from.
        /// </summary>
        public static string GetAppPath()
        {
            return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\', '/');
        }
    }
}
