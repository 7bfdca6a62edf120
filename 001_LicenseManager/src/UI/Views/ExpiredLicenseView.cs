/*
 * Wizard page shown when a trial or license can no longer be used. It builds a warning from the
 * shared parameters, offers 'Start Trial' only while the trial is still usable, and sends
 * 'Activate' on to an ActivateLicenseView. SetTrialLicenseLabel reads the shared flags into the
 * two fields and sets the labels. UpdateControls then uses those fields to show or hide the first
 * button, so the label method has to run first. The link handlers open the web, distributor or
 * sales pages, or email a license request.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;

namespace LicenseManager.UI.Views
{
    public partial class ExpiredLicenseView : LicenseManager.UI.Wizard.LicenseWizardUserControl
    {
        /// <summary>
        /// Both flags stay false until SetTrialLicenseLabel finds the matching shared parameter set
        /// to true, and nothing here clears them again.
        /// </summary>
        bool m_expired = false;
        bool m_trial_license_already_used = false;

        public ExpiredLicenseView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Start Trial only closes the control here; this page installs nothing itself.
        /// </summary>
        public override void PerformFirstButtonAction()
        {
            base.Close();
        }

        public override void PerformSecondButtonAction()
        {
            base.PerformSecondButtonAction();
        }

        public override string Title
        {
            get
            {
                return "Welcome to " + SharedParameters[PRODUCT_NAME].ToString();
            }
        }

        public override string Header
        {
            get { return ""; }
        }

        public override string FirstButtonLabel
        {
            get { return "Start Trial"; }
        }

        public override string SecondButtonLabel
        {
            get { return "Activate"; }
        }

        /// <summary>
        /// The contact labels are refilled from AppStrings on each call, replacing the designer
        /// text. Start Trial is hidden when either flag is set, so on a page where
        /// SetTrialLicenseLabel was never called it is always shown.
        /// </summary>
        public override void UpdateControls()
        {
            labelPhone.Text = AppStrings.WHPhone;
            linkLabelEmail.Text = AppStrings.appEMail;
            linkLabelWeb.Text = AppStrings.WHURL;

            if (m_expired || m_trial_license_already_used)
            {
                VisibleFirstButton(false);
            }
            else
            {
                VisibleFirstButton(true);
            }

            EnableSecondButton(true);
        }

        /// <summary>
        /// A new ActivateLicenseView is built on every read. If its constructor throws, the
        /// exception is logged and the getter returns whatever the field held before, which may be
        /// null or an earlier view.
        /// </summary>
        public override LicenseManager.UI.Wizard.LicenseWizardUserControl SecondButtonNextStep
        {
            get
            { try
                {
                    m_secondButtonNextStep = new ActivateLicenseView();
                }
                catch(Exception ex)
                {
                    EventLogger.LogErrorMessage(ex);
                   
                }
                return m_secondButtonNextStep;
            }
            set { m_secondButtonNextStep = value; }
        }

        /// <summary>
        /// The checks run in this order: trial already used, then not expired (decided by the days
        /// left), then expired. Example: with neither flag set and TRIAL_DAYS_LEFT 5, the label
        /// reads '&lt;product&gt; is valid for 5 day(s).' and the designer message stays. With 0
        /// days left it reads '&lt;product&gt; Trial Expired.' and the message becomes the sales
        /// suggestion. Every branch except the positive-days one swaps in the suggestion.
        /// </summary>
        public void SetTrialLicenseLabel()
        {
            string suggestion = "Contact Sales in order to purchase a license.";



            if (SharedParameters.ContainsKey(TRIAL_LICENSE_ALREADY_USED) &&
                SharedParameters[TRIAL_LICENSE_ALREADY_USED] != null &&
                Convert.ToBoolean(SharedParameters[TRIAL_LICENSE_ALREADY_USED]) == true)
            {
                // The condition already requires true, so this always stores true.
                m_trial_license_already_used = Convert.ToBoolean(SharedParameters[TRIAL_LICENSE_ALREADY_USED]);
            }

            if (SharedParameters.ContainsKey(TRIAL_LICENSE_EXPIRED) && SharedParameters[TRIAL_LICENSE_EXPIRED] != null &&
                Convert.ToBoolean(SharedParameters[TRIAL_LICENSE_EXPIRED]) == true)
            {
                m_expired = true;
            }

            string warning = string.Empty;

            if (m_trial_license_already_used)
            {
                warning = "A Trial license for " + SharedParameters[PRODUCT_NAME].ToString() + " has already been used.";
                labelMessage.Text = suggestion;
            }
            else if (!m_expired)
            {
                // A null value converts to 0, which falls into the 'Trial Expired' branch.
                if (Convert.ToInt32(SharedParameters[TRIAL_DAYS_LEFT]) > 0)
                {
                    warning = SharedParameters[PRODUCT_NAME].ToString() + " is valid for " + SharedParameters[TRIAL_DAYS_LEFT]?.ToString() + " day(s).";
                }
                else
                {
                    warning = SharedParameters[PRODUCT_NAME].ToString() + " Trial Expired.";
                    labelMessage.Text = suggestion;
                }
            }

            else if (m_expired)
            {
                string _licenseName = string.Empty;
                // Wording only: the controller's DoesDemoExpire decides whether the text says
                // 'Trial' or 'License'.
                if (RLMLicenseController.Instance.DoesDemoExpire)
                {
                    _licenseName = "Trial";
                }
                else
                {
                    _licenseName = "License";
                }
                warning = "The " + SharedParameters[PRODUCT_NAME].ToString() + " " + _licenseName + " has Expired.";
                labelMessage.Text = suggestion;
            }

            labelTrialLicense.Text = warning;
        }

        private void linkLabelEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            var request = CreateLicenseRequest(null, null, null, null, null, true);
            Utility.EmailLicenseActivationErrorLog(request, null, 2); 
        }

        private void linkLabelWeb_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(AppStrings.WHURL);
        }

        private void linkLabelDistributor_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            Process.Start(AppStrings.appWebDistributor);
        }

        private void linkLabelBuyNow_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // An empty or whitespace sale-page reference opens the base buy URL. Otherwise the
            // reference is appended after a slash, e.g. 'abc' gives BuyNowURL + '/abc'.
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
    }
}
