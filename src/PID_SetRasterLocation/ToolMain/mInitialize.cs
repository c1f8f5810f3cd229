/*
 * Acts as the AutoCAD extension entry point. On load it sets the language resources, registers
 * demand-loading entries, starts the license worker and prints a banner listing the tool's
 * commands. It then adds the tool folder to the TRUSTEDPATHS system variable when that folder is
 * not listed. Ribbon buttons are deferred to the first successful Idle event, whose handler then
 * unsubscribes itself. Static fields hold application paths, command lists, license state and the
 * current database, document and editor, shared with derived classes such as acMain. Terminate
 * releases license usage with the same tool id and version.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Autodesk.AutoCAD.AcInfoCenterConn;
using Autodesk.AutoCAD.ApplicationServices;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.AutoCAD.EditorInput;
using Autodesk.AutoCAD.Runtime;
using PID_SetRasterLocation.PrisaLor;
using AcadApplication = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace PID_SetRasterLocation.ToolMain
{
    public class mInitialize : IExtensionApplication
    {
        protected const string _Company = "Northwind Tools Ltd";
        protected const string _ApplicationNameDisplayed = "PID_SetRasterLocation - Position-Eigenschaft aus Rasterwert zusammensetzen";
        public const string _ToolName = "PID_SetRasterLocation";
        public const bool IsFreeware = false;
        public const string _ToolVersion = "0";
        public const bool _ShowTestLizenzDialogs = true;
        private const string _RibbonTabName = "CALVEREX-Tools";
        private const string _RibbonPanelName = "ProgrammKategorie";

        /// <summary>
        /// The delegate is kept in a field so the same instance can be removed from Idle after the
        /// buttons are created.
        /// </summary>
        private EventHandler _Application_Idle;
        private List<CommandInfo> _commands = new List<CommandInfo>();

        protected static string ApplicationName = "";
        protected static string ApplicationLocation = "";
        protected static string ApplicationFilenBaseName = "";
        protected static List<string> CommandsGlobal = new List<string>();
        protected static List<string> CommandsLocal = new List<string>();
        protected static List<string> CommandGroups = new List<string>();
        private static List<string> _CommandsDisplayed = new List<string>();
        /// <summary>
        /// Starts at 1. acMain.DoLicenseHandling replaces it with the result of License.getToolId
        /// and stops there when that is -1.
        /// </summary>
        protected static volatile int _ToolLizenzId = 1;
        /// <summary>
        /// Empty until set. Initialize falls back to a fixed version string, and DoLicenseHandling
        /// derives the value from the product registry key unless it holds the placeholder pattern.
        /// </summary>
        public static volatile string _AutoCADVersion = "";
        public static volatile bool _LizenzInProgress = false;
        public static volatile bool _IsLizensiert = false;
        protected static Database _db = null;
        protected static Document _doc = null;
        protected static Editor _ed = null;

        public void Initialize()
        {
            if (_AutoCADVersion == "")
                _AutoCADVersion = "R19.100";

            LanguageHandling.SetCurrentLanguageRessources();
            new PID_SetRasterLocation.AssemblyInfo.AssemblyInfo();
            RegistryUpdate.CreateDemandLoadingEntries(ApplicationName, ApplicationLocation + ApplicationFilenBaseName + ".dll", CommandsGlobal, CommandsLocal, CommandGroups, 2, true);

            LicenseWorker licenseWorker = new LicenseWorker(new InfoCenterManager());
            // The flag is raised before the worker is shown, and nothing in this class clears it.
            _LizenzInProgress = true;
            licenseWorker.Show();

            // Only the first command asks for a ribbon button; the other two only appear in the
            // banner.
            _commands = new List<CommandInfo>();
            _commands.Add(new CommandInfo(commands.cmdPID_SetRasterLocation, commands.cmdPID_SetRasterLocation_Description, true, Properties.Resources.cmdIcon));
            _commands.Add(new CommandInfo("LizenzInfo-PID_SetRasterLocation", "Lizenzinformationen anzeigen", false));
            _commands.Add(new CommandInfo(commands.cmdPID_SetRasterLocationUnregister, commands.cmdPID_SetRasterLocationUnregister_Description, false));

            // _CommandsDisplayed is static and only appended to, never cleared.
            foreach (CommandInfo command in _commands)
                _CommandsDisplayed.Add(command.LoadMessage);
            _CommandsDisplayed.Add("-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+");

            // Throws if no document is active at load time, which also skips the Idle hook and the
            // TRUSTEDPATHS step below.
            Document document = AcadApplication.DocumentManager.MdiActiveDocument;
            Editor editor = document.Editor;
            editor.WriteMessage("\n-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+");
            editor.WriteMessage("\n" + _Company);
            editor.WriteMessage("\n" + _ApplicationNameDisplayed);
            foreach (string line in _CommandsDisplayed)
                editor.WriteMessage("\n" + line);
            editor.WriteMessage("\n-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+");
            _Application_Idle = new EventHandler(Application_Idle);
            AcadApplication.Idle += _Application_Idle;

            // The tool folder must be trusted, otherwise AutoCAD asks before loading the assembly.
            try
            {
                // Entries are compared upper-cased with a trailing backslash, so a folder listed
                // in another case or without the backslash still matches. If none matches, the
                // folder is appended after a separating semicolon. Any failure here is swallowed.
                if (AcadApplication.GetSystemVariable("TRUSTEDPATHS") != null)
                {
                    string toolFolder = ApplicationLocation;
                    toolFolder += toolFolder.EndsWith("\\") ? "" : "\\";
                    string trustedPaths = AcadApplication.GetSystemVariable("TRUSTEDPATHS").ToString().ToUpper();

                    bool isTrusted = false;
                    foreach (string trustedPath in trustedPaths.Split(new char[] { ';' }))
                    {
                        string normalizedPath = trustedPath.EndsWith("\\") ? trustedPath : trustedPath + "\\";
                        if (normalizedPath == toolFolder.ToUpper())
                        {
                            isTrusted = true;
                            break;
                        }
                    }

                    if (!isTrusted)
                    {
                        trustedPaths += trustedPaths.EndsWith(";") ? "" : ";";
                        trustedPaths += toolFolder;
                        AcadApplication.SetSystemVariable("TRUSTEDPATHS", trustedPaths);
                    }
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// If creating a button throws, the exception is swallowed before the unsubscribe. The
        /// handler then stays on Idle and tries again on the next Idle, printing the separator each
        /// time.
        /// </summary>
        private void Application_Idle(object sender, EventArgs e)
        {
            Document document = AcadApplication.DocumentManager.MdiActiveDocument;
            Editor editor = document.Editor;
            editor.WriteMessage("\n-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+");
            Assembly assembly = Assembly.GetExecutingAssembly();
            try
            {
                foreach (CommandInfo command in _commands)
                {
                    if (command.CreateRibbonButton)
                    {
                        AcObjectExtensions._Ribbon.dtAddRibbonButton(assembly, _RibbonTabName, _RibbonPanelName, command.Name, command.Command, command.Description, command.ImageData);
                        editor.WriteMessage("\nRibbon-Button erzeugt für: " + command.Name);
                    }
                }
                editor.WriteMessage("\n-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+-+");
                AcadApplication.Idle -= _Application_Idle;
            }
            catch
            {
            }
        }

        /// <summary>
        /// Uses the tool id and version that the license handling stored in the static fields.
        /// </summary>
        public void Terminate()
        {
            License.terminateLicenseUsage(_ToolLizenzId, _ToolName, _AutoCADVersion);
        }
    }
}
