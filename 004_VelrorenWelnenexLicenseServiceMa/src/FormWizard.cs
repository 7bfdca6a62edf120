/*
 * Runs a license wizard that picks its opening message from the state of an IRLMLicenseService and
 * reports the user's choice through UserOption. The constructor tests the license state in a fixed
 * order and marks the reminder panel active in WizardController.Instance. UserControlShow then
 * fills the panel's text, and ButtonText labels the two buttons. Both button handlers dispatch on
 * the type of the active panel. From the reminder panel, the second button moves to the activation
 * panel, and the default button ends with Demo, WithValidLicense or Cancel, possibly after a
 * detour through an online registration panel. The activation panel maps its buttons to
 * RequestLicense or InstallLicense.
 */
namespace Velroren.Welnenex.LicenseServiceManager
{
    using System;
    using System.Windows.Forms;
    using LicenseManager;

    public class FormWizard : System.Windows.Forms.Form
    {
        /// <summary>
        /// Values 0 to 4 match FormNoLicenseFound.Result, and WithValidLicense is added for an
        /// unexpired demo license.
        /// </summary>
        public enum Result
        {
            CheckAgain = 0,
            RequestLicense,
            InstallLicense,
            Demo,
            Cancel,
            WithValidLicense
        }

      

        /// <summary>
        /// Builds only the layout and leaves m_rlmLicenseService null, so the paths that read it
        /// (ButtonDefaultClick and the reminder case of ButtonText) need the other constructor.
        /// </summary>
        public FormWizard()
        {
            InitializeComponent();
        }

