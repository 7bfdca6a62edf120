using System;
using System.Windows.Forms;
using Velroren.Welnenex.LicenseServiceManager;

namespace LicenseServiceExample
{
    /// <summary>
    /// Starts the license service for product TLMCT version 1.0 and prints its answer.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static int Main()
        {
            Application.EnableVisualStyles();
            bool licensed = new LicenseService("TLMCT", "1.0").CheckLicense();
            Console.WriteLine(licensed ? "Licensed." : "Not licensed.");
            return licensed ? 0 : 1;
        }
    }
}
