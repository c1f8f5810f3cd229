/*
 * Tests the plug-in's helper library against the stubbed host. Each drawing is built from text in
 * a temp file and opened through the document manager, and its [CustomProperties] section supplies
 * the custom properties. The tests cover reading and merging those properties, the registry
 * helpers on absent keys and a null key, integer checks, and the ribbon. The ribbon test checks
 * that adding the same button twice leaves one tab, panel and button. It also checks that clicking
 * the button queues the command name and a space on the active document.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using AcObjectExtensions;
using Autodesk.AutoCAD.ApplicationServices.Core;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Windows;
using csExtensions;
using Microsoft.Win32;
using Xunit;

namespace PID_SetRasterLocation.Tests
{
    public class LibraryTests
    {
        /// <summary>
        /// Each call writes to a new temp file, so every test gets a drawing of its own; the file
        /// is left in the temp folder.
        /// </summary>
        private static Database OpenDrawing(string text)
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, text);
            return Application.DocumentManager.Open(file).Database;
        }

        [Fact]
        public void CustomPropertiesAreReadAddedAndOnlyOverwrittenWhenAsked()
        {
            Database db = OpenDrawing("[CustomProperties]\nBASEX=100\nOTHER=x\n");
            Assert.Equal(new Dictionary<string, string> { { "BASEX", "100" }, { "OTHER", "x" } }, DrawingProperties.dtGetCostumProperties(db));

            List<KeyValuePair<string, string>> values = new List<KeyValuePair<string, string>>
            {
                new KeyValuePair<string, string>("BASEX", "0"),
                new KeyValuePair<string, string>("BASEY", "5")
            };
            // With overwrite false, the existing BASEX keeps 100 and the absent BASEY is added
            // with 5.
            db.dtSetDwgProperties(values, false);
            Dictionary<string, string> kept = DrawingProperties.dtGetCostumProperties(db);
            Assert.Equal("100", kept["BASEX"]);
            Assert.Equal("5", kept["BASEY"]);

            // With overwrite true, BASEX becomes 0, while OTHER, which the list does not name,
            // keeps x.
            db.dtSetDwgProperties(values, true);
            Dictionary<string, string> overwritten = DrawingProperties.dtGetCostumProperties(db);
            Assert.Equal("0", overwritten["BASEX"]);
            Assert.Equal("x", overwritten["OTHER"]);
        }

        [Fact]
        public void RegistryHelpersTreatMissingKeysAsEmpty()
        {
            // A random name makes sure the key does not exist before the test; the key tree is
            // deleted at the end.
            string name = "PID_SetRasterLocation.Tests." + Guid.NewGuid().ToString("N");
            RegistryKey software = Registry.CurrentUser.OpenSubKey("Software", true);
            Assert.False(software.dtSubKey_Exist(name));
            Assert.Null(software.dtGetSubKey(name, false));
            // A null key counts as having neither the subkey nor the value; it gives false rather
            // than throwing.
            Assert.False(_Registry.dtSubKey_Exist(null, name));
            Assert.False(_Registry.dtValue_Exist(null, "Value"));

            // With true, dtGetSubKey creates the absent key, which the next assert confirms.
            RegistryKey created = software.dtGetSubKey(name, true);
            Assert.True(software.dtSubKey_Exist(name));
            Assert.False(created.dtValue_Exist("Value"));
            created.dtSetValue("Value", "1", RegistryValueKind.String);
            Assert.True(software.dtGetSubKey(name, false).dtValue_Exist("Value"));
            software.DeleteSubKeyTree(name);
        }

        [Theory]
        [InlineData("0", true)]
        [InlineData("A", false)]
        public void IsIntegerAcceptsWholeNumbersOnly(string text, bool expected)
        {
            Assert.Equal(expected, text.dtIsInteger());
        }

        [Fact]
        public void ARibbonButtonIsAddedOnceAndSendsItsCommandAsTyped()
        {
            // An empty drawing makes a document active, so the button's command has somewhere to
            // be sent.
            OpenDrawing("");
            // The second call must find the tab, panel and button already there; the Single calls
            // below fail if any was added twice.
            for (int i = 0; i < 2; i++)
                _Ribbon.dtAddRibbonButton(typeof(LibraryTests).Assembly, "Tab", "Panel", "Button", "CMD", "Runs CMD", null);

            RibbonTab tab = ComponentManager.Ribbon.Tabs.Single(t => t.Id == "Tab");
            RibbonButton button = (RibbonButton)tab.Panels.Single().Source.Items.Single();
            // A click is made the way the ribbon stub describes: Execute is called with the button
            // itself. The trailing space in the expected string enters the command, as it does on
            // AutoCAD's command line.
            button.CommandHandler.Execute(button);
            Assert.Equal("CMD ", Application.DocumentManager.MdiActiveDocument.SentStrings.Dequeue());
        }
    }
}
