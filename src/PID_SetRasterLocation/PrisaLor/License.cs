namespace PID_SetRasterLocation.PrisaLor
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;
    using PID_SetRasterLocation.CyveLio;
    using PID_SetRasterLocation.Lizenz;
    using AcadApplication = Autodesk.AutoCAD.ApplicationServices.Core.Application;

    /// <summary>
    /// What the licence service last said of this machine's licence for the tool.
    /// </summary>
    public static class LicenseInfo
    {
        public static string licenseType = "";
    }

    /// <summary>
    /// Licence calls to the CyveLio service for this machine. A service that cannot be reached
    /// answers like one that refuses: no tool id, no licence.
    /// </summary>
    public static class License
    {
        private static string MachineId
        {
            get { return Environment.MachineName; }
        }

        /// <summary>The licence key of a tool and AutoCAD version at the service.</summary>
        private static string ToolKey(string _toolName, string _acadVersion)
        {
            return _toolName + "_" + _acadVersion;
        }

        private static T Call<T>(Func<CyveLioClient, T> _call, T _failed)
        {
            try
            {
                CyveLioClient client = new CyveLioClient(Connector.ConfigBinding(), Connector.Address());
                client.Open();
                T result = _call(client);
                client.Close();
                return result;
            }
            catch
            {
                return _failed;
            }
        }

        private static bool Activate(string _key)
        {
            return Call(c => c.activateLicense(MachineId, Environment.UserName, Environment.UserDomainName, Environment.OSVersion.ToString(), _key), false);
        }

        /// <summary>The tool's id at the service, or -1 when the service does not know it.</summary>
        public static int getToolId(string _toolName, string _acadVersion)
        {
            return Call(c => c.registerTool(_toolName, _acadVersion), -1);
        }

        /// <summary>Reads the licence type and asks whether the tool may run on this machine.</summary>
        public static bool checkLicense(int _toolId, string _acadVersion, string _toolName)
        {
            Dictionary<string, string> info = Call(c => c.getLicenseInfoByMachineId(MachineId, _toolName, _acadVersion), null);
            LicenseInfo.licenseType = info != null && info.ContainsKey("licenseType") ? info["licenseType"] : "";
            return Call(c => c.isExecutable(MachineId, Environment.UserName, Environment.UserDomainName, Environment.OSVersion.ToString(), ToolKey(_toolName, _acadVersion)), false);
        }

        /// <summary>Renews an active test licence; without one the licence is no test licence any more.</summary>
        public static void updateLicense(string _toolName, string _acadVersion)
        {
            string testKey = Call(c => c.getActiveTestLicenseKey(MachineId, ToolKey(_toolName, _acadVersion)), "") ?? "";
            if (testKey.Trim() == "" || !Activate(testKey))
                LicenseInfo.licenseType = "";
        }

        public static void showTestLicenseReminder(string _toolName, string _acadVersion)
        {
            AcadApplication.ShowAlertDialog(_toolName + "\n" + CommonRes.testLicenseReminder);
        }

        /// <summary>
        /// Asks for a test licence (with the user's data) or a bought one (with its serial number)
        /// and activates it at the service. A machine whose test licence has run out may only buy.
        /// </summary>
        public static bool doLicenseProcess(string _toolName, string _acadVersion)
        {
            using (Register register = new Register(LicenseInfo.licenseType.ToUpper() == "TESTLICENSE", _toolName))
            {
                string[] company = Call(c => c.requestCompany(MachineId), null);
                if (company != null && company.Length >= 4)
                {
                    register.company = company[0];
                    register.location = company[1];
                    register.consultant = company[2];
                    register.email = company[3];
                }
                if (register.ShowDialog() != DialogResult.OK)
                    return false;

                string key = register.SN.ToString();
                if (register.IsTestLicense)
                    Call(c => c.addCompany(register.company, register.location, register.consultant, register.email, register.doAdvertise, key), false);
                if (Activate(key))
                    return true;
            }
            AcadApplication.ShowAlertDialog(_toolName + "\n" + CommonRes.licenseNotActivated);
            return false;
        }

        public static void showLicenseInfo(string _toolName)
        {
            Dictionary<string, string> info = Call(c => c.getLicenseInfoByMachineId(MachineId, _toolName, ToolMain.mInitialize._AutoCADVersion), null);
            string text = info == null || info.Count == 0 ? CommonRes.noLicenseInfo : string.Join("\n", info.Select(i => i.Key + ": " + i.Value));
            AcadApplication.ShowAlertDialog(_toolName + "\n" + text);
        }

        public static void showLicenseError(string _toolName)
        {
            AcadApplication.ShowAlertDialog(_toolName + "\n" + CommonRes.licenseError);
        }

        /// <summary>Tells the service that this machine no longer uses its licence of the tool.</summary>
        public static void terminateLicenseUsage(int _toolId, string _toolName, string _acadVersion)
        {
            Call(c =>
            {
                c.killLicenseUsage(_toolId.ToString(), _toolName, _acadVersion, MachineId, ToolKey(_toolName, _acadVersion));
                return true;
            }, false);
        }
    }
}
