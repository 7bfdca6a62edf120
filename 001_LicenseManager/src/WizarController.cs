using System.Windows.Forms;

namespace LicenseManager
{
    /// <summary>
    /// Holds the page that FormWizard shows.
    /// </summary>
    public class WizarController
    {
        private static WizarController s_instance;

        public static WizarController Instance
        {
            get { return s_instance ?? (s_instance = new WizarController()); }
        }

        public UserControl ActivatedControl { get; set; }
    }
}
