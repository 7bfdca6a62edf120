/*
 * Startup license wizard. The constructor reads the flags of an RLMLicenseController, picks a
 * welcome message and shows the reminder panel. Two buttons then move the user between the
 * reminder, activation, troubleshooting and registration panels. The panel in front is held in
 * WizardController.Instance.ActivatedControl, and both click handlers branch on its type, so every
 * panel switch must update it. A click that finishes the wizard sets m_result and closes the form.
 * Callers then read UserOption, which stays Cancel if no deciding click happened.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices.ComTypes;
using System.Security.Cryptography;
using System.Windows.Forms;
using Ionic.Zip;
using System.Net.NetworkInformation;
using System.Security.Cryptography.X509Certificates;

namespace LicenseManager
{
    public partial class FormWizard : Form
    {
        /// <summary>
        /// Outcome reported through UserOption. The default button yields Demo, WithValidLicense or
        /// RequestLicense, and the second button yields InstallLicense. Cancel is the starting
        /// value.
        /// </summary>
        public enum Result
        {
            CheckAgain,
            RequestLicense,
            InstallLicense,
            Demo,
            Cancel,
            WithValidLicense
        };

        /// <summary>
        /// Copy of the active panel, taken once at the end of the constructor and used only to
        /// choose the window title.
        /// </summary>
        private UserControl m_activatedControl = null;
        private string m_productName = string.Empty;
        private string m_productVersion = string.Empty;
        private RLMLicenseController m_rlmLicenseService;
        bool m_beta_program = false;

        private Result m_result = Result.Cancel;

        public FormWizard()
        {
            InitializeComponent();
        }

        public FormWizard(string productName, string version, RLMLicenseController licenseService) :this()
        {
            this.buttondefault.Focus();
            m_productName = productName;
            m_productVersion = version;
            m_rlmLicenseService = licenseService;

            string messageStr = string.Empty;
            string errorStr = string.Empty;

            // The checks run in this order and the first match wins. A machine that has already
            // used a trial therefore gets that message even when other flags are also set. Every
            // branch puts the reminder panel in front, and the branches differ only in message,
            // error text and button settings.
            if (m_rlmLicenseService.DemoActivationFileExisted)
            {
                WizardController.Instance.ActivatedControl = userControlRemind1;

                errorStr = m_rlmLicenseService.ErrorString;
                messageStr = "A trial license has already been used on this computer.";

                buttondefault.Text = "Go!"; 
                buttondefault.Visible = false;
            }
            else if (m_rlmLicenseService.NoProductDefinition == true)
            {
                WizardController.Instance.ActivatedControl = userControlRemind1;
                
                errorStr = m_rlmLicenseService.ErrorString;
                messageStr = string.Format("Welcome to {0}" + Environment.NewLine + Environment.NewLine + "Select the 'Start Trial' button to begin your trial." + Environment.NewLine + "Select the 'Activate Now' button below if you have purchased a license.", m_productName);

                buttondefault.Text = "Start Trial";
                buttondefault.Visible = true;
            }
            else if (m_rlmLicenseService.DoesDemoExpire == false && m_rlmLicenseService.IsLicenseDemo)
            {
                WizardController.Instance.ActivatedControl = userControlRemind1;

                errorStr = String.Empty;

                messageStr = string.Format("Welcome to {0}" + Environment.NewLine + "You have {1} days left in your trial." + Environment.NewLine + Environment.NewLine + "Select the 'Go!' button below to continue your trial." + Environment.NewLine + "Select the 'Activate Now' button below if you have purchased a license.", m_productName, LicenseRoaming.Instance().ExpirationDays);

                buttondefault.Text = "Go!";
                buttondefault.Visible = true;
            }
            else if (m_rlmLicenseService.DoesDemoExpire == true)
            {
                WizardController.Instance.ActivatedControl = userControlRemind1;
                buttondefault.Visible = false;

                errorStr = m_rlmLicenseService.ErrorString;
                messageStr = String.Format("Your trial of {0} has expired.", m_productName);
            }
            else if (m_rlmLicenseService.DoesLicenseExpire)
            {
                WizardController.Instance.ActivatedControl = userControlRemind1;
                buttondefault.Visible = false;

                errorStr = m_rlmLicenseService.ErrorString;
                messageStr = String.Format("Your license of {0} has expired.", m_productName);
            }
            else if (m_rlmLicenseService.IsRequestedVersionSupported == false)
            {
                WizardController.Instance.ActivatedControl = userControlRemind1;

                buttondefault.Visible = true;
                WizardController.Instance.ActivatedControl = userControlRemind1;

                errorStr = m_rlmLicenseService.ErrorString;
                messageStr = string.Format("Welcome to {0}" + Environment.NewLine + Environment.NewLine + "Select the 'Start Trial' button to begin your trial." + Environment.NewLine + "Select the 'Activate Now' button below if you have purchased a license.", m_productName);


                buttondefault.Text = "Start Trial";
                buttondefault.Visible = true;
            }
            else
            {
                WizardController.Instance.ActivatedControl = userControlRemind1;

                errorStr = m_rlmLicenseService.ErrorString;
                messageStr = string.Format("Welcome to {0}" + Environment.NewLine + Environment.NewLine + "Select 'Activate Now' if you have purchased a license." + Environment.NewLine + "If you have any further issue, please contact our technical support.", m_productName);

                buttondefault.Visible = false;
            }

            // ButtonText below sets both buttons visible and then applies its own captions and
            // hiding rules, so the final labels come from it rather than from the branches above.
            m_activatedControl = WizardController.Instance.ActivatedControl;

            if (m_activatedControl != null)
            {
                if ((m_activatedControl is UserControlRemind) || (m_activatedControl is UserControlActivation))
                    this.Text = String.Format("Welcome to {0}", m_productName);

                if (m_activatedControl is UserControlTroubleShooting)
                    this.Text = "License troubleshooting";
            }

            // The error text always gets a "Message: " prefix, even when ErrorString is empty.
            UserControlShow(WizardController.Instance.ActivatedControl , messageStr, "Message: " + errorStr);
            ButtonText(WizardController.Instance.ActivatedControl);
        }

        private void FormWizard_Load(object sender, EventArgs e)
        {

        }

        private void button2ndOption_Click(object sender, EventArgs e)
        {
            Button2ndOptionClick();
        }

        private void buttondefault_Click(object sender, EventArgs e)
        {
            ButtonDefaultClick();
        }

        /// <summary>
        /// Switches the wizard to the registration panel. Both click handlers then take their
        /// registration branches, because ActivatedControl now holds that panel. m_result keeps the
        /// trial result that was set just before, so closing from here still reports it.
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
        /// Checks name, company, country and email in that order and stops at the first failure.
        /// The user sees at most one message per click, and the form stays open.
        /// </summary>
        private bool registrationFormValidated()
        {
            if (!userControlOnlineRegistration1.validateName())
            {
                MessageBox.Show(this, "Please provide a valid name"); 
                return false;
            }

            if (!userControlOnlineRegistration1.validateCompany())
            {
                MessageBox.Show(this, "Please provide a valid company name");
                return false;
            }

            if (!userControlOnlineRegistration1.validateCountry())
            {
                MessageBox.Show(this, "Please select a valid country");
                return false;
            }

            if (!userControlOnlineRegistration1.validateEmail())
            {
                MessageBox.Show(this, "Please provide a valid email address");
                return false;
            }

            return true;
        }

        /// <summary>
        /// Passes the product name as TransmitData's argument and returns its success flag.
        /// </summary>
        private bool registrationFormSubmitted()
        {
            string serialNumber = m_productName;
            return userControlOnlineRegistration1.TransmitData(serialNumber);
        }

        private void saveRegistrationFormState()
        {
            userControlOnlineRegistration1.WorkWithRegistry(true);
        }

        /// <summary>
        /// A false result from WorkWithRegistry(false) is what makes the trial paths in
        /// ButtonDefaultClick show the registration panel instead of closing.
        /// </summary>
        private bool loadRegistrationFormState()
        {
            return userControlOnlineRegistration1.WorkWithRegistry(false);
        }

        /// <summary>
        /// Acts on the default button for whichever panel is in front. On the reminder panel, an
        /// expired trial matches neither trial branch below, so m_result stays Cancel and the form
        /// closes. An unexpired trial with NoProductDefinition set yields Demo.
        /// </summary>
        public void ButtonDefaultClick()
        {

            // Reminding
            if (WizardController.Instance.ActivatedControl is UserControlRemind)
            {
                if (this.m_rlmLicenseService.NoProductDefinition == true || this.m_rlmLicenseService.IsRequestedVersionSupported == false)
                {
                    if (this.m_rlmLicenseService.DoesDemoExpire == false)
                    {
                        this.m_result = Result.Demo;
                        if (m_beta_program && !loadRegistrationFormState())
                        {
                            showRegistrationForm();
                        }
                        else
                        {
                            Close();
                        }

                    }
                }
                // This check runs even when the one above already matched. If both hold, m_result
                // ends as WithValidLicense.
                if (this.m_rlmLicenseService.DoesDemoExpire == false && this.m_rlmLicenseService.IsLicenseDemo)
                {
                    this.m_result = Result.WithValidLicense;
                    if (m_beta_program && !loadRegistrationFormState())
                    {
                        showRegistrationForm();
                    }
                    else
                    {
                        Close();
                    }
                }

                // Closes only when neither branch chose a result. When a branch opened the
                // registration panel, m_result is already set, so this is skipped and the form
                // stays open.
                if (this.m_result == Result.Cancel)
                {
                    Close();
                    return;
                }
            }
            else //Activation
                if (WizardController.Instance.ActivatedControl is UserControlActivation)
                {
                    // ButtonText captions this button "No" on the activation panel, and clicking
                    // it reports RequestLicense.
                    this.m_result = Result.RequestLicense;
                    Close();
                }
                else
                //trouble shooting
                    if (WizardController.Instance.ActivatedControl is UserControlTroubleShooting)
                    {
                        Close();
                    }
                    else if (WizardController.Instance.ActivatedControl is UserControlOnlineRegistration && registrationFormValidated())
                    {
                        // The && above runs validation only when the registration panel is in
                        // front, and a failed validation leaves the form open. A failed submission
                        // still closes after its message. The state is saved only on success.
                        if (registrationFormSubmitted())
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

        /// <summary>
        /// From the reminder panel, this button moves to the activation panel and relabels the
        /// buttons without closing. On the activation panel, where it reads "Yes", it reports
        /// InstallLicense. On the registration panel it closes and keeps the trial result already
        /// set.
        /// </summary>
        public void Button2ndOptionClick()
        {
            //Reminding
            if (WizardController.Instance.ActivatedControl is UserControlRemind)
            {
                this.userControlActivation1.BringToFront();
                this.userControlActivation1.Show();

                WizardController.Instance.ActivatedControl = this.userControlActivation1;

                ButtonText(WizardController.Instance.ActivatedControl);

            }
            else  //Activation
                if (WizardController.Instance.ActivatedControl is UserControlActivation)
                {
                    this.m_result = Result.InstallLicense;
                    Close();
                }
                else
                    if (WizardController.Instance.ActivatedControl is UserControlOnlineRegistration)
                    {
                        Close();
                    }
        }

        /// <summary>
        /// Read after the form closes. The value is Cancel unless a deciding click set it.
        /// </summary>
        public Result UserOption //get user's option
        {
            get
            {
                return m_result;
            }
        }

        /// <summary>
        /// The captions are crossed: defaultOptionText goes on button2ndOption and otherOptionText
        /// on buttondefault. On the reminder panel, "Activate Now" is therefore the second button,
        /// which opens activation, while "Go!" or "Start Trial" sits on the default button.
        /// </summary>
        private void ButtonText(UserControl activatedControl)
        {
            string defaultOptionText = string.Empty;
            string otherOptionText = string.Empty;

            this.button2ndOption.Visible = true;
            this.buttondefault.Visible = true;

            //Reminding
            if (activatedControl is UserControlRemind)
            {

                defaultOptionText = "Activate Now";
                if (this.m_rlmLicenseService.NoProductDefinition == true || this.m_rlmLicenseService.IsRequestedVersionSupported == false)
                {
                    otherOptionText = "Start Trial";
                }
                else
                {
                    otherOptionText = "Go!";
                }

                // Hides the trial button when the trial or license has expired or a trial was
                // already used, leaving only "Activate Now".
                if (this.m_rlmLicenseService.DoesDemoExpire || this.m_rlmLicenseService.DoesLicenseExpire || this.m_rlmLicenseService.DemoActivationFileExisted)
                {
                    this.buttondefault.Visible = false;
                }
            }
            else  //Activation
                if (activatedControl is UserControlActivation)
                {
                    defaultOptionText = "Yes";
                    otherOptionText = "No";
                }
                else
                    if (activatedControl is UserControlTroubleShooting)
                    {
                        // On the troubleshooting panel only the default button remains, captioned
                        // "Close".
                        defaultOptionText = "";
                        this.button2ndOption.Visible = false;
                        otherOptionText = "Close";
                    }

            this.button2ndOption.Text = defaultOptionText;
            this.buttondefault.Text = otherOptionText;

            this.buttondefault.Focus();
        }

        /// <summary>
        /// Only the reminder panel receives both texts. The troubleshooting panel gets the message
        /// alone, and any other panel gets neither.
        /// </summary>
        private void UserControlShow(UserControl activatedControl, string msgString, string errorMsgString)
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

    }
}
