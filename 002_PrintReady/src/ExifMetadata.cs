using System;
using System.Linq;
using System.Windows.Media.Imaging;
using System.Drawing;

namespace PrintReady
{
    /// <summary>
    /// Every getter returns DefaultValue when its tag or property is absent, so callers always get
    /// a display string.
    /// </summary>
    internal class ExifMetadata
    {
        private const string DefaultValue = "<Unknown>";

        // private enum to show values of metering mode
        private enum MeteringMode
        {
            /// <summary>
            /// Members must stay in this order with no explicit values, because GetMeteringMode
            /// uses the stored EXIF number as a position in this list: 0 is Unknown and 6 is
            /// Partial.
            /// </summary>
            Unknown,
            Average,
            CenterWeightedAverage,
            Spot,
            MultiSpot,
            Pattern,
            Partial
        }

        // check if meta data exists
        private static object GetMetaDataInfo(BitmapMetadata metadata, string query) {
            // Checking ContainsQuery first lets callers treat null as "tag absent" and test for it
            // before casting.
            if (metadata.ContainsQuery(query)) {
                return metadata.GetQuery(query);
            } else
                return null;
        }

        // method to convert rational values from exif (int2x2)
        private static string ExtractExifRational(ulong exifValue)
        {
            // the lower 32 bits hold the numerator and the upper 32 bits hold the denominator [2 in 1].
            // A zero denominator is how cameras store an unknown value.
            if ((exifValue >> 32) == 0)
                return DefaultValue;
            if ((int)(exifValue & 0xFFFFFFFF) / (int)((exifValue & 0xFFFFFFFF00000000) >> 32) * (int)((exifValue & 0xFFFFFFFF00000000) >> 32) == (int)(exifValue & 0xFFFFFFFF))
                return ((decimal)(exifValue & 0xFFFFFFFF) / (decimal)((exifValue & 0xFFFFFFFF00000000) >> 32)).ToString();
            else
                return ((decimal)(exifValue & 0xFFFFFFFF)).ToString() + "/" + ((decimal)((exifValue & 0xFFFFFFFF00000000) >> 32)).ToString();
        }


        // method to convert rational values from exif (int2x2)
        private static decimal ExtractExifDecimal(ulong exifValue)
        {
            // the lower 32 bits hold the numerator and the upper 32 bits hold the denominator [2 in 1].
                return ((decimal)(exifValue & 0xFFFFFFFF) / (decimal)((exifValue & 0xFFFFFFFF00000000) >> 32));
        }

        // get the manufacturer
        public static string GetManufacturer(BitmapMetadata metaData) {
            if (!string.IsNullOrEmpty(metaData.CameraManufacturer)) {
                return metaData.CameraManufacturer;
            } else
                return DefaultValue;
        }

        // get the model
        public static string GetModel(BitmapMetadata metaData) {
            if (!string.IsNullOrEmpty(metaData.CameraModel)) {
                return metaData.CameraModel;
            } else
                return DefaultValue;
        }

        public static string GetDateTaken(BitmapMetadata metaData) {
            // get the DateTime taken
            if (!string.IsNullOrEmpty(metaData.DateTaken)) {
                return metaData.DateTaken;
            } else
                return DefaultValue;
        }

