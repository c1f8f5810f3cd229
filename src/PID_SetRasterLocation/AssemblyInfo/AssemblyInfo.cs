using System.IO;
using System.Reflection;
using Autodesk.AutoCAD.Runtime;
using PID_SetRasterLocation.ToolMain;

namespace PID_SetRasterLocation.AssemblyInfo
{
    /// <summary>
    /// Fills the application name, location and file base name and the command lists that
    /// mInitialize registers for demand loading, from this assembly and its Commands class.
    /// </summary>
    internal class AssemblyInfo : mInitialize
    {
        public AssemblyInfo()
        {
            Assembly assembly = typeof(AssemblyInfo).Assembly;
            ApplicationName = assembly.GetName().Name;
            ApplicationLocation = Path.GetDirectoryName(assembly.Location) + "\\";
            ApplicationFilenBaseName = Path.GetFileNameWithoutExtension(assembly.Location);

            CommandsGlobal.Clear();
            CommandsLocal.Clear();
            CommandGroups.Clear();
            foreach (MethodInfo method in typeof(Commands).GetMethods())
            {
                foreach (CommandMethodAttribute command in method.GetCustomAttributes(typeof(CommandMethodAttribute), false))
                {
                    // A command without a localized name id is typed by its global name.
                    CommandsGlobal.Add(command.GlobalName);
                    CommandsLocal.Add(command.LocalizedNameId == null ? command.GlobalName : commands.ResourceManager.GetString(command.LocalizedNameId));
                    if (command.GroupName != null && !CommandGroups.Contains(command.GroupName))
                        CommandGroups.Add(command.GroupName);
                }
            }
        }
    }
}
