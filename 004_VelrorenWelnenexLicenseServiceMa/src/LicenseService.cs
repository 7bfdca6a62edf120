using System;
using System.Windows.Forms;
using LicenseManager;

namespace Velroren.Welnenex.LicenseServiceManager
{
    /// <summary>
    /// The license service a host starts with its product and version: checks the license through
    /// the license controller and, while it is refused, leads the user with this part's wizard, the
    /// license request form and the no-license dialog.
    /// </summary>
    public class LicenseService
    {
        private readonly string m_product;
        private readonly string m_version;

        public LicenseService(string product, string version)
        {
            m_product = product;
            m_version = version;
        }

        /// <summary>The license controller, as the wizard reads it.</summary>
        public IRLMLicenseService RLMLicenseS
        {
            get { return RLMLicenseController.Instance; }
        }

        /// <summary>
        /// Checks the license out; true only when a license checked out.
        /// </summary>
        public bool CheckLicense()
        {
            RLMLicenseController controller = RLMLicenseController.Instance;
            controller.SetProduct(m_product, m_version);
            bool checkedOut = controller.Checkout();
            if (checkedOut && !controller.IsLicenseDemo)
                return true;

            FormWizard.Result option;
            using (var wizard = new FormWizard(controller.Product, controller.Version, this))
            {
                wizard.ShowDialog();
                option = wizard.UserOption;
            }
            if (option == FormWizard.Result.WithValidLicense)
                return checkedOut;

            while (true)
            {
                if (option == FormWizard.Result.RequestLicense)
                    RequestLicense();
                else if (!controller.NextStep((LicenseManager.FormWizard.Result)Enum.Parse(typeof(LicenseManager.FormWizard.Result), option.ToString()), checkedOut))
                    return false;

                if (controller.Checkout())
                    return true;

                using (var noLicense = new FormNoLicenseFound(controller.ErrorString))
                {
                    noLicense.ShowDialog();
                    option = (FormWizard.Result)Enum.Parse(typeof(FormWizard.Result), noLicense.UserOption.ToString());
                }
            }
        }

        /// <summary>
        /// Opens the license request form for the product, its version and its stored serial number.
        /// </summary>
        public void RequestLicense()
        {
            RLMLicenseController controller = RLMLicenseController.Instance;
            string serialNumber = new LicenseValidationHelper().GetSerialNumber(controller.Product, controller.Version);
            using (var form = new FormLicenseRequest(controller.Product, new Version(controller.Version), serialNumber))
                form.ShowDialog();
        }
    }
}
