/*
 * Releases the product license as soon as the page is built, then shows the result. A failure with
 * the server-query error code keeps Try Again, which retries and counts attempts; any other
 * failure shows the controller's message and hides Try Again. On success both buttons are hidden,
 * the text switches to the released and exit messages, and UpdateControls exits.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LicenseManager.UI.Wizard;

namespace LicenseManager.UI.Views
{
    public partial class LicenseReleaseView : LicenseWizardUserControl
    {
        /// <summary>
        /// Value placed in rlmError before each release call; the controller receives it by ref and
        /// may overwrite it.
        /// </summary>
        private const int RlmErrorInitial = 5555;
        /// <summary>
        /// The one error code treated as retryable: it keeps Try Again visible and adds to the try
        /// count.
        /// </summary>
        private const int RlmErrorServerQueryFailed = -132;

        /// <summary>
        /// Counts failed retries that returned the retryable code; the number is added to the
        /// message.
        /// </summary>
        private int m_triedCount;

        LicenseValidationHelper licenseValidationHelper = new LicenseValidationHelper();
        string m_licenseReleaseMsg = string.Empty;
        private bool m_deactivated;

        public LicenseReleaseView()
        {
            InitializeComponent();

            // Keeps the designer's connection text so each failed retry can rebuild its message
            // from it.
            m_licenseReleaseMsg = labelLicenseReleaseMsg.Text;

            string errMsg = string.Empty;
            int rlmError = RlmErrorInitial;

            m_deactivated = RLMLicenseController.Instance.ReleaseRLMLicense(
                                       ref errMsg, ref rlmError,
                                                RLMLicenseController.Instance.ProductLicense,
                                                    RLMLicenseController.Instance.Version);

            if (!m_deactivated)
            {
                // Only non-retryable failures replace the text with the controller's message and
                // hide Try Again; a retryable failure keeps the designer text and the button.
                if (rlmError != RlmErrorServerQueryFailed)
                {
                    labelLicenseReleaseMsg.Text = errMsg;
                    buttonTryAgain.Visible = false;
                }
            }
            else
            {
                // deactivated.
                buttonCreateLicenseFile.Visible = false;
                buttonTryAgain.Visible = false;
                labelLicenseReleaseMsg.Text = AppStrings.appMsgLicenseReleased;
                labelSendRequestOffline.Text = AppStrings.appMsgToExit;
            }
        }

        public override void PerformSecondButtonAction()
        {
            this.Close();
        }

        public override string Title
        {
            get
            {
                return "Release License";
            }
        }

        public override string Header
        {
            get
            {
                return "";
            }
        }

        public override string FirstButtonLabel
        {
            get
            {
                return "";
            }
        }

        public override string SecondButtonLabel
        {
            get
            {
                return "Exit";
            }
        }

        /// <summary>
        /// Hides the unused first button and enables Exit; if the release already succeeded in the
        /// constructor, the page exits at once.
        /// </summary>
        public override void UpdateControls()
        {
            VisibleFirstButton(false);
            EnableSecondButton(true);
            if (m_deactivated)
            {
                Exit();
            }
        }

        /// <summary>
        /// Exit leads to InvalidLicenseView and sets IS_LICENSE_REQUEST to false, adding the key
        /// when absent. A logged exception falls back to whatever step was stored before.
        /// </summary>
        public override LicenseWizardUserControl SecondButtonNextStep
        {
            get
            {
                try
                {
                    m_secondButtonNextStep = new InvalidLicenseView();
                    if (!SharedParameters.ContainsKey(IS_LICENSE_REQUEST))
                    {
                        SharedParameters.Add(IS_LICENSE_REQUEST, false);
                    }
                    else
                    {
                        SharedParameters[IS_LICENSE_REQUEST] = false;
                    }
                    return m_secondButtonNextStep;
                }
                catch (Exception x)
                {
                    EventLogger.LogErrorMessage(x);
                }
                return m_secondButtonNextStep;
            }
            set
            {
                m_secondButtonNextStep = value;
            }
        }

        private void ButtonTryAgain_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;

                string errMsg = string.Empty;
                int rlmError = RlmErrorInitial;

                m_deactivated = RLMLicenseController.Instance.ReleaseRLMLicense(
                                               ref errMsg, ref rlmError,
                                                       RLMLicenseController.Instance.ProductLicense,
                                                           RLMLicenseController.Instance.Version);

                // Restores the cursor right after the call so the message update below is not
                // shown with a wait cursor.
                Cursor.Current = Cursors.Default;

                if (!m_deactivated)
                {
                    errMsg = m_licenseReleaseMsg;
                    // For example, after the second failed retry with the retryable code the label
                    // ends with "Number of times tried: 2"; any other code hides Try Again.
                    if (rlmError == RlmErrorServerQueryFailed)
                        errMsg += "\r\nNumber of times tried: " + (++m_triedCount).ToString();
                    else
                        buttonTryAgain.Visible = false;

                    labelLicenseReleaseMsg.Text = errMsg;
                }
                else
                {
                    //deactivated.
                    buttonCreateLicenseFile.Visible = false;
                    buttonTryAgain.Visible = false;
                    labelLicenseReleaseMsg.Text = AppStrings.appMsgLicenseReleased;
                    labelSendRequestOffline.Text = AppStrings.appMsgToExit;
                    this.Exit();
                }
            }
            catch (Exception x)
            {
                EventLogger.LogErrorMessage(x);
            }
        }

        /// <summary>
        /// Gets the serial number and, if one is set, the license file path (empty otherwise), then
        /// sends the release error log; success closes the page, failure runs the base
        /// second-button action.
        /// </summary>
        private void ButtonEmailLicenseReleaseFile_Click(object sender, EventArgs e)
        {
            try
            {
                string serialNumber = string.Empty;
                string licenseFilePath = string.Empty;

                serialNumber = licenseValidationHelper.GetSerialNumber(SharedParameters[PRODUCT_NAME]?.ToString(), SharedParameters[PRODUCT_VERSION]?.ToString());
                if (SharedParameters[LICENSE_FILE_PATH] != null)
                {
                    licenseFilePath = SharedParameters[LICENSE_FILE_PATH].ToString();
                }

                if (Utility.EmailLicenseReleaseErrorLog(SharedParameters[PRODUCT_NAME].ToString(), serialNumber, licenseFilePath, 2))
                {
                    this.Close();
                }
                else
                {
                    base.PerformSecondButtonAction();
                }
            }
            catch (Exception x)
            {
                EventLogger.LogErrorMessage(x);
            }
        }
    }
}
