/*
 * Writes and removes AutoCAD's per-user demand-loading entries for a plug-in.
 * CreateDemandLoadingEntries fills one Applications subkey with the description, load flags,
 * loader path and managed flag, plus the Commands and Groups subkeys. UnregisterForDemandLoading
 * deletes the subkey named after this assembly. Both reach Applications through OpenApplications,
 * which creates the path when it is absent.
 */
namespace PID_SetRasterLocation.PrisaLor
{
    using System.Collections.Generic;
    using System.Reflection;
    using Autodesk.AutoCAD.DatabaseServices;
    using Microsoft.Win32;

    /// <summary>
    /// AutoCAD's demand-loading entries: Applications\&lt;name&gt; under the product key, with the
    /// loader path, the load flags and the commands and groups that load the assembly.
    /// </summary>
    public static class RegistryUpdate
    {
        private static RegistryKey OpenApplications()
        {
            // CreateSubKey opens the key if it exists and creates it if not, writable either way,
            // so the first registration needs no existing key.
            return Registry.CurrentUser.CreateSubKey(HostApplicationServices.Current.RegistryProductRootKey + "\\Applications");
        }

        /// <summary>
        /// _Global and _Local are paired by index, so _Local needs at least as many items as
        /// _Global, or the loop throws.
        /// </summary>
        public static void CreateDemandLoadingEntries(string _Name, string _Path, List<string> _Global, List<string> _Local, List<string> _Groups, int _LoadCtrls, bool _Managed)
        {
            using (RegistryKey applications = OpenApplications())
            using (RegistryKey application = applications.CreateSubKey(_Name))
            {
                application.SetValue("DESCRIPTION", _Name);
                application.SetValue("LOADCTRLS", _LoadCtrls, RegistryValueKind.DWord);
                application.SetValue("LOADER", _Path);
                application.SetValue("MANAGED", _Managed ? 1 : 0, RegistryValueKind.DWord);
                using (RegistryKey commands = application.CreateSubKey("Commands"))
                {
                    // Each command becomes a value named by its global name whose data is its
                    // localized name. A global name given twice keeps only its last localized
                    // name.
                    for (int i = 0; i < _Global.Count; i++)
                        commands.SetValue(_Global[i], _Local[i]);
                }
                using (RegistryKey groups = application.CreateSubKey("Groups"))
                {
                    // A group is stored with its name as both value name and data.
                    foreach (string group in _Groups)
                        groups.SetValue(group, group);
                }
            }
        }

        /// <summary>Removes the entries of this assembly; without entries nothing happens.</summary>
        public static void UnregisterForDemandLoading()
        {
            using (RegistryKey applications = OpenApplications())
                applications.DeleteSubKeyTree(Assembly.GetExecutingAssembly().GetName().Name, false);
        }
    }
}
