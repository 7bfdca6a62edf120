/*
 * Confirmation page shown before releasing a license; it shows how many releases remain, Continue
 * moves on to LicenseReleaseView, and Cancel closes.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using LicenseManager.UI.Wizard;

namespace LicenseManager.UI.Views
{
    public partial class LicenseReleaseConfirmView : LicenseWizardUserControl
    {
        public LicenseReleaseConfirmView(int rehostsRemaining)
        {
            InitializeComponent();

            // Any count above 1 is shown as a number; 1 or less gives the last-time message.
            if (rehostsRemaining > 1)
            {
                labelRemainingRehosts.Text = string.Format("You can release your license {0} more times.", rehostsRemaining);
            }
            else
            {
                labelRemainingRehosts.Text = "This is the last time this license can be released.";
            }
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
                return string.Empty;
            }
        }

        public override string FirstButtonLabel
        {
            get
            {
                return "Continue";
            }
        }

        public override string SecondButtonLabel
        {
            get
            {
                return "Cancel";
            }
        }

        /// <summary>
        /// Builds a new LicenseReleaseView each time the getter is read. That view tries the
        /// release in its constructor, so reading this property starts the release; if construction
        /// throws, the error is logged and the previously stored step is returned.
        /// </summary>
        public override LicenseWizardUserControl FirstButtonNextStep
        {
            get
            {
                try
                {
                    m_FirstButtonNextStep = new LicenseReleaseView();
                }
                catch (Exception x)
                {
                    EventLogger.LogErrorMessage(x);
                }

                return m_FirstButtonNextStep;
            }
            set
            {
                m_FirstButtonNextStep = value;
            }
        }

        public override void PerformFirstButtonAction()
        {
            base.PerformFirstButtonAction();
        }

        public override void PerformSecondButtonAction()
        {
            this.Close();
        }
    }
}