        /// <summary>
        /// licenseService must not be null, because its RLMLicenseS is read at once and every later
        /// decision comes from that object.
        /// </summary>
        public FormWizard(string productName, string version, LicenseService licenseService)
        {
            InitializeComponent();
            buttondefault.Focus();
            m_productName = productName;
            m_productVersion = version;
            m_licenseService = licenseService;
            m_rlmLicenseService = licenseService.RLMLicenseS;
      

            string remindMsgString = string.Empty;
            string errorMsgString  = string.Empty;

            // The tests run in a fixed order and the first match wins. An existing demo activation
            // file comes first, then a missing product definition, an unexpired demo, an expired
            // demo, an expired license, an unsupported version, and finally any other state. Every
            // branch selects userControlRemind1; the branches differ only in the texts and button
            // state they set.
            if (m_rlmLicenseService.DemoActivationFileExisted)
            {
                WizardController.Instance.ActivatedControl = userControlRemind1;
                errorMsgString = m_rlmLicenseService.GetErrorString;
                remindMsgString = "A trial license has already been used on this computer.";
                this.buttondefault.Text = "Go!";
                buttondefault.Visible = false;
            
            }
            else
            {
                if (m_rlmLicenseService.NoProductDefinition)
                {
                    WizardController.Instance.ActivatedControl = userControlRemind1;
                    errorMsgString = m_rlmLicenseService.GetErrorString;
                    remindMsgString = string.Format("Welcome to {0}" + 
                                               Environment.NewLine + Environment.NewLine + "Select the 'Start Trial' button to begin your trial." 
                                               + Environment.NewLine +
                                                "Select the 'Activate Now' button below if you have purchased a license."
                                               , m_productName);
                    buttondefault.Text = "Start Trial";
                    buttondefault.Visible = true;

                }
                else
                {
                    // ExpiredDays is shown as the number of trial days left: ExpiredDays 12 gives
                    // "You have 12 days left in your trial."
                    if (!m_rlmLicenseService.DoesDemoExpire && m_rlmLicenseService.IsLicenseDemo)
                    {
                        WizardController.Instance.ActivatedControl = userControlRemind1;
                        errorMsgString = "";
                        remindMsgString = string.Format("Welcome to {0}"
                                                + Environment.NewLine
                                                + "You have {1} days left in your trial." 
                                                + Environment.NewLine + Environment.NewLine
                                                + "Select the 'Go!' button below to continue your trial."
                                                + Environment.NewLine +
                                                "Select the 'Activate Now' button below if you have purchased a license."
                                              
                                                , m_productName, m_rlmLicenseService.ExpiredDays);
                        buttondefault.Text = "Go!";
                        buttondefault.Visible = true;
                    }
                    else if (m_rlmLicenseService.DoesDemoExpire)
                    {
                        WizardController.Instance.ActivatedControl = userControlRemind1;
                        buttondefault.Visible = false;
                        errorMsgString = m_rlmLicenseService.GetErrorString;
                        remindMsgString = string.Format("Your trial of {0} has expired.", m_productName);
                    }
                    
                    else if (m_rlmLicenseService.DoesLicenseExpire)
                    {
                        WizardController.Instance.ActivatedControl = userControlRemind1;
                        buttondefault.Visible = false;
                        errorMsgString = m_rlmLicenseService.GetErrorString;
                        remindMsgString = string.Format("Your license of {0} has expired.", m_productName);
                    }

                    else if (! m_rlmLicenseService.IsRequestedVersionSupported)
                    {
                        WizardController.Instance.ActivatedControl = userControlRemind1;
                     
                        buttondefault.Visible = true;
                        WizardController.Instance.ActivatedControl = userControlRemind1;
                        errorMsgString = m_rlmLicenseService.GetErrorString;
                        remindMsgString = string.Format("Welcome to {0}"
                                               + Environment.NewLine
                                                + Environment.NewLine + "Select the 'Start Trial' button to begin your trial." 
                                               + Environment.NewLine +
                                                "Select the 'Activate Now' button below if you have purchased a license.",
                        m_productName);
                        buttondefault.Text = "Start Trial";
                        buttondefault.Visible = true;
                    }
                    
                    else
                    {
                         // In the fallback case the text offers only activation and the default
                         // button is hidden here, but ButtonText below recomputes that visibility.
                         WizardController.Instance.ActivatedControl = userControlRemind1;                        
                        errorMsgString = m_rlmLicenseService.GetErrorString;
                        remindMsgString = string.Format("Welcome to {0}"
                                             + Environment.NewLine
                                                + Environment.NewLine + "Select 'Activate Now' if you have purchased a license." 
                                               + Environment.NewLine +
                                                "If you have any further issue, please contact our technical support.",
                        m_productName);
                        buttondefault.Visible = false;
                    
                    }
                }
                     
            }          
            

            // The window title follows the selected panel type; a panel type not listed keeps the
            // title from resources.
            m_activatedControl = WizardController.Instance.ActivatedControl;

            if (m_activatedControl != null)
            {
                if (m_activatedControl is UserControlRemind || m_activatedControl is UserControlActivation)
                {
                    this.Text = string.Format("Welcome to {0}", m_productName);
                }
                if (m_activatedControl is UserControlTroubleShooting)
                {
                    this.Text = "License troubleshooting";
                }
            }
            // The error text always gets the "Message: " prefix, even when it is empty, as in the
            // unexpired-demo case. ButtonText runs last, so its labels and visibility replace
            // those set in the branches above.
            UserControlShow(WizardController.Instance.ActivatedControl, remindMsgString, "Message: " +errorMsgString);
            ButtonText(WizardController.Instance.ActivatedControl);
        }

        private void FormWizard_Load(object sender, System.EventArgs e)
        {
        
        }        

        private void button2ndOption_Click(object sender, System.EventArgs e)
        {
            Button2ndOptionClick();           
        }

        private void buttondefault_Click(object sender, System.EventArgs e)
        {
            ButtonDefaultClick();  
        }

        /// <summary>
        /// Switches the shared active panel to registration and sets the button texts directly,
        /// because ButtonText has no case for this panel and would leave both labels empty.
        /// </summary>
        private void showRegistrationForm()
        {
            WizardController.Instance.ActivatedControl = userControlOnlineRegistration1;
            userControlOnlineRegistration1.SetProductName(m_productName);
            userControlOnlineRegistration1.BringToFront();
            userControlOnlineRegistration1.Show();
            buttondefault.Text = "Register now";
            buttondefault.Visible = true;
            button2ndOption.Text = "Register later";
            button2ndOption.Visible = true;
        }

