/*
 * Drive the plug-in's load, unregister and main command against a Host built from a drawing text
 * and a data-cache text. In the drawing, object lines give coordinates. In the data cache, each
 * engineering item points with "->" to the drawing objects it uses. Loading is checked through the
 * registry demand-loading key, the TRUSTEDPATHS variable, a stored path file and the ribbon. The
 * command is checked by reading back the Location lines it writes into the data cache and the grid
 * settings it stores as drawing properties. The licence flags of mInitialize are static, so tests
 * set and reset them directly.
 */
using System;
using System.IO;
using System.Linq;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Windows;
using Microsoft.Win32;
using PID_SetRasterLocation.Resources;
using PID_SetRasterLocation.ToolMain;
using Xunit;

namespace PID_SetRasterLocation.Tests
{
    public class PluginTests
    {
        /// <summary>
        /// Object 5 carries four coordinates and so is the line of the drawing; INKREMENTX is the
        /// only grid setting given, so the command must supply the others.
        /// </summary>
        private const string Drawing = "[CustomProperties]\nINKREMENTX=100\n[Objects]\n1=50,50\n2=250,420\n3=2750,90\n4=-20,150\n5=0,0,100,100\n";
        private const string DataCache = "[EngineeringItems 1]\nLocation=\n-> 1\n[EngineeringItems 2]\nLocation=old\n-> 2\n"
            + "[EngineeringItems 3]\nLocation=\n-> 9, 3, 5\n[EngineeringItems 4]\nTag=L-401\n-> 4\n";

        private static RegistryKey ApplicationKey()
        {
            return Registry.CurrentUser.OpenSubKey(HostApplicationServices.Current.RegistryProductRootKey + @"\Applications\PID_SetRasterLocation");
        }

        /// <summary>
        /// Keeps the property lines: coordinate lines contain a comma and section headers have no
        /// "=", so both are dropped, while empty values such as "Location=" are kept.
        /// </summary>
        private static string[] Properties(string file)
        {
            return File.ReadAllLines(file).Where(l => l.Contains("=") && !l.Contains(",")).ToArray();
        }

        /// <summary>
        /// Sets the static flags so the command runs as if licensed, then clears the licence again
        /// so no later test inherits it.
        /// </summary>
        private static void RunTheCommandBehindTheLicence()
        {
            mInitialize._LizenzInProgress = false;
            mInitialize._IsLizensiert = true;
            new Commands().cmdCommand();
            mInitialize._IsLizensiert = false;
        }

        [Fact]
        public void LoadRegistersTrustsChecksTheLicenceAndMakesTheRibbonButton()
        {
            using (Host host = new Host(Drawing, DataCache))
            {
                // A value the load must replace, which the check against R19.100 below relies on.
                mInitialize._AutoCADVersion = "unknown";
                new mInitialize().Initialize();
                Assert.True(mInitialize._LizenzInProgress);
                Assert.Contains("Northwind Tools Ltd\n", host.Output);
                Assert.Contains("\n-> Position-Eigenschaft aus Rasterwert setzen: \"PID_SetRasterLocation\"\n", host.Output);

                using (RegistryKey application = ApplicationKey())
                {
                    Assert.EndsWith("PID_SetRasterLocation.dll", (string)application.GetValue("LOADER"));
                    Assert.Equal(2, application.GetValue("LOADCTRLS"));
                    Assert.Equal("PID_SetRasterLocation", application.OpenSubKey("Commands").GetValue("_PID_SetRasterLocation"));
                }
                string folder = Path.GetDirectoryName(typeof(mInitialize).Assembly.Location).ToUpper() + "\\";
                // A second load must not add the tool folder to TRUSTEDPATHS again; comparing
                // upper-cased paths ignores differences in case.
                new mInitialize().Initialize();
                Assert.Single(Application.GetSystemVariable("TRUSTEDPATHS").ToString().Split(';'), p => p.ToUpper() == folder);

                // Pumps messages until the licence check has closed its forms and the ribbon tab
                // exists.
                Host.RunMessagesUntil(() => System.Windows.Forms.Application.OpenForms.Count == 0 && ComponentManager.Ribbon.Tabs.Any(t => t.Id == "CALVEREX-Tools"));
                Assert.False(mInitialize._IsLizensiert);
                Assert.Equal("R19.100", mInitialize._AutoCADVersion, ignoreCase: true);
                string toolFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "NWT", "PID_SetRasterLocation_" + mInitialize._AutoCADVersion);
                Assert.Equal(typeof(mInitialize).Assembly.Location, File.ReadAllText(Path.Combine(toolFolder, "mypath.dat")));

                RibbonButton button = (RibbonButton)ComponentManager.Ribbon.Tabs.Single(t => t.Id == "CALVEREX-Tools").Panels.Single(p => p.Source.Title == "ProgrammKategorie").Source.Items.Single();
                Assert.Equal("PID_SetRasterLocation", button.CommandParameter);
                Assert.Contains("Ribbon-Button erzeugt für: PID_SetRasterLocation", host.Output);
            }
        }

