/*
 * Tests for the license service's screens. The first test runs a refused license check end to end,
 * answering the wizard, the request form and the no-license dialog as each opens and recording
 * what each shows. It asserts on those values only after the serial number it wrote has been
 * removed. The other tests build the request form or the no-license dialog directly, calling their
 * private handlers to check button enabling, field colours, the written request file and the
 * returned option. The shared collection keeps these tests from running in parallel with other
 * tests that use the single license controller.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Linq;
using LicenseManager;
using Tests.LicenseManagerTests;
using Velroren.Welnenex.LicenseServiceManager;
using Xunit;

namespace Tests.LicenseServiceTests
{
    /// <summary>The license service's wizard, request form and no-license dialog with the refusing stand-in.</summary>
    [Collection("LicenseManager")]
    public class LicenseServiceTests
    {
        [Fact]
        public void RefusedCheck_WizardActivateNowNo_OpensRequestForm_ThenNoLicenseFound_CancelSaysNo()
        {
            // Starts with the product's trial files deleted.
            var c = Lm.Controller();
            // The serial written here should come back in the request form's serial box, and the
            // finally block removes it even when the check throws.
            new LicenseValidationHelper().WriteSerialNumber(c.Product, c.Version, "SN-1234");
            // The callback only records values; the asserts run after cleanup, so a failing assert
            // cannot leave the serial behind.
            string remind = null, error = null, product = null, version = null, serial = null, host = null, noLicense = null;
            try
            {
                bool licensed = TestFiles.AnswerDialogs<Form, bool>(f =>
                {
                    if (f is Velroren.Welnenex.LicenseServiceManager.FormWizard w)
                    {
                        // The page on view is read from the wizard controller's single instance,
                        // not from the form.
                        var page = (UserControlRemind)WizardController.Instance.ActivatedControl;
                        remind = page.Message;
                        error = page.ErrorMessage;
                        // Takes the second option and confirms with the default button; the test
                        // expects this to lead to the request form.
                        w.Button2ndOptionClick();
                        w.ButtonDefaultClick();
                    }
                    else if (f.GetType().Name == "FormLicenseRequest")
                    {
                        product = Lm.Get<TextBox>(f, "textBoxProductName").Text;
                        version = Lm.Get<TextBox>(f, "textBoxProductVersion").Text;
                        serial = Lm.Get<TextBox>(f, "textBoxSerialNumber").Text;
                        host = Lm.Get<TextBox>(f, "textBoxHost").Text;
                        // The handlers are called directly with a null sender, as a click would
                        // call them.
                        Lm.Call(f, "buttonClose_Click", null, EventArgs.Empty);
                    }
                    else if (f.GetType().Name == "FormNoLicenseFound")
                    {
                        noLicense = Lm.Get<TextBox>(f, "textBoxMessage").Text;
                        // Cancelling here is what makes CheckLicense return false below.
                        Lm.Call(f, "buttonCancel_Click", null, EventArgs.Empty);
                    }
                }, () => new LicenseService(ProductMap.TLMCT, "1.0").CheckLicense());

                Assert.False(licensed);
            }
            finally
            {
                new LicenseValidationHelper().RemoveSerialNumber(c.Product, c.Version);
            }
            Assert.Contains("Start Trial", remind);
            // The reminder page shows the controller's error string with a "Message: " prefix, and
            // the no-license dialog shows the same string bare.
            Assert.Equal("Message: " + c.ErrorString, error);
            Assert.Equal(c.Product, product);
            Assert.Equal("1.0", version);
            Assert.Equal("SN-1234", serial);
            // The host box holds several machine-information lines, so these two are checked with
            // Contains.
            Assert.Contains("Host name: " + System.Net.Dns.GetHostName(), host);
            Assert.Contains("User name: " + Environment.UserName, host);
            Assert.Equal(c.ErrorString, noLicense);
        }

        [Fact]
        public void RequestForm_EnablesButtonsOnlyWhenRequiredFieldsAndNetworkCountAreValid()
        {
            using (var f = new FormLicenseRequest("TLMCT", new Version(1, 0), "SN-1"))
            {
                // Showing the form gives its controls handles, so their change handlers and
                // bindings run as the text is set.
                f.Show();
                var create = Lm.Get<Button>(f, "buttonCreateRequestFile");
                var email = Lm.Get<Button>(f, "buttonEmailRequest");
                var first = Lm.Get<TextBox>(f, "textBoxFirstName");
                // All required fields are empty at first, so the buttons start disabled.
                Assert.False(create.Enabled);
                foreach (var box in new[] { "textBoxFirstName", "textBoxLastName", "textBoxCustomerName", "textBoxEmail", "textBoxAddress" })
                    Lm.Get<TextBox>(f, box).Text = "x";
                Assert.True(create.Enabled && email.Enabled);

                // Whitespace alone counts as empty, which disables both buttons and marks the
                // field light blue; real text restores white.
                first.Text = " ";
                Assert.False(create.Enabled || email.Enabled);
                Assert.Equal(Color.LightBlue, first.BackColor);
                first.Text = "Ada";
                Assert.Equal(Color.White, first.BackColor);

                Lm.Get<RadioButton>(f, "radioButtonNetwork").Checked = true;
                var count = Lm.Get<TextBox>(f, "textBoxLicenseCount");
                // With Network chosen, the count must be a number from 1 to 999, so "0" and "1000"
                // fail at the ends and "abc" fails to parse.
                foreach (var (text, valid) in new[] { ("0", false), ("1", true), ("999", true), ("1000", false), ("abc", false) })
                {
                    count.Text = text;
                    Assert.Equal(valid, create.Enabled);
                }
            }
        }

        [Fact]
        public void RequestFile_HoldsWhatWasTyped()
        {
            using (var f = new FormLicenseRequest("License Client Test", new Version(1, 0), "SN-1"))
            {
                f.Show();
                // each box is left as the user leaves it, which writes its value to the request
                void Type(Control box, Action set) { set(); box.DataBindings[0].WriteValue(); }
                // Network is chosen first so that the licence count field is used.
                Lm.Get<RadioButton>(f, "radioButtonNetwork").Checked = true;
                var first = Lm.Get<TextBox>(f, "textBoxFirstName");
                var email = Lm.Get<TextBox>(f, "textBoxEmail");
                var count = Lm.Get<TextBox>(f, "textBoxLicenseCount");
                var roaming = Lm.Get<CheckBox>(f, "checkBoxRoaming");
                Type(first, () => first.Text = "Ada");
                Type(email, () => email.Text = "ada@example.com");
                Type(count, () => count.Text = "25");
                Type(roaming, () => roaming.Checked = true);

                // The request file is written under the controller's own file name in a fresh
                // folder.
                string file = Path.Combine(TestFiles.NewFolder(), LicenseRequestController.Instance().FileName);
                // The request object comes from the form's private field, which the bindings
                // filled as each box was left.
                LicenseRequestController.Instance().CreateLicenseRequest(Lm.Get<LicenseManager.LicenseRequest>(f, "m_licenseRequest"), file);
                var x = XDocument.Load(file).Root;
                Assert.Equal("Ada", (string)x.Element("Customer").Element("FirstName"));
                Assert.Equal("ada@example.com", (string)x.Element("Customer").Element("EmailAddress"));
                Assert.Equal("License Client Test", (string)x.Element("Product").Element("Name"));
                Assert.Equal("SN-1", (string)x.Element("Product").Element("SerialNumber"));
                // Choosing Network wrote StandAlone as false.
                Assert.False((bool)x.Element("License").Element("StandAlone"));
                Assert.Equal(25, (int)x.Element("License").Element("LicenseCount"));
                Assert.True((bool)x.Element("License").Element("Roaming"));
                Assert.Contains("Host name: ", (string)x.Element("MachineInformation"));
            }
        }

        [Fact]
        public void NoLicenseFound_ReturnsTheChosenOption()
        {
            // The dialog is never shown; its handlers are called directly.
            using (var f = new FormNoLicenseFound("refused"))
            {
                Lm.Get<RadioButton>(f, "radioButtonInstallLicense").Checked = true;
                // OK turns the checked radio button into the InstallLicense result.
                Lm.Call(f, "buttonOk_Click", null, EventArgs.Empty);
                Assert.Equal(FormNoLicenseFound.Result.InstallLicense, f.UserOption);
                // Cancel replaces the earlier choice with Cancel.
                Lm.Call(f, "buttonCancel_Click", null, EventArgs.Empty);
                Assert.Equal(FormNoLicenseFound.Result.Cancel, f.UserOption);
            }
        }
    }
}
