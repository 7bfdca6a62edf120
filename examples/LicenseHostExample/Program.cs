using System;
using System.Windows.Forms;
using LicenseManager;

namespace LicenseHostExample
{
    /// <summary>
    /// A host program's main window: checks the license of product TLMCT 1.0 at start and shows
    /// the license menu; it closes when the check says no.
    /// </summary>
    public class MainWindow : Form, ILicenseHostApplication
    {
        public MainWindow()
        {
            Text = "License host example";
            Width = 640;
            Height = 400;
            var menu = new MenuStrip();
            var file = new ToolStripMenuItem("&File");
            file.DropDownItems.Add("E&xit", null, (s, e) => Close());
            menu.Items.Add(file);
            MainMenuStrip = menu;
            Controls.Add(menu);
            Load += MainWindow_Load;
        }

        private void MainWindow_Load(object sender, EventArgs e)
        {
            if (!RLMLicenseController.Instance.CheckLicense(this, ProductMap.TLMCT, "1.0"))
            {
                Close();
                return;
            }
            MainMenuStrip.Items.Add(RLMLicenseController.Instance.GetLicenseMenu());
        }

        /// <summary>Nothing to save in this example.</summary>
        public bool PromptToSaveProgress()
        {
            return true;
        }

        [STAThread]
        public static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new MainWindow());
        }
    }
}
