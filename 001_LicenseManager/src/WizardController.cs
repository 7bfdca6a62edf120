/*
 * A lazily created single instance holds the one page control to show; any code that sets
 * ActivatedControl replaces what every other reader sees.
 */
using System.Windows.Forms;

namespace LicenseManager
{
    /// <summary>
    /// Holds the page that FormWizard shows.
    /// </summary>
    public class WizardController
    {
        private static WizardController s_instance;

        public static WizardController Instance
        {
            get { return s_instance ?? (s_instance = new WizardController()); }
        }

        public UserControl ActivatedControl { get; set; }
    }
}