        /// <summary>
        /// Checks the fields in the order name, company, country, email and stops at the first
        /// failure, so one click shows at most one message. The form stays open on failure because
        /// the caller acts only on true.
        /// </summary>
        private bool registrationFormValidated()
        {
            if (! userControlOnlineRegistration1.validateName())
            {
                MessageBox.Show(this, "Please provide a valid name");
                return false;
            }
            else if (!userControlOnlineRegistration1.validateCompany())
            {
                MessageBox.Show(this, "Please provide a valid company name");
                return false;
            }
            else if (!userControlOnlineRegistration1.validateCountry())
            {
                MessageBox.Show(this, "Please select a valid country");
                return false;
            }
            else if (!userControlOnlineRegistration1.validateEmail())
            {
                MessageBox.Show(this, "Please provide a valid email address");
                return false;
            }
            else
                return true;
        }

        /// <summary>
        /// The form data is sent along with the product name; on a false return ButtonDefaultClick
        /// reports the failure and closes anyway.
        /// </summary>
        private bool registrationFormSubmitted()
        {
            return userControlOnlineRegistration1.TransmitData(m_productName);
        }

        /// <summary>
        /// WorkWithRegistry(true) stores the form state. The load counterpart passes false, and
        /// ButtonDefaultClick treats a false return as no saved registration, which brings up the
        /// registration panel.
        /// </summary>
        private void saveRegistrationFormState()
        {
            userControlOnlineRegistration1.WorkWithRegistry(true);
        }

        private bool loadRegistrationFormState()
        {
            return userControlOnlineRegistration1.WorkWithRegistry(false);
        }
        /// <summary>
        /// Acts on the panel WizardController.Instance marks as active. On the reminder panel the
        /// result comes from the license state, and the activation panel ("No") gives
        /// RequestLicense. Troubleshooting closes with the result unchanged. The registration panel
        /// validates, submits and closes, keeping the Demo or WithValidLicense result set before
        /// the detour.
        /// </summary>
        public void ButtonDefaultClick()
        {
            if (WizardController.Instance.ActivatedControl is UserControlRemind)
            {
                // Trial start: no product definition or an unsupported version, with the demo not
                // expired, gives Demo. The registration detour happens only when m_beta_program is
                // true and no saved registration loads; otherwise the form closes.
                if ((m_rlmLicenseService.NoProductDefinition || !m_rlmLicenseService.IsRequestedVersionSupported) && !m_rlmLicenseService.DoesDemoExpire)
                {
                    m_result = Result.Demo;
                    if (m_beta_program && !loadRegistrationFormState())
                    {
                        showRegistrationForm();
                    }
                    else
                    {
                        Close();
                    }
                }

                //if purchased trial did not expire yet
                if ( !m_rlmLicenseService.DoesDemoExpire && m_rlmLicenseService.IsLicenseDemo)
                {
                    // An unexpired demo license gives WithValidLicense; if the trial-start test
                    // above also matched, this overwrites Demo.
                    m_result = Result.WithValidLicense;
                    if (m_beta_program && !loadRegistrationFormState())
                    {
                        showRegistrationForm();
                    }
                    else
                    {
                        Close();
                    }
                }

                // m_result still holds its starting Cancel only when neither test matched (for
                // example, an expired demo), so the form closes reporting Cancel.
                if (m_result == Result.Cancel)
                {
                    Close();
                }
            }
            else if (WizardController.Instance.ActivatedControl is UserControlActivation)
            {
                m_result = Result.RequestLicense;
                Close();
            }
            else if (WizardController.Instance.ActivatedControl is UserControlTroubleShooting)
            {
                Close();
            }
            else if (WizardController.Instance.ActivatedControl is UserControlOnlineRegistration)
            {
                // A failed validation leaves the panel open for correction; a failed submission is
                // reported and still closes, without saving the state.
                if (registrationFormValidated())
                {
                    if ( registrationFormSubmitted() )
                    {
                        saveRegistrationFormState();
                        Close();
                    }
                    else
                    {
                        MessageBox.Show(this, "The registration form could not be submitted.");
                        Close();
                    }

                }
            }
        }

        /// <summary>
        /// On the reminder panel ("Activate Now") it switches to the activation panel and relabels
        /// the buttons without closing. On the activation panel ("Yes") it reports InstallLicense.
        /// On the registration panel ("Register later") it closes without saving and keeps the
        /// earlier result. Troubleshooting has no case here, and its second button is hidden.
        /// </summary>
        public void Button2ndOptionClick()
        {
            if (WizardController.Instance.ActivatedControl is UserControlRemind)
            {
                userControlActivation1.BringToFront();
                userControlActivation1.Show();
                // The shared active control must follow the panel brought to front, since both
                // handlers dispatch on it.
                WizardController.Instance.ActivatedControl = userControlActivation1;
                ButtonText(WizardController.Instance.ActivatedControl);
            }
            else if (WizardController.Instance.ActivatedControl is UserControlActivation)
            {
                m_result = Result.InstallLicense;
                Close();
            }
            else if (WizardController.Instance.ActivatedControl is UserControlOnlineRegistration)
            {
                Close();
            }
           
        }
      
