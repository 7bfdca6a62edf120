/*
 * Connects the product to a team license server. The box is filled with the controller's known
 * server when it is empty. On Connect, the name is written to the server connection file and the
 * license is then checked out. An ArgumentException from the write is shown inline, and the view
 * stays open. A successful checkout closes the wizard; a failure records the status and moves to
 * InvalidServerLicenseView with the controller's ErrorString. Back leads to an
 * ActivateLicenseView.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using LicenseManager.UI.Wizard;

namespace LicenseManager.UI.Views
{
    /// <summary>
    /// Connects the product to a team license server and checks a license out from it.
    /// </summary>
    public class ActivateServerLicenseView : LicenseWizardUserControl
    {
        private readonly Label labelServer = new Label { Text = "Name of the team license server:" };
        private readonly TextBox textBoxServer = new TextBox();
        private readonly Label labelError = new Label { ForeColor = Color.Red, Visible = false };

        public ActivateServerLicenseView()
        {
            BackColor = Color.White;
            labelServer.SetBounds(20, 20, 400, 20);
            textBoxServer.SetBounds(20, 45, 300, 22);
            labelError.SetBounds(20, 80, 500, 60);
            Controls.AddRange(new Control[] { labelServer, textBoxServer, labelError });
        }

        public string ServerName { get { return textBoxServer.Text; } set { textBoxServer.Text = value; } }
        public string ErrorMessage { get { return labelError.Visible ? labelError.Text : string.Empty; } }

        public override string Title { get { return "Team License Server"; } }
        public override string Header { get { return "Use a license from a team license server"; } }
        public override string FirstButtonLabel { get { return "< Back"; } }
        public override string SecondButtonLabel { get { return "Connect"; } }

        public override void UpdateControls()
        {
            // Fills only an empty box, so a name typed earlier stays when the view is shown again.
            if (textBoxServer.Text.Length == 0)
                textBoxServer.Text = RLMLicenseController.Instance.GetKnownServer();
        }

        public override LicenseWizardUserControl FirstButtonNextStep
        {
            // Made once and then reused; it is a fresh ActivateLicenseView, not the view that led
            // here, so earlier entries there are not kept.
            get { return m_FirstButtonNextStep ?? (m_FirstButtonNextStep = new ActivateLicenseView()); }
            set { m_FirstButtonNextStep = value; }
        }

        /// <summary>
        /// Saves the server and checks the license out from it; a refusal leads to
        /// InvalidServerLicenseView.
        /// </summary>
        public override void PerformSecondButtonAction()
        {
            var controller = RLMLicenseController.Instance;
            try
            {
                // The connection file must be written before Checkout; an ArgumentException stops
                // the attempt here with its message shown.
                controller.WriteServerConnectionFile(textBoxServer.Text);
            }
            catch (ArgumentException ex)
            {
                labelError.Text = ex.Message;
                labelError.Visible = true;
                return;
            }

            // A successful checkout closes the wizard.
            if (controller.Checkout())
            {
                Close();
                return;
            }
            // The status is stored where InvalidLicenseView-style views read it, and true marks
            // this as an activation rather than a release.
            SharedParameters[LICENSE_STATUS] = controller.LicenseStatus;
            SharedParameters[IS_LICENSE_REQUEST] = true;
            m_secondButtonNextStep = new InvalidServerLicenseView { ErrorMessage = controller.ErrorString };
            base.PerformSecondButtonAction();
        }
    }
}
