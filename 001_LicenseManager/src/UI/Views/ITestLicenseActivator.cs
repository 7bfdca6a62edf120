namespace LicenseManager.UI.Views
{
    /// <summary>
    /// An interface to allow for a test activation by the host
    /// </summary>
    public interface ITestLicenseActivator
    {
        void ActivateTestLicense(bool activateOffline);
    }
}
