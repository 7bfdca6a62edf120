using System;
using System.Drawing;
using System.Windows.Forms;

namespace LicenseManager
{
    /// <summary>
    /// Tells the user that a feature is not part of the installed license.
    /// </summary>
    public class FormFeaturesMessages : Form
    {
        private readonly Label m_labelMessage = new Label();
        private readonly Button m_buttonOk = new Button();

        public FormFeaturesMessages()
        {
            Text = "Feature not licensed";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowIcon = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(400, 110);
            m_labelMessage.SetBounds(12, 12, 376, 55);
            m_buttonOk.SetBounds(313, 75, 75, 25);
            m_buttonOk.Text = "OK";
            m_buttonOk.DialogResult = DialogResult.OK;
            AcceptButton = m_buttonOk;
            Controls.Add(m_labelMessage);
            Controls.Add(m_buttonOk);
            Load += (s, e) => m_labelMessage.Text = Message;
        }

        public string FeatureName { get; set; }
        public string FeatureDispName { get; set; }

        /// <summary>
        /// The text shown: the display name, or the feature name when it has none.
        /// </summary>
        public string Message
        {
            get
            {
                string name = string.IsNullOrEmpty(FeatureDispName) ? FeatureName : FeatureDispName;
                return string.Format("The feature \"{0}\" is not included in your license." + Environment.NewLine +
                    "Contact {1} to add it to your license.", name, AppStrings.appEMail);
            }
        }
    }
}
