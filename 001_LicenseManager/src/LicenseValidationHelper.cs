/*
 * Stores and reads license serial numbers and client details in the Windows registry, checks the
 * shape of serial numbers and numeric license fields, and turns serial numbers into license file
 * names. Registry paths are built from GetCompanyRegistryKey and GetProductRegistryKey. Writes go
 * first to LocalMachine, and if that throws they go to CurrentUser. The read methods do not all
 * search the hives in the same order: GetStringFromRegistry checks CurrentUser first, while
 * GetSerialNumber checks LocalMachine first. ValidateSN relies on ParseSerialNumber, which splits
 * a serial number on hyphens and drops blank pieces before the section count and characters are
 * checked.
 */
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Security.Principal;

namespace LicenseManager
{
    public class LicenseValidationHelper
    {
        /// <summary>
        /// Passed to the feedback GUI runner in GetSerialNumberFromRegistry.
        /// </summary>
        private bool m_is_local_machine;
        /// <summary>
        /// Maps an uppercased serial-number text to a list whose first entry is the product name.
        /// Only the second constructor sets it, so GenerateProductNameFromSN throws on a null map
        /// after the parameterless one.
        /// </summary>
        private Dictionary<string, List<string>> m_dict_map;
        /// <summary>
        /// Number of hyphen-separated sections a valid serial number must have.
        /// </summary>
        private const int m_max_section_qty = 4;
        private string m_orig_product_name = string.Empty;
        private string m_current_ver = string.Empty;
        /// <summary>
        /// Returned by GetSerialNumberFromRegistry in place of a missing, empty or trial license.
        /// </summary>
        private string m_sn = string.Empty;//this is used when the API is given the SN.

        public LicenseValidationHelper()
        {
        }

        public LicenseValidationHelper(Dictionary<string, List<string>> dict_map)
        {
            m_dict_map = dict_map;
        }

        public string OrigProductName
        {
            set { m_orig_product_name = value; }
        }

        public string CurrVer
        {
            set { m_current_ver = value; }
        }

        /// <summary>
        /// returns the license file name derived from the serial number.
        /// </summary>
        public string GetFileOfNewLicense(string serial_number)
        {
            string fileName = string.Empty;

            if ((serial_number != null) && (serial_number != string.Empty))
            {
                serial_number = serial_number.Trim();

                MD5CryptoServiceProvider md5 = new MD5CryptoServiceProvider();
                byte[] bytes = ASCIIEncoding.ASCII.GetBytes(serial_number);
                bytes = md5.ComputeHash(bytes);
                for (int i = 0; i < bytes.Length; i++)
                {
                    fileName = fileName + bytes[i].ToString("x2").ToLower();
                }
            }

            //add file extension
            if (fileName != string.Empty)
            {
                fileName += ".lic";
            }

            return fileName;
        }

        /// <summary>
        /// Trims and uppercases before the lookup, so " ab " and "AB" find the same entry; an
        /// unknown text gives an empty string.
        /// </summary>
        public string GenerateProductNameFromSN(string text)
        {
            text = text.ToUpper().Trim();
            if (m_dict_map.ContainsKey(text))
                return m_dict_map[text][0];
            else
                return string.Empty;
        }

        /// <summary>
        /// Blank or whitespace-only pieces are dropped, but kept pieces are not trimmed; "A--B"
        /// gives ["A","B"], so doubled hyphens still count as one separator.
        /// </summary>
        public List<string> ParseSerialNumber(string text)
        {
            char[] delimiterChars = "-".ToCharArray();
            string[] strs = text.Split(delimiterChars);
            List<string> list = new List<string>();
            foreach (string str in strs)
            {
                if (str.Trim() != string.Empty)
                    list.Add(str);
            }
            return list;
        }

        /// <summary>
        /// Empty or whitespace-only text is accepted with err_code 0. A wrong section count sets
        /// err_code 1 (too few) or 2 (too many), but the character checks still run and can
        /// overwrite it with 2. For example, "AB12-CD34-5678-EF90" passes, while
        /// "AB12-CD34-X678-EF90" fails with 2 because the third section must be all digits.
        /// </summary>
        public bool ValidateSN(string text, out int err_code)
        {
            err_code = 0;
            bool is_required = true;
            if (text.Trim() == string.Empty)
            {
                return true;
            }

            List<string> sections = ParseSerialNumber(text);
            if (sections.Count != m_max_section_qty)
            {
                if (sections.Count < m_max_section_qty)
                {
                    err_code = 1;
                }

                if (sections.Count > m_max_section_qty)
                {
                    err_code = 2;
                }

                is_required = false;
            }

            //move onto checking the characters
            for (int i = 0; i < sections.Count; i++)
            {
                string s = sections[i].ToString();
                for (int j = 0; j < s.Length; j++)
                {
                    // Index 2 is the third section, which allows only digits; every other section
                    // allows letters or digits.
                    if (i != 2)
                    {
                        //make sure all the characters are alpha numeric
                        if (char.IsLetterOrDigit(s[j]) == false)
                        {
                            err_code = 2;
                            is_required = false;
                        }
                    }
                    else
                    {
                        //section 2 should only contain digits
                        if (char.IsDigit(s[j]) == false)
                        {
                            err_code = 2;
                            is_required = false;
                        }
                    }
                }
            }
            return is_required;
        }

