/*
 * A white panel with a 10-point message label above a contact label. The contact text is fixed in
 * the constructor, so SetMsgString and Message only ever touch the upper label.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LicenseManager
{
    /// <summary>
    /// FormWizard's troubleshooting page: what went wrong and whom to contact.
    /// </summary>
    public class UserControlTroubleShooting : UserControl
    {
        private readonly Label labelMessage = new Label { Font = new Font("Segoe UI", 10F) };
        private readonly Label labelContact = new Label();

        public UserControlTroubleShooting()
        {
            BackColor = Color.White;
            labelMessage.SetBounds(15, 15, 400, 110);
            labelContact.SetBounds(15, 130, 400, 60);
            // The CRLF breaks put the heading and the two AppStrings values on three separate
            // lines of the 60-pixel-high label.
            labelContact.Text = "If the problem remains, contact technical support:\r\n" + AppStrings.WHPhone + "\r\n" + AppStrings.appEMail;
            Controls.Add(labelMessage);
            Controls.Add(labelContact);
        }

        public string Message { get { return labelMessage.Text; } }

        public void SetMsgString(string message)
        {
            labelMessage.Text = message;
        }
    }
}