        /// <summary>
        /// Both buttons are made visible first and each case may hide one. A panel type with no
        /// case, such as registration, ends up with empty labels.
        /// </summary>
        private void ButtonText(System.Windows.Forms.UserControl activatedControl)
        {
            string button2ndString = string.Empty;
            string buttonDefaultString = string.Empty;
            button2ndOption.Visible = true;
            buttondefault.Visible   = true;
            if (activatedControl is UserControlRemind)
            {
                button2ndString = "Activate Now";
                // For example, an unsupported version with an unexpired demo is labelled "Start
                // Trial". An expired demo, an expired license or an existing demo activation file
                // hides the default button whatever its label.
                if (m_rlmLicenseService.NoProductDefinition || !m_rlmLicenseService.IsRequestedVersionSupported)
                {
                    buttonDefaultString = "Start Trial";
                }
                else
                {
                    buttonDefaultString = "Go!";
                }
                if (m_rlmLicenseService.DoesDemoExpire || m_rlmLicenseService.DoesLicenseExpire || m_rlmLicenseService.DemoActivationFileExisted)
                {
                    buttondefault.Visible = false;
                }
            }
            else if (activatedControl is UserControlActivation)
            {
                button2ndString = "Yes";
                buttonDefaultString = "No";
            }
            else if (activatedControl is UserControlTroubleShooting)
            {
                button2ndString   = "";
                button2ndOption.Visible = false;
                buttonDefaultString = "Close";
            }
            button2ndOption.Text = button2ndString;
            buttondefault.Text   = buttonDefaultString;
            buttondefault.Focus();
        }

        /// <summary>
        /// The four panels are stacked in one panel of splitContainerRight, so BringToFront decides
        /// which one is seen. The reminder panel receives both texts, troubleshooting receives only
        /// the first, and any other panel receives none.
        /// </summary>
        private void UserControlShow(System.Windows.Forms.UserControl activatedControl,string msgString,string errorMsgString)
        {
             
            activatedControl.BringToFront();
            activatedControl.Show();
            if (activatedControl is UserControlRemind)
            {
                (activatedControl as UserControlRemind).SetMsgString(msgString, errorMsgString);
            }
            if (activatedControl is UserControlTroubleShooting)
            {
                (activatedControl as UserControlTroubleShooting).SetMsgString(msgString);
            }
        }

