/*
 * Writes a fixed demo license file named for the version into the product data folder. It then
 * asks RLM, through a handle from the supplied callback, to create a detached demo license for the
 * product and version that lasts demoDays. It returns RLM's status code.
 */
using System;
using System.IO;

namespace LicenseManager
{
	class DemoLicenseService
	{
		public int Install(string productDataPath, string productName, string version, int demoDays, Func<IntPtr> ensureConnectedHandle, out string report)
		{
			string demo_lic = @"LICENSE velroren_water rlm_demo 1.0 permanent uncounted hostid=DEMO disable=VM _ck=6b7bfe0a8d sig=""YOUR_LICENSE_SIGNATURE""";

			var demo_file = Path.Combine(productDataPath, $"demo_v{version}.lic");
			File.WriteAllText(demo_file, demo_lic);

			// Spaces are removed because the name becomes one space-separated field of the license
			// request line.
			productName = productName.Replace(" ", "");

			IntPtr rlm_h = ensureConnectedHandle();

			EventLogger.LogMessage("Creating demo license...");
			report = string.Empty;

			RLM.rlm_stat(rlm_h);

			string demo_lic_request = $"LICENSE velroren_water {productName} {version} permanent uncounted hostid=ANY disable=VM";

			int ret = RLM.rlm_detached_demo(rlm_h, demoDays, demo_lic_request);

			EventLogger.LogMessage($"Demo license creation result: {ret}");

			return ret;
		}
	}
}
