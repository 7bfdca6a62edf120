/*
 * Dialog that takes a serial number, checks it on every edit through
 * LicenseValidationHelper.ValidateSN, and passes the accepted text to subscribers of OnSNEntered.
 * IsAdmin and IsLocalMachine must be set before the form loads. FormSN_Load reads them once to
 * decide whether the designer OK button, which carries the shield image, stays or is swapped for a
 * plain copy. After that, each text change enables whichever OK button is visible only while
 * validation succeeds. The OK click raises the event before closing.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ionic.Zip;
using System.Security.Cryptography.X509Certificates;
using System.Security.Cryptography;

namespace LicenseManager
{
    public partial class FormSN : Form
    {
        /// <summary>
        /// buttonOK_Click passes null for the EventArgs argument, so handlers must take the serial
        /// from the string parameter.
        /// </summary>
        public delegate void SNEntered(object sender, EventArgs e, string sn);
        public event SNEntered OnSNEntered;

        private bool m_is_admin;
        private bool m_is_local_machine;
        /// <summary>
        /// Set by FormSN_Load only when the designer OK button is hidden, and null otherwise.
        /// </summary>
        private Button m_replacementOkButton = null;

        /// <summary>
        /// Write-only. It only has an effect if assigned before the form loads, because FormSN_Load
        /// reads it once.
        /// </summary>
        public bool IsAdmin
        {
            set { m_is_admin = value; }
        }

        public bool IsLocalMachine
        {
            set { m_is_local_machine = value; }
        }

        public FormSN()
        {
            InitializeComponent();
        }

        private LicenseValidationHelper lvh = new LicenseValidationHelper();

        private void textBoxSN_TextChanged(object sender, EventArgs e)
        {
            //validateSN
            int error_code = 0;
            // Validation sees the trimmed text, the same trimmed value that buttonOK_Click
            // reports. Error code 2 is the only failure that paints the box red. Any other failure
            // keeps it white but still leaves OK disabled.
            bool ret = lvh.ValidateSN(textBoxSN.Text.Trim(), out error_code);

            if (!ret)
            {
                if (error_code == 2)
                {

                    this.textBoxSN.BackColor = System.Drawing.Color.Red;

                }
                else
                {
                    this.textBoxSN.BackColor = System.Drawing.Color.White;
                  
                }
            }
            else
            {
                this.textBoxSN.BackColor = System.Drawing.Color.White;
                
            }

            // Only the visible OK button is switched. For admins and non-local machines that is
            // the replacement held in m_replacementOkButton.
            if (this.buttonOK.Visible == true)
                this.buttonOK.Enabled = ret;

            if (m_replacementOkButton != null && m_replacementOkButton.Visible == true)
                m_replacementOkButton.Enabled = ret;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (OnSNEntered != null)
            {
                // A serial typed as " ab12 " reaches subscribers as "AB12". The event fires before
                // Close, so handlers run while the dialog is still open.
                OnSNEntered(this, null, this.textBoxSN.Text.Trim().ToUpper());
            }

            Close();
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void FormSN_Load(object sender, EventArgs e)
        {
            Bitmap bmp = LicenseManager.Properties.Resources.shild_uac;
            bmp.MakeTransparent(bmp.GetPixel(0, 0));
            buttonOK.Image = bmp;
            buttonOK.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // Like its replacement, OK starts disabled until a serial validates.
            buttonOK.Enabled = false;

            // Admins and non-local machines get a plain replacement button without the shield
            // image. Only a non-admin on the local machine keeps buttonOK with the shield.
            if (m_is_admin == true)
            {
                buttonOK.Visible = false;
                // The copy takes its text, position, size, parent and DialogResult from buttonOK
                // and reuses buttonOK_Click. Clicking it therefore closes the dialog and raises
                // OnSNEntered just like the original.
                System.Windows.Forms.Button addButton = new System.Windows.Forms.Button();
                addButton.Text = this.buttonOK.Text;
                addButton.Location = this.buttonOK.Location;
                addButton.DialogResult = this.buttonOK.DialogResult;
                addButton.Size = this.buttonOK.Size;
                addButton.Parent = this.buttonOK.Parent;
                addButton.Click += new EventHandler(this.buttonOK_Click);
                addButton.Visible = true;
                addButton.Enabled = false;

                m_replacementOkButton = addButton;
            }
            else
            {
                if (m_is_local_machine == false)
                {
                    buttonOK.Visible = false;
                    System.Windows.Forms.Button addButton = new System.Windows.Forms.Button();
                    addButton.Text = this.buttonOK.Text;
                    addButton.Location = this.buttonOK.Location;
                    addButton.DialogResult = this.buttonOK.DialogResult;
                    addButton.Size = this.buttonOK.Size;
                    addButton.Parent = this.buttonOK.Parent;
                    addButton.Click += new EventHandler(this.buttonOK_Click);
                    addButton.Visible = true;
                    addButton.Enabled = false;

                    m_replacementOkButton = addButton;
                }
            }
        }
    }
}
