// Stand-in for the license key library that LicManager uses. The real key decoding cannot be
// had, so this stand-in always refuses: no key decodes as valid, the activation status never
// reads as activated and no grace days are left. Registry settings are read for real.
using Microsoft.Win32;

namespace AESLIB
{
   public class AESLIB
   {
      public class UserAccountLimit
      {
         public long MaxUsers;
      }

      public class SoftLimit
      {
         public long Attrib1, Attrib2, Attrib3, Attrib4, Attrib5, Attrib6, Attrib7;
      }

      /// <summary>The limits a decoded key carries.</summary>
      public class CsoftLicenses
      {
         public UserAccountLimit UAcctLimit = new UserAccountLimit();
         public SoftLimit CSoftLimit = new SoftLimit();
      }

      /// <summary>The kind of a decoded key.</summary>
      public class LicenseType
      {
         public bool bTrial;
         public long iDaysRemain;
      }

      /// <summary>Never decodes a key: the key is reported invalid and nothing is filled in.</summary>
      public string UnScrambleCleverSoft(string key, ref CsoftLicenses info, ref LicenseType type, ref bool validKey, string productName, ref string message, string code)
      {
         validKey = false;
         message = "The license key could not be validated.";
         return string.Empty;
      }

      /// <summary>Reads a value of SOFTWARE\vendor\product from the machine's registry; an empty string when absent.</summary>
      public object GetAppliedExpertSytemRegSetting(string productName, string valueName, string vendor)
      {
         using (RegistryKey key = Registry.LocalMachine.OpenSubKey("SOFTWARE\\" + vendor + "\\" + productName))
         {
            return key?.GetValue(valueName) ?? string.Empty;
         }
      }

      /// <summary>Never reads a status as activated: every value reads as "ACTIVATION REQUIRED".</summary>
      public string DecryptAString(string value, string password, string salt, string code)
      {
         return "ACTIVATION REQUIRED";
      }

      /// <summary>No grace days are ever left.</summary>
      public long getGracePeriod(int id, string productName, string code)
      {
         return -1;
      }
   }
}
