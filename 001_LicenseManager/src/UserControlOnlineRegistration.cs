/*
 * Collects a user's name, company, country and e-mail for product registration. Each field is
 * checked by its own validate method. TransmitData hands the registration to the mail program as a
 * mailto message to the vendor address. WorkWithRegistry saves the fields under the current user's
 * registry or loads them back. The country list is built once from the region names of all
 * specific cultures, after a blank first entry.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Net.Mail;
using System.Windows.Forms;
using Microsoft.Win32;

namespace LicenseManager
{
    /// <summary>
    /// FormWizard's registration page: the user's name, company, country and e-mail address, sent
    /// to the vendor and remembered in the registry.
    /// </summary>
    public class UserControlOnlineRegistration : UserControl
    {
        /// <summary>
        /// Used only under Registry.CurrentUser.
        /// </summary>
        private const string RegistryKeyName = "Software\\" + Utility.VendorFolder + "\\Registration";
        private readonly Label labelTitle = new Label { Font = new Font("Segoe UI", 10F, FontStyle.Bold) };
        private readonly TextBox textBoxName = new TextBox();
        private readonly TextBox textBoxCompany = new TextBox();
        private readonly ComboBox comboBoxCountry = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList };
        private readonly TextBox textBoxEmail = new TextBox();
        /// <summary>
        /// Stays empty until SetProductName is called; it is used in the title and in the mail.
        /// </summary>
        private string m_productName = string.Empty;

        public UserControlOnlineRegistration()
        {
            BackColor = Color.White;
            labelTitle.SetBounds(15, 10, 400, 22);
            Controls.Add(labelTitle);
            // Rows start at y 45 and step 32 pixels (45, 77, 109, 141), with each caption 3 pixels
            // lower to line up with its box.
            int y = 45;
            foreach (var (caption, box) in new (string, Control)[] { ("Name:", textBoxName), ("Company:", textBoxCompany), ("Country:", comboBoxCountry), ("E-mail:", textBoxEmail) })
            {
                Controls.Add(new Label { Text = caption, Bounds = new Rectangle(15, y + 3, 80, 20) });
                box.SetBounds(100, y, 280, 22);
                Controls.Add(box);
                y += 32;
            }
            // The blank entry sits at index 0, which validateCountry treats as no choice.
            comboBoxCountry.Items.Add(string.Empty);
            // Many cultures share one region, so a name already listed is skipped; cultures that
            // RegionInfo rejects are passed over.
            foreach (var culture in System.Globalization.CultureInfo.GetCultures(System.Globalization.CultureTypes.SpecificCultures))
            {
                try
                {
                    string country = new System.Globalization.RegionInfo(culture.Name).EnglishName;
                    if (!comboBoxCountry.Items.Contains(country))
                        comboBoxCountry.Items.Add(country);
                }
                catch (ArgumentException) { }
            }
        }

        public string UserName { get { return textBoxName.Text; } set { textBoxName.Text = value; } }
        public string Company { get { return textBoxCompany.Text; } set { textBoxCompany.Text = value; } }
        public string Country { get { return comboBoxCountry.Text; } set { comboBoxCountry.SelectedItem = value; } }
        public string Email { get { return textBoxEmail.Text; } set { textBoxEmail.Text = value; } }

        public void SetProductName(string productName)
        {
            m_productName = productName;
            labelTitle.Text = "Register " + productName;
        }

        public bool validateName()
        {
            // Needs at least two characters after trimming: "A" fails, "Al" passes.
            return textBoxName.Text.Trim().Length > 1;
        }

        public bool validateCompany()
        {
            // One non-blank character is enough.
            return textBoxCompany.Text.Trim().Length > 0;
        }

        public bool validateCountry()
        {
            // Index 0 is the blank entry and -1 means nothing is selected, so only a real country
            // passes.
            return comboBoxCountry.SelectedIndex > 0;
        }

        public bool validateEmail()
        {
            try
            {
                var address = new MailAddress(textBoxEmail.Text.Trim());
                return address.Host.Contains(".");
            }
            catch (FormatException)
            {
                return false;
            }
        }

        /// <summary>
        /// Hands the registration to the mail program as a message to the vendor; true when it was
        /// handed over.
        /// </summary>
        public bool TransmitData(string serialNumber)
        {
            // The lines are separated by CRLF, and any field may be empty.
            string body = $"Product: {m_productName}\r\nSerial number: {serialNumber}\r\nName: {UserName}\r\nCompany: {Company}\r\nCountry: {Country}\r\nE-mail: {Email}";
            try
            {
                // EscapeDataString keeps spaces, CRLF and "&" from breaking the mailto URI. True
                // only means the mail program was started, not that anything was sent.
                Process.Start("mailto:" + AppStrings.appEMail + "?subject=" + Uri.EscapeDataString("Registration " + m_productName) + "&body=" + Uri.EscapeDataString(body));
                return true;
            }
            catch (Exception ex)
            {
                // The failure is logged and reported as false.
                EventLogger.LogErrorMessage(ex);
                return false;
            }
        }

        /// <summary>
        /// Saves the registration in the current user's registry (save true), or loads it back;
        /// when loading, true only if a saved registration was found.
        /// </summary>
        public bool WorkWithRegistry(bool save)
        {
            try
            {
                if (save)
                {
                    // CreateSubKey opens the key or creates it if it is missing.
                    using (RegistryKey key = Registry.CurrentUser.CreateSubKey(RegistryKeyName))
                    {
                        // All four are stored as strings, even when empty.
                        key.SetValue("Name", UserName);
                        key.SetValue("Company", Company);
                        key.SetValue("Country", Country);
                        key.SetValue("Email", Email);
                    }
                    return true;
                }
                using (RegistryKey key = Registry.CurrentUser.OpenSubKey(RegistryKeyName))
                {
                    // A saved Email value marks a saved registration; a missing key or value
                    // returns false and leaves the fields unchanged.
                    if (key?.GetValue("Email") == null)
                        return false;
                    // "as string" gives null for a value of any other type.
                    UserName = key.GetValue("Name") as string;
                    Company = key.GetValue("Company") as string;
                    Country = key.GetValue("Country") as string;
                    Email = key.GetValue("Email") as string;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Any exception on either path, such as denied registry access, is logged and
                // returns false.
                EventLogger.LogErrorMessage(ex);
                return false;
            }
        }
    }
}
