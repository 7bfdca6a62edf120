namespace LicenseManager
{
    /// <summary>
    /// Define the commands that are availible.
    /// </summary>
    public enum RLMCommand
    {
        rlmhostid = 0
    }

    /// <summary>
    /// Define the options that can be used with the host id command.
    /// </summary>
    public enum RLMHostIDParameters
    {
        /// <summary>
        /// Values are set explicitly, so reordering or inserting members leaves existing numbers
        /// unchanged.
        /// </summary>
        ip = 0,
        ether = 1,
        internet = 2,
        host = 3,
        user = 4,
        rlmid1 = 5,
        rlmid2 = 6,
        rlmid3 = 7
    }
}
