/*
 * Extends the extension entry class with per-command setup, an update notice and the license
 * steps. _myInit copies the working database, active document and its editor into the inherited
 * static fields. Both ShowUpdateInfo methods show an InfoCenter balloon, whose click runs the
 * update, when Update.checkUpdate returns a non-blank string. The one-argument version first
 * honours a ShowUpdateInfo registry value, read per user or else per machine, and copies the
 * result to the user's key. DoLicenseHandling derives the host version from the product registry
 * key and records the assembly path in a file. It then resolves the tool id and checks, refreshes
 * or acquires the license.
 */
using System;
using System.IO;
using System.Reflection;
using AcObjectExtensions.StatusDialog;
using Autodesk.AutoCAD.AcInfoCenterConn;
using Autodesk.AutoCAD.DatabaseServices;
using Autodesk.Internal.InfoCenter;
using Microsoft.Win32;
using PID_SetRasterLocation.PrisaLor;
using PID_SetRasterLocation.ToolMain;
using AcadApplication = Autodesk.AutoCAD.ApplicationServices.Core.Application;

namespace acMain
{
    internal class acMain : mInitialize
    {
        /// <summary>
        /// A single StatusWindow shared through a static field; nothing in this class creates or
        /// shows it.
        /// </summary>
        protected static StatusWindow _StatusDialog;

        /// <summary>
        /// Must run before code that uses _db, _doc or _ed, and throws if no document is active.
        /// </summary>
        internal static void _myInit()
        {
            _db = HostApplicationServices.WorkingDatabase;
            _doc = AcadApplication.DocumentManager.MdiActiveDocument;
            _ed = _doc.Editor;
        }

        /// <summary>
        /// Checks for an update without consulting the registry setting.
        /// </summary>
        public static void ShowUpdateInfo()
        {
            if (Update.checkUpdate(_ToolLizenzId, _ToolVersion).Trim() == "")
                return;

            InfoCenterManager infoCenter = new InfoCenterManager();
            ResultItem resultItem = new ResultItem();
            resultItem.Category = _Company;
            resultItem.Title = "PID_SetRasterLocation - Neue Version verfügbar";
            resultItem.Uri = new Uri("http://www.northwind-tools.example/");
            resultItem.TooltipText = "Zur Installation klicken";
            resultItem.IsFavorite = true;
            resultItem.IsNew = true;
            resultItem.ResultClicked += new EventHandler<ResultClickEventArgs>(_ri_ResultClicked);
            infoCenter.PaletteManager.ShowBalloon(resultItem);
        }

        /// <summary>
        /// _ICM is cast to InfoCenterManager only when a balloon is to be shown, and the cast
        /// throws for any other type.
        /// </summary>
        public static void ShowUpdateInfo(object _ICM)
        {
            RegistryKey userKey = Registry.CurrentUser;
            bool showUpdateInfo = true;
            // The out parameter overwrites showUpdateInfo and is false when the value is missing.
            bool existsForUser = ShowUpdateInfoExist(Registry.CurrentUser, out showUpdateInfo);
            if (!existsForUser)
            {
                // Take the machine-wide setting as default and store it for the user.
                bool machineShowUpdateInfo = true;
                // A missing machine value counts as true, so the notice shows unless a 0 is
                // stored.
                if (!ShowUpdateInfoExist(Registry.LocalMachine, out machineShowUpdateInfo))
                    machineShowUpdateInfo = true;
                showUpdateInfo = machineShowUpdateInfo;

                // Each using captures the key opened at that level, so all three keys are disposed
                // when the block ends. The stored string is 1 or 0.
                using (userKey = csExtensions._Registry.dtGetSubKey(userKey, "Software", true))
                using (userKey = userKey.CreateSubKey(_Company))
                using (userKey = userKey.CreateSubKey("Global"))
                    csExtensions._Registry.dtSetValue(userKey, "ShowUpdateInfo", machineShowUpdateInfo ? "1" : "0", RegistryValueKind.String);
            }

            if (showUpdateInfo && Update.checkUpdate(_ToolLizenzId, _ToolVersion).Trim() != "")
            {
                InfoCenterManager infoCenter = (InfoCenterManager)_ICM;
                ResultItem resultItem = new ResultItem();
                resultItem.Category = _Company;
                resultItem.Title = "PID_SetRasterLocation - Neue Version verfügbar";
                resultItem.Uri = new Uri("http://www.northwind-tools.example/");
                resultItem.TooltipText = "Zur Installation klicken";
                resultItem.IsFavorite = true;
                resultItem.IsNew = true;
                resultItem.ResultClicked += new EventHandler<ResultClickEventArgs>(_ri_ResultClicked);
                infoCenter.PaletteManager.ShowBalloon(resultItem);
            }
        }

