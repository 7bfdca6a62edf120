/*
 * First wizard page when no usable license is found: it welcomes the user, lists sales contacts
 * and explains host or seat problems from the shared parameters. Its first button tries to install
 * a detached demo. If that fails while a demo activation file exists, it records in
 * SharedParameters that the trial was used and leads to an ExpiredLicenseView whose label is built
 * from that flag. The second button leads to activation, or to a license picker once the
 * alternate-license button has been pressed.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace LicenseManager.UI.Views
{
    public partial class LicenseNotFoundView : LicenseManager.UI.Wizard.LicenseWizardUserControl
    {
        /// <summary>
        /// Set only by ButtonAlternate_Click and never reset, so after that click every later Next
        /// also opens the picker.
        /// </summary>
        bool m_chooseAlternateLicense = false;

        public LicenseNotFoundView()
        {
            InitializeComponent();
        }

        public override void PerformFirstButtonAction()
        {
            // expires is passed by ref, so the call may overwrite it; neither it nor demoSN is
            // read afterwards.
            int expires = 1000;
            string demoSN = string.Empty;

            int status = InstallRLMDetachedDemo(ref expires, out demoSN);
            // Only a failing install together with an earlier demo activation file counts as
            // 'trial already used'. A failing install without that file, like a successful one,
            // closes the control.
            if (status != 0 && RLMLicenseController.Instance.DemoActivationFileExisted)
            {
                // Add is used only when the key is absent and the value is overwritten otherwise,
                // so repeated clicks never add the key twice.
                if (!SharedParameters.ContainsKey(TRIAL_LICENSE_ALREADY_USED))
                {
                    SharedParameters.Add(TRIAL_LICENSE_ALREADY_USED, true);
                }
                else
                {
                    SharedParameters[TRIAL_LICENSE_ALREADY_USED] = true;
                }

                // The flag is stored before the base action so that an ExpiredLicenseView later
                // built by FirstButtonNextStep sees it in SetTrialLicenseLabel.
                base.PerformFirstButtonAction();
                return;
            }

            base.Close();
        }

        public override void PerformSecondButtonAction()
        {
            base.PerformSecondButtonAction();
        }
        public override string Title
        {
            // The null-conditional call makes a null product name give just 'Welcome to '.
            get { return "Welcome to " + SharedParameters[PRODUCT_NAME]?.ToString(); }
        }

        public override string Header
        {
            get { return string.Empty; }
        }

        public override string FirstButtonLabel
        {
            get { return "Start Trial"; }
        }

        public override string SecondButtonLabel
        {
            get { return "Next"; }
        }

        public override void UpdateControls()
        {
            labelPhone.Text = AppStrings.WHPhone;
            linkLabelEmail.Text = AppStrings.appEMail;
            linkLabelWeb.Text = AppStrings.WHURL;
            labelWelcome.Text = "Welcome to " + SharedParameters[PRODUCT_NAME].ToString();


            VisibleFirstButton(false);
            EnableSecondButton(true);

            // The panel starts hidden on every refresh and is shown only by the two checks below.
            panelNoSeats.Visible = false;

            // Host mismatch: the status is converted to Int16 and compared with
            // RLM_EL_NOTTHISHOST, and the designer's seats-in-use text is replaced with the host
            // message.
            if (SharedParameters.ContainsKey(LICENSE_STATUS) &&
                    SharedParameters[LICENSE_STATUS] != null                &&   // Verify that license status exists.
                    Convert.ToInt16(SharedParameters[LICENSE_STATUS]) == RLM.RLM_EL_NOTTHISHOST)
            {
                panelNoSeats.Visible = true;
                labelLicenseAlreadyInUse.Text = "You have installed a license file created for another computer, " +
                                                "your dongle may be unplugged, " +
                                                "or your network adapter has been disabled";
                labelLicenseAlreadyInUse.Visible = true;
            }
            // If the reason we can't get one is because we already have some licenses checked out, 
            // show a more specific message.
            if (SharedParameters.ContainsKey(ALL_LICENSE_IN_USE) &&
                    SharedParameters[ALL_LICENSE_IN_USE] != null && Convert.ToBoolean(SharedParameters[ALL_LICENSE_IN_USE]))
            { 
                // Both checks can match. This one leaves the label text alone, so the host message
                // from the first check stays; when only this check matches, the designer's
                // seats-in-use text shows.
                labelLicenseAlreadyInUse.Visible = true;
                // Show the "Use another license" button if we detected another license.
                panelNoSeats.Visible = true;
            }
        }

        public override LicenseManager.UI.Wizard.LicenseWizardUserControl FirstButtonNextStep
        {
            get
            {
                // SetTrialLicenseLabel runs before the page is returned, so its flags are already
                // set when UpdateControls decides whether to show Start Trial.
                ExpiredLicenseView exv = new ExpiredLicenseView();
                exv.SetTrialLicenseLabel();
                return exv;
            }
            set { m_secondButtonNextStep = value; }
        }

        public override LicenseManager.UI.Wizard.LicenseWizardUserControl SecondButtonNextStep
        {
            get
            {
                if (m_chooseAlternateLicense)
                {
                    return new LicensePickerView(true);
                }

                return new ActivateLicenseView();
            }
            set { m_secondButtonNextStep = value; }
        }

        private void LinkLabelEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Every request field is passed as null and only the final flag is true; the built
            // request is handed to EmailLicenseActivationErrorLog.
            var request = CreateLicenseRequest(null, null, null, null, null, true);
            Utility.EmailLicenseActivationErrorLog(request, null, 2); 
        }

        private void LinkLabelWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(AppStrings.WHURL);
        }

        private void linkLabelDistributor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(AppStrings.appWebDistributor);
        }

        private void linkLabelBuyNow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Same rule as the expired page: a blank sale-page reference opens the base buy URL,
            // otherwise the reference is appended after a slash.
            string _appProductRef = ProductMap.GetProductSalePage(RLMLicenseController.Instance.ProductLicense);
            if (string.IsNullOrWhiteSpace(_appProductRef))
            {
                Process.Start(AppStrings.BuyNowURL);
            }
            else
            {
                Process.Start(AppStrings.BuyNowURL + "/" + _appProductRef);
            }
        }

        private void ButtonAlternate_Click(object sender, EventArgs e)
        {
            // The flag must be set before PerformSecondButtonAction, so any read of
            // SecondButtonNextStep during that action returns the picker.
            m_chooseAlternateLicense = true;
            PerformSecondButtonAction();
        }
    }
}
