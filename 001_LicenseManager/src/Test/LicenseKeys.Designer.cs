using System.Runtime.CompilerServices;
using System.Security.Cryptography;

namespace LicenseManager.Test
{
    /// <summary>
    /// This class exists to allow us to pass values to our License specific code.
    /// </summary>
    public class LicenseKeys
    {
        /// <summary>
        /// The License Key that we use to fully activate our test license to a computer.
        /// This license is used to test a full activation of the license server.
        /// </summary>
        public const string TEST_LICENSE_KEY = "TLMCT-100-492067295-0129T";

        //* Methods *****************************************************************
        //**************************************************************************
        #region Constructors
        /// <summary>
        /// Class Constructor
        /// </summary>
        public LicenseKeys()
        {
        }
        #endregion

    }
}
