using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;
using LicenseManager.UI.Views;
using LicenseManager.UI.Wizard;
using RLMClientManagementLib;

namespace LicenseManager
{
    /// <summary>
    /// Checks the product's license out through the license manager client when the host starts,
    /// leads the user through the wizard when it is refused, and gives the host its license menu.
    /// </summary>
    public class RLMLicenseController : IRLMLicenseService
    {
        private const string ServerConnectionFile = "server.lic";
        private const int ServerPort = 5053;
        private const int DemoDays = 30;

        private static RLMLicenseController s_instance;
        public static RLMLicenseController Instance
        {
            get { return s_instance ?? (s_instance = new RLMLicenseController()); }
        }

        private readonly RlmSession m_session = new RlmSession();
        private readonly LicenseMenuBuilder m_menuBuilder;
        private ILicenseHostApplication m_host;
        private LicenseDetails m_license;

        private RLMLicenseController()
        {
            m_menuBuilder = new LicenseMenuBuilder(new LicenseMenuBuilder.MenuHandlers
            {
                Activate = (s, e) => ShowLicenseWizard(new ActivateLicenseView()),
                Manage = (s, e) => ShowLicenseWizard(new LicensePickerView()),
                Release = (s, e) => ReleaseMenuClicked(),
                Help = (s, e) => OpenWebPage(AppStrings.WHURL),
                Checkout = (s, e) => RoamingCheckoutClicked(),
                Checkin = (s, e) => RoamingCheckinClicked(),
            });
        }

        /// <summary>Display name of the product, e.g. "License Client Test".</summary>
        public string Product { get; private set; } = string.Empty;
        /// <summary>License name of the product, e.g. "licenseclient".</summary>
        public string ProductLicense { get; private set; } = string.Empty;
        /// <summary>Requested version as major.minor.</summary>
        public string Version { get; private set; } = string.Empty;
        /// <summary>The machine-wide folder of the product's license files.</summary>
        public string ProductProgramDataPath { get; private set; } = string.Empty;

        /// <summary>Why the last check-out or release was refused; empty after a check-out that succeeded.</summary>
        public string ErrorString { get; private set; } = string.Empty;
        /// <summary>Status of the last check-out, 0 when it succeeded.</summary>
        public int LicenseStatus { get; private set; }
        public bool NoProductDefinition { get; private set; }
        public bool IsLicenseDemo { get; private set; }
        public bool DoesDemoExpire { get; private set; }
        public bool DoesLicenseExpire { get; private set; }
        public bool IsRequestedVersionSupported { get; private set; } = true;
        string IRLMLicenseService.GetErrorString { get { return ErrorString; } }
        int IRLMLicenseService.ExpiredDays { get { return LicenseRoaming.Instance().ExpirationDays; } }

        /// <summary>A trial was started on this computer before: its demo license file exists.</summary>
        public bool DemoActivationFileExisted
        {
            get { return ProductProgramDataPath.Length > 0 && File.Exists(DemoFilePath); }
        }

        private string DemoFilePath
        {
            get { return Path.Combine(ProductProgramDataPath, $"demo_v{Version}.lic"); }
        }

