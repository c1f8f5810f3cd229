// Stand-in for AutoCAD's Autodesk.AutoCAD.Runtime (AutoCAD is a host these machines lack):
// only the members that the plug-in calls, with plain behaviour.
using System;
using System.Globalization;

namespace Autodesk.AutoCAD.Runtime
{
    /// <summary>AutoCAD calls Initialize when it loads the assembly and Terminate when it closes.</summary>
    public interface IExtensionApplication
    {
        void Initialize();
        void Terminate();
    }

    [Flags]
    public enum CommandFlags
    {
        Modal = 0
    }

    /// <summary>Marks a method as a command; the host's command line finds it by global or localized name.</summary>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public sealed class CommandMethodAttribute : Attribute
    {
        public CommandMethodAttribute(string globalName)
        {
            GlobalName = globalName;
        }

        public CommandMethodAttribute(string group, string globalName, string localizedNameId, CommandFlags flags)
        {
            GroupName = group;
            GlobalName = globalName;
            LocalizedNameId = localizedNameId;
        }

        public string GroupName { get; private set; }
        public string GlobalName { get; private set; }
        /// <summary>Name of the resource string that holds the localized command name.</summary>
        public string LocalizedNameId { get; private set; }
    }

    public static class SystemObjects
    {
        public static DynamicLinker DynamicLinker { get; } = new DynamicLinker();
    }

    public sealed class DynamicLinker
    {
        /// <summary>The product language: the stand-in takes it from the current UI culture.</summary>
        public int ProductLcid
        {
            get { return CultureInfo.CurrentUICulture.LCID; }
        }
    }
}