        /// <summary>
        /// Read this after the form closes. It is Cancel unless a button handler set another value,
        /// which includes closing the window from its title bar.
        /// </summary>
        public Result UserOption
        {        
            get 
            {
                return m_result;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }        

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWizard));
            this.splitContainerMain = new System.Windows.Forms.SplitContainer();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.splitContainerRight = new System.Windows.Forms.SplitContainer();
            this.userControlOnlineRegistration1 = new LicenseManager.UserControlOnlineRegistration();
            this.userControlTroubleShooting1 = new LicenseManager.UserControlTroubleShooting();
            this.userControlActivation1 = new LicenseManager.UserControlActivation();
            this.userControlRemind1 = new LicenseManager.UserControlRemind();
            this.buttondefault = new System.Windows.Forms.Button();
            this.button2ndOption = new System.Windows.Forms.Button();
            this.splitContainerMain.Panel1.SuspendLayout();
            this.splitContainerMain.Panel2.SuspendLayout();
            this.splitContainerMain.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.splitContainerRight.Panel1.SuspendLayout();
            this.splitContainerRight.Panel2.SuspendLayout();
            this.splitContainerRight.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainerMain
            // 
            this.splitContainerMain.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainerMain, "splitContainerMain");
            this.splitContainerMain.Name = "splitContainerMain";
            // 
            // splitContainerMain.Panel1
            // 
            this.splitContainerMain.Panel1.Controls.Add(this.pictureBox1);
            // 
            // splitContainerMain.Panel2
            // 
            this.splitContainerMain.Panel2.Controls.Add(this.splitContainerRight);
            // 
            // pictureBox1
            // 
            resources.ApplyResources(this.pictureBox1, "pictureBox1");
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabStop = false;
            // 
            // splitContainerRight
            // 
            this.splitContainerRight.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.splitContainerRight, "splitContainerRight");
            this.splitContainerRight.Name = "splitContainerRight";
            // 
            // splitContainerRight.Panel1
            // 
            this.splitContainerRight.Panel1.Controls.Add(this.userControlOnlineRegistration1);
            this.splitContainerRight.Panel1.Controls.Add(this.userControlTroubleShooting1);
            this.splitContainerRight.Panel1.Controls.Add(this.userControlActivation1);
            this.splitContainerRight.Panel1.Controls.Add(this.userControlRemind1);
            // 
            // splitContainerRight.Panel2
            // 
            this.splitContainerRight.Panel2.Controls.Add(this.buttondefault);
            this.splitContainerRight.Panel2.Controls.Add(this.button2ndOption);
            // 
            // userControlOnlineRegistration1
            // 
            resources.ApplyResources(this.userControlOnlineRegistration1, "userControlOnlineRegistration1");
            this.userControlOnlineRegistration1.Name = "userControlOnlineRegistration1";
            // 
            // userControlTroubleShooting1
            // 
            resources.ApplyResources(this.userControlTroubleShooting1, "userControlTroubleShooting1");
            this.userControlTroubleShooting1.Name = "userControlTroubleShooting1";
            // 
            // userControlActivation1
            // 
            resources.ApplyResources(this.userControlActivation1, "userControlActivation1");
            this.userControlActivation1.Name = "userControlActivation1";
            // 
            // userControlRemind1
            // 
            resources.ApplyResources(this.userControlRemind1, "userControlRemind1");
            this.userControlRemind1.Name = "userControlRemind1";
            // 
            // buttondefault
            // 
            resources.ApplyResources(this.buttondefault, "buttondefault");
            this.buttondefault.Name = "buttondefault";
            this.buttondefault.UseVisualStyleBackColor = true;
            this.buttondefault.Click += new System.EventHandler(this.buttondefault_Click);
            // 
            // button2ndOption
            // 
            resources.ApplyResources(this.button2ndOption, "button2ndOption");
            this.button2ndOption.Name = "button2ndOption";
            this.button2ndOption.UseVisualStyleBackColor = true;
            this.button2ndOption.Click += new System.EventHandler(this.button2ndOption_Click);
            // 
            // FormWizard
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainerMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWizard";
            this.ShowIcon = false;
            this.Load += new System.EventHandler(this.FormWizard_Load);
            this.splitContainerMain.Panel1.ResumeLayout(false);
            this.splitContainerMain.Panel2.ResumeLayout(false);
            this.splitContainerMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.splitContainerRight.Panel1.ResumeLayout(false);
            this.splitContainerRight.Panel2.ResumeLayout(false);
            this.splitContainerRight.ResumeLayout(false);
            this.ResumeLayout(false);

        }


        private System.Windows.Forms.SplitContainer splitContainerMain;
        private System.Windows.Forms.SplitContainer splitContainerRight;
        private System.Windows.Forms.Button buttondefault;
        private System.Windows.Forms.Button button2ndOption;        
        private UserControlRemind userControlRemind1;
        private UserControlTroubleShooting userControlTroubleShooting1;
        private UserControlActivation userControlActivation1;
        private System.Windows.Forms.PictureBox pictureBox1;
        private UserControlOnlineRegistration userControlOnlineRegistration1;
        #endregion

        /// <summary>
        /// Copy of the panel the constructor selected, used only to choose the window title; the
        /// handlers read WizardController.Instance instead.
        /// </summary>
        System.Windows.Forms.UserControl m_activatedControl = null;
 
        IRLMLicenseService m_rlmLicenseService = null;
        LicenseService m_licenseService        = null;
        string     m_productName                   = string.Empty;
        string     m_productVersion                 = string.Empty;
        // do we know this is a beta program?
        bool m_beta_program = false;
        /// <summary>
        /// ButtonDefaultClick relies on this starting Cancel to tell that no reminder-panel test
        /// matched.
        /// </summary>
        Result     m_result                        = Result.Cancel;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
    }
}
