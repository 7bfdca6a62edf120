/*
 * Appends timestamped lines to LicenseLogFile.txt in the current user's product data folder. The
 * file is opened and closed on each call, so nothing stays locked between writes.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace LicenseManager
{
    public class LocalFileLogger : ILogger
    {
        public void LogErrorMessage(Exception e)
        {
            // I/O failures are ignored so that logging cannot interrupt the caller.
            try
            {
                // Opens in append mode; the exception message appears twice, once after the
                // timestamp and once labelled.
                using (TextWriter tw = new StreamWriter(LogFilePath, true))
                {
                    tw.WriteLine($"{DateTime.Now}: {e.Message}");
                    tw.WriteLine("Message: " + e.Message);
                    tw.WriteLine("StackTrace: " + e.StackTrace);
                }
            }
            catch { }
            
        }

        public void LogMessage(string str)
        {
            try
            {
                using (TextWriter tw = new StreamWriter(LogFilePath, true))
                {
                    tw.WriteLine($"{DateTime.Now}: {str}");
                }
            }
            catch { }
            
        }

        public string LogFilePath
        {
            get
            {
                return Path.Combine(Utility.CurrentUserProductDataPath, "LicenseLogFile.txt");
            }
        }

        /// <summary>
        /// Opening with append set to false truncates the file. Unlike the logging methods, this
        /// method lets errors propagate.
        /// </summary>
        public void ClearLogFile()
        {
            using (TextWriter tw = new StreamWriter(LogFilePath, false))
                tw.Write("");
        }
    }
}
