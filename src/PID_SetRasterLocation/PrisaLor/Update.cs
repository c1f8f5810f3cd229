/*
 * Asks the license service where the update for a tool ID and version is, downloads that file to
 * toolupdate.exe in a per-tool folder under the local application data NWT folder, and starts it.
 * loadAndExecuteUpdate chains these steps. A failed lookup returns an empty string and a failed
 * download returns false, so in either case nothing is started.
 */
namespace PID_SetRasterLocation.PrisaLor
{
    using PID_SetRasterLocation.CyveLio;
    using System;
    using System.Diagnostics;
    using System.Net;

    public static class Update
    {
        public static string checkUpdate(int _toolID, string _toolVersion)
        {
            CyveLioClient client = null;
            try
            {
                client = new CyveLioClient(Connector.ConfigBinding(), Connector.Address());
                client.Open();
                string updateLocation = client.getUpdateLocation(_toolID, _toolVersion);
                client.Close();
                return updateLocation;
            }
            catch
            {
                // Abort, not Close, releases a channel that may be faulted; the empty result then
                // makes loadUpdate return false.
                if (client != null)
                    client.Abort();
                return "";
            }
        }

        private static void executeUpdate(string _toolName, string _acadVersion)
        {
            // Builds the same path that loadUpdate writes to, so the two must change together.
            Process.Start(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)+@"\NWT\"+_toolName+"_"+_acadVersion+"\\toolupdate.exe");
        }

        public static void loadAndExecuteUpdate(int _toolID, string _toolVersion, string _toolName, string _acadVersion)
        {
            if (loadUpdate(checkUpdate(_toolID, _toolVersion), _toolName, _acadVersion))
            {
                executeUpdate(_toolName, _acadVersion);
            }
        }

        public static bool loadUpdate(string location, string _toolName, string _acadVersion)
        {
            if (location.Trim() == "")
            {
                return false;
            }
            // Only an update over HTTPS or from this machine is downloaded, and so started.
            Uri uri;
            // Relative strings, http links and UNC shares are refused, while an https URL or a
            // local drive path passes.
            if (!Uri.TryCreate(location, UriKind.Absolute, out uri) || !(uri.Scheme == Uri.UriSchemeHttps || (uri.IsFile && !uri.IsUnc)))
            {
                return false;
            }
            WebClient client = new WebClient();
            try
            {
                client.DownloadFile(location, Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData)+@"\NWT\"+ _toolName +"_"+_acadVersion+"\\toolupdate.exe");
            }
            catch (Exception)
            {
                // Any download error, such as a missing target folder, reports false so the caller
                // starts nothing.
                return false;
            }
            finally
            {
                client.Dispose();
            }
            return true;
        }
    }
}
