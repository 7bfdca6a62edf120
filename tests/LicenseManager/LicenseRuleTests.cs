/*
 * Tests the license rules directly, without license screens or a server: serial number entry and
 * checks, license file names, user count and roaming checks, rehost and expiration decisions,
 * version parsing, product name maps, settings XML, logging, string decryption and the feature
 * message. Most tests call LicenseValidationHelper, LicenseControllerInternals (aliased R) or
 * static maps and assert on what they return. A few write to the registry or the shared log file.
 * The class shares the LicenseManager xUnit collection with the screen tests, so those tests never
 * run in parallel with these, which matters for the static loggers and registry keys they touch.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Windows.Forms;
using LicenseManager;
using Microsoft.Win32;
using Xunit;
using R = LicenseManager.LicenseControllerInternals;

namespace Tests.LicenseManagerTests
{
    /// <summary>The license rules and the classes beside the screens: serial numbers, the key library, settings, product names, logging, Initializer and the feature message.</summary>
    [Collection("LicenseManager")]
    public class LicenseRuleTests
    {
        [Fact]
        public void SerialNumberForm_AndRegistryStorage()
        {
            // A plain FormSN uses m_replacementOkButton as its OK, while the IsLocalMachine form
            // below enables buttonOK instead.
            using (var form = new FormSN())
            {
                string entered = null;
                // The captured value shows the serial after OK has normalized it.
                form.OnSNEntered += (s, e, sn) => entered = sn;
                form.Show();
                var box = Lm.Get<TextBox>(form, "textBoxSN");
                var ok = Lm.Get<Button>(form, "m_replacementOkButton");
                // "ab-1" has only two groups, so OK stays disabled.
                box.Text = "ab-1";
                Assert.False(ok.Enabled);
                // The third group "12x" has a letter where digits belong, and the box turns red.
                box.Text = "abcde-100-12x-z";
                Assert.Equal(System.Drawing.Color.Red, box.BackColor);
                // Surrounding spaces still enable OK, and on OK the text is trimmed and
                // upper-cased to ABCDE-100-123-Z.
                box.Text = " abcde-100-123-z ";
                Assert.True(ok.Enabled);
                Lm.Call(form, "buttonOK_Click", null, EventArgs.Empty);
                Assert.Equal("ABCDE-100-123-Z", entered);
            }
            using (var form = new FormSN { IsLocalMachine = true })
            {
                form.Show();
                var ok = Lm.Get<Button>(form, "buttonOK");
                Assert.False(ok.Enabled);
                Lm.Get<TextBox>(form, "textBoxSN").Text = "abcde-100-123-z";
                Assert.True(ok.Enabled);
            }

            var h = new LicenseValidationHelper();
            // The dot in version 1.0 becomes a dash in the key name, giving
            // \LmTest\1-0\Registration after the company key.
            Assert.Equal(@"\LmTest\1-0\Registration", h.GetProductRegistryKey("LmTest", "1.0").Substring(h.GetCompanyRegistryKey().Length));
            Assert.True(h.WriteSerialNumber("LmTest", "1.0", "AB-1-2-C"));
            Assert.Equal("AB-1-2-C", h.GetSerialNumber("LmTest", "1.0"));
            // ArgumentException from RemoveSerialNumber is swallowed, so cleanup cannot fail the
            // test once its asserts have passed.
            try { h.RemoveSerialNumber("LmTest", "1.0"); } catch (ArgumentException) { }
        }

        [Fact]
        public void SerialNumberValidation()
        {
            var h = new LicenseValidationHelper();
            // A blank serial counts as valid with error 0, so an empty field is not reported as
            // wrong.
            Assert.True(h.ValidateSN("  ", out int err) && err == 0);
            Assert.True(h.ValidateSN("TLMCT-100-492067295-0129T", out err) && err == 0);
            // Error 1 comes from the empty group in AB--CD-1. The next three lines give error 2
            // for five groups, for a letter in the numeric third group and for "!" in the second
            // group.
            Assert.False(h.ValidateSN("AB--CD-1", out err)); Assert.Equal(1, err);
            Assert.False(h.ValidateSN("A-B-1-C-D", out err)); Assert.Equal(2, err);
            Assert.False(h.ValidateSN("A-B-1X-C", out err)); Assert.Equal(2, err);
            Assert.False(h.ValidateSN("A-B!-1-C", out err)); Assert.Equal(2, err);
            // || runs the second call only when the first returns false, so err here comes from
            // "A-B-1": both serials are refused, and the last one gives error 1.
            Assert.False(h.ValidateSN("A-B-C", out err) || h.ValidateSN("A-B-1", out err)); Assert.Equal(1, err);
        }

        [Fact]
        public void LicenseFileNames_AreTheMd5OfTheTrimmedSerial()
        {
            var h = new LicenseValidationHelper();
            // The serial is trimmed before hashing, so " AB-1 " gets the name for "AB-1": the
            // lowercase hex MD5 of its ASCII bytes, followed by ".lic".
            string name = h.GetFileOfNewLicense(" AB-1 ");
            string md5 = BitConverter.ToString(MD5.Create().ComputeHash(Encoding.ASCII.GetBytes("AB-1"))).Replace("-", "").ToLower();
            Assert.Equal(md5 + ".lic", name);
            // Empty and null serials give an empty name rather than a hash.
            Assert.Equal("", h.GetFileOfNewLicense(""));
            Assert.Equal("", h.GetFileOfNewLicense(null));
        }

        [Fact]
        public void RoamingAndUserCountValidation()
        {
            var h = new LicenseValidationHelper();
            // Only a positive whole number with no spaces or other characters passes.
            Assert.True(h.ValidateUserCountAndMaxRoamData("5"));
            foreach (var bad in new[] { "0", "-3", " 5", "5a", "" })
                Assert.False(h.ValidateUserCountAndMaxRoamData(bad));
            // 99999999999 is larger than int.MaxValue (2147483647), and the test pins that this
            // input throws OverflowException instead of returning false.
            Assert.Throws<OverflowException>(() => h.ValidateUserCountAndMaxRoamData("99999999999"));
            // With a maximum of 30, 30 passes, while 0, 31 and a non-number fail.
            Assert.True(h.ValidateRoamingDays("30", "30"));
            Assert.False(h.ValidateRoamingDays("0", "30"));
            Assert.False(h.ValidateRoamingDays("31", "30"));
            Assert.False(h.ValidateRoamingDays("x", "30"));
        }

        [Fact]
        public void RehostDecisions()
        {
            // With no connection, the release is blocked whatever the remaining count is. With a
            // connection, RemainingRehosts(2, 2) leads to BlockLimitReached and
            // RemainingRehosts(3, 1) leads to Allow.
            Assert.Equal(R.RehostReleaseDecision.BlockNoConnection, R.EvaluateRehostRelease(false, 3));
            Assert.Equal(R.RehostReleaseDecision.BlockLimitReached, R.EvaluateRehostRelease(true, R.RemainingRehosts(2, 2)));
            Assert.Equal(R.RehostReleaseDecision.Allow, R.EvaluateRehostRelease(true, R.RemainingRehosts(3, 1)));
            Assert.True(R.IsRehostEligible(7));
            Assert.False(R.IsRehostEligible(2));
        }

        /// <summary>
        /// The rows mark class edges: 3 is still ThreeDays and 4 is Oneweek; 14 is still TwoWeeks
        /// and 15 is OneMonth.
        /// </summary>
        [Theory]
        [InlineData(0, ExpirationReportType.Expired)]
        [InlineData(1, ExpirationReportType.OneDay)]
        [InlineData(3, ExpirationReportType.ThreeDays)]
        [InlineData(4, ExpirationReportType.Oneweek)]
        [InlineData(14, ExpirationReportType.TwoWeeks)]
        [InlineData(15, ExpirationReportType.OneMonth)]
        [InlineData(61, ExpirationReportType.ThreeMonthes)]
        [InlineData(91, ExpirationReportType.NotExpiration)]
        public void ExpirationClasses(int days, ExpirationReportType expected)
        {
            Assert.Equal(expected, R.ClassifyExpiration(days));
        }

        [Fact]
        public void VersionParsing()
        {
            // "2.10.5" yields major 2 and minor 10. The third part is dropped, and 10 stays 10, so
            // FormatVersion gives "2.10".
            R.ParseVersion("2.10.5", out int major, out int minor);
            Assert.Equal("2.10", R.FormatVersion(major, minor));
            Assert.Throws<IndexOutOfRangeException>(() => R.ParseVersion("3", out major, out minor));
            // Only trailing zero bytes are removed: {1,0,2,0,0} keeps its inner 0 and becomes
            // {1,0,2}.
            Assert.Equal(new byte[] { 1, 0, 2 }, R.TrimBytes(new byte[] { 1, 0, 2, 0, 0 }));
            // Lower-casing and removing spaces turns "Water Pro" into "waterpro".
            Assert.Equal("waterpro", R.NormalizeProductName("Water Pro"));
        }

        [Fact]
        public void LicManager_RefusesKeys_AndMapsModuleBits()
        {
            // A product with no registry entry has no license and is not in grace.
            var none = new LicManager("X", "LmNoSuchProduct");
            Assert.False(none.IsLicenseExist());
            Assert.False(none.IsInGrace());

            // These values stay under the local machine software key for LmTestProduct after the
            // test ends.
            using (var key = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Example Vendor\LmTestProduct"))
            {
                key.SetValue("RegisteredLic", "SOME-KEY");
                key.SetValue("AppPath", "/tmp");
                key.SetValue("InstallDate", "2020-01-01");
            }
            var lm = new LicManager("LMT", "LmTestProduct");
            // The stored key makes IsLicenseExist true, but "SOME-KEY" does not validate,
            // CheckTime fails and no grace applies, while ExpMsg still mentions grace.
            Assert.True(lm.IsLicenseExist());
            Assert.False(lm.IsValidKey());
            Assert.False(lm.CheckTime());
            Assert.False(lm.IsInGrace());
            Assert.Contains("grace", lm.ExpMsg);

            var info = Lm.Get<AESLIB.AESLIB.CsoftLicenses>(lm, "LicInfo");
            // Attrib7 is set to 12 (bits 4 and 8). With it, modules 30 and 88 are allowed, and 5
            // and 200 are refused.
            info.CSoftLimit.Attrib7 = 8 | 4;
            Assert.True(lm.IsAllowModule(30));
            Assert.True(lm.IsAllowModule(88));
            Assert.False(lm.IsAllowModule(5));
            Assert.False(lm.IsAllowModule(200));
            // Assert.Throws needs the exact type, so GetAttribute(8) must throw a plain Exception
            // and not a subclass.
            Assert.Throws<Exception>(() => lm.GetAttribute(8));
        }

        [Fact]
        public void SettingsXml_MergeAndRoundTrip()
        {
            var a = new ConfigurationInfo { DefaultProduct = "AquaChem" };
            a.ProductList.Add(new Product { ProductName = "AquaChem", ProductVersionList = { "11.0", "12.0" } });
            var b = new ConfigurationInfo();
            b.ProductList.Add(new Product { ProductName = "AquaChem", ProductVersionList = { "12.0", "13.0" } });
            b.ProductList.Add(new Product { ProductName = "TestBed", ProductVersionList = { "1.0" } });
            // Merging twice adds nothing the second time: versions join as 11.0, 12.0, 13.0
            // without repeats, and TestBed is added once.
            a.MergeProducLists(b);
            a.MergeProducLists(b);
            Assert.Equal(new[] { "11.0", "12.0", "13.0" }, a.ProductList[0].ProductVersionList);
            Assert.Equal(2, a.ProductList.Count);

            // GetLatestVersion matches "aquachem" regardless of case and returns null for an
            // unknown product.
            var back = ConfigurationInfo.Deserialize(a.ToXml());
            Assert.Equal("AquaChem", back.DefaultProduct);
            Assert.Equal("13.0", back.GetLatestVersion("aquachem"));
            Assert.Null(back.GetLatestVersion("nothing"));

            // The XML attribute names differ from the property names: NeedCustomerInfo sets
            // NeedCustomerInformation, and Email sets EmailAddress.
            var read = ConfigurationInfo.Deserialize("<ConfigurationInfo NeedCustomerInfo=\"false\" Email=\"support@example.com\" DefaultProduct=\"TestBed\" DefaultVersion=\"1.0\" />");
            Assert.False(read.NeedCustomerInformation);
            Assert.Equal("support@example.com", read.EmailAddress);
            Assert.Equal("TestBed", read.DefaultProduct);
            Assert.Equal("1.0", read.DefaultVersion);
        }

        [Fact]
        public void ProductMapLookups()
        {
            // Short names match regardless of case, as "tlmct" and "WHTBX" show.
            Assert.Equal(ProductMap.LicenseTestClient, ProductMap.GetLicenseNameFromShortName("tlmct"));
            Assert.Equal(ProductMap.TestBed, ProductMap.GetLicenseNameFromShortName("WHTBX"));
            Assert.Equal("Visual MODFLOW Flex Premium", ProductMap.GetProductName("VMFPRE"));
            Assert.Equal(ProductMap.VisualMODFLOW, ProductMap.GetLicenseNameFromProductName("Visual MODFLOW Flex"));
            Assert.Equal("AquaChem", ProductMap.GetLicenseNameFromProductName("Aqua Chem"));
            // A product with no sale page gives an empty string. An unknown short name passed to
            // GetProductName throws ArgumentException.
            Assert.Equal("hydro-geoanalyst", ProductMap.GetProductSalePage("hydrogeoanalystplus"));
            Assert.Equal("", ProductMap.GetProductSalePage("AquaChem"));
            Assert.Throws<ArgumentException>(() => ProductMap.GetProductName("NOPE"));
        }

        /// <summary>
        /// Records each message, and each exception's Message, for the assert on what reached a
        /// registered logger.
        /// </summary>
        class ListLogger : ILogger
        {
            public List<string> Lines = new List<string>();
            public void LogMessage(string m) => Lines.Add(m);
            public void LogErrorMessage(Exception e) => Lines.Add(e.Message);
        }

        /// <summary>
        /// Throws on every call, to show that a failing logger neither escapes EventLogger nor
        /// starves other loggers.
        /// </summary>
        class FailingLogger : ILogger
        {
            public void LogMessage(string m) => throw new IOException();
            public void LogErrorMessage(Exception e) => throw new IOException();
        }

        [Fact]
        public void Logging_ToFileAndRegisteredLoggers()
        {
            Lm.Controller();
            EventLogger.ClearLoggers();
            // The unique marker keeps text from earlier runs in the shared log file from
            // satisfying the assert.
            string marker = "lm-test-" + Guid.NewGuid();
            EventLogger.LogMessage(marker);
            Assert.Contains(marker, File.ReadAllText(Utility.LogFilePath));
            Assert.StartsWith(Utility.CurrentUserProductDataPath, Utility.LogFilePath);
            // Logging after SendSupportMail checks that the log file still accepts writes once the
            // mail call has run.
            Utility.SendSupportMail("Support", "Log attached.", null, 1);
            EventLogger.LogMessage(marker + " after mail");
            Assert.Contains(marker + " after mail", File.ReadAllText(Utility.LogFilePath));

            var list = new ListLogger();
            EventLogger.ClearLoggers();
            // The IOException thrown by FailingLogger does not escape LogMessage, and the list
            // logger still gets both lines. Clearing at the end leaves no test loggers for later
            // tests.
            EventLogger.RegisterLogger(new FailingLogger());
            EventLogger.RegisterLogger(list);
            EventLogger.LogMessage("one");
            EventLogger.LogErrorMessage(new InvalidOperationException("two"));
            EventLogger.ClearLoggers();
            Assert.Equal(new[] { "one", "two" }, list.Lines);
        }

        [Fact]
        public void InitializerGetString_DecryptsWhatTheSameSchemeEncrypted()
        {
            // The ciphertext is built the way GetString must read it: a 32-byte key derived from
            // the passphrase by PasswordDeriveBytes with no salt, Rijndael in CBC mode with the
            // same fixed 16-byte IV, and Base64 text.
            var key = new PasswordDeriveBytes("phrase", null).GetBytes(32);
            var enc = new RijndaelManaged { Mode = CipherMode.CBC }.CreateEncryptor(key, Encoding.UTF8.GetBytes("349234hkljdf3nxz"));
            byte[] plain = Encoding.UTF8.GetBytes("hello license");
            string cipher = Convert.ToBase64String(enc.TransformFinalBlock(plain, 0, plain.Length));
            Assert.Equal("hello license", Initializer.GetString(cipher, "phrase"));
        }

        [Fact]
        public void FeatureMessage_NamesTheFeature()
        {
            // The message quotes FeatureDispName, not FeatureName. The handler reads the message
            // and closes the form, which ends its modal display.
            var runner = new FeedBackGUIRunner { FeatureName = "pivot", FeatureDispName = "Pivot Tables" };
            string shown = null;
            Lm.WithModal<FormFeaturesMessages>(runner.RunFormFeaturesMessage, f => { shown = f.Message; f.Close(); });
            Assert.Contains("\"Pivot Tables\" is not included in your license", shown);
        }
    }
}
