/*
 * Hosts one wizard view at a time in a fixed dialog with a bold header and two buttons. Button
 * clicks are forwarded to whichever view is current. ShowView swaps views: it detaches the old
 * view's event and form link, copies the new view's title, header and button labels, lets the view
 * fill its controls, then syncs the button state. Views move forward by calling ShowView through
 * their WizardForm property.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace LicenseManager.UI.Wizard
{
    /// <summary>
    /// Shows one license wizard view at a time with its title, header and two buttons.
    /// </summary>
    public class LicenseWizardForm : Form
    {
        private readonly Label m_labelHeader = new Label();
        private readonly Panel m_panelView = new Panel();
        private readonly Button m_buttonFirst = new Button();
        private readonly Button m_buttonSecond = new Button();

        public LicenseWizardForm(LicenseWizardUserControl firstView)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = ShowIcon = false;
            StartPosition = FormStartPosition.CenterScreen;
            ClientSize = new Size(560, 380);
            m_labelHeader.SetBounds(10, 8, 540, 22);
            m_labelHeader.Font = new Font(Font.FontFamily, 10f, FontStyle.Bold);
            m_panelView.SetBounds(10, 32, 540, 300);
            m_panelView.BackColor = Color.White;
            m_buttonFirst.SetBounds(360, 342, 90, 28);
            m_buttonSecond.SetBounds(460, 342, 90, 28);
            // The lambdas read CurrentView at click time, so they follow every view swap.
            m_buttonFirst.Click += (s, e) => CurrentView.PerformFirstButtonAction();
            m_buttonSecond.Click += (s, e) => CurrentView.PerformSecondButtonAction();
            Controls.AddRange(new Control[] { m_labelHeader, m_panelView, m_buttonFirst, m_buttonSecond });
            ShowView(firstView);
        }

        public LicenseWizardUserControl CurrentView { get; private set; }
        public Button FirstButton { get { return m_buttonFirst; } }
        public Button SecondButton { get { return m_buttonSecond; } }
        public string HeaderText { get { return m_labelHeader.Text; } }

        /// <summary>
        /// Puts the view in place of the current one and lets it fill its controls.
        /// </summary>
        public void ShowView(LicenseWizardUserControl view)
        {
            // Unhooking stops the old view's ButtonsChanged from reaching the form, and the null
            // WizardForm makes its Close and moves do nothing.
            if (CurrentView != null)
            {
                CurrentView.ButtonsChanged -= View_ButtonsChanged;
                CurrentView.WizardForm = null;
                m_panelView.Controls.Remove(CurrentView);
            }
            CurrentView = view;
            view.WizardForm = this;
            view.Dock = DockStyle.Fill;
            m_panelView.Controls.Add(view);
            view.ButtonsChanged += View_ButtonsChanged;

            // Title, header and labels are read once per showing; only the button state is
            // refreshed afterwards.
            Text = view.Title;
            m_labelHeader.Text = view.Header;
            m_buttonFirst.Text = view.FirstButtonLabel;
            m_buttonSecond.Text = view.SecondButtonLabel;
            // UpdateControls runs after the view is linked and hooked, so a ButtonsChanged it
            // raises is applied; the call below syncs the buttons even when none is raised.
            view.UpdateControls();
            View_ButtonsChanged(view, EventArgs.Empty);
        }

        private void View_ButtonsChanged(object sender, EventArgs e)
        {
            // Ignores events from any view that is no longer shown.
            if (sender != CurrentView) return;
            // An empty label hides its button; with the base class's empty labels, both buttons
            // are hidden.
            m_buttonFirst.Visible = CurrentView.FirstButtonVisible && CurrentView.FirstButtonLabel.Length > 0;
            m_buttonSecond.Visible = CurrentView.SecondButtonLabel.Length > 0;
            m_buttonSecond.Enabled = CurrentView.SecondButtonEnabled;
        }
    }
}
