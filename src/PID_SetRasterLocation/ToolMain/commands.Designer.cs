namespace PID_SetRasterLocation.ToolMain
{
    using System.CodeDom.Compiler;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Globalization;
    using System.Resources;
    using System.Runtime.CompilerServices;

    [CompilerGenerated, DebuggerNonUserCode, GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    public class commands
    {
        private static CultureInfo resourceCulture;
        private static ResourceManager resourceMan;

        internal commands()
        {
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static CultureInfo Culture
        {
            get
            {
                return resourceCulture;
            }
            set
            {
                resourceCulture = value;
            }
        }

        public static string cmdPID_SetRasterLocation
        {
            get
            {
                return ResourceManager.GetString("cmdPID_SetRasterLocation", resourceCulture);
            }
        }

        public static string cmdPID_SetRasterLocation_Description
        {
            get
            {
                return ResourceManager.GetString("cmdPID_SetRasterLocation_Description", resourceCulture);
            }
        }

        public static string cmdPID_SetRasterLocationBatch
        {
            get
            {
                return ResourceManager.GetString("cmdPID_SetRasterLocationBatch", resourceCulture);
            }
        }

        public static string cmdPID_SetRasterLocationBatch_Description
        {
            get
            {
                return ResourceManager.GetString("cmdPID_SetRasterLocationBatch_Description", resourceCulture);
            }
        }

        public static string cmdPID_SetRasterLocationStandardConfig
        {
            get
            {
                return ResourceManager.GetString("cmdPID_SetRasterLocationStandardConfig", resourceCulture);
            }
        }

        public static string cmdPID_SetRasterLocationStandardConfig_Description
        {
            get
            {
                return ResourceManager.GetString("cmdPID_SetRasterLocationStandardConfig_Description", resourceCulture);
            }
        }

        public static string cmdPID_SetRasterLocationUnregister
        {
            get
            {
                return ResourceManager.GetString("cmdPID_SetRasterLocationUnregister", resourceCulture);
            }
        }

        public static string cmdPID_SetRasterLocationUnregister_Description
        {
            get
            {
                return ResourceManager.GetString("cmdPID_SetRasterLocationUnregister_Description", resourceCulture);
            }
        }

        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public static ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    ResourceManager manager = new ResourceManager("PID_SetRasterLocation.ToolMain.commands", typeof(commands).Assembly);
                    resourceMan = manager;
                }
                return resourceMan;
            }
        }
    }
}
