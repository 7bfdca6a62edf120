/*
 * Wizard page that lists team licenses from the license server and checks out the one the user
 * picks. UpdateControls reads the license name, product name and version from SharedParameters,
 * sets the "ask each time" box from whether any *.tlic files sit in the product's program-data
 * folder, and fills the list only when it is empty. Continue checks out the selected license by
 * activation key, deletes every *.tlic file in that folder and, unless "ask each time" is checked,
 * writes a new empty one named after the key. Change server rewrites the server connection file
 * and reloads the list, and the stand-alone box sends Continue to ActivateLicenseView.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LicenseManager.UI.Wizard;
using RLMClientManagementLib;

namespace LicenseManager.UI.Views
{
    public partial class LicensePickerView : LicenseWizardUserControl
    {
        /// <summary>
        /// Passing false hides both check boxes and leaves "ask each time" unchecked;
        /// UpdateControls then never touches it, so every successful checkout from this page writes
        /// the .tlic file.
        /// </summary>
        public LicensePickerView(bool showPromptCheckBox = true)
        {
            InitializeComponent();

            _neverShowLicensePrompt = !showPromptCheckBox;
            if (_neverShowLicensePrompt)
            {
                checkBoxAlwaysAsk.Checked = false;
                checkBoxAlwaysAsk.Visible = false;
                checkBoxStandAlone.Visible = false;
            }
        }

        /// <summary>
        /// m_product is the license name used both to query the server and to filter the results;
        /// m_selectedProduct is filled only when Continue runs with a list item selected.
        /// </summary>
        string m_product = null;
        string m_selectedProduct = null;
        string m_version = null;
        bool _neverShowLicensePrompt;

        /// <summary>
        /// Set true only after a valid checkout, just before the page closes, so callers can tell a
        /// real checkout from a Cancel.
        /// </summary>
        public bool LicenseCheckoutSuccessful { get; private set; }

        public string SelectedProduct { get { return m_selectedProduct; } }

        public override string Title
        {
            get
            {
                // Returns an empty title when PRODUCT_NAME is missing or null, rather than
                // "Welcome to " with nothing after it.
                if (!SharedParameters.ContainsKey(PRODUCT_NAME) || SharedParameters[PRODUCT_NAME] == null)
                {
                    return string.Empty;
                }

                return "Welcome to " + SharedParameters[PRODUCT_NAME].ToString();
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
                return "Cancel";
            }
        }

        public override string SecondButtonLabel
        {
            get
            {
                return "Continue";
            }
        }

        public override void UpdateControls()
        {
            // In Case a human changed requested license.
            m_product = SharedParameters[LICENSE_NAME]?.ToString();
            m_version = SharedParameters[PRODUCT_VERSION]?.ToString();

            string productName = SharedParameters[PRODUCT_NAME]?.ToString();
            // For example, product name "X" and version "2.1" give "Available team licenses for X
            // 2.1:".
            labelLicenseCount.Text = "Available team licenses for " + productName + " " + m_version + ":";

            if (!_neverShowLicensePrompt)
            {
                DirectoryInfo licDir = new DirectoryInfo(RLMLicenseController.Instance.ProductProgramDataPath);
                var licenses = licDir.EnumerateFiles("*.tlic");
                // Checked when at least one *.tlic file exists; with zero files it is unchecked.
                checkBoxAlwaysAsk.Checked = licenses.Count() > 0;
            }

            // Shows the server the controller currently knows, so the user can edit it and press
            // Change server.
            textBoxServerName.Text = RLMLicenseController.Instance.GetKnownServer();

            // Don't reload list if it already has items.
            // The items can be populate from user action like change server.
            if (listBoxLicenses.Items.Count == 0)
            {
                ReloadList();
            }

            // Cancel must stay visible because PerformFirstButtonAction is this page's only way to
            // close without a checkout.
            VisibleFirstButton(true);
        }

        public override void PerformFirstButtonAction()
        {
            Close();
        }

        public override void PerformSecondButtonAction()
        {
            try
            {
                // checkout and validate the selected license

                if (checkBoxStandAlone.Checked)
                {
                    // The stand-alone path swaps the next step for ActivateLicenseView and lets
                    // the base class advance to it.
                    m_secondButtonNextStep = new ActivateLicenseView();
                    base.PerformSecondButtonAction();
                }

                labelError.Visible = false;

                if (listBoxLicenses.SelectedItem == null)
                {
                    labelError.Text = "Select a license to checkout.";
                    labelError.Visible = true;
                    return;
                }

                // The list holds only LicenseInformation objects added by ReloadList, so the cast
                // gives back the item the user picked.
                LicenseInformation licInfo = listBoxLicenses.SelectedItem as LicenseInformation;
                m_selectedProduct = licInfo.LicenseProduct;

                // Checkout goes by the selected item's activation key; the result is used only
                // when it is non-null and IsValid.
                LicenseDetails lic = RLMLicenseController.Instance.CheckoutSpecificLicenseFromServer(licInfo.ActivationKey);

                if (lic != null && lic.IsValid)
                {
                    // Remove any lic files in Program data folder for this product.
                    DirectoryInfo licDir = new DirectoryInfo(RLMLicenseController.Instance.ProductProgramDataPath);

                    // Each deletion failure is logged and the loop goes on to the next file, so
                    // one locked file does not stop the checkout.
                    foreach (FileInfo licence in licDir.EnumerateFiles("*.tlic"))
                    {
                        try
                        {
                            File.Delete(licence.FullName);
                        }
                        catch (Exception ex)
                        {
                            EventLogger.LogMessage("Failed to delete existing lic");
                            EventLogger.LogErrorMessage(ex);
                        }
                    }

                    EventLogger.LogMessage("License checked-out and validated");

                    if (!checkBoxAlwaysAsk.Checked)
                    {
                        // Create a file in Program data that marks this computer as an RLM client
                        // This product can now launch quietly.
                        File.WriteAllText(Path.Combine(RLMLicenseController.Instance.ProductProgramDataPath, licInfo.ActivationKey + ".tlic"), string.Empty);
                    }

                    // Set before Close so the flag is already true when whatever runs on close
                    // reads it.
                    LicenseCheckoutSuccessful = true;

                    Close();
                }
                else
                {
                    // Shows the checkout result's own message in the red error label and leaves
                    // the page open for another choice.
                    labelError.Text = lic.Message;
                    labelError.Visible = true;
                }
            }
            catch (Exception exc)
            {
                // Any exception here is only logged; no error text is shown and the page stays
                // open.
                EventLogger.LogErrorMessage(exc);
            }
        }

        /// <summary>
        /// Copies a chosen *.lic file into the application path under its own file name; nothing
        /// happens if the dialog is cancelled.
        /// </summary>
        private void ButtonBrowse_Click(object sender, EventArgs e)
        {
            try
            {
                string sourceFile = null;
                using (OpenFileDialog ofDlgObj = new OpenFileDialog())
                {
                    ofDlgObj.Filter = "Software License (*.lic)" + "|*.lic";
                    if (ofDlgObj.ShowDialog() != DialogResult.OK)
                    {
                        return;
                    }
                    sourceFile = ofDlgObj.FileName;
                }
                FileInfo fileInfo = new FileInfo(sourceFile);
                string licensePath = Path.Combine(UtilXmlPersist.GetAppPath(), fileInfo.Name);

                // The paths are compared trimmed and lower-cased, so picking the file already in
                // the application path skips the copy; any copy error is logged.
                if (!sourceFile.Trim().ToLower().Equals(licensePath.Trim().ToLower()))
                {
                    File.Copy(sourceFile, licensePath);
                }
            }
            catch (Exception x)
            {
                Cursor.Current = Cursors.Default;
                EventLogger.LogErrorMessage(x);
            }
        }

        /// <summary>
        /// Rebuilds the list from the server; the Continue button ends up enabled only when at
        /// least one license passed the filter.
        /// </summary>
        void ReloadList()
        {
            listBoxLicenses.Items.Clear();

            // Try to get from license server.
            List<LicenseInformation> licenses = new List<LicenseInformation>();

            EventLogger.LogMessage("ReloadList");
            // The controller fills the list passed in; the filter below then decides what the user
            // sees.
            RLMLicenseController.Instance.ShowLicenseInformationFromServer(licenses, m_product);

            // Filter for names that include the searched m_product and version to launch.
            var version = new Version(m_version);

            foreach (LicenseInformation license in licenses)
            {
                // Keeps licenses whose product starts with m_product, ignoring case, and whose
                // version is at least the requested one. For example, with m_product "abc" and
                // version "2.0", "ABC-Pro" 2.1 is kept but "abc" 1.9 is dropped.
                if (license.LicenseProduct.ToLower().StartsWith(m_product.ToLower()))
                {
                    if (new Version(license.LicenseVersion) >= version)
                    {
                        listBoxLicenses.Items.Add(license);
                    }
                }
            }

            // With nothing to show, the error label explains why and Continue is disabled.
            if (listBoxLicenses.Items.Count < 1)
            {
                labelError.Text = "There are no team licenses available.";
                labelError.Visible = true;
                EnableSecondButton(false);
            }
            else
            {
                labelError.Visible = false;
                EnableSecondButton(true);
            }
        }

        /// <summary>
        /// Stand-alone always enables Continue; otherwise Continue is enabled only when the list
        /// has licenses.
        /// </summary>
        private void CheckBoxStandAlone_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxStandAlone.Checked)
            {
                EnableSecondButton(true);
            }
            else
            {
                EnableSecondButton(listBoxLicenses.Items.Count > 0);
            }
        }

        /// <summary>
        /// Saves the typed server name to the connection file first, so ReloadList queries the new
        /// server.
        /// </summary>
        private void ButtonChangeServer_Click(object sender, EventArgs e)
        {
            try
            {
                labelError.Visible = false;

                RLMLicenseController.Instance.WriteServerConnectionFile(textBoxServerName.Text);
                ReloadList();
            }
            catch (Exception exc)
            {
                // Failures are both logged and shown, because the user typed the server name and
                // needs to see what went wrong.
                EventLogger.LogErrorMessage(exc);
                labelError.Text = exc.Message;
                labelError.Visible = true;
            }
        }
    }
}
