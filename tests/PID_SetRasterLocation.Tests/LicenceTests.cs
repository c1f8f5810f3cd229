/*
 * Exercise the licensing flow against a LicenceService and a Host. Loading runs the licence check,
 * and a handler registered with Host.WhenShown answers the registration dialog.
 * Host.RunMessagesUntil pumps messages so the asynchronous check can finish before the static
 * flags of mInitialize are asserted. Also covered are the Register dialog's checks for test and
 * bought licences and the switch of resource texts with the UI culture.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using PID_SetRasterLocation.Lizenz;
using PID_SetRasterLocation.PrisaLor;
using PID_SetRasterLocation.Resources;
using PID_SetRasterLocation.ToolMain;
using Xunit;

namespace PID_SetRasterLocation.Tests
{
    public class LicenceTests
    {
        [Fact]
        public void LoadRunsTheRefusedLicensingProcessAndUnloadEndsTheUsage()
        {
            using (LicenceService service = new LicenceService(""))
            using (Host host = new Host("", ""))
            {
                string answerMeanwhile = null;
                // The handler runs when the registration dialog appears, while the check is still
                // in progress, so the command's answer captured here must be the in-progress
                // message; typing 4711 and pressing OK then sends that serial to the service.
                Host.WhenShown<Register>(register =>
                {
                    new Commands().cmdCommand();
                    answerMeanwhile = host.Output;
                    Host.Field<TextBox>(register, "txtSN").Text = "4711";
                    Host.Field<Button>(register, "btnOK").PerformClick();
                });
                new mInitialize().Initialize();
                // Pumps messages until the check has ended, so the dialog handler and the
                // service's answer have both been processed before the assertions.
                Host.RunMessagesUntil(() => !mInitialize._LizenzInProgress);

                Assert.Contains(Res.LicenseInProgress, answerMeanwhile);
                Assert.Contains(CommonRes.licenseNotActivated, host.Output);
                Assert.Contains("activateLicense 4711", service.Log);
                Assert.False(mInitialize._IsLizensiert);

                new Commands().LizenzInfo();
                // Carriage returns are stripped so the check holds whether the output uses CRLF or
                // LF line ends.
                Assert.EndsWith(CommonRes.noLicenseInfo + "\n", host.Output.Replace("\r", ""));

                new mInitialize().Terminate();
                // Waits, pumping messages, until the service has logged that this tool's usage on
                // this machine was ended.
                Host.RunMessagesUntil(() => service.Log.Contains("killLicenseUsage tool 1 on " + Environment.MachineName));
            }
        }

        [Fact]
        public void ATestLicenceNeedsUserDataAndABoughtOneTakesItsSerialNumber()
        {
            using (Register register = new Register(false, "Tool"))
            {
                register.Show();
                Host.Field<RadioButton>(register, "rbTestlicense").Checked = true;
                // Any message raised by the first OK without company data is closed at once, so
                // the click returns with the dialog still open.
                Host.WhenShown<Form>(message => message.Close());
                Host.Field<Button>(register, "btnOK").PerformClick();
                Assert.Equal(DialogResult.None, register.DialogResult);

                Host.Field<TextBox>(register, "txtCompany").Text = "Northwind";
                long before = DateTime.Now.Ticks;
                Host.Field<Button>(register, "btnOK").PerformClick();
                Assert.Equal(DialogResult.OK, register.DialogResult);
                // The test-licence serial must be no smaller than the clock ticks read before OK.
                Assert.True(register.IsTestLicense && register.SN >= before);
                Assert.Equal("Northwind", register.company);
            }
            // With the first argument true the test-licence option is disabled, so OK takes the
            // typed serial.
            using (Register register = new Register(true, "Tool"))
            {
                register.Show();
                Assert.False(Host.Field<RadioButton>(register, "rbTestlicense").Enabled);
                Host.Field<TextBox>(register, "txtSN").Text = "4711";
                Host.Field<Button>(register, "btnOK").PerformClick();
                Assert.False(register.IsTestLicense);
                Assert.Equal(4711, register.SN);
            }
        }

        [Fact]
        public void AGermanProductLanguageGivesGermanTexts()
        {
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            Thread.CurrentThread.CurrentUICulture = new CultureInfo("de-DE");
            try
            {
                using (new Host("", ""))
                {
                    new mInitialize().Initialize();
                    Assert.Equal("Testlizenz", CommonRes.testwareText);
                    Assert.StartsWith("Die Lizenzprüfung", Res.LicenseInProgress);
                    Host.RunMessagesUntil(() => !mInitialize._LizenzInProgress);
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
                // Clearing both resource cultures makes lookups follow the restored thread culture
                // again, which the English check after the block depends on.
                Res.Culture = CommonRes.Culture = null;
            }
            Assert.Equal("Test licence", CommonRes.testwareText);
        }
    }
}
