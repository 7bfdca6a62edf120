/*
 * Translates product identifiers in three directions: short uppercase codes to license names,
 * short codes to display names, and license names to sales-page slugs. Several short codes share
 * one license name, because edition variants collapse to a base license name. The two short-code
 * lookups uppercase their input and throw ArgumentException for an unknown code. The sale-page
 * lookup compares exactly and returns an empty string when nothing matches.
 */
using System;

namespace LicenseManager
{
    public class ProductMap
    {
        /// <summary>
        /// Short codes are stored in uppercase, and the short-code lookups uppercase their input,
        /// so callers may pass any case.
        /// </summary>
        public const string AQTST = "AQTST";
        public const string AQTSTP = "AQTSTP";
        public const string AQCHM = "AQCHM";
        public const string HGA = "HGA";
        public const string HGAP = "HGAP";
        public const string VMOD = "VMOD";
        public const string VMP993G = "VMP993G";
        public const string VMPST3 = "VMPST3";
        public const string VMD99 = "VMD99";
        public const string VMP993 = "VMP993";
        public const string VMODSWT = "VMODSWT";
        public const string VMPREPLUS = "VMPREPLUS";
        public const string VMF = "VMF";
        public const string VMFPRO = "VMFPRO";
        public const string VMFPRE = "VMFPRE";
        public const string VMPREPRO = "VMPREPRO";
        public const string HGB = "HGB";
        public const string VMOD99S = "VMOD99S";
        public const string TLMCT = "TLMCT"; //test license manager client
        public const string WHTB = "WHTB";
        public const string WHTBP = "WHTBP";
        public const string WHTBX = "WHTBX";
        public const string WHTBU = "WHTBU";

        /// <summary>
        /// License names are lowercase with no spaces, and GetProductSalePage matches them
        /// case-sensitively.
        /// </summary>
        public const string AquiferTest = "aquifertest";
        public const string AquiferTestPro = "aquifertestpro";
        public const string AquaChem = "aquachem";
        public const string HydroGeoAnalyst = "hydrogeoanalyst";
        public const string HydroGeoAnalystPlus = "hydrogeoanalystplus";
        public const string VisualMODFLOW = "visualmodflow";
        public const string VisualMODFLOWPremium = "visualmodflowpremium";
        public const string VisualMODFLOWPremiumPlus = "visualmodflowpremiumplus";
        public const string VisualMODFLOWPro = "visualmodflowpro";
        public const string VisualMODFLOW99 = "visualmodflow99";
        public const string VisualMODFLOWPro99 = "visualmodflowpro99";
        public const string VisualMODFLOWS = "visualmodflows";
        public const string HydroGeoBuilder = "hydrogeobuilder";
        public const string VisualModflowStandard99 = "visualmodflowstandard99";
        public const string TestBed = "testbed"; //WHTB
        public const string TestBedPro = "testbedpro"; //WHTBP
        public const string TestBedPremium = "testbedpremium"; //WHTBX
        public const string TestBedUltimate = "testbedultimate"; //WHTBU

        public const string LicenseTestClient = "licenseclient"; //test license manager client

        /// <summary>
        /// The blank line inside the case list does not end the fall-through, so all eleven codes
        /// from VMOD through VMPREPLUS return VisualMODFLOW. For example, "tlmct" uppercases to
        /// TLMCT and returns "licenseclient", and all four WHTB codes return TestBed.
        /// </summary>
        public static string GetLicenseNameFromShortName(string shortName)
        {
            switch (shortName.ToUpper())
            {
                case AQTST:
                case AQTSTP:
                    return AquiferTest;
                case AQCHM:
                    return AquaChem;
                case HGA:
                case HGAP:
                    return HydroGeoAnalyst;
                case VMOD:
                case VMF:
                case VMP993G:
                case VMFPRE:
                case VMPREPRO:

                case VMPST3:
                case VMFPRO:
                case VMD99:
                case VMP993:
                case VMODSWT:
                case VMPREPLUS:
                    return VisualMODFLOW;
                case HGB:
                    return HydroGeoBuilder;
                case VMOD99S:
                    return VisualModflowStandard99;
                case TLMCT:
                    return LicenseTestClient;
                case WHTB:
                case WHTBP:
                case WHTBX:
                case WHTBU:
                    return TestBed;
                default:
                    throw new ArgumentException("Unknown product short name: " + shortName);
            }
        }

