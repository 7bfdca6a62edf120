/*
 * Explains why an activation or release failed and helps the user reach support. Each time the
 * view is shown, it rebuilds its title and message from SharedParameters and the given or last
 * controller error. Try Again moves to an ActivateLicenseView. Save Files first zips the product's
 * .lic files, the installed file and the license log into the temporary folder, then lets the user
 * copy the zip elsewhere. The e-mail link builds a license request with blank customer details and
 * hands it to Utility for mailing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Ionic.Zip;
using LicenseManager.UI.Wizard;

namespace LicenseManager.UI.Views
{
    /// <summary>
    /// Tells why an activation (or a release) failed and helps the user send the license files
    /// and the license log to support.
    /// </summary>
    public class InvalidLicenseView : LicenseWizardUserControl
    {
        private readonly Label labelTitle = new Label { Font = new Font("Segoe UI", 10F, FontStyle.Bold) };
        private readonly Label labelError = new Label { ForeColor = Color.Red };
        private readonly Label labelHelp = new Label { Text = "Save the license files and send them to support, or contact us:" };
        private readonly LinkLabel linkLabelEmail = new LinkLabel();
        /// <summary>
        /// Set by ZipLicenseFiles and read by SaveLicenseFiles; null until a zip has been made.
        /// </summary>
        private string m_zipFile;

        public InvalidLicenseView()
        {
            BackColor = Color.White;
            labelTitle.SetBounds(20, 15, 500, 22);
            labelError.SetBounds(20, 45, 500, 60);
            labelHelp.SetBounds(20, 115, 500, 20);
            linkLabelEmail.SetBounds(20, 140, 300, 20);
            linkLabelEmail.Text = AppStrings.appEMail;
            linkLabelEmail.LinkClicked += LinkLabelEmail_LinkClicked;
            Controls.AddRange(new Control[] { labelTitle, labelError, labelHelp, linkLabelEmail });
        }

        /// <summary>The license manager's message; the controller's last error when not set.</summary>
        public string ErrorMessage { get; set; }

        public string ZipFile { get { return m_zipFile; } }

        public override string Title { get { return "Activate " + SharedParameters[PRODUCT_NAME]; } }
        public override string Header { get { return "The license could not be used"; } }
        public override string FirstButtonLabel { get { return "Try Again"; } }
        public override string SecondButtonLabel { get { return "Save Files..."; } }

        public override void UpdateControls()
        {
            // Rebuilt on every showing, so changes to SharedParameters made by other views are
            // picked up; the first button is shown again as well.
            UpdateErrorMessage();
            VisibleFirstButton(true);
        }

        public override LicenseWizardUserControl FirstButtonNextStep
        {
            // Created on first use and kept, so Try Again always returns to the same
            // ActivateLicenseView.
            get { return m_FirstButtonNextStep ?? (m_FirstButtonNextStep = new ActivateLicenseView()); }
            set { m_FirstButtonNextStep = value; }
        }

        public override void PerformSecondButtonAction()
        {
            // The order matters: SaveLicenseFiles returns false without a dialog if no zip exists
            // yet.
            ZipLicenseFiles();
            SaveLicenseFiles();
        }

        /// <summary>
        /// Shows what failed: an activation, or a release when IS_LICENSE_REQUEST is false.
        /// </summary>
        public void UpdateErrorMessage()
        {
            // A missing key counts as a request: null gives "Activation of X failed.", while false
            // gives "Release of X failed."
            bool request = SharedParameters[IS_LICENSE_REQUEST] == null || Convert.ToBoolean(SharedParameters[IS_LICENSE_REQUEST]);
            labelTitle.Text = (request ? "Activation of " : "Release of ") + SharedParameters[PRODUCT_NAME] + " failed.";
            // An empty or null ErrorMessage falls back to the controller's last error.
            string message = string.IsNullOrEmpty(ErrorMessage) ? RLMLicenseController.Instance.ErrorString : ErrorMessage;
            labelError.Text = message;
            // The status is stored as an object, so it is converted before being compared with
            // RLM_EL_NOTTHISHOST.
            if (SharedParameters[LICENSE_STATUS] != null && Convert.ToInt32(SharedParameters[LICENSE_STATUS]) == RLM.RLM_EL_NOTTHISHOST)
                labelError.Text += Environment.NewLine + "The license file was created for another computer.";
        }

        /// <summary>
        /// Puts the product's license files and the license log into one zip file in the temporary
        /// folder and returns its path.
        /// </summary>
        public string ZipLicenseFiles()
        {
            var controller = RLMLicenseController.Instance;
            // The path comes from ProductLicense; a license "ABC" gives "ABC_license_files.zip" in
            // the temporary folder, the same path on every call.
            m_zipFile = Path.Combine(Path.GetTempPath(), controller.ProductLicense + "_license_files.zip");
            using (var zip = new Ionic.Zip.ZipFile())
            {
                // The data folder may not exist. Its .lic files go under "licenses" in the
                // archive.
                if (Directory.Exists(controller.ProductProgramDataPath))
                {
                    foreach (string file in Directory.GetFiles(controller.ProductProgramDataPath, "*.lic"))
                        zip.AddFile(file, "licenses");
                }
                // Added only when the stored path is a string naming an existing file, under
                // "installed".
                if (SharedParameters[LICENSE_FILE_PATH] is string licenseFile && File.Exists(licenseFile))
                    zip.AddFile(licenseFile, "installed");
                // An empty directory path puts the log at the root of the archive.
                if (File.Exists(Utility.LogFilePath))
                    zip.AddFile(Utility.LogFilePath, string.Empty);
                zip.Save(m_zipFile);
            }
            return m_zipFile;
        }

        /// <summary>
        /// Lets the user save the zip of license files; true when it was saved.
        /// </summary>
        public bool SaveLicenseFiles()
        {
            // Returns false when nothing was zipped or the zip has since been removed.
            if (m_zipFile == null || !File.Exists(m_zipFile))
                return false;
            using (var dialog = new SaveFileDialog { Filter = "Zip file (*.zip)|*.zip", FileName = Path.GetFileName(m_zipFile) })
            {
                if (dialog.ShowDialog() != DialogResult.OK)
                    return false;
                // An existing file at the chosen path is overwritten.
                File.Copy(m_zipFile, dialog.FileName, true);
                return true;
            }
        }

        private void LinkLabelEmail_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Null details become empty strings in CreateLicenseRequest, and standAlone is true.
            var request = CreateLicenseRequest(null, null, null, null, null, true);
            // When mailing cannot start, the support address is shown so the user can write by
            // hand.
            if (!Utility.EmailLicenseActivationErrorLog(request, SharedParameters[LICENSE_FILE_PATH] as string, 2))
                MessageBox.Show("No mail program could be opened. Please write to " + AppStrings.appEMail + ".", Title);
        }
    }
}
