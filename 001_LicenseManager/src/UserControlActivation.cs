using System.Drawing;
using System.Windows.Forms;

namespace LicenseManager
{
    /// <summary>
    /// FormWizard's activation page: asks whether the user has an activation key or license file
    /// (Yes) or needs to request one (No).
    /// </summary>
    public class UserControlActivation : UserControl
    {
        private readonly Label labelQuestion = new Label { Font = new Font("Segoe UI", 10F) };

        public UserControlActivation()
        {
            BackColor = Color.White;
            labelQuestion.SetBounds(15, 15, 400, 130);
            labelQuestion.Text = "Have you purchased a license and received an activation key or a license file?\r\n\r\n" +
                "Select 'Yes' to activate the license now.\r\nSelect 'No' to request a license.";
            Controls.Add(labelQuestion);
        }

        public string Message { get { return labelQuestion.Text; } }
    }
}
