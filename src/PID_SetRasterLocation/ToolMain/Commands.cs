/*
 * Registers the AutoCAD commands: one removes the demand-loading registration, one shows license
 * info, and the main one runs the tool only when licensing has finished and succeeded.
 */
namespace PID_SetRasterLocation.ToolMain
{
    using Autodesk.AutoCAD.ApplicationServices;
	using Autodesk.AutoCAD.Runtime;
	using PID_SetRasterLocation.PrisaLor;
	using PID_SetRasterLocation.Properties;
    using PID_SetRasterLocation.Resources;

    public class Commands
    {
        /// <summary>
        /// The third argument names the resource string that holds the command's localized name.
        /// </summary>
        [CommandMethod("PID_SetRasterLocation", "_Unregister-PID_SetRasterLocation", "cmdPID_SetRasterLocationUnregister", CommandFlags.Modal)]		
        public void UNREGISTER()
        {
            RegistryUpdate.UnregisterForDemandLoading();
        }

        [CommandMethod("LizenzInfo-PID_SetRasterLocation")]
		public void LizenzInfo()
        {
			License.showLicenseInfo("PID_SetRasterLocation"); 
        }

        [CommandMethod("PID_SetRasterLocation", "_PID_SetRasterLocation", "cmdPID_SetRasterLocation", CommandFlags.Modal)]
        public void cmdCommand()
        {
			// The in-progress check comes first, so a check that is still running shows an alert
			// instead of the license error.
			if(mInitialize._LizenzInProgress)
			{
				Autodesk.AutoCAD.ApplicationServices.Core.Application.ShowAlertDialog("PID_SetRasterLocation\n" + Res.LicenseInProgress);
				return;
			}
			
			if (mInitialize._IsLizensiert)
            {
						Tool.RunTool(false, false);
            }
            else
            {
				License.showLicenseError("PID_SetRasterLocation"); 
            }
        }
    }
}
