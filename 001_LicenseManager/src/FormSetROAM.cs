/*
 * Dialog for choosing the number of roaming days, which are written through
 * LicenseRoaming.SetEnvironmentValue. On load, both the text box and the up-down control take
 * their ceiling from MaxRoamingTime, and the stored value is read back into them. OK is enabled
 * only while the up-down holds a non-zero value. On OK the up-down value is copied into the text
 * box, and that text is what gets written. A failed write restores the previous text and keeps the
 * dialog open.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using Ionic.Zip;
using System.Security.Cryptography;
using LicenseManager;


namespace LicenseManager
{
    public partial class FormSetROAM : Form
    {
        /// <summary>
        /// Last value known to be stored: the one read at load, replaced after each successful
        /// write. It is used to roll the text box back when a write fails.
        /// </summary>
        private String m_currentValue = String.Empty;

        public FormSetROAM()
        {
            InitializeComponent();
        }

        private void FormSetROAM_Load(object sender, EventArgs e)
        {
            this.numericTexBoxRoamValue.AllowDecimal = false;   // Do not allow decimal.

            // Set the maximum value.
            this.numericTexBoxRoamValue.Maximum = LicenseRoaming.Instance().MaxRoamingTime;
            this.numericUpDownRoamingDays.Maximum = LicenseRoaming.Instance().MaxRoamingTime;


            // The label shows the smaller of the roaming ceiling and the days left. For example, a
            // ceiling of 30 with 10 days left shows 10, and a ceiling of 5 with 10 days left shows
            // 5. When ExpirationDays is 0 or below, the label keeps its designer text.
            if (LicenseRoaming.Instance().ExpirationDays > 0)
            {
                if (LicenseRoaming.Instance().MaxRoamingTime <= LicenseRoaming.Instance().ExpirationDays)
                {
                    this.labelMaxValue.Text = LicenseRoaming.Instance().MaxRoamingTime.ToString();
                }
                else 
                {
                    this.labelMaxValue.Text = LicenseRoaming.Instance().ExpirationDays.ToString();                    
                }
            }

            // Read value from environment variable.
            m_currentValue = LicenseRoaming.Instance().ReadEnvironmentValue();


            // Set the current value.
            if (m_currentValue != null)
            {
                this.numericTexBoxRoamValue.Text = m_currentValue;
                decimal roamingDays = 0;
                // TryParse leaves roamingDays at 0 when the stored text is not a number, which in
                // turn leaves OK disabled below.
                Decimal.TryParse(m_currentValue, out roamingDays);
                numericUpDownRoamingDays.Value = roamingDays;
                
            }

            this.pictureBox1.Image = imageList1.Images[0];

            labelReminding.Text = String.Format(AppStrings.appMsgRoamingLicenseWarning2, RLMLicenseController.Instance.Product);

            if (numericUpDownRoamingDays.Value == 0)
            {
                buttonOk.Enabled = false;
                return;
            }

            buttonOk.Enabled = true;
        }

        private void buttonOk_Click(object sender, EventArgs e)
        {
            bool ret = false;

            this.Cursor = Cursors.WaitCursor;

            // The cast drops any fraction of the up-down value, and the text box is then
            // overwritten with that whole number.
            int days = (int)numericUpDownRoamingDays.Value;

            numericTexBoxRoamValue.Text = days.ToString();


            if (numericTexBoxRoamValue.Text.Trim().Equals(String.Empty))
            {
                int value = -1;
                ret = LicenseRoaming.Instance().SetEnvironmentValue(value.ToString());
            }
            else
            {
                ret = LicenseRoaming.Instance().SetEnvironmentValue(numericTexBoxRoamValue.Text.Trim());
            }

            if (ret == true)
            {
                // Set the current value variable.
                m_currentValue = this.numericTexBoxRoamValue.Text;
                this.DialogResult = System.Windows.Forms.DialogResult.OK;
                this.Close();
            }
            else
            {
                // On a failed write the text box returns to the last stored value. DialogResult is
                // not set, so the dialog stays open for another try.
                this.numericTexBoxRoamValue.Text = m_currentValue;
            }

            this.Cursor = Cursors.Default;
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void numericTexBoxRoamValue_NumericValueChanged(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// Same rule as at load: zero days can never be submitted.
        /// </summary>
        private void numericUpDownRoamingDays_ValueChanged(object sender, EventArgs e)
        {
            if (numericUpDownRoamingDays.Value == 0)
            {
                buttonOk.Enabled = false;
                return;
            }

            buttonOk.Enabled = true;
        }
    }
}
