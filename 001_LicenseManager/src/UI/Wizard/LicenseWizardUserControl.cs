using System;
using System.Collections;
using System.Windows.Forms;

namespace LicenseManager.UI.Wizard
{
    /// <summary>
    /// One step of the license wizard. The hosting LicenseWizardForm shows its title, header and
    /// two buttons; each button either acts on the view or moves to the view's next step.
    /// </summary>
    public class LicenseWizardUserControl : UserControl
    {
        public const string PRODUCT_NAME = "ProductName";
        public const string LICENSE_NAME = "LicenseName";
        public const string PRODUCT_VERSION = "ProductVersion";
        public const string LICENSE_FILE_PATH = "LicenseFilePath";
        public const string IS_LICENSE_REQUEST = "IsLicenseRequest";
        public const string LICENSE_STATUS = "LicenseStatus";
        public const string ALL_LICENSE_IN_USE = "AllLicenseInUse";
        public const string TRIAL_LICENSE_ALREADY_USED = "TrialLicenseAlreadyUsed";
        public const string TRIAL_LICENSE_EXPIRED = "TrialLicenseExpired";
        public const string TRIAL_DAYS_LEFT = "TrialDaysLeft";

        private static readonly Hashtable s_sharedParameters = new Hashtable();

        protected LicenseWizardUserControl m_FirstButtonNextStep;
        protected LicenseWizardUserControl m_secondButtonNextStep;

        /// <summary>
        /// Parameters shared by every view of the wizard, so a view made for the next step sees
        /// them at once. A missing key reads as null.
        /// </summary>
        public static Hashtable SharedParameters
        {
            get { return s_sharedParameters; }
        }

        /// <summary>The form that shows this view; set while the view is shown.</summary>
        public LicenseWizardForm WizardForm { get; internal set; }

        public bool FirstButtonVisible { get; private set; } = true;
        public bool SecondButtonEnabled { get; private set; } = true;

        /// <summary>Raised when the view changes the state of the form's buttons.</summary>
        public event EventHandler ButtonsChanged;

        public virtual string Title { get { return string.Empty; } }
        public virtual string Header { get { return string.Empty; } }
        public virtual string FirstButtonLabel { get { return string.Empty; } }
        public virtual string SecondButtonLabel { get { return string.Empty; } }

        public virtual LicenseWizardUserControl FirstButtonNextStep
        {
            get { return m_FirstButtonNextStep; }
            set { m_FirstButtonNextStep = value; }
        }

        public virtual LicenseWizardUserControl SecondButtonNextStep
        {
            get { return m_secondButtonNextStep; }
            set { m_secondButtonNextStep = value; }
        }

        /// <summary>Fills the view's controls; the form calls it each time the view is shown.</summary>
        public virtual void UpdateControls()
        {
        }

        /// <summary>Moves to FirstButtonNextStep, or closes the wizard when there is none.</summary>
        public virtual void PerformFirstButtonAction()
        {
            MoveTo(FirstButtonNextStep);
        }

        /// <summary>Moves to SecondButtonNextStep, or closes the wizard when there is none.</summary>
        public virtual void PerformSecondButtonAction()
        {
            MoveTo(SecondButtonNextStep);
        }

        private void MoveTo(LicenseWizardUserControl next)
        {
            if (next == null)
                Close();
            else
                WizardForm?.ShowView(next);
        }

        protected void VisibleFirstButton(bool visible)
        {
            FirstButtonVisible = visible;
            ButtonsChanged?.Invoke(this, EventArgs.Empty);
        }

        protected void EnableSecondButton(bool enable)
        {
            SecondButtonEnabled = enable;
            ButtonsChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>Closes the wizard.</summary>
        public void Close()
        {
            WizardForm?.Close();
        }

        /// <summary>Ends the host program, once the host has saved its work, and closes the wizard.</summary>
        public void Exit()
        {
            RLMLicenseController.Instance.Exit();
            Close();
        }

        /// <summary>
        /// A license request for the wizard's product and this computer, with the customer's details
        /// given.
        /// </summary>
        public LicenseRequest CreateLicenseRequest(string firstName, string lastName, string company, string email, string phone, bool standAlone)
        {
            var request = new LicenseRequest
            {
                ProductName = SharedParameters[PRODUCT_NAME]?.ToString(),
                ProductVersion = SharedParameters[PRODUCT_VERSION]?.ToString(),
                StandAlone = standAlone,
            };
            request.CustomerInfo.FirstName = firstName ?? string.Empty;
            request.CustomerInfo.LastName = lastName ?? string.Empty;
            request.CustomerInfo.CustomerName = company ?? string.Empty;
            request.CustomerInfo.EmailAddress = email ?? string.Empty;
            request.CustomerInfo.FirstContactNumber = phone ?? string.Empty;
            if (request.ProductName != null && request.ProductVersion != null)
                request.SerialNumber = new LicenseValidationHelper().GetSerialNumber(request.ProductName, request.ProductVersion);
            request.AddMachineInformation(RLMLicenseController.Instance.GetMachineInformation());
            return request;
        }

        /// <summary>
        /// Starts a trial through the license manager's detached demo; returns its status, 0 when
        /// the trial license was made. demoSN gives the trial's serial name.
        /// </summary>
        public int InstallRLMDetachedDemo(ref int expires, out string demoSN)
        {
            var controller = RLMLicenseController.Instance;
            demoSN = controller.ProductLicense + "-DEMO";
            int status = controller.InstallDemo(ref expires, out string report);
            EventLogger.LogMessage("Trial: " + (status == 0 ? "started" : controller.ErrorString));
            return status;
        }
    }
}
