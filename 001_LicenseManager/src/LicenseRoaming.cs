using System;

namespace LicenseManager
{
    /// <summary>
    /// The roaming setting of the license manager client: the number of days a license is checked
    /// out to this computer, read by the client from the RLM_ROAM environment variable. "-1" returns
    /// a roaming license early.
    /// </summary>
    public class LicenseRoaming
    {
        public const string RoamVariable = "RLM_ROAM";
        private static LicenseRoaming s_instance;

        public static LicenseRoaming Instance()
        {
            return s_instance ?? (s_instance = new LicenseRoaming());
        }

        /// <summary>
        /// The most days the license may roam; the controller sets it from the checked-out license.
        /// </summary>
        public int MaxRoamingTime { get; set; } = 30;

        /// <summary>
        /// Days until the checked-out license expires; 0 when it does not expire or none is checked out.
        /// </summary>
        public int ExpirationDays { get; set; }

        /// <summary>
        /// The stored roaming days, from this process first and then the user's environment; null
        /// when not set.
        /// </summary>
        public string ReadEnvironmentValue()
        {
            string value = Environment.GetEnvironmentVariable(RoamVariable);
            if (value == null)
            {
                try { value = Environment.GetEnvironmentVariable(RoamVariable, EnvironmentVariableTarget.User); }
                catch (Exception) { }
            }
            return value;
        }

        /// <summary>
        /// Stores the roaming days for this process and, where the system keeps them, for the user.
        /// Only a whole number from -1 to MaxRoamingTime is taken.
        /// </summary>
        public bool SetEnvironmentValue(string value)
        {
            if (!int.TryParse(value, out int days) || days < -1 || days > MaxRoamingTime)
                return false;

            Environment.SetEnvironmentVariable(RoamVariable, value);
            try
            {
                Environment.SetEnvironmentVariable(RoamVariable, value, EnvironmentVariableTarget.User);
            }
            catch (Exception ex)
            {
                EventLogger.LogErrorMessage(ex);
            }
            return true;
        }
    }
}