        public static string GetDimensions (BitmapMetadata metaData, System.Drawing.Image image) {
            // try to get the dimensions from metaData.
            // If that doesn't work use the size of the System.Drawing.Image
            if (GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=40962}") != null &&
                GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=40963}") != null) {
                // Tags 40962 and 40963 are the pixel width and height. Both must be present,
                // otherwise the size of the decoded image is used instead.
                return GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=40962}") + " x " +
                       GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=40963}") + " px";
            } else
                return image.Width + " x " + image.Height + " px";
        }

        // get the dimension of the photo, if not returns default value
        public static string GetDimensions(BitmapMetadata metaData) {
            if (GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=40962}") != null &&
                GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=40963}") != null) {
                return GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=40962}") + " x " +
                       GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=40963}") + " px";
            } else
                return DefaultValue;
        }

        // get the exposure time (Float/rational values!). returns default value if no data exists
        public static string GetExposureTime(BitmapMetadata metaData) {
            // Rationals come back as one ulong, with the numerator in the low 32 bits and the
            // denominator in the high 32 bits. A numerator of 1 over a denominator of 250 does not
            // divide evenly, so it prints "1/250 seconds". 10 over 2 divides evenly and prints
            // "5".
            if (GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=33434}") != null) {
                return ExtractExifRational((ulong)GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=33434}")) + " seconds";
            } else
                return DefaultValue;
        }

        public static string GetIsoSpeed(BitmapMetadata metaData) {
            if (GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=34855}") != null) {
                return GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=34855}").ToString();
            } else
                return DefaultValue;
        }

        // get focal length (returns <Unknown> if there is no value)
        // returns also in millimeters
        public static string GetFocalLength(BitmapMetadata metaData) {
            if (GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=37386}") != null) {
                return ExtractExifRational((ulong)GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=37386}")) + " mm";
            } else
                return DefaultValue;
        }

        // get the resolution in DPI/DPC
        public static string GetResolution(BitmapMetadata metaData) {
            // Tags 282 and 283 are the X and Y resolution and 296 is the unit. All three are
            // required before anything is shown.
            if (GetMetaDataInfo(metaData, "/app1/ifd/exif:{uint=282}") != null &&
                GetMetaDataInfo(metaData, "/app1/ifd/exif:{uint=283}") != null &&
                GetMetaDataInfo(metaData, "/app1/ifd/exif:{uint=296}") != null) {
                string result = ExtractExifRational((ulong)GetMetaDataInfo(metaData, "/app1/ifd/exif:{uint=282}")) + " / " +
                        ExtractExifRational((ulong)GetMetaDataInfo(metaData, "/app1/ifd/exif:{uint=283}"));
                // A unit value of 3 means centimetres. Any other value is labelled dpi.
                if (((ushort)GetMetaDataInfo(metaData, "/app1/ifd/exif:{uint=296}")) == 3) {
                    result += " dpc";
                } else { result += " dpi"; }

                return result;
            } else
                return DefaultValue;
        }

        // get the metering mode
        public static string GetMeteringMode(BitmapMetadata metaData) {
            if (GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=37383}") != null) {
                // Values at or beyond the enum's length, such as 255, fall through to DefaultValue
                // instead of indexing past the list.
                int mode = (ushort)GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=37383}");
                var values = Enum.GetValues(typeof(MeteringMode));
                if (mode >= values.Length)
                    return DefaultValue;
                return values.GetValue(mode).ToString();
            } else
                return DefaultValue;
        }

        // get the aperture value
        public static string GetAperture(BitmapMetadata metaData) {
            if (GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=37378}") != null) {
                // Tag 37378 is an APEX aperture value, and the f-number is 2 to the power of half
                // of it. A value of 4 gives 2^2 = 4, shown as "f/4". A value of 5 gives about
                // 5.66, shown as "f/5.7".
                if (((ulong)GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=37378}") >> 32) == 0)
                    return DefaultValue;
                double apertureValue = (double)ExtractExifDecimal((ulong)GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=37378}"));
                double result = Math.Pow(2, apertureValue / 2);
                // The "#.#" format keeps at most one decimal and drops a trailing ".0".
                return "f/" + result.ToString("#.#");
            } else
                return DefaultValue;
        }

        // get colour representation
        public static string GetColourRepresentation(BitmapMetadata metaData) {
            if (GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=40961}") != null) {
                // Only the value 1 is reported as sRGB. Every other value is shown as
                // Uncalibrated.
                if ((ushort)GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=40961}") == 1) {
                    return "sRGB";
                } else
                    return "Uncalibrated";
            } else 
                return DefaultValue;
        }

        // method returns the flash information
        public static string GetFlashMode(BitmapMetadata metaData) {
            // The lowest bit of the flash tag records whether the flash fired. The higher bits
            // hold return and mode details and are ignored here, so 0x19 reads as On and 0x10
            // reads as Off.
            if (GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=37385}") != null) {
                // check if int is odd or even, if odd on -> true
                if ((ushort)GetMetaDataInfo(metaData, "/app1/ifd/exif/subifd:{uint=37385}") % 2 == 1) {
                    return "On";
                } else
                    return "Off";
            } else
                return DefaultValue;
        }
    }
}
