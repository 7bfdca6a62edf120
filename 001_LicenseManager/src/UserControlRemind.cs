/*
 * A white panel with two stacked labels, a 10-point message label on top and a dark red error
 * label below it. SetMsgString fills both labels at once, and Message and ErrorMessage read their
 * current text back.
 */
using System.Drawing;
using System.Windows.Forms;

namespace LicenseManager
{
    /// <summary>
    /// FormWizard's first page: the license state's message and the error behind it.
    /// </summary>
    public class UserControlRemind : UserControl
    {
        private readonly Label labelMessage = new Label { Font = new Font("Segoe UI", 10F) };
        private readonly Label labelError = new Label { ForeColor = Color.DarkRed };

        public UserControlRemind()
        {
            BackColor = Color.White;
            // The message label ends at y 145 (15 + 130) and the error label starts at 150, so the
            // two never overlap.
            labelMessage.SetBounds(15, 15, 400, 130);
            labelError.SetBounds(15, 150, 400, 60);
            Controls.Add(labelMessage);
            Controls.Add(labelError);
        }

        public string Message { get { return labelMessage.Text; } }
        public string ErrorMessage { get { return labelError.Text; } }

        public void SetMsgString(string message, string errorMessage)
        {
            labelMessage.Text = message;
            labelError.Text = errorMessage;
        }
    }
}