        /// <summary>
        /// Walks Software, then the company key, then Global, and reads ShowUpdateInfo, where only
        /// the string 1 means true. It returns false, with _ShowUpdateInfo false, when any level or
        /// the value is missing.
        /// </summary>
        private static bool ShowUpdateInfoExist(RegistryKey _reg, out bool _ShowUpdateInfo)
        {
            _ShowUpdateInfo = false;
            bool exists = false;
            using (_reg = _reg.OpenSubKey("Software"))
            if (csExtensions._Registry.dtSubKey_Exist(_reg, _Company))
            {
                using (_reg = _reg.OpenSubKey(_Company))
                if (csExtensions._Registry.dtSubKey_Exist(_reg, "Global"))
                {
                    using (_reg = _reg.OpenSubKey("Global"))
                    if (csExtensions._Registry.dtValue_Exist(_reg, "ShowUpdateInfo"))
                    {
                        exists = true;
                        _ShowUpdateInfo = _reg.GetValue("ShowUpdateInfo").ToString() == "1";
                    }
                }
            }
            return exists;
        }

        /// <summary>
        /// Loads and runs the update with the stored tool id, tool version, tool name and host
        /// version.
        /// </summary>
        private static void _ri_ResultClicked(object sender, ResultClickEventArgs e)
        {
            Update.loadAndExecuteUpdate(_ToolLizenzId, _ToolVersion, _ToolName, _AutoCADVersion);
        }

        public static void DoLicenseHandling()
        {
            RegistryKey userKey = Registry.CurrentUser;
            string productRootKey = "";
            // Reads the product root key by reflection, taking RegistryProductRootKey when the
            // host services object exposes it and MachineRegistryProductRootKey otherwise.
            if (HostApplicationServices.Current.GetType().GetProperty("RegistryProductRootKey") != null)
                productRootKey = HostApplicationServices.Current.GetType().GetProperty("RegistryProductRootKey").GetValue(HostApplicationServices.Current, null).ToString();
            else
                productRootKey = HostApplicationServices.Current.GetType().GetProperty("MachineRegistryProductRootKey").GetValue(HostApplicationServices.Current, null).ToString();

            RegistryKey productKey = userKey.OpenSubKey(productRootKey, true);
            // The version comes from the second-to-last segment of the key path. For example, a
            // segment R19.1 gives R19 padded to three characters plus 1 padded right to 100, so
            // R19.100. When the key name contains the checked marker, the split is at 'x' and the
            // minor part is always 000.
            if (_AutoCADVersion != "R##.###")
            {
                bool isBricsCad = productKey.Name.ToUpper().Contains("BRICSCAD");
                char[] separator = isBricsCad ? new char[] { 'x' } : new char[] { '.' };
                string[] keyParts = productKey.Name.Split(new char[] { '\\' });
                string[] versionParts = keyParts[keyParts.Length - 2].Split(separator);

                string version;
                if (!isBricsCad)
                    version = versionParts[0].PadLeft(3, '0') + "." + (versionParts.Length == 1 ? "000" : versionParts[1].PadRight(3, '0'));
                else
                    version = versionParts[0].PadLeft(3, '0') + ".000";
                _AutoCADVersion = version;
            }

            // The version is part of the folder name, so each host version gets its own folder. A
            // missing folder is created level by level below local application data.
            string localAppData = Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData) + "\\";
            string toolFolder = localAppData + "NWT\\PID_SetRasterLocation_" + _AutoCADVersion + "\\";
            string pathFileName = "mypath.dat";
            string relativeFolder = toolFolder.Substring(localAppData.Length);
            Assembly assembly = Assembly.GetExecutingAssembly();
            string[] folderNames = relativeFolder.Split(new string[] { "\\" }, StringSplitOptions.RemoveEmptyEntries);
            DirectoryInfo directory = new DirectoryInfo(localAppData);
            if (!Directory.Exists(toolFolder))
            {
                foreach (string folderName in folderNames)
                    directory = directory.CreateSubdirectory(folderName);
            }

            try
            {
                // Stores the assembly's path as plain text; write failures are ignored.
                File.WriteAllText(toolFolder + pathFileName, assembly.Location);
            }
            catch
            {
            }

            _ToolLizenzId = License.getToolId(_ToolName, _AutoCADVersion);
            // An id of -1 ends here and leaves _IsLizensiert unchanged.
            if (_ToolLizenzId == -1)
                return;

            _IsLizensiert = License.checkLicense(_ToolLizenzId, _AutoCADVersion, _ToolName);
            // A test license is refreshed first. The reminder shows only if the type is still a
            // test license after the refresh and the check above passed.
            if (LicenseInfo.licenseType.ToUpper() == "TESTLICENSE")
            {
                License.updateLicense(_ToolName, _AutoCADVersion);
                if (LicenseInfo.licenseType.ToUpper() == "TESTLICENSE" && _IsLizensiert)
                    License.showTestLicenseReminder(_ToolName, _AutoCADVersion);
            }

            // The full license process runs only when the check failed, and its result replaces
            // the flag.
            if (!_IsLizensiert)
                _IsLizensiert = License.doLicenseProcess(_ToolName, _AutoCADVersion);
        }
    }
}