        /// <summary>
        /// Sets the product to license: its names from the short code, its version as major.minor
        /// and its data folder, which is created when missing.
        /// </summary>
        public void SetProduct(string productShortName, string version)
        {
            LicenseControllerInternals.ParseVersion(version, out int major, out int minor);
            Version = LicenseControllerInternals.FormatVersion(major, minor);
            ProductLicense = ProductMap.GetLicenseNameFromShortName(productShortName);
            Product = ProductMap.GetProductName(productShortName);
            ProductProgramDataPath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData),
                Utility.VendorFolder, LicenseControllerInternals.NormalizeProductName(Product));
            Directory.CreateDirectory(ProductProgramDataPath);
        }

        /// <summary>
        /// The host's start: checks the license out and, while it is refused, shows the wizard and
        /// follows the user's choice. True only when a license checked out.
        /// </summary>
        public bool CheckLicense(ILicenseHostApplication host, string productShortName, string version)
        {
            m_host = host;
            SetProduct(productShortName, version);

            while (true)
            {
                bool checkedOut = Checkout();
                if (checkedOut && !IsLicenseDemo)
                    return true;

                FormWizard.Result option;
                using (var wizard = new FormWizard(Product, Version, this))
                {
                    wizard.ShowDialog();
                    option = wizard.UserOption;
                }

                if (!NextStep(option, checkedOut))
                    return checkedOut && option == FormWizard.Result.WithValidLicense;
            }
        }

        /// <summary>
        /// Carries out the wizard's choice; false when the check is over (continue or cancel).
        /// </summary>
        public bool NextStep(FormWizard.Result option, bool checkedOut)
        {
            switch (option)
            {
                case FormWizard.Result.CheckAgain:
                    return true;
                case FormWizard.Result.Demo:
                    int expires = DemoDays;
                    if (InstallDemo(ref expires, out _) != 0)
                        MessageBox.Show("The trial could not be started." + Environment.NewLine + ErrorString, Product, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return true;
                case FormWizard.Result.InstallLicense:
                    ShowLicenseWizard(new ActivateLicenseView());
                    return true;
                case FormWizard.Result.RequestLicense:
                    ShowLicenseWizard(new LicenseNotFoundView());
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Checks the product's license out and sets the license state from the answer.
        /// </summary>
        public bool Checkout()
        {
            EnsureSession();
            m_session.Product = ProductLicense;
            m_session.Version = Version;
            IntPtr license = m_session.Checkout();
            LicenseStatus = m_session.Stat();
            bool ok = license != IntPtr.Zero && LicenseStatus == 0;

            ErrorString = ok ? string.Empty : RLM.rlm_errstring(LicenseStatus);
            NoProductDefinition = !ok && LicenseStatus == RLM.RLM_EL_NOPRODUCT;
            IsLicenseDemo = ok && DemoActivationFileExisted;
            m_license = null;
            DoesLicenseExpire = DoesDemoExpire = false;
            LicenseRoaming.Instance().ExpirationDays = 0;

            if (ok)
            {
                int days = RLM.rlm_license_exp_days(license);
                bool expired = LicenseControllerInternals.ClassifyExpiration(days) == ExpirationReportType.Expired && days != 0;
                m_license = new LicenseDetails
                {
                    ProductName = Product,
                    Status = LicenseStatus,
                    DaysUntilExpiration = days,
                    IsDemo = IsLicenseDemo,
                    Message = ErrorString,
                };
                m_license.HostId = m_session.TryGetRehostHostid(out string hostid) ? hostid : null;
                LicenseRoaming.Instance().ExpirationDays = Math.Max(days, 0);
                DoesDemoExpire = IsLicenseDemo && expired;
                DoesLicenseExpire = !IsLicenseDemo && expired;
            }
            else if (LicenseStatus == RLM.RLM_EL_EXPIRED)
            {
                DoesDemoExpire = DemoActivationFileExisted;
                DoesLicenseExpire = !DoesDemoExpire;
            }
            IsRequestedVersionSupported = LicenseStatus != RLM.RLM_EL_OLDVERSION;

            EventLogger.LogMessage($"Checkout of {ProductLicense} {Version}: status {LicenseStatus}");
            UpdateMenu();
            return ok;
        }

        private IntPtr EnsureSession()
        {
            if (m_session.Handle == IntPtr.Zero)
                m_session.Open(ProductProgramDataPath);
            return m_session.Handle;
        }

        /// <summary>
        /// Starts a trial through the detached demo; returns the license manager's status, 0 when
        /// the trial license was made.
        /// </summary>
        public int InstallDemo(ref int expires, out string report)
        {
            int status = new DemoLicenseService().Install(ProductProgramDataPath, ProductLicense, Version, expires, EnsureSession, out report);
            if (status != 0)
                ErrorString = RLM.rlm_errstring(status);
            return status;
        }

        /// <summary>
        /// Activates the product with an activation key: the license the activation gives is saved
        /// in the product's folder under a name made from the key, and checked out.
        /// </summary>
        public LicenseDetails ActivateLicense(string activationKey)
        {
            int status = RLM.rlm_act_request(EnsureSession(), activationKey, out string licenseText);
            if (status == 0)
            {
                string file = new LicenseValidationHelper().GetFileOfNewLicense(activationKey);
                File.WriteAllText(Path.Combine(ProductProgramDataPath, file), licenseText);
                new LicenseValidationHelper().WriteSerialNumber(Product, Version, activationKey);
                ResetSession();
                Checkout();
                status = LicenseStatus;
            }
            EventLogger.LogMessage($"Activation of {ProductLicense}: status {status}");
            return new LicenseDetails { ProductName = Product, ActivationKey = activationKey, Status = status, Message = RLM.rlm_errstring(status) };
        }

        /// <summary>
        /// Copies a license file into the product's folder and checks the license out from it.
        /// </summary>
        public LicenseDetails InstallLicenseFile(string licenseFile)
        {
            File.Copy(licenseFile, Path.Combine(ProductProgramDataPath, Path.GetFileName(licenseFile)), true);
            ResetSession();
            Checkout();
            return new LicenseDetails { ProductName = Product, Status = LicenseStatus, Message = ErrorString };
        }

        private void ResetSession()
        {
            if (m_session.Handle != IntPtr.Zero)
                m_session.Close();
            m_session.Handle = IntPtr.Zero;
        }

        /// <summary>The team license server named in the server connection file, or empty.</summary>
        public string GetKnownServer()
        {
            string file = Path.Combine(ProductProgramDataPath, ServerConnectionFile);
            if (!File.Exists(file))
                return string.Empty;
            string[] tokens = File.ReadAllText(file).Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
            return tokens.Length > 1 && tokens[0] == "HOST" ? tokens[1] : string.Empty;
        }

        /// <summary>
        /// Writes the connection file that points the client at a team license server.
        /// </summary>
        public void WriteServerConnectionFile(string server)
        {
            server = (server ?? string.Empty).Trim();
            if (server.Length == 0 || server.IndexOfAny(new[] { ' ', '\t' }) >= 0)
                throw new ArgumentException("Enter the name of the license server.");
            File.WriteAllText(Path.Combine(ProductProgramDataPath, ServerConnectionFile), $"HOST {server} ANY {ServerPort}" + Environment.NewLine);
            ResetSession();
        }

        /// <summary>
        /// Adds the licenses the team license server offers for the product; adds none when the
        /// server cannot be asked.
        /// </summary>
        public void ShowLicenseInformationFromServer(List<LicenseInformation> licenses, string product)
        {
            var products = new List<string[]>();
            int status = RLM.rlm_products(EnsureSession(), product, Version, products);
            if (status != 0)
            {
                EventLogger.LogMessage("License server query failed: " + RLM.rlm_errstring(status));
                return;
            }
            foreach (string[] p in products)
                licenses.Add(new LicenseInformation { LicenseProduct = p[0], LicenseVersion = p[1], ActivationKey = p[2] });
        }

        /// <summary>
        /// Checks out the server license with the given activation key.
        /// </summary>
        public LicenseDetails CheckoutSpecificLicenseFromServer(string activationKey)
        {
            m_session.Product = ProductLicense;
            m_session.Version = Version;
            EnsureSession();
            IntPtr license = m_session.Checkout();
            int status = m_session.Stat();
            var details = new LicenseDetails { ProductName = Product, ActivationKey = activationKey, IsTeam = true, Status = license == IntPtr.Zero && status == 0 ? RLM.RLM_EL_NOPRODUCT : status };
            details.Message = RLM.rlm_errstring(details.Status);
            if (details.IsValid)
                m_license = details;
            UpdateMenu();
            return details;
        }

        /// <summary>
        /// Releases (revokes) the product's license from this computer, so it can be activated on
        /// another one.
        /// </summary>
        public bool ReleaseRLMLicense(ref string errMsg, ref int rlmError, string product, string version)
        {
            rlmError = RLM.rlm_act_revoke(EnsureSession(), product);
            errMsg = RLM.rlm_errstring(rlmError);
            EventLogger.LogMessage($"Release of {product} {version}: status {rlmError}");
            if (rlmError != 0)
            {
                ErrorString = errMsg;
                return false;
            }
            m_session.Checkin();
            m_license = null;
            new LicenseValidationHelper().RemoveSerialNumber(Product, version);
            return true;
        }

        /// <summary>Reads a whole file, such as a saved license request.</summary>
        public string ReadFiles(string path)
        {
            return File.ReadAllText(path);
        }

        public MachineInformation GetMachineInformation()
        {
            EnsureSession();
            MachineInformation info = HostIdController.Instance().GetWholeMachineInfo();
            info.HostId = m_session.TryGetRehostHostid(out string hostid) ? hostid : null;
            return info;
        }

        /// <summary>
        /// Shows the license wizard at the given view over the host's window.
        /// </summary>
        public void ShowLicenseWizard(LicenseWizardUserControl firstView)
        {
            using (var form = CreateLicenseWizard(firstView))
                form.ShowDialog();
            if (m_license == null)
                Checkout();
        }

        /// <summary>
        /// Makes the license wizard at the given view, with the product's parameters shared by
        /// every view.
        /// </summary>
        public LicenseWizardForm CreateLicenseWizard(LicenseWizardUserControl firstView)
        {
            var p = LicenseWizardUserControl.SharedParameters;
            p.Clear();
            p[LicenseWizardUserControl.PRODUCT_NAME] = Product;
            p[LicenseWizardUserControl.LICENSE_NAME] = ProductLicense;
            p[LicenseWizardUserControl.PRODUCT_VERSION] = Version;
            p[LicenseWizardUserControl.LICENSE_STATUS] = LicenseStatus;
            p[LicenseWizardUserControl.TRIAL_LICENSE_ALREADY_USED] = DemoActivationFileExisted && !IsLicenseDemo;
            p[LicenseWizardUserControl.TRIAL_LICENSE_EXPIRED] = DoesDemoExpire || DoesLicenseExpire;
            p[LicenseWizardUserControl.TRIAL_DAYS_LEFT] = IsLicenseDemo ? LicenseRoaming.Instance().ExpirationDays : 0;
            return new LicenseWizardForm(firstView);
        }

        /// <summary>
        /// The license menu for the host's menu strip, built once; its items follow the license
        /// state.
        /// </summary>
        public ToolStripMenuItem GetLicenseMenu()
        {
            return m_menuBuilder.GetMenu(UpdateMenu);
        }

        private void UpdateMenu()
        {
            bool licensed = m_license != null && m_license.IsValid;
            string roam = LicenseRoaming.Instance().ReadEnvironmentValue();
            bool roaming = int.TryParse(roam, out int roamDays) && roamDays > 0;
            m_menuBuilder.UpdateVisibility(new LicenseMenuBuilder.MenuVisibility
            {
                IsDemo = !licensed || m_license.IsDemo,
                IsDongle = licensed && m_license.IsDongle,
                IsTeamLicense = licensed && m_license.IsTeam,
                ShowRelease = licensed && !m_license.IsDemo && !m_license.IsTeam && m_license.HostId != null,
                ShowCheckin = licensed && roaming,
                ShowCheckout = licensed && !m_license.IsDemo && !roaming,
            });
        }

        private void ReleaseMenuClicked()
        {
            LicenseDetails lic = m_license ?? new LicenseDetails();
            int remaining = LicenseControllerInternals.RemainingRehosts(lic.RehostCount, lic.RevokeCount);
            switch (LicenseControllerInternals.EvaluateRehostRelease(lic.ValidatedAgainstActivationPro, remaining))
            {
                case LicenseControllerInternals.RehostReleaseDecision.Allow:
                    ShowLicenseWizard(new LicenseReleaseConfirmView(remaining));
                    break;
                case LicenseControllerInternals.RehostReleaseDecision.BlockNoConnection:
                    MessageBox.Show("The license cannot be released now: it could not be checked with the activation server. Connect to the internet and try again.", "Release License", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
                default:
                    MessageBox.Show("This license has been released as many times as it allows. Contact " + AppStrings.appEMail + " to release it again.", "Release License", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    break;
            }
        }

        private void RoamingCheckoutClicked()
        {
            using (var form = new FormSetROAM())
            {
                if (form.ShowDialog() == DialogResult.OK)
                    RecheckRoaming();
            }
        }

        private void RoamingCheckinClicked()
        {
            LicenseRoaming.Instance().SetEnvironmentValue("-1");
            RecheckRoaming();
        }

        /// <summary>The client reads the roaming days at check-out, so the license is taken again.</summary>
        private void RecheckRoaming()
        {
            m_session.Checkin();
            ResetSession();
            if (!Checkout())
                MessageBox.Show(ErrorString, Product, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private static void OpenWebPage(string url)
        {
            try { Process.Start(url); }
            catch (Exception ex) { EventLogger.LogErrorMessage(ex); }
        }

        /// <summary>
        /// Ends the host program after it was allowed to save its work; false when the host keeps
        /// running.
        /// </summary>
        public bool Exit()
        {
            if (m_host != null && !m_host.PromptToSaveProgress())
                return false;
            m_session.Checkin();
            Application.Exit();
            return true;
        }
    }
}
