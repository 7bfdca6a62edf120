/*
 * Drives the license screens while every call to the RLM client is refused: checkout returns no
 * license, and demo creation, activation, release and the server license list all report
 * RLM_EL_NO_SERV. Each test opens a wizard or form, runs its button actions or event handlers as a
 * user would, and asserts which view is current and what its labels say. The screens read shared
 * static state: WizardController.Instance, LicenseWizardUserControl.SharedParameters,
 * LicenseRoaming.Instance() and a process environment variable. Values set in one step therefore
 * carry into the next, and the LicenseManager collection keeps these tests from running in
 * parallel.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using LicenseManager;
using LicenseManager.UI.Views;
using LicenseManager.UI.Wizard;
using Xunit;

namespace Tests.LicenseManagerTests
{
    /// <summary>The start, the menu and the license screens with the refusing stand-in.</summary>
    [Collection("LicenseManager")]
    public class LicenseScreenTests
    {
        [Fact]
        public void RefusedCheckout_ShowsWizard_TrialRefused_CancelSaysNo()
        {
            // rlm_checkout returns IntPtr.Zero and records RLM_EL_NOPRODUCT, so Checkout fails and
            // NoProductDefinition is set.
            var c = Lm.Controller();
            Assert.False(c.Checkout());
            Assert.True(c.NoProductDefinition);

            // On a first start, the wizard's control offers Start Trial and shows the checkout
            // error after "Message: ". The default button then chooses Demo.
            using (var w = new FormWizard(c.Product, c.Version, c))
            {
                var remind = Assert.IsType<UserControlRemind>(WizardController.Instance.ActivatedControl);
                Assert.Contains("Start Trial", remind.Message);
                Assert.Equal("Message: " + c.ErrorString, remind.ErrorMessage);
                Assert.Equal("Start Trial", Lm.Get<Button>(w, "buttondefault").Text);
                w.ButtonDefaultClick();
                Assert.Equal(FormWizard.Result.Demo, w.UserOption);
            }
            // rlm_detached_demo returns RLM_EL_NO_SERV, so InstallDemo returns non-zero. The demo
            // activation file still counts as existing, so the next wizard treats the trial as
            // used.
            int days = 30;
            Assert.NotEqual(0, c.InstallDemo(ref days, out _));
            Assert.True(c.DemoActivationFileExisted);

            // With the trial used, the first click of the second button moves to activation and
            // relabels the button "Yes". A second click ends with InstallLicense.
            using (var w = new FormWizard(c.Product, c.Version, c))
            {
                Assert.Contains("already been used", ((UserControlRemind)WizardController.Instance.ActivatedControl).Message);
                w.Button2ndOptionClick();
                Assert.IsType<UserControlActivation>(WizardController.Instance.ActivatedControl);
                Assert.Equal("Yes", Lm.Get<Button>(w, "button2ndOption").Text);
                w.Button2ndOptionClick();
                Assert.Equal(FormWizard.Result.InstallLicense, w.UserOption);
            }

            // allowed starts true, so the assert shows that CheckLicense set it to false after the
            // modal wizard was closed without a choice.
            bool allowed = true;
            Lm.WithModal<FormWizard>(() => allowed = c.CheckLicense(null, ProductMap.TLMCT, "1.0"), f => f.Close());
            Assert.False(allowed);
        }

        [Fact]
        public void LicenseMenu_ShowsOnlyWhatTheStateAllows()
        {
            var c = Lm.Controller();
            c.Checkout();
            ToolStripMenuItem menu = c.GetLicenseMenu();
            // Available is read rather than Visible because a ToolStripItem reports Visible false
            // while its menu is not on screen, whereas Available gives the state that was set.
            var items = menu.DropDownItems.Cast<ToolStripItem>().ToDictionary(i => i.Text, i => i.Available);
            Assert.True(items[AppStrings.appMsgLicenseActivateMenuItem]);
            Assert.True(items[AppStrings.appMsgLicensingHelpMenuItem]);
            Assert.True(items["Show license log file"]);
            Assert.False(items[AppStrings.appMsgLicenseReleaseMenuItem]);
            Assert.False(items[AppStrings.appMsgLicenseShareMenuItem]);
            Assert.False(items[AppStrings.appMsgSetRoamingMenuItem]);
            Assert.False(items[AppStrings.appMsgSetRoamingCheckinMenuItem]);
            // The menu is built once, and later calls return the same instance.
            Assert.Same(menu, c.GetLicenseMenu());
        }

        [Fact]
        public void Activation_RefusesBadKeysBeforeAnyCall_AndShowsTheRefusal()
        {
            var c = Lm.Controller();
            using (var form = c.CreateLicenseWizard(new ActivateLicenseView()))
            {
                form.Show();
                var view = (ActivateLicenseView)form.CurrentView;
                // A blank key gets "Enter your activation key.", and "ABC-12" fails the format
                // check without leaving the view.
                view.ActivationKey = " ";
                view.PerformSecondButtonAction();
                Assert.Equal("Enter your activation key.", view.ErrorMessage);
                view.ActivationKey = "ABC-12";
                view.PerformSecondButtonAction();
                Assert.Same(view, form.CurrentView);
                Assert.Contains("not valid", view.ErrorMessage);

                // A key of the expected shape reaches rlm_act_request, which returns
                // RLM_EL_NO_SERV (-132). The InvalidLicenseView label carries "(-132)" as
                // rlm_errstring formats it, and the first button becomes Try Again.
                view.ActivationKey = "ABCDE-100-123456789-ABCDE";
                view.PerformSecondButtonAction();
                var invalid = Assert.IsType<InvalidLicenseView>(form.CurrentView);
                Assert.Contains("(" + RLM.RLM_EL_NO_SERV + ")", Lm.Get<Label>(invalid, "labelError").Text);
                Assert.Equal("Try Again", form.FirstButton.Text);
                // The returned path must name a zip file that now exists.
                string zip = invalid.ZipLicenseFiles();
                Assert.True(File.Exists(zip));

                // Try Again returns to a new ActivateLicenseView. Ticking UseLicenseServer makes
                // the next step the server view instead of activation.
                invalid.PerformFirstButtonAction();
                var again = Assert.IsType<ActivateLicenseView>(form.CurrentView);
                again.UseLicenseServer = true;
                again.PerformSecondButtonAction();
                var server = Assert.IsType<ActivateServerLicenseView>(form.CurrentView);
                // An empty server name is refused with a license server message, while "lichost"
                // moves on to the invalid server view with "< Back".
                server.ServerName = "";
                server.PerformSecondButtonAction();
                Assert.Contains("license server", server.ErrorMessage);
                server.ServerName = "lichost";
                server.PerformSecondButtonAction();
                Assert.IsType<InvalidServerLicenseView>(form.CurrentView);
                Assert.Equal("< Back", form.FirstButton.Text);
                form.CurrentView.PerformFirstButtonAction();
                Assert.IsType<ActivateServerLicenseView>(form.CurrentView);
                // Back returns to the server view, and the name that was tried remains the known
                // server although it could not be reached.
                Assert.Equal("lichost", c.GetKnownServer());
            }
        }

        [Fact]
        public void LicensePicker_NoServerLicenses_ChangeServer_TlicMarker()
        {
            var c = Lm.Controller();
            // An empty KEY1.tlic is placed in the product program data folder before the picker
            // opens, and the picker is then expected to start with "always ask" ticked.
            File.WriteAllText(Path.Combine(c.ProductProgramDataPath, "KEY1.tlic"), "");
            using (var form = c.CreateLicenseWizard(new LicensePickerView()))
            {
                form.Show();
                var view = (LicensePickerView)form.CurrentView;
                Assert.True(Lm.Get<CheckBox>(view, "checkBoxAlwaysAsk").Checked);
                // rlm_products lists nothing, so the picker reports no team licenses and keeps the
                // second button disabled until standalone use is ticked.
                Assert.Equal("There are no team licenses available.", Lm.Get<Label>(view, "labelError").Text);
                Assert.False(form.SecondButton.Enabled);
                Lm.Get<CheckBox>(view, "checkBoxStandAlone").Checked = true;
                Assert.True(form.SecondButton.Enabled);

                // A non-empty name is saved as the known server, and an empty one is refused with
                // a license server message.
                Lm.Get<TextBox>(view, "textBoxServerName").Text = "teamserver";
                Lm.Call(view, "ButtonChangeServer_Click", null, EventArgs.Empty);
                Assert.Equal("teamserver", c.GetKnownServer());
                Lm.Get<TextBox>(view, "textBoxServerName").Text = "";
                Lm.Call(view, "ButtonChangeServer_Click", null, EventArgs.Empty);
                Assert.Contains("license server", Lm.Get<Label>(view, "labelError").Text);
            }
        }

        [Fact]
        public void Release_RefusedByStandIn_TryAgainCountsTries()
        {
            var c = Lm.Controller();
            Assert.False(c.Checkout());
            // The remaining count goes into the text: 3 gives "3 more times", while 1 switches to
            // the "This is the last time" wording.
            Assert.Contains("3 more times", Lm.Get<Label>(new LicenseReleaseConfirmView(3), "labelRemainingRehosts").Text);
            using (var form = c.CreateLicenseWizard(new LicenseReleaseConfirmView(1)))
            {
                form.Show();
                Assert.StartsWith("This is the last time", Lm.Get<Label>(form.CurrentView, "labelRemainingRehosts").Text);
                // Confirming moves to LicenseReleaseView. rlm_act_revoke returns RLM_EL_NO_SERV,
                // so Try Again stays visible, and two clicks give "Number of times tried: 2".
                form.CurrentView.PerformFirstButtonAction();
                var view = Assert.IsType<LicenseReleaseView>(form.CurrentView);
                Assert.True(Lm.Get<Button>(view, "buttonTryAgain").Visible);
                Lm.Call(view, "ButtonTryAgain_Click", null, EventArgs.Empty);
                Lm.Call(view, "ButtonTryAgain_Click", null, EventArgs.Empty);
                Assert.EndsWith("Number of times tried: 2", Lm.Get<Label>(view, "labelLicenseReleaseMsg").Text);
                // ErrorString holds the text rlm_errstring gives for the last refusal.
                Assert.Equal(RLM.rlm_errstring(RLM.RLM_EL_NO_SERV), c.ErrorString);
            }
        }

        [Fact]
        public void NotFoundAndExpiredViews()
        {
            var c = Lm.Controller();
            using (var form = c.CreateLicenseWizard(new LicenseNotFoundView()))
            {
                // The status goes into the static SharedParameters before a second
                // LicenseNotFoundView is shown. That view reads RLM_EL_NOTTHISHOST and shows the
                // no-seats panel with the another-computer text.
                LicenseWizardUserControl.SharedParameters[LicenseWizardUserControl.LICENSE_STATUS] = RLM.RLM_EL_NOTTHISHOST;
                form.ShowView(new LicenseNotFoundView());
                form.Show();
                var view = form.CurrentView;
                Assert.False(form.FirstButton.Visible);
                Assert.True(Lm.Get<Panel>(view, "panelNoSeats").Visible);
                Assert.StartsWith("You have installed a license file created for another computer", Lm.Get<Label>(view, "labelLicenseAlreadyInUse").Text);

                // The first action leads to ExpiredLicenseView, which names the trial as used and
                // hides the first button. Its second action opens activation.
                view.PerformFirstButtonAction();
                var expired = Assert.IsType<ExpiredLicenseView>(form.CurrentView);
                Assert.Equal("A Trial license for License Client Test has already been used.", Lm.Get<Label>(expired, "labelTrialLicense").Text);
                Assert.False(form.FirstButton.Visible);
                expired.PerformSecondButtonAction();
                Assert.IsType<ActivateLicenseView>(form.CurrentView);
            }

            c = Lm.Controller();
            // The views below are built outside any form after a wizard is created and disposed,
            // and their labels come from SharedParameters.
            c.CreateLicenseWizard(new ExpiredLicenseView()).Dispose();
            // Five days left gives the "valid for 5 day(s)" text. Once TRIAL_LICENSE_EXPIRED is
            // true, the expired text wins, although TRIAL_DAYS_LEFT is still 5.
            LicenseWizardUserControl.SharedParameters[LicenseWizardUserControl.TRIAL_DAYS_LEFT] = 5;
            var days = new ExpiredLicenseView();
            days.SetTrialLicenseLabel();
            Assert.Equal("License Client Test is valid for 5 day(s).", Lm.Get<Label>(days, "labelTrialLicense").Text);
            LicenseWizardUserControl.SharedParameters[LicenseWizardUserControl.TRIAL_LICENSE_EXPIRED] = true;
            var gone = new ExpiredLicenseView();
            gone.SetTrialLicenseLabel();
            Assert.Equal("The License Client Test License has Expired.", Lm.Get<Label>(gone, "labelTrialLicense").Text);
        }

        [Fact]
        public void Roaming_FormShowsLimitsAndSavesDays()
        {
            Lm.Controller();
            var roaming = LicenseRoaming.Instance();
            roaming.MaxRoamingTime = 30;
            roaming.ExpirationDays = 12;
            // The form loads the "7" held in the roaming variable as its starting value.
            Environment.SetEnvironmentVariable(LicenseRoaming.RoamVariable, "7");
            try
            {
                using (var form = new FormSetROAM())
                {
                    form.Show();
                    // The maximum label shows 12, the ExpirationDays value, rather than the
                    // MaxRoamingTime of 30.
                    Assert.Equal("12", Lm.Get<Label>(form, "labelMaxValue").Text);
                    Assert.Equal(7, Lm.Get<NumericUpDown>(form, "numericUpDownRoamingDays").Value);
                    Assert.Contains("License Client Test", Lm.Get<Label>(form, "labelReminding").Text);
                    Assert.True(Lm.Get<Button>(form, "buttonOk").Enabled);
                    Lm.Get<NumericUpDown>(form, "numericUpDownRoamingDays").Value = 9;
                    // OK stores 9 in the roaming variable and closes with DialogResult.OK.
                    Lm.Call(form, "buttonOk_Click", null, EventArgs.Empty);
                    Assert.Equal(DialogResult.OK, form.DialogResult);
                }
                Assert.Equal("9", roaming.ReadEnvironmentValue());
                // With MaxRoamingTime at 30, SetEnvironmentValue refuses "31" and "x", and the
                // stored 9 stays as it was.
                Assert.False(roaming.SetEnvironmentValue("31"));
                Assert.False(roaming.SetEnvironmentValue("x"));
                Assert.Equal("9", roaming.ReadEnvironmentValue());
            }
            finally
            {
                // LicenseRoaming.Instance() and the environment variable outlive the test, so both
                // are reset even when an assert fails.
                roaming.ExpirationDays = 0;
                Environment.SetEnvironmentVariable(LicenseRoaming.RoamVariable, null);
            }
        }
    }
}