        [Fact]
        public void UnregisterRemovesTheDemandLoadingEntries()
        {
            using (new Host(Drawing, DataCache))
            {
                new mInitialize().Initialize();
                Assert.NotNull(ApplicationKey());
                new Commands().UNREGISTER();
                Assert.Null(ApplicationKey());
                // Lets the licence check started by the load end before the host is disposed.
                Host.RunMessagesUntil(() => !mInitialize._LizenzInProgress);
            }
        }

        [Fact]
        public void TheCommandAnswersWhileTheLicenceIsCheckedAndWithoutALicence()
        {
            using (Host host = new Host(Drawing, DataCache))
            {
                mInitialize._IsLizensiert = false;
                mInitialize._LizenzInProgress = true;
                new Commands().cmdCommand();
                Assert.Contains(Res.LicenseInProgress, host.Output);

                mInitialize._LizenzInProgress = false;
                new Commands().cmdCommand();
                Assert.Contains(Lizenz.CommonRes.licenseError, host.Output);
                // The refused command leaves the data-cache text unchanged.
                Assert.Equal(DataCache, File.ReadAllText(host.DataCacheFile));
            }
        }

        [Fact]
        public void TheCommandWritesGridLabelsAndStoresTheSettingsInTheDrawing()
        {
            using (Host host = new Host(Drawing, DataCache))
            {
                RunTheCommandBehindTheLicence();

                // Letters on X (past Z: AB), numbers on Y; row 2's old value is replaced, row 3
                // takes its one symbol (9 is no object, 5 a line), row 4 has no Location.
                Assert.Equal(new[] { "Location=A1", "Location=C3", "Location=AB1", "Tag=L-401" }, Properties(host.DataCacheFile));
                // With INKREMENTX 100 and INKREMENTY 200, object 1 at (50,50) lies in the first
                // step on both axes and gives A1, object 2 at (250,420) in the third step on both
                // and gives C3, and object 3 at x 2750 falls in the 28th column, AB; the settings
                // used are written back to the drawing.
                Assert.Equal(new[] { "INKREMENTX=100", "BASEX=0", "BASEY=0", "STARTVALX=A", "STARTVALY=0", "INKREMENTY=200" }, Properties(host.DrawingFile));
            }
        }

        [Fact]
        public void NumberAxesFromTheDrawingAndPositionsAtOrBelowTheBaseGiveZero()
        {
            string drawing = "[CustomProperties]\nBASEX=100\nBASEY=-50\nSTARTVALX=1\nINKREMENTY=50\n[Objects]\n1=100,-60\n2=101,0\n";
            using (Host host = new Host(drawing, "[EngineeringItems 1]\nLocation=\n-> 2, 1\n[EngineeringItems 2]\nLocation=\n-> 2\n"))
            {
                RunTheCommandBehindTheLicence();
                // Object 1 at (100,-60) lies on BASEX and below BASEY, so both axes give 0 and
                // item 1 gets 00; object 2 at (101,0) lies within the first step past both bases,
                // so item 2, which refers to it alone, gets 11.
                Assert.Equal(new[] { "Location=00", "Location=11" }, Properties(host.DataCacheFile));
            }
        }
    }
}
