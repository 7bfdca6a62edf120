namespace LicenseManager
{
    /// <summary>
    /// Interface for all calls to the host application through this 
    /// library.
    /// </summary>
    public interface ILicenseHostApplication
    {
        /// <summary>
        /// Notify the host to go through a processes to allow the user to 
        /// save anything the needs to be saved, like banking their temporary
        /// trial license.
        /// </summary>
        /// <returns></returns>
        bool PromptToSaveProgress();
    }
}
