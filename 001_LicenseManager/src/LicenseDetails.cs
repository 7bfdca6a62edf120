using System;

namespace LicenseManager
{
    /// <summary>
    /// Represents license information.
    /// </summary>
    public class LicenseDetails
    {
        /// <summary>
        /// Gets or sets the product's name.
        /// </summary>
        public string ProductName { get; set; }
        /// <summary>
        /// Gets or sets the license key.
        /// </summary>
        public string ActivationKey { get; set; }
        /// <summary>
        /// Gets or sets the serial number.
        /// </summary>
        public string SerialNumber { get; set; }
        /// <summary>
        /// Gets or sets allowed rehosts count.
        /// </summary>
        /// <remarks>
        /// This value reflects the licensed number of times that a licensed machine can be rehosted. It does not
        /// account for the revocations (<see cref="RevokeCount"/>) that have been performed.
        /// <p/>
        /// When licenses are consumed, generally the remaining number of rehosts is <c>(RehostCount - RevokeCount)</c>.
        /// </remarks>
        public int RehostCount { get; set; }
        /// <summary>
        /// Gets or sets number of rehost revokes has been performed for this license.
        /// </summary>
        public int RevokeCount { get; set; }
        /// <summary>
        /// Gets or sets fulfill count for this license.
        /// </summary>
        public int FulfillCount { get; set; }
        /// <summary>
        /// Gets or sets number of days before the license expires.
        /// </summary>
        public int DaysUntilExpiration { get; set; }
        /// <summary>
        /// Gets or sets whether license is a team license.
        /// </summary>
        public bool IsTeam { get; set; }
        /// <summary>
        /// Gets or sets whether license is a dongle.
        /// </summary>
        public bool IsDongle { get; set; }
        /// <summary>
        /// Gets or sets machine identifier.
        /// </summary>
        public string HostId { get; set; }
        /// <summary>
        /// Gets or sets validation status.
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// Gets or sets the message describing the license status.
        /// </summary>
        public string Message { get; set; }
        /// <summary>
        /// Gets or sets whether given license is demo product and not a fully purchased license.
        /// </summary>
        public bool IsDemo { get; set; }
        /// <summary>
        /// Gets or sets whether given product has been validated against the ActivationPro server where the
        /// information for rehosting is stored.
        /// </summary>
        public bool ValidatedAgainstActivationPro { get; set; }
        /// <summary>
        /// Gets whether the license status is valid.
        /// </summary>
        public bool IsValid => Status == 0;
        /// <summary>
        /// Gets whether the license has specific expiration date.
        /// </summary>
        public bool HasExpiryDate => DaysUntilExpiration > 0;
        /// <summary>
        /// Gets license expiration date.
        /// </summary>
        public DateTime ExpiryDate => HasExpiryDate
            ? DateTime.Today.AddDays(DaysUntilExpiration)
            : DateTime.MaxValue;
        /// <summary>
        /// Gets or sets license options.
        /// </summary>
        public string Options { get; set; } = string.Empty;
    }

    /// <summary>
    /// Defines license expiration type.
    /// </summary>
    /// <remarks>
    /// License expiration type defines the time duration before license expires.
    /// </remarks>
    public enum ExpirationReportType
    {
        /// <summary>
        /// License has already expired.
        /// </summary>
        Expired,
        /// <summary>
        /// License expires in one day.
        /// </summary>
        OneDay,
        /// <summary>
        /// License expires in two days.
        /// </summary>
        TwoDays,
        /// <summary>
        /// License expires in three days.
        /// </summary>
        ThreeDays,
        /// <summary>
        /// license expires in a week.
        /// </summary>
        Oneweek,
        /// <summary>
        /// License expires in 2 weeks.
        /// </summary>
        TwoWeeks,
        /// <summary>
        /// License expires in 1 month.
        /// </summary>
        OneMonth,
        /// <summary>
        /// License expires in 2 months.
        /// </summary>
        TwoMonthes,
        /// <summary>
        /// License expires in 3 months.
        /// </summary>
        ThreeMonthes,
        /// <summary>
        /// License will not expire anytime soon.
        /// </summary>
        NotExpiration
    }
}
