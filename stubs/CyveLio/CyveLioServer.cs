// Stand-in for the vendor's CyveLio licence service, which these machines cannot reach. It
// implements the plug-in's own ICyveLio over BasicHttpBinding on this machine and refuses every
// licence: no tool may run, no licence activates, there is no active test licence key and no
// licence information. It gives each tool and AutoCAD version an id of its own, logs each call
// that a machine makes, and answers getUpdateLocation with the location it was started with, if any.
// Usage: CyveLio.exe [update-location]   (listens on http://localhost:8733/CyveLio)
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Channels;
using PID_SetRasterLocation.CyveLio;

namespace CyveLio
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single)]
    public class CyveLioServer : ICyveLio
    {
        public const string Address = "http://localhost:8733/CyveLio";

        private readonly string _UpdateLocation;
        private readonly Dictionary<string, int> _ToolIds = new Dictionary<string, int>();

        private CyveLioServer(string updateLocation)
        {
            _UpdateLocation = updateLocation ?? "";
        }

        private void Start()
        {
            ServiceHost host = new ServiceHost(this, new Uri(Address));
            // BasicHttpBinding's SOAP 1.1 over HTTP; each answer closes its connection, since Mono's
            // client may otherwise send the next call on a connection that the listener dropped.
            Binding binding = new CustomBinding(new TextMessageEncodingBindingElement(MessageVersion.Soap11, System.Text.Encoding.UTF8), new HttpTransportBindingElement { KeepAliveEnabled = false });
            host.AddServiceEndpoint(typeof(ICyveLio), binding, "");
            host.Open();
        }

        private static void Log(string call)
        {
            Console.WriteLine("CyveLio: " + call);
        }

        public int registerTool(string _toolName, string _acadVersion)
        {
            string tool = _toolName + " " + _acadVersion;
            if (!_ToolIds.ContainsKey(tool))
                _ToolIds[tool] = _ToolIds.Count + 1;
            Log("registerTool " + tool + " -> " + _ToolIds[tool]);
            return _ToolIds[tool];
        }

        public bool isExecutable(string _machineId, string _name, string _domain, string _os, string _key)
        {
            Log("isExecutable " + _key + " on " + _machineId + " -> refused");
            return false;
        }

        public bool activateLicense(string _machineId, string _name, string _domain, string _os, string _key)
        {
            Log("activateLicense " + _key + " on " + _machineId + " -> refused");
            return false;
        }

        public string getActiveTestLicenseKey(string _machineId, string _key)
        {
            return "";
        }

        public Dictionary<string, string> getLicenseInfoByMachineId(string _machineId, string _toolName, string _acadVersion)
        {
            return new Dictionary<string, string>();
        }

        public Dictionary<string, string> getLicenseInfo(string _key)
        {
            return new Dictionary<string, string>();
        }

        public string[] requestCompany(string _machineid)
        {
            return new string[0];
        }

        public bool addCompany(string _name, string _ort, string _ansprechpartner, string _email, bool _doAdvertise, string _key)
        {
            Log("addCompany " + _name + " for " + _key);
            return true;
        }

        public Dictionary<string, string> getCompany(string _key)
        {
            throw new NotSupportedException();
        }

        public void saveCompany(int _companyID, string _name, string _ort, string _ansprechpartner, string _email, bool _doAdvertise)
        {
            throw new NotSupportedException();
        }

        public void requestOffer(string _snr)
        {
            throw new NotSupportedException();
        }

        public void killLicenseUsage(string _toolID, string _toolName, string _acadVersion, string _machineID, string _key)
        {
            Log("killLicenseUsage tool " + _toolID + " on " + _machineID);
        }

        public string getUpdateLocation(int productID, string version)
        {
            return _UpdateLocation;
        }

        private static void Main(string[] args)
        {
            CyveLioServer server = new CyveLioServer(args.Length > 0 ? args[0] : "");
            server.Start();
            Console.WriteLine("CyveLio stand-in listening on " + Address + "; Ctrl+C ends it.");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }
}
