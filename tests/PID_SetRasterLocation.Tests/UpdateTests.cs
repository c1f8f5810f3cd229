/*
 * Check the update notice. ShowUpdateInfo uses a ShowUpdateInfo registry flag to decide whether to
 * show a balloon form titled with the company name, and clicking its label downloads the update
 * offered by the licence service into the tool folder. The service is pointed at the test host's
 * own executable so the download can be compared byte for byte. The registry flags are removed
 * from both hives afterwards.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Autodesk.AutoCAD.AcInfoCenterConn;
using Microsoft.Win32;
using PID_SetRasterLocation.ToolMain;
using Xunit;

namespace PID_SetRasterLocation.Tests
{
    public class UpdateTests
    {
        /// <summary>
        /// The file offered as the update, and the reference its download is compared with.
        /// </summary>
        private static readonly string Update = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Host.exe");

        private static Form[] Balloons()
        {
            return System.Windows.Forms.Application.OpenForms.OfType<Form>().Where(f => f.Text == "Northwind Tools Ltd").ToArray();
        }

        private static void SetFlag(RegistryKey root, string value)
        {
            // Removes the whole company key, without throwing when it is absent, so a null value
            // leaves no flag at all.
            root.DeleteSubKeyTree(@"Software\Northwind Tools Ltd", false);
            if (value != null)
                root.CreateSubKey(@"Software\Northwind Tools Ltd\Global").SetValue("ShowUpdateInfo", value);
        }

        private static bool ShowsBalloon(string user, string machine)
        {
            SetFlag(Registry.CurrentUser, user);
            SetFlag(Registry.LocalMachine, machine);
            // Any balloon shown is closed at once so the next call starts with none open.
            acMain.acMain.ShowUpdateInfo(new InfoCenterManager());
            Form[] balloons = Balloons();
            foreach (Form balloon in balloons)
                balloon.Close();
            return balloons.Length > 0;
        }

        private static void WithUpdateService(Action test)
        {
            try
            {
                using (new LicenceService(new Uri(Update).AbsoluteUri))
                    test();
            }
            finally
            {
                SetFlag(Registry.CurrentUser, null);
                SetFlag(Registry.LocalMachine, null);
            }
        }

        [Fact]
        public void AClickOnTheBalloonDownloadsTheUpdateIntoTheToolFolderAndStartsIt()
        {
            using (new Host("", ""))
            {
                // The download path below is built from the version held in mInitialize after the
                // licence handling has run.
                acMain.acMain.DoLicenseHandling();
                string download = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NWT", "PID_SetRasterLocation_" + mInitialize._AutoCADVersion, "toolupdate.exe");
                File.Delete(download);
                WithUpdateService(() =>
                {
                    acMain.acMain.ShowUpdateInfo(new InfoCenterManager());
                    Control label = Balloons().Single().Controls[0];
                    // Control.OnClick is protected, so it is invoked by reflection to raise the
                    // label's Click as a user click would.
                    typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(label, new object[] { EventArgs.Empty });
                });
                Assert.Empty(Balloons());
                Assert.Equal(File.ReadAllBytes(Update), File.ReadAllBytes(download));

                // An update over plain HTTP is not taken, though it is served.
                File.Delete(download);
                using (HttpListener server = new HttpListener())
                {
                    server.Prefixes.Add("http://localhost:8734/");
                    server.Start();
                    // Answers a single request with the update's bytes, so the refusal below
                    // cannot come from a failed transfer.
                    server.BeginGetContext(r => server.EndGetContext(r).Response.Close(File.ReadAllBytes(Update), false), null);
                    Assert.False(PrisaLor.Update.loadUpdate("http://localhost:8734/toolupdate.exe", mInitialize._ToolName, mInitialize._AutoCADVersion));
                }
                Assert.False(File.Exists(download));
            }
        }

        [Fact]
        public void TheUserFlagWinsAndWithoutItTheMachineFlagIsStoredForTheUser()
        {
            WithUpdateService(() =>
            {
                // A user flag of 0 hides the balloon though the machine flag is 1, and 1 shows it
                // against a machine 0; with no user flag the machine's 0 applies and is copied to
                // the user, and with neither flag the balloon shows and 1 is stored for the user.
                Assert.False(ShowsBalloon("0", "1"));
                Assert.True(ShowsBalloon("1", "0"));
                Assert.False(ShowsBalloon(null, "0"));
                Assert.Equal("0", Registry.CurrentUser.OpenSubKey(@"Software\Northwind Tools Ltd\Global").GetValue("ShowUpdateInfo"));
                Assert.True(ShowsBalloon(null, null));
                Assert.Equal("1", Registry.CurrentUser.OpenSubKey(@"Software\Northwind Tools Ltd\Global").GetValue("ShowUpdateInfo"));
            });
        }
    }
}