        /// <summary>
        /// Removes spaces but does not change case, so "License Client" becomes "LicenseClient" and
        /// not the lowercase constant. Only one name, compared case-insensitively after space
        /// removal, is remapped, to VisualMODFLOW.
        /// </summary>
        public static string GetLicenseNameFromProductName(string productName)
        {
            string licenseName = productName.Replace(" ", "");

            if (licenseName.ToUpper() == "VISUALMODFLOWFLEX")
            {
                return VisualMODFLOW;
            }

            return licenseName;
        }

        /// <summary>
        /// Returns a display name with spaces. VMPREPRO has no case here, so it reaches the default
        /// and throws, even though GetLicenseNameFromShortName accepts it.
        /// </summary>
        public static string GetProductName(string shortName)
        {
            switch (shortName.ToUpper())
            {
                case AQTST:
                    return "AquiferTest";
                case AQTSTP:
                    return "AquiferTest Pro";
                case AQCHM:
                    return "AquaChem";
                case HGA:
                    return "Hydro GeoAnalyst";
                case HGAP:
                    return "Hydro GeoAnalyst Plus";
                case VMOD:
                case VMF:
                    return "Visual MODFLOW Flex";
                case VMP993G:
                case VMFPRE:
                    return "Visual MODFLOW Flex Premium";
                case VMPREPLUS:
                    return "Visual MODFLOW Flex Premium Plus";
                case VMPST3:
                case VMFPRO:
                    return "Visual MODFLOW Flex Pro";
                case VMD99:
                    return "Visual MODFLOW";
                case VMP993:
                    return "Visual MODFLOW Pro";
                case VMODSWT:
                    return "Visual MODFLOW S";
                case HGB:
                    return "Hydro GeoBuilder";
                case VMOD99S:
                    return "Visual MODFLOW";
                case TLMCT:
                    return "License Client Test";
                case WHTB:
                    return "TestBed";
                case WHTBP:
                    return "TestBed Pro";
                case WHTBX:
                    return "TestBed Premium";
                case WHTBU:
                    return "TestBed Ultimate";
                default:
                    // The unknown code is logged and then thrown with the same message text.
                    EventLogger.LogMessage("Unknown product short name: " + shortName);
                    throw new ArgumentException("Unknown product short name: " + shortName);
            }
        }

        /// <summary>
        /// Expects the lowercase license-name constants. Some names map to themselves and others to
        /// hyphenated slugs; any unlisted name, including the TestBed names, gives an empty string.
        /// </summary>
        public static string GetProductSalePage(string licenseName)
        {
            switch (licenseName)
            {
                case ProductMap.AquiferTest:
                case ProductMap.AquiferTestPro:
                    return ProductMap.AquiferTest;
                case ProductMap.AquaChem:
                    return ProductMap.AquaChem;
                case ProductMap.HydroGeoAnalyst:
                case ProductMap.HydroGeoAnalystPlus:
                    return "hydro-geoanalyst";
                case ProductMap.VisualMODFLOW:
                case ProductMap.VisualMODFLOWPro:
                case ProductMap.VisualMODFLOWPremium:
                case ProductMap.VisualMODFLOWPremiumPlus:
                case ProductMap.VisualMODFLOW99:
                case ProductMap.VisualModflowStandard99:
                // A literal that no ProductMap constant holds, matching the output of
                // GetLicenseNameFromProductName for that product once it is lowercased.
                case "visualmodflowflex":
                    return "visual-modflow-flex";
                default:
                    return string.Empty;
            }
        }

    }
}
