using System;

namespace LicenseManager
{
    /// <summary>
    /// Interface for logging calls.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Simple text log.
        /// </summary>
        /// <param name="message"></param>
        void LogMessage(string message);

        /// <summary>
        /// Log an exception to the log.
        /// </summary>
        /// <param name="e"></param>
        void LogErrorMessage(Exception e);
    }
}
