namespace LicenseManager
{
    /// <summary>
    /// The license state that the older license-service wizard reads; RLMLicenseController
    /// implements it.
    /// </summary>
    public interface IRLMLicenseService
    {
        bool DemoActivationFileExisted { get; }
        bool NoProductDefinition { get; }
        bool IsLicenseDemo { get; }
        bool DoesDemoExpire { get; }
        bool DoesLicenseExpire { get; }
        bool IsRequestedVersionSupported { get; }
        /// <summary>Why the last check-out was refused.</summary>
        string GetErrorString { get; }
        /// <summary>Days left in the trial.</summary>
        int ExpiredDays { get; }
    }
}
