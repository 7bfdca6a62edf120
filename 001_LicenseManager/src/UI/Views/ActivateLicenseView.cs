/*
 * Activates the product through one of three radio-button choices: an activation key, a license
 * file, or a team license server. The second button checks the entry first, and a bad entry is
 * shown in the red label while the view stays open. The server choice moves to a new
 * ActivateServerLicenseView. A key or file goes to RLMLicenseController. A valid result closes the
 * wizard; a refused one writes its status into the wizard's SharedParameters and moves to
 * InvalidLicenseView with the controller's message. The first button closes the wizard.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using LicenseManager.UI.Wizard;

namespace LicenseManager.UI.Views
{
    /// <summary>
    /// Activates the product with an activation key or a license file, or leads to a team license
    /// server.
    /// </summary>
    public class ActivateLicenseView : LicenseWizardUserControl
    {
        private readonly RadioButton radioButtonKey = new RadioButton { Text = "I have an activation key:", Checked = true };
        private readonly TextBox textBoxKey = new TextBox();
        private readonly RadioButton radioButtonFile = new RadioButton { Text = "I have a license file:" };
        private readonly TextBox textBoxFile = new TextBox();
        private readonly Button buttonBrowse = new Button { Text = "Browse..." };
        private readonly RadioButton radioButtonServer = new RadioButton { Text = "My license is on a team license server" };
        private readonly Label labelError = new Label { ForeColor = Color.Red, Visible = false };

        public ActivateLicenseView()
        {
            BackColor = Color.White;
            radioButtonKey.SetBounds(20, 15, 400, 22);
            textBoxKey.SetBounds(40, 40, 300, 22);
            radioButtonFile.SetBounds(20, 75, 400, 22);
            textBoxFile.SetBounds(40, 100, 300, 22);
            buttonBrowse.SetBounds(350, 99, 90, 25);
            radioButtonServer.SetBounds(20, 135, 400, 22);
            labelError.SetBounds(20, 170, 500, 60);
            buttonBrowse.Click += ButtonBrowse_Click;
            // Focusing a text box selects its radio button, so PerformSecondButtonAction acts on
            // the field the user last typed in.
            textBoxKey.Enter += (s, e) => radioButtonKey.Checked = true;
            textBoxFile.Enter += (s, e) => radioButtonFile.Checked = true;
            Controls.AddRange(new Control[] { radioButtonKey, textBoxKey, radioButtonFile, textBoxFile, buttonBrowse, radioButtonServer, labelError });
        }

        /// <summary>
        /// Both setters also select their radio button, so a value set in code, such as a file
        /// picked with Browse, becomes the active choice.
        /// </summary>
        public string ActivationKey { get { return textBoxKey.Text; } set { textBoxKey.Text = value; radioButtonKey.Checked = true; } }
        public string LicenseFile { get { return textBoxFile.Text; } set { textBoxFile.Text = value; radioButtonFile.Checked = true; } }
        public bool UseLicenseServer { get { return radioButtonServer.Checked; } set { radioButtonServer.Checked = value; } }
        /// <summary>
        /// Reads empty while the label is hidden, so only an error from the latest attempt is
        /// returned.
        /// </summary>
        public string ErrorMessage { get { return labelError.Visible ? labelError.Text : string.Empty; } }

        public override string Title { get { return "Activate " + SharedParameters[PRODUCT_NAME]; } }
        public override string Header { get { return "License activation"; } }
        public override string FirstButtonLabel { get { return "Cancel"; } }
        public override string SecondButtonLabel { get { return "Activate"; } }

        public override void PerformFirstButtonAction()
        {
            Close();
        }

        /// <summary>
        /// Checks what was entered before anything is asked of the license manager; a refused
        /// activation leads to InvalidLicenseView.
        /// </summary>
        public override void PerformSecondButtonAction()
        {
            // Hides the previous error first; a failed check below shows the label again with the
            // new text.
            labelError.Visible = false;
            if (radioButtonServer.Checked)
            {
                // A new server view is made on each click, and the base action shows
                // SecondButtonNextStep in the hosting form.
                m_secondButtonNextStep = new ActivateServerLicenseView();
                base.PerformSecondButtonAction();
                return;
            }

            LicenseDetails result;
            if (radioButtonKey.Checked)
            {
                string key = textBoxKey.Text.Trim();
                // An empty key fails before ValidateSN is called, and the message below is chosen
                // by which check failed.
                if (key.Length == 0 || !new LicenseValidationHelper().ValidateSN(key, out int errCode))
                {
                    ShowError(key.Length == 0 ? "Enter your activation key." : "The activation key is not valid. It has four parts, such as ABCDE-100-123456789-ABCDE.");
                    return;
                }
                // The default cursor is restored once a result has come back from either path.
                Cursor.Current = Cursors.WaitCursor;
                // The key that passed the check is sent in upper case.
                result = RLMLicenseController.Instance.ActivateLicense(key.ToUpper());
            }
            else
            {
                string file = textBoxFile.Text.Trim();
                // The name must end in ".lic" in any case and the file must exist; "C:\keys\a.LIC"
                // passes if present, "a.txt" never does.
                if (!file.EndsWith(".lic", StringComparison.OrdinalIgnoreCase) || !File.Exists(file))
                {
                    ShowError("Select an existing license file (*.lic).");
                    return;
                }
                // The path is stored before installing, so InvalidLicenseView can still zip and
                // mail this file if the install fails.
                SharedParameters[LICENSE_FILE_PATH] = file;
                result = RLMLicenseController.Instance.InstallLicenseFile(file);
            }
            Cursor.Current = Cursors.Default;

            if (result.IsValid)
            {
                Close();
                return;
            }
            // InvalidLicenseView reads the status to add its note about another computer, and true
            // here makes its title say "Activation of".
            SharedParameters[LICENSE_STATUS] = result.Status;
            SharedParameters[IS_LICENSE_REQUEST] = true;
            // When Message is empty, InvalidLicenseView falls back to the controller's
            // ErrorString.
            m_secondButtonNextStep = new InvalidLicenseView { ErrorMessage = result.Message };
            base.PerformSecondButtonAction();
        }

        private void ShowError(string message)
        {
            labelError.Text = message;
            labelError.Visible = true;
        }

        private void ButtonBrowse_Click(object sender, EventArgs e)
        {
            using (var dialog = new OpenFileDialog { Filter = "Software License (*.lic)|*.lic" })
            {
                // Setting LicenseFile also selects the file radio button.
                if (dialog.ShowDialog() == DialogResult.OK)
                    LicenseFile = dialog.FileName;
            }
        }
    }
}
