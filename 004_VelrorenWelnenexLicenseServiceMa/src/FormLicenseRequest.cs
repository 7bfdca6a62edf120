/*
 * Collects the customer and licensing details for a license request in a Windows Forms dialog,
 * then writes them to an XML request file or emails them. The constructor seeds a single
 * LicenseRequest with product, version and serial number. The Load handler fills in machine
 * information, binds the controls to the request and its CustomerInfo, and colours the mandatory
 * boxes. Afterwards, each mandatory TextChanged event and the network radio's CheckedChanged event
 * re-run the same validation and enable or disable both action buttons together. Both action
 * buttons hand the shared request to the LicenseRequestController singleton and delete a request
 * file if creation or sending throws.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using LicenseManager;

namespace Velroren.Welnenex.LicenseServiceManager
{
    /// <summary>
    /// Represents the window that captures all the necessary information for
    /// license request.
    /// </summary>
    internal class FormLicenseRequest : Form
    {
        /// <summary>
        /// Creates the form for the given product, version and serial number.
        /// </summary>
        public FormLicenseRequest(string product, Version version, string serialNumber)
        {
            // InitializeComponent builds the controls and wires every event handler, including
            // Load, so it must run before anything touches a control.
            InitializeComponent();

            m_licenseRequest = new LicenseManager.LicenseRequest();

            m_licenseRequest.ProductName = product;
            m_licenseRequest.ProductVersion = version.Major.ToString() + "." + version.Minor.ToString();
            m_licenseRequest.FullVersionInfo = version;
            m_licenseRequest.SerialNumber = serialNumber;
        }

        #region Private Methods
        /// <summary>
        /// Reads license file.
        /// </summary>
        /// <returns></returns>
        private string ReadLicenseFile()
        {
            // read the license request file
            string licenseFileContent = string.Empty;

            // The path is the application path joined to a fixed file name with a backslash.
            string file = UtilXmlPersist.GetAppPath() + @"\licenseRequest.xml";
            try
            {
                // When ReadFiles throws, licenseFileContent keeps its empty-string initial value.
                licenseFileContent = LicenseManager.RLMLicenseController.Instance.ReadFiles(file);
            }
            catch
            {
                // The failure is swallowed; the file is removed only when it exists, so a missing
                // file causes no second exception.
                if (System.IO.File.Exists(file))
                {
                    // we should delete the file so that the reader can come in
                    System.IO.File.Delete(file);
                }
            }

            // Callers get an empty string, not null, when the read fails.
            return licenseFileContent;
        }

        /// <summary>
        /// Binds the data variables.
        /// </summary>
        private void DataBinding()
        {
            // customer first name
            Binding bindFirstName = new Binding("Text", m_licenseRequest.CustomerInfo, "FirstName", true);
            // With formatting enabled and the default update mode, edits in the box are pushed
            // back into CustomerInfo.FirstName when the control validates. The other customer
            // boxes follow the same pattern.
            textBoxFirstName.DataBindings.Add(bindFirstName);

            // customer last name
            Binding bindLastName = new Binding("Text", m_licenseRequest.CustomerInfo, "LastName", true);
            textBoxLastName.DataBindings.Add(bindLastName);

            // customer company name
            Binding bindCustomerName = new Binding("Text", m_licenseRequest.CustomerInfo, "CustomerName", true);
            textBoxCustomerName.DataBindings.Add(bindCustomerName);

            // email address
            Binding bindEmail = new Binding("Text", m_licenseRequest.CustomerInfo, "EmailAddress", true);
            textBoxEmail.DataBindings.Add(bindEmail);

            // first phone number
            Binding bindNumber = new Binding("Text", m_licenseRequest.CustomerInfo, "FirstContactNumber", true);
            textBoxFirstContactNumber.DataBindings.Add(bindNumber);

            // specify whether it is stand alone license request
            radioButtonStandAlone.Checked = m_licenseRequest.StandAlone;
            // Setting Network's Checked can raise radioButtonNetwork_CheckedChanged, which copies
            // the standalone radio back into StandAlone and shows or hides the count and roaming
            // controls.
            radioButtonNetwork.Checked = !m_licenseRequest.StandAlone;

            // license count
            Binding bindCount = new Binding("Text", m_licenseRequest, "LicenseCount", true);
            // LicenseCount is shown as text; the formatting layer converts typed text back to the
            // property's type.
            textBoxLicenseCount.DataBindings.Add(bindCount);

            // specify whether it is roaming license request
            Binding bindRoaming = new Binding("Checked", m_licenseRequest, "RoamingLicense", true);
            // The roaming check box is two-way bound through its Checked property rather than
            // Text.
            checkBoxRoaming.DataBindings.Add(bindRoaming);

            Binding bindAddress = new Binding("Text", m_licenseRequest.CustomerInfo, "Address", true);
            textBoxAddress.DataBindings.Add(bindAddress);

            Binding bindProduct = new Binding("Text", m_licenseRequest, "ProductName", true);
            textBoxProductName.DataBindings.Add(bindProduct);
            // Enabled is set to true only for a non-null name made solely of whitespace: "  "
            // qualifies, but null or "Tool" leaves the box untouched. The designer's ReadOnly flag
            // is not changed here.
            if (m_licenseRequest.ProductName != null && m_licenseRequest.ProductName.Trim().Equals(string.Empty))
            {
                this.textBoxProductName.Enabled = true;
            }

            Binding bindProductVersion = new Binding("Text", m_licenseRequest, "FullVersionInfo", true);
            textBoxProductVersion.DataBindings.Add(bindProductVersion);
            if (m_licenseRequest.ProductVersion != null && m_licenseRequest.ProductVersion.Trim().Equals(string.Empty))
            {
                this.textBoxProductVersion.Enabled = true;
            }

            // Serial number follows the same bind-then-check-blank pattern as product name and
            // version.
            Binding bindSerialNumber = new Binding("Text", m_licenseRequest, "SerialNumber", true);
            textBoxSerialNumber.DataBindings.Add(bindSerialNumber);
            if (m_licenseRequest.SerialNumber != null && m_licenseRequest.SerialNumber.Trim().Equals(string.Empty))
            {
                this.textBoxSerialNumber.Enabled = true;
            }

            Binding bindHostInfo = new Binding("Text", m_licenseRequest, "StringOfMachineInformation", true);
            textBoxHost.DataBindings.Add(bindHostInfo);
            // StringOfMachineInformation is already populated at this point because Load calls
            // RetrieveMachineInfo first.
            if (m_licenseRequest.StringOfMachineInformation != null && m_licenseRequest.StringOfMachineInformation.Trim().Equals(string.Empty))
            {
                this.textBoxHost.Enabled = true;
            }
            // This binding is added after the radios were set by hand above, so those
            // assignments do not go through it.
            Binding bindStandAlone = new Binding("Checked", m_licenseRequest, "StandAlone", true);
            radioButtonStandAlone.DataBindings.Add(bindStandAlone);

        }

        /// <summary>
        /// Validates mandatory text boxes
        /// </summary>
        /// <returns></returns>
        private bool ValidateMandatoryTextBoxes()
        {
            // Starts true; any failing box turns it false, and it never returns to true. The
            // remaining checks still run, so every box gets its colour. The first contact number
            // box is not checked.
            bool fAllValid = true;

            // Trim makes a box holding only spaces count as empty; empty boxes turn light blue and
            // valid ones turn white.
            if (textBoxFirstName.Text.Trim().Equals(string.Empty))
            {
                fAllValid = false;
                this.textBoxFirstName.BackColor = Color.LightBlue;
            }
            else
            {
                // Combining with true leaves the flag unchanged; a success never hides an earlier
                // failure.
                fAllValid &= true;
                this.textBoxFirstName.BackColor = Color.White;
            }

            if (textBoxLastName.Text.Trim().Equals(string.Empty))
            {
                fAllValid = false;
                this.textBoxLastName.BackColor = Color.LightBlue;
            }
            else
            {
                fAllValid &= true;
                this.textBoxLastName.BackColor = Color.White;
            }

            if (textBoxCustomerName.Text.Trim().Equals(string.Empty))
            {
                fAllValid = false;
                this.textBoxCustomerName.BackColor = Color.LightBlue;
            }
            else
            {
                fAllValid &= true;
                this.textBoxCustomerName.BackColor = Color.White;
            }

            if (textBoxEmail.Text.Trim().Equals(string.Empty))
            {
                fAllValid = false;
                this.textBoxEmail.BackColor = Color.LightBlue;
            }
            else
            {
                fAllValid &= true;
                this.textBoxEmail.BackColor = Color.White;
            }

            if (textBoxAddress.Text.Trim().Equals(string.Empty))
            {
                fAllValid = false;
                this.textBoxAddress.BackColor = Color.LightBlue;
            }
            else
            {
                fAllValid &= true;
                this.textBoxAddress.BackColor = Color.White;
            }

            // The count is checked only in network mode; in stand-alone mode it neither affects
            // the result nor changes colour.
            if (radioButtonNetwork.Checked)
            {
                if (textBoxLicenseCount.Text.Trim().Equals(string.Empty))
                {
                    fAllValid = false;
                    this.textBoxLicenseCount.BackColor = Color.LightBlue;
                }
                else
                {
                    string strLicenseCount = this.textBoxLicenseCount.Text.Trim();

                    int intGotLicenseCount = 0;
                    try
                    {
                        // Non-numeric text throws FormatException, and values beyond Int32 throw
                        // OverflowException; both fall to the catch, which yields 0.
                        intGotLicenseCount = Convert.ToInt32(strLicenseCount);
                    }
                    catch
                    {
                        intGotLicenseCount = 0;
                    }

                    // Accepts 1 through 999. "5" passes, "0" and "1000" fail, and "abc" becomes 0
                    // and fails.
                    bool isValid = intGotLicenseCount >= 1 && intGotLicenseCount < 1000;

                    if (isValid)
                        this.textBoxLicenseCount.BackColor = Color.White;
                    else
                        this.textBoxLicenseCount.BackColor = Color.LightBlue;

                    fAllValid &= isValid;
                }
            }
            
            // True only when every applicable check passed.
            return fAllValid;
        }

        /// <summary>
        /// Retrieves host information.
        /// </summary>
        /// <returns></returns>
        private string RetrieveMachineInfo()
        {
            // get the machine information
            MachineInformation info = LicenseManager.RLMLicenseController.Instance.GetMachineInformation();
            // Two separate sources of machine information are added to the request. The caller,
            // FormLicenseRequest_Load, ignores the returned string and relies on these side effects on
            // m_licenseRequest.
            m_licenseRequest.AddMachineInformation(info);

            // A second, fuller host description comes from HostIdController and is added with
            // AddFullMachineInfo, separately from the first set.
            MachineInformation info2 = LicenseManager.HostIdController.Instance().GetWholeMachineInfo();
            m_licenseRequest.AddFullMachineInfo(info2);

            // Reflects whatever both Add calls produced in the request.
            return m_licenseRequest.StringOfMachineInformation;
        }
        #endregion


        #region Event Handlers
        /// <summary>
        /// Handles the Load event of the form.  License
        /// server manager should do data binding here.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void FormLicenseRequest_Load(object sender, EventArgs e)
        {
            // Only a null serial triggers the error; an empty string does not. Loading continues
            // after the message either way.
            if (m_licenseRequest.SerialNumber == null)
                MessageBox.Show(Properties.Resources.MessageBox_Content_NoSerialNumber, Properties.Resources.MessageBox_Title_Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            
            // default is stand alone
            this.textBoxLicenseCount.Visible = false;
            this.labelUsers.Visible = false;
            this.checkBoxRoaming.Visible = false;
            // Both action buttons start disabled. Validation at the end of Load only recolours
            // boxes; the buttons change only in the TextChanged and CheckedChanged handlers.
            this.buttonCreateRequestFile.Enabled = false;
            this.buttonEmailRequest.Enabled = false;

            // RetrieveMachineInfo must run before DataBinding. It fills StringOfMachineInformation
            // before the host box binds to it and before DataBinding checks it for blank.
            this.RetrieveMachineInfo();
            // DataBinding must run before validation, because validation reads the Text values
            // that the bindings put into the boxes.
            this.DataBinding();
            this.ValidateMandatoryTextBoxes();

        }

        /// <summary>
        /// Closes the form.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            // Close is followed by an explicit Dispose, which runs the override below and releases
            // components.
            this.Close();
            this.Dispose();
        }

        /// <summary>
        /// Creates a file that contains machine information and license requirement.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonCreateRequestFile_Click(object sender, EventArgs e)
        {
            // specify file name
            SaveFileDialog sfd = new SaveFileDialog();
            // The dialog suggests an XML file in the user's Personal folder, named after the
            // controller's current FileName.
            sfd.DefaultExt = @"xml";
            sfd.Filter = @"XML file (*.xml)|*.xml";
            sfd.InitialDirectory = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            sfd.FileName = LicenseManager.LicenseRequestController.Instance().FileName;

            // On Cancel nothing is written, and the dialog is still disposed below.
            if (sfd.ShowDialog() == DialogResult.OK)
            {
                // save it to specific file name
                string fileName = sfd.FileName;

                try
                {
                    // Spaces are removed from the shared request itself, so "My Product" becomes
                    // "MyProduct" for this and any later request. A null ProductName throws, and
                    // the catch below shows the error.
                    m_licenseRequest.ProductName = m_licenseRequest.ProductName.Replace(" ", "");

                    // let's generate the request file with file name specified
                    LicenseManager.LicenseRequestController.Instance().CreateLicenseRequest(
                        m_licenseRequest, fileName);
                }
                catch (Exception ex)
                {
                    // Any failure is shown. Only the controller's FullFileName is removed, if
                    // present.
                    MessageBox.Show(ex.Message, Properties.Resources.MessageBox_Title_Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    // The path checked is the controller's FullFileName, not the file name chosen
                    // in the dialog.
                    if (System.IO.File.Exists(
                        LicenseManager.LicenseRequestController.Instance().FullFileName))
                    {
                        System.IO.File.Delete(LicenseManager.LicenseRequestController.Instance().FullFileName);
                    }
                }
            }
            
            // release the dialog
            sfd.Dispose();
            // Clearing the local after Dispose has no effect beyond this method.
            sfd = null;
        }

        /// <summary>
        /// Create a license request and send the request to the customer support group.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void buttonEmailRequest_Click(object sender, EventArgs e)
        {
            // The path is captured before CreateLicenseRequest runs, so cleanup in the catch
            // targets the path the controller held at that moment.
            string requestFileName = LicenseManager.LicenseRequestController.Instance().FullFileName;
            try
            {
                // let's generate the request file
                this.m_licenseRequest.ProductName = this.m_licenseRequest.ProductName.Replace(" ", "");
                // This overload takes no file name; the controller decides where the file goes.
                LicenseManager.LicenseRequestController.Instance().CreateLicenseRequest(this.m_licenseRequest);

                // email it...
                if(!LicenseManager.LicenseRequestController.Instance().EmailLicenseRequest())
                {
                    // A false return shows this error. An exception instead goes to the catch,
                    // which shows its message.
                    MessageBox.Show(Properties.Resources.MessageBox_Content_FailedToSendLicenseRequest,Properties.Resources.MessageBox_Title_Error,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            catch (Exception ex)
            {
                // The exception text is shown as-is, followed by best-effort removal of the
                // captured request file.
                MessageBox.Show(ex.Message, Properties.Resources.MessageBox_Title_Error,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
                // The existence check keeps Delete from being attempted on a file that was never
                // created.
                if (System.IO.File.Exists(requestFileName))
                {
                    System.IO.File.Delete(requestFileName);
                }
            }
        }


        /// <summary>
        /// Validates mandatory text boxes.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxLicenseCount_TextChanged(object sender, EventArgs e)
        {
            // The whole form is revalidated, not only the count box, and both buttons always share
            // one enabled state.
            bool fAllValuesValid = this.ValidateMandatoryTextBoxes();
            this.buttonCreateRequestFile.Enabled = fAllValuesValid;
            this.buttonEmailRequest.Enabled = fAllValuesValid;
        }

        /// <summary>
        /// Validates first name text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxFirstName_TextChanged(object sender, EventArgs e)
        {
            // Like every mandatory box's handler, this re-runs full validation on each keystroke.
            bool fAllValuesValid = this.ValidateMandatoryTextBoxes();
            this.buttonCreateRequestFile.Enabled = fAllValuesValid;
            this.buttonEmailRequest.Enabled = fAllValuesValid;
        }

        /// <summary>
        /// Validates last name text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxLastName_TextChanged(object sender, EventArgs e)
        {
            // Clearing the last name disables both buttons even when the other boxes are filled.
            bool fAllValuesValid = this.ValidateMandatoryTextBoxes();
            this.buttonCreateRequestFile.Enabled = fAllValuesValid;
            this.buttonEmailRequest.Enabled = fAllValuesValid;
        }

        /// <summary>
        /// Validates customer name text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxCustomerName_TextChanged(object sender, EventArgs e)
        {
            // Runs the same full validation as the other handlers.
            bool fAllValuesValid = this.ValidateMandatoryTextBoxes();
            this.buttonCreateRequestFile.Enabled = fAllValuesValid;
            this.buttonEmailRequest.Enabled = fAllValuesValid;
        }

        /// <summary>
        /// Validates email text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxEmail_TextChanged(object sender, EventArgs e)
        {
            // Only emptiness is checked; the address format is not.
            bool fAllValuesValid = this.ValidateMandatoryTextBoxes();
            this.buttonCreateRequestFile.Enabled = fAllValuesValid;
            this.buttonEmailRequest.Enabled = fAllValuesValid;
        }

        /// <summary>
        /// Validates Address text box.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void textBoxAddress_TextChanged(object sender, EventArgs e)
        {
            // The address box joins the five text boxes that are always required.
            bool fAllValuesValid = this.ValidateMandatoryTextBoxes();
            this.buttonCreateRequestFile.Enabled = fAllValuesValid;
            this.buttonEmailRequest.Enabled = fAllValuesValid;
        }

        /// <summary>
        /// Fires both when Network becomes checked and when it becomes unchecked, so one handler
        /// covers both transitions.
        /// </summary>
        private void radioButtonNetwork_CheckedChanged(object sender, EventArgs e)
        {
            // StandAlone is taken from the standalone radio, which is the opposite of Network when
            // the two share a group.
            m_licenseRequest.StandAlone = radioButtonStandAlone.Checked;

            // Count, users label and roaming box are visible only in network mode, matching the
            // count check in validation.
            textBoxLicenseCount.Visible = radioButtonNetwork.Checked;
            labelUsers.Visible = radioButtonNetwork.Checked;
            checkBoxRoaming.Visible = radioButtonNetwork.Checked;

            // Switching mode changes whether the count is required, so validation is re-run.
            bool fAllValuesValid = this.ValidateMandatoryTextBoxes();
            this.buttonCreateRequestFile.Enabled = fAllValuesValid;
            this.buttonEmailRequest.Enabled = fAllValuesValid;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // components is only ever the null initial value in the shown code, so the guard skips
            // that call; base.Dispose still releases the controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormLicenseRequest));
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.textBoxLicenseCount = new System.Windows.Forms.TextBox();
            this.checkBoxRoaming = new System.Windows.Forms.CheckBox();
            this.radioButtonNetwork = new System.Windows.Forms.RadioButton();
            this.radioButtonStandAlone = new System.Windows.Forms.RadioButton();
            this.labelUsers = new System.Windows.Forms.Label();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.textBoxSerialNumber = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.textBoxHost = new System.Windows.Forms.TextBox();
            this.labelProductName = new System.Windows.Forms.Label();
            this.textBoxProductName = new System.Windows.Forms.TextBox();
            this.labelProductVersion = new System.Windows.Forms.Label();
            this.textBoxProductVersion = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.textBoxLastName = new System.Windows.Forms.TextBox();
            this.textBoxFirstName = new System.Windows.Forms.TextBox();
            this.labelFirstName = new System.Windows.Forms.Label();
            this.textBoxCustomerName = new System.Windows.Forms.TextBox();
            this.labelCustomerName = new System.Windows.Forms.Label();
            this.labelEmail = new System.Windows.Forms.Label();
            this.textBoxEmail = new System.Windows.Forms.TextBox();
            this.labelAddress = new System.Windows.Forms.Label();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.labelFirstPhoneNumber = new System.Windows.Forms.Label();
            this.textBoxFirstContactNumber = new System.Windows.Forms.TextBox();
            this.buttonEmailRequest = new System.Windows.Forms.Button();
            this.buttonClose = new System.Windows.Forms.Button();
            this.buttonCreateRequestFile = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.groupBox3.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.textBoxLicenseCount);
            this.groupBox3.Controls.Add(this.checkBoxRoaming);
            this.groupBox3.Controls.Add(this.radioButtonNetwork);
            this.groupBox3.Controls.Add(this.radioButtonStandAlone);
            this.groupBox3.Controls.Add(this.labelUsers);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // textBoxLicenseCount
            // 
            resources.ApplyResources(this.textBoxLicenseCount, "textBoxLicenseCount");
            this.textBoxLicenseCount.Name = "textBoxLicenseCount";
            this.textBoxLicenseCount.TextChanged += new System.EventHandler(this.textBoxLicenseCount_TextChanged);
            // 
            // checkBoxRoaming
            // 
            resources.ApplyResources(this.checkBoxRoaming, "checkBoxRoaming");
            this.checkBoxRoaming.Name = "checkBoxRoaming";
            this.checkBoxRoaming.UseVisualStyleBackColor = true;
            // 
            // radioButtonNetwork
            // 
            resources.ApplyResources(this.radioButtonNetwork, "radioButtonNetwork");
            this.radioButtonNetwork.Name = "radioButtonNetwork";
            this.radioButtonNetwork.TabStop = true;
            this.radioButtonNetwork.UseVisualStyleBackColor = true;
            this.radioButtonNetwork.CheckedChanged += new System.EventHandler(this.radioButtonNetwork_CheckedChanged);
            // 
            // radioButtonStandAlone
            // 
            resources.ApplyResources(this.radioButtonStandAlone, "radioButtonStandAlone");
            this.radioButtonStandAlone.Checked = true;
            this.radioButtonStandAlone.Name = "radioButtonStandAlone";
            this.radioButtonStandAlone.TabStop = true;
            this.radioButtonStandAlone.UseVisualStyleBackColor = true;
            // 
            // labelUsers
            // 
            resources.ApplyResources(this.labelUsers, "labelUsers");
            this.labelUsers.Name = "labelUsers";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.textBoxSerialNumber);
            this.groupBox2.Controls.Add(this.label3);
            this.groupBox2.Controls.Add(this.textBoxHost);
            this.groupBox2.Controls.Add(this.labelProductName);
            this.groupBox2.Controls.Add(this.textBoxProductName);
            this.groupBox2.Controls.Add(this.labelProductVersion);
            this.groupBox2.Controls.Add(this.textBoxProductVersion);
            this.groupBox2.Controls.Add(this.label1);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // textBoxSerialNumber
            // 
            resources.ApplyResources(this.textBoxSerialNumber, "textBoxSerialNumber");
            this.textBoxSerialNumber.Name = "textBoxSerialNumber";
            this.textBoxSerialNumber.ReadOnly = true;
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // textBoxHost
            // 
            resources.ApplyResources(this.textBoxHost, "textBoxHost");
            this.textBoxHost.Name = "textBoxHost";
            this.textBoxHost.ReadOnly = true;
            // 
            // labelProductName
            // 
            resources.ApplyResources(this.labelProductName, "labelProductName");
            this.labelProductName.Name = "labelProductName";
            // 
            // textBoxProductName
            // 
            resources.ApplyResources(this.textBoxProductName, "textBoxProductName");
            this.textBoxProductName.Name = "textBoxProductName";
            this.textBoxProductName.ReadOnly = true;
            // 
            // labelProductVersion
            // 
            resources.ApplyResources(this.labelProductVersion, "labelProductVersion");
            this.labelProductVersion.Name = "labelProductVersion";
            // 
            // textBoxProductVersion
            // 
            resources.ApplyResources(this.textBoxProductVersion, "textBoxProductVersion");
            this.textBoxProductVersion.Name = "textBoxProductVersion";
            this.textBoxProductVersion.ReadOnly = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.label2);
            this.groupBox1.Controls.Add(this.textBoxLastName);
            this.groupBox1.Controls.Add(this.textBoxFirstName);
            this.groupBox1.Controls.Add(this.labelFirstName);
            this.groupBox1.Controls.Add(this.textBoxCustomerName);
            this.groupBox1.Controls.Add(this.labelCustomerName);
            this.groupBox1.Controls.Add(this.labelEmail);
            this.groupBox1.Controls.Add(this.textBoxEmail);
            this.groupBox1.Controls.Add(this.labelAddress);
            this.groupBox1.Controls.Add(this.textBoxAddress);
            this.groupBox1.Controls.Add(this.labelFirstPhoneNumber);
            this.groupBox1.Controls.Add(this.textBoxFirstContactNumber);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // textBoxLastName
            // 
            resources.ApplyResources(this.textBoxLastName, "textBoxLastName");
            this.textBoxLastName.Name = "textBoxLastName";
            this.textBoxLastName.TextChanged += new System.EventHandler(this.textBoxLastName_TextChanged);
            // 
            // textBoxFirstName
            // 
            resources.ApplyResources(this.textBoxFirstName, "textBoxFirstName");
            this.textBoxFirstName.Name = "textBoxFirstName";
            this.textBoxFirstName.TextChanged += new System.EventHandler(this.textBoxFirstName_TextChanged);
            // 
            // labelFirstName
            // 
            resources.ApplyResources(this.labelFirstName, "labelFirstName");
            this.labelFirstName.Name = "labelFirstName";
            // 
            // textBoxCustomerName
            // 
            resources.ApplyResources(this.textBoxCustomerName, "textBoxCustomerName");
            this.textBoxCustomerName.Name = "textBoxCustomerName";
            this.textBoxCustomerName.TextChanged += new System.EventHandler(this.textBoxCustomerName_TextChanged);
            // 
            // labelCustomerName
            // 
            resources.ApplyResources(this.labelCustomerName, "labelCustomerName");
            this.labelCustomerName.Name = "labelCustomerName";
            // 
            // labelEmail
            // 
            resources.ApplyResources(this.labelEmail, "labelEmail");
            this.labelEmail.Name = "labelEmail";
            // 
            // textBoxEmail
            // 
            resources.ApplyResources(this.textBoxEmail, "textBoxEmail");
            this.textBoxEmail.Name = "textBoxEmail";
            this.textBoxEmail.TextChanged += new System.EventHandler(this.textBoxEmail_TextChanged);
            // 
            // labelAddress
            // 
            resources.ApplyResources(this.labelAddress, "labelAddress");
            this.labelAddress.Name = "labelAddress";
            // 
            // textBoxAddress
            // 
            resources.ApplyResources(this.textBoxAddress, "textBoxAddress");
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.TextChanged += new System.EventHandler(this.textBoxAddress_TextChanged);
            // 
            // labelFirstPhoneNumber
            // 
            resources.ApplyResources(this.labelFirstPhoneNumber, "labelFirstPhoneNumber");
            this.labelFirstPhoneNumber.Name = "labelFirstPhoneNumber";
            // 
            // textBoxFirstContactNumber
            // 
            resources.ApplyResources(this.textBoxFirstContactNumber, "textBoxFirstContactNumber");
            this.textBoxFirstContactNumber.Name = "textBoxFirstContactNumber";
            // 
            // buttonEmailRequest
            // 
            resources.ApplyResources(this.buttonEmailRequest, "buttonEmailRequest");
            this.buttonEmailRequest.Name = "buttonEmailRequest";
            this.buttonEmailRequest.UseVisualStyleBackColor = true;
            this.buttonEmailRequest.Click += new System.EventHandler(this.buttonEmailRequest_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // buttonCreateRequestFile
            // 
            resources.ApplyResources(this.buttonCreateRequestFile, "buttonCreateRequestFile");
            this.buttonCreateRequestFile.Name = "buttonCreateRequestFile";
            this.buttonCreateRequestFile.UseVisualStyleBackColor = true;
            this.buttonCreateRequestFile.Click += new System.EventHandler(this.buttonCreateRequestFile_Click);
            // 
            // label4
            // 
            this.label4.AutoEllipsis = true;
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // FormLicenseRequest
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.buttonCreateRequestFile);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.buttonEmailRequest);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox3);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormLicenseRequest";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormLicenseRequest_Load);
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        #endregion

        #region private fields
        /// <summary>
        /// Created in the constructor and shared by every handler; bindings, validation and both
        /// request paths all read or modify this one object.
        /// </summary>
        private LicenseManager.LicenseRequest m_licenseRequest = null;
        #endregion

        #region Windows Form Designer Fields

        /// <summary>
        /// Stays null unless assigned elsewhere; Dispose checks it before use.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.TextBox textBoxLicenseCount;
        private System.Windows.Forms.CheckBox checkBoxRoaming;
        /// <summary>
        /// This is the only radio with a CheckedChanged handler; mode changes are detected through
        /// it.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonNetwork;
        /// <summary>
        /// The designer checks this radio by default, which matches the stand-alone layout Load
        /// sets up.
        /// </summary>
        private System.Windows.Forms.RadioButton radioButtonStandAlone;
        private System.Windows.Forms.Label labelUsers;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.TextBox textBoxSerialNumber;
        private Label label3;
        /// <summary>
        /// Read-only; it only shows the machine information gathered in Load.
        /// </summary>
        private System.Windows.Forms.TextBox textBoxHost;
        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.TextBox textBoxProductName;
        private System.Windows.Forms.Label labelProductVersion;
        private System.Windows.Forms.TextBox textBoxProductVersion;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox textBoxLastName;
        private System.Windows.Forms.TextBox textBoxFirstName;
        private System.Windows.Forms.Label labelFirstName;
        private System.Windows.Forms.TextBox textBoxCustomerName;
        private System.Windows.Forms.Label labelCustomerName;
        private System.Windows.Forms.Label labelEmail;
        private System.Windows.Forms.TextBox textBoxEmail;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Label labelFirstPhoneNumber;
        private System.Windows.Forms.TextBox textBoxFirstContactNumber;
        private System.Windows.Forms.Button buttonEmailRequest;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Button buttonCreateRequestFile;
        /// <summary>
        /// AutoEllipsis is set on this label in the designer, so overlong text is cut off with an
        /// ellipsis.
        /// </summary>
        private Label label4;
        #endregion

    }
}
