namespace PID_SetRasterLocation.Properties
{
    using System.CodeDom.Compiler;
    using System.Configuration;
    using System.Diagnostics;
    using System.Runtime.CompilerServices;

    [CompilerGenerated, GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "12.0.0.0")]
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get
            {
                return defaultInstance;
            }
        }

        [DefaultSettingValue(""), UserScopedSetting, DebuggerNonUserCode]
        public string LastConfigFile
        {
            get
            {
                return (string)this["LastConfigFile"];
            }
            set
            {
                this["LastConfigFile"] = value;
            }
        }

        [DefaultSettingValue("http://localhost:8733/CyveLio"), ApplicationScopedSetting, DebuggerNonUserCode]
        public string CyveLioAddress
        {
            get
            {
                return (string)this["CyveLioAddress"];
            }
        }
    }
}
