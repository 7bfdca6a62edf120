namespace LicenseManager.Test
{
    /// <summary>
    /// Enumeration that holds the test results.
    /// </summary>
    public enum TestResult
    {
        /// <summary>
        /// Implicit values follow declaration order: Pass 0, PassWithWarning 1, Fail 2.
        /// </summary>
        Pass,
        PassWithWarning,
        Fail
    }
}
