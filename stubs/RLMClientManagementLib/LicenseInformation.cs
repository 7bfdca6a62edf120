// Stand-in for the license manager's client management library: the entry of one server
// license that the license picker lists. Only the members the picker uses are here.
namespace RLMClientManagementLib
{
   public class LicenseInformation
   {
      public string LicenseProduct { get; set; }
      public string LicenseVersion { get; set; }
      public string ActivationKey { get; set; }

      /// <summary>The text shown in the license list.</summary>
      public override string ToString()
      {
         return LicenseProduct + " " + LicenseVersion + " (" + ActivationKey + ")";
      }
   }
}