        /// <summary>
        /// Accepts only text whose characters are all digits and whose value is above zero: "5"
        /// passes, "0" fails. Surrounding spaces fail because the digit loop runs over the
        /// untrimmed text.
        /// </summary>
        public bool ValidateUserCountAndMaxRoamData(string text)
        {
            if (text.Trim() == string.Empty)
            {
                return false;
            }

            //make sure they are all numeric
            bool is_required = true;
            for (int i = 0; i < text.Length; i++)
            {
                if (char.IsDigit(text[i]) == false)
                {
                    is_required = false;
                    return is_required;
                }
            }

            if (is_required)
            {
                // A digit string beyond the Int32 range makes Convert.ToInt32 throw rather than
                // return false.
                if (Convert.ToInt32(text.Trim()) <= 0)
                {
                    is_required = false;
                    return is_required;
                }
            }

            return true;
        }

        /// <summary>
        /// Both strings must parse as integers, and days must be in 1..max_days: ("3","7") gives
        /// true, while ("8","7") and ("0","7") give false. A parse failure returns false, and
        /// Convert.ToInt32 turns a null string into 0, which also fails.
        /// </summary>
        public bool ValidateRoamingDays(string days_str, string max_days_str)
        {
            bool bReturn = false;
            int days;
            int max_days;
            try
            {
                days = Convert.ToInt32(days_str);
                max_days = Convert.ToInt32(max_days_str);
            }
            catch
            {
                return bReturn;
            }
            bReturn = (days >= 1 && days <= max_days);
            return bReturn;
        }

        public string GetClientName()
        {
            string key = GetCompanyRegistryKey();
            return GetStringFromRegistry(key, "Client");
        }

        public string GetClientContact()
        {
            string key = GetCompanyRegistryKey();
            return GetStringFromRegistry(key, "Contact");
        }

        //Write to the registry the client details supplied by the user.
        /// <summary>
        /// Sets the Client and Contact values of the company registry key,
        /// in the local machine hive or, failing that, the current user hive.
        /// </summary>
        public void WriteClientDetails(string clientName, string clientContact)
        {
            string key = GetCompanyRegistryKey();

            try
            {
                //for a specific program
                using (Microsoft.Win32.RegistryKey key1 = CreateSubKey(Registry.LocalMachine, key))
                {
                    key1.SetValue("Client", clientName);
                }

                using (Microsoft.Win32.RegistryKey key2 = CreateSubKey(Registry.LocalMachine, key))
                {
                    key2.SetValue("Contact", clientContact);
                }
            }
            catch
            {
                //make a registry entry for the CurrentUser.
                using (Microsoft.Win32.RegistryKey key1 = CreateSubKey(Registry.CurrentUser, key))
                {
                    key1.SetValue("Client", clientName);
                }

                using (Microsoft.Win32.RegistryKey key2 = CreateSubKey(Registry.CurrentUser, key))
                {
                    key2.SetValue("Contact", clientContact);
                }
            }
        }

        /// <summary>
        /// Walks the backslash-separated path one segment at a time, opening each segment for
        /// writing or creating it. If a segment throws, the exception is swallowed and the walk
        /// continues from the last key reached, so the returned key can sit higher in the path than
        /// KeyName.
        /// </summary>
        public RegistryKey CreateSubKey(RegistryKey softwareRootRegistry, string KeyName)
        {
            string[] subKeys = KeyName.Split(new char[] { '\\' });

            foreach (string sub in subKeys)
            {
                try
                {
                    RegistryKey key1 = softwareRootRegistry.OpenSubKey(sub, true);
                    if (key1 != null)
                    {
                        softwareRootRegistry = key1;
                    }
                    else
                    {
                        softwareRootRegistry = softwareRootRegistry.CreateSubKey(sub);
                    }
                }
                catch
                {// to avoid security issues when accessing a protected registry key.
                }
            }
            return softwareRootRegistry;
        }

        /// <summary>
        /// Reads from CurrentUser first and falls back to LocalMachine only when the CurrentUser
        /// key is missing. It returns null when neither key exists or the value is absent.
        /// </summary>
        private string GetStringFromRegistry(string key, string valueName)
        {
            RegistryKey key1 = Registry.CurrentUser.OpenSubKey(key, false);
            if (key1 == null)
            {
                key1 = Registry.LocalMachine.OpenSubKey(key, false);
            }

            if (key1 != null)
            {
                object value = key1.GetValue(valueName);
                if (value != null)
                {
                    return value.ToString();
                }
            }
            else
            {
                key1 = Registry.CurrentUser.OpenSubKey(key, false);
                if (key1 != null)
                {
                    object value = key1.GetValue(valueName);
                    if (value != null)
                    {
                        return value.ToString();
                    }
                }
            }

            return null;
        }

