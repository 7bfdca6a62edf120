/*
 * Stateless helpers for licensing: trimming trailing zero bytes, parsing and formatting
 * major.minor versions, normalizing product names, and deciding rehost and expiry outcomes. Each
 * method works only on its arguments, so they can be called in any order. A rehost check feeds
 * RemainingRehosts into EvaluateRehostRelease, while ClassifyExpiration maps a day count onto an
 * ExpirationReportType bucket.
 */
using System;
using System.IO.Compression;
using System.ServiceProcess;
using System.Security.Cryptography.X509Certificates;

namespace LicenseManager
{
    /// <summary>
    /// Internal helper methods for licensing. Do not call directly.
    /// </summary>
    internal static class LicenseControllerInternals
    {
        /// <summary>
        /// Copies the input up to its last nonzero byte, so {5,7,0,0} gives {5,7} and an all-zero
        /// array gives an empty one; input of length 0 or 1 always yields an empty array, even a
        /// single nonzero byte.
        /// </summary>
        internal static byte[] TrimBytes(byte[] input)
        {
            var res = new byte[0];
            if (input.Length > 1)
            {
                var end = input.Length - 1;
                while (end >= 0 && input[end] == 0)
                    end--;

                res = new byte[end + 1];
                for (var i = 0; i < end + 1; i++)
                    res[i] = input[i];
            }

            return res;
        }

        internal static void ParseVersion(
            string version,
            out int majorVersion,
            out int minorVersion)
        {
            // Empty parts are dropped, so "2..5" parses as 2 and 5; fewer than two parts throws
            // IndexOutOfRangeException, extra parts such as "1.2.3" are ignored, and non-numeric
            // parts throw FormatException.
            var tokens = version.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries);
            majorVersion = Convert.ToInt32(tokens[0]);
            minorVersion = Convert.ToInt32(tokens[1]);
        }

        internal static string NormalizeProductName(string licenseName)
        {
            // Removes only space characters, not tabs, and lowercases with the current culture, so
            // "My Product" becomes "myproduct".
            return licenseName.Replace(" ", "").ToLower();
        }

        internal static string FormatVersion(int majorVersion, int minorVersion)
        {
            return string.Format("{0}.{1}", majorVersion, minorVersion);
        }

        internal static int RemainingRehosts(int rehostCount, int revokeCount)
        {
            // Goes negative when revocations exceed the allowance, e.g. 2 - 3 = -1.
            return rehostCount - revokeCount;
        }

        internal enum RehostReleaseDecision
        {
            Allow,
            BlockNoConnection,
            BlockLimitReached
        }

        /// <summary>
        /// The connection check runs first, so a product not validated is reported as
        /// BlockNoConnection even when no rehosts remain; only exactly zero counts as the limit, so
        /// a negative remaining count falls through to Allow.
        /// </summary>
        internal static RehostReleaseDecision EvaluateRehostRelease(
            bool validatedAgainstActivationPro,
            int rehostsRemaining)
        {
            if (!validatedAgainstActivationPro)
                return RehostReleaseDecision.BlockNoConnection;

            if (rehostsRemaining == 0)
                return RehostReleaseDecision.BlockLimitReached;

            return RehostReleaseDecision.Allow;
        }

        internal static bool IsRehostEligible(int licenseType)
        {
            return licenseType == 1
                || licenseType == 5
                || licenseType == 3
                || licenseType == 7;
        }

        internal static ExpirationReportType ClassifyExpiration(int daysOfExp)
        {
            // Each nested test narrows the range, so the result is the smallest threshold at or
            // above the count: 10 passes 14 but fails 7 and returns TwoWeeks, zero or negative
            // returns Expired, and 91 returns NotExpiration.
            if (daysOfExp <= 90)
            {
                if (daysOfExp <= 60)
                {
                    if (daysOfExp <= 30)
                    {
                        if (daysOfExp <= 14)
                        {
                            if (daysOfExp <= 7)
                            {
                                if (daysOfExp <= 3)
                                {
                                    if (daysOfExp <= 2)
                                    {
                                        if (daysOfExp <= 1)
                                        {
                                            if (daysOfExp <= 0)
                                                return ExpirationReportType.Expired;
                                            return ExpirationReportType.OneDay;
                                        }
                                        return ExpirationReportType.TwoDays;
                                    }
                                    return ExpirationReportType.ThreeDays;
                                }
                                return ExpirationReportType.Oneweek;
                            }
                            return ExpirationReportType.TwoWeeks;
                        }
                        return ExpirationReportType.OneMonth;
                    }
                    return ExpirationReportType.TwoMonthes;
                }
                return ExpirationReportType.ThreeMonthes;
            }
            return ExpirationReportType.NotExpiration;
        }
    }
}
