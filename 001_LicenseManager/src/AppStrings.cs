/*
 * Fixed texts of the license menu and messages, and the contact details that other license screens
 * insert into their messages or open from the Help item.
 */
namespace LicenseManager
{
    /// <summary>
    /// Texts and contact addresses that the license screens show. The addresses are settings that
    /// a link opens; nothing calls them.
    /// </summary>
    public static class AppStrings
    {
        /// <summary>
        /// In each menu text the ampersand marks the following letter as the item's keyboard access
        /// key, so this item shows as License with an underlined L.
        /// </summary>
        public const string appMsgLicenseMenuItem = "&License";
        public const string appMsgLicenseActivateMenuItem = "&Activate License...";
        public const string appMsgLicenseShareMenuItem = "&Share License...";
        public const string appMsgLicenseReleaseMenuItem = "&Release License...";
        public const string appMsgLicensingHelpMenuItem = "Licensing &Help";
        public const string appMsgSetRoamingMenuItem = "Check &Out License (Roaming)...";
        public const string appMsgSetRoamingCheckinMenuItem = "Check &In Roaming License";
        /// <summary>
        /// The {0} placeholder is filled through string.Format before the text is shown.
        /// </summary>
        public const string appMsgRoamingLicenseWarning2 = "While the {0} license is checked out to this computer, it cannot be used by other computers.";
        public const string appMsgLicenseReleased = "Your license has been released.";
        public const string appMsgToExit = "The application will now close.";
        public const string WHPhone = "Phone: +1 (555) 010-0100";
        /// <summary>
        /// FormFeaturesMessages and the controller's blocked-release message put this into their
        /// text.
        /// </summary>
        public const string appEMail = "sales@vendor.example";
        public const string WHURL = "https://www.vendor.example";
        public const string appWebDistributor = "https://www.vendor.example/distributors";
        public const string BuyNowURL = "https://www.vendor.example/buy";
    }
}