        private string GetSerialNumberFromRegistry(string key, bool show_sn_dialog)
        {
            string license = GetStringFromRegistry(key, "License");
            if (show_sn_dialog)
            {
                // The trial check trims and lowercases first, so "TRIAL" and " Trial " both count
                // as trial licenses.
                if (license == null || license == string.Empty || license.Trim().ToLower().Contains("trial"))
                {
                    WindowsIdentity _current_user = WindowsIdentity.GetCurrent();
                    WindowsPrincipal _principal = new WindowsPrincipal(_current_user);
                    bool is_admin = _principal.IsInRole(WindowsBuiltInRole.Administrator);

                    FeedBackGUIRunner gui_runner = new FeedBackGUIRunner();
                    gui_runner.IsAdmin = is_admin;
                    gui_runner.IsLocalMachine = m_is_local_machine;
                    license = m_sn;
                }
            }
            return license;
        }

        public string GetProductRegistryKey(string product, string version)
        {
            // Dots in the version become dashes, so product "X" with version "2.1" maps to the
            // company key plus "\X\2-1\Registration".
            string key = GetCompanyRegistryKey() + "\\" + product + "\\" + version.Replace('.', '-') + "\\Registration";
            return key;
        }

        /// <summary>
        /// On a 64-bit OS the path goes through the Wow6432Node branch, so both the read and write
        /// methods here use that path on such systems.
        /// </summary>
        public string GetCompanyRegistryKey()
        {
            string key = "Software";
            if (System.Environment.Is64BitOperatingSystem)
            {
                key = "Software\\Wow6432Node";
            }
            key = key + "\\TelviTor";
            return key;
        }

        public string GetSerialNumber(string product, string version)
        {
            string registration_key = GetProductRegistryKey(product, version);

            // If the LocalMachine key exists, its value is returned even when it is null, and
            // CurrentUser is not checked.
            using (var key1 = Registry.LocalMachine.OpenSubKey(registration_key, false))
            {
                if (key1 != null)
                {
                    var license = (string)key1.GetValue("License");
                    return license;
                }
            }
            using (var key1 = Registry.CurrentUser.OpenSubKey(registration_key, false))
            {
                if (key1 != null)
                {
                    var license = (string)key1.GetValue("License");
                    return license;
                }
            }

            return null;
        }

        /// <summary>
        /// Returns true on every path that returns. If the CurrentUser write also fails, the error
        /// is only logged. The finally block closes whichever key was opened last.
        /// </summary>
        public bool WriteSerialNumber(string product, string version, string serialNumber)
        {
            var registration_key = this.GetProductRegistryKey(product, version);
            bool bReturn;
            RegistryKey key1 = null;
            try
            {
                // An access failure on LocalMachine throws here or in SetValue and switches to the
                // CurrentUser branch.
                key1 = Registry.LocalMachine.OpenSubKey(registration_key, true);
                if (key1 == null)
                    key1 = CreateSubKey(Registry.LocalMachine, registration_key);

                key1.SetValue("License", serialNumber);
                bReturn = true;
            }
            catch
            {
                key1 = Registry.CurrentUser.OpenSubKey(registration_key, true);
                if (key1 == null)
                {
                    key1 = CreateSubKey(Registry.CurrentUser, registration_key);
                }

                try
                {
                    key1.SetValue("License", serialNumber);
                }
                catch (Exception e)
                {
                    EventLogger.LogMessage("Failed to create serial number registry entry.");
                    EventLogger.LogErrorMessage(e);
                }

                bReturn = true;
            }
            finally
            {
                if (key1 != null)
                    key1.Close();
            }
            return bReturn;
        }

        /// <summary>
        /// Deletes the License value from both hives. DeleteValue throws if a key exists without
        /// that value, and the exception propagates to the caller.
        /// </summary>
        public void RemoveSerialNumber(string product, string version)
        {
            var registration_key = this.GetProductRegistryKey(product, version);
            RegistryKey key1 = null;

            try
            {
                key1 = Registry.LocalMachine.OpenSubKey(registration_key, true);
                if (key1 != null)
                    key1.DeleteValue("License");
                key1 = Registry.CurrentUser.OpenSubKey(registration_key, true);
                if (key1 != null)
                    key1.DeleteValue("License");

            }
            finally
            {
                if (key1 != null)
                    key1.Close();
            }
        }

        /// <summary>
        /// Splits on any of the characters in delimiter_str and drops blank pieces, so "1.2..3"
        /// with "." gives ["1","2","3"].
        /// </summary>
        public List<string> ParseLine(string version, string delimiter_str)
        {
            char[] delimiterChars = delimiter_str.ToCharArray();
            string[] strs = version.Split(delimiterChars);
            List<string> list = new List<string>();
            foreach (string str in strs)
            {
                if (str.Trim() != string.Empty)
                    list.Add(str);
            }
            return list;
        }

        /// <summary>
        /// Returns the whole file text, including any line breaks.
        /// </summary>
        public string BuildLicenseTextFromFile(string path)
        {
            //Assume a single line.
            return System.IO.File.ReadAllText(path);
        }
    }
}
