namespace PID_SetRasterLocation.CyveLio
{
    using System.CodeDom.Compiler;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.ServiceModel;
    using System.ServiceModel.Channels;

    [GeneratedCode("System.ServiceModel", "4.0.0.0"), DebuggerStepThrough]
    public class CyveLioClient : ClientBase<ICyveLio>, ICyveLio
    {
        public CyveLioClient()
        {
        }

        public CyveLioClient(string endpointConfigurationName) : base(endpointConfigurationName)
        {
        }

        public CyveLioClient(string endpointConfigurationName, string remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public CyveLioClient(string endpointConfigurationName, EndpointAddress remoteAddress) : base(endpointConfigurationName, remoteAddress)
        {
        }

        public CyveLioClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public bool activateLicense(string _machineId, string _name, string _domain, string _os, string _key)
        {
            return base.Channel.activateLicense(_machineId, _name, _domain, _os, _key);
        }

        public bool addCompany(string _name, string _ort, string _ansprechpartner, string _email, bool _doAdvertise, string _key)
        {
            return base.Channel.addCompany(_name, _ort, _ansprechpartner, _email, _doAdvertise, _key);
        }

        public string getActiveTestLicenseKey(string _machineId, string _key)
        {
            return base.Channel.getActiveTestLicenseKey(_machineId, _key);
        }

        public Dictionary<string, string> getCompany(string _key)
        {
            return base.Channel.getCompany(_key);
        }

        public Dictionary<string, string> getLicenseInfo(string _key)
        {
            return base.Channel.getLicenseInfo(_key);
        }

        public Dictionary<string, string> getLicenseInfoByMachineId(string _machineId, string _toolName, string _acadVersion)
        {
            return base.Channel.getLicenseInfoByMachineId(_machineId, _toolName, _acadVersion);
        }

        public string getUpdateLocation(int productID, string version)
        {
            return base.Channel.getUpdateLocation(productID, version);
        }

        public bool isExecutable(string _machineId, string _name, string _domain, string _os, string _key)
        {
            return base.Channel.isExecutable(_machineId, _name, _domain, _os, _key);
        }

        public void killLicenseUsage(string _toolID, string _toolName, string _acadVersion, string _machineID, string _key)
        {
            base.Channel.killLicenseUsage(_toolID, _toolName, _acadVersion, _machineID, _key);
        }

        public int registerTool(string _toolName, string _acadVersion)
        {
            return base.Channel.registerTool(_toolName, _acadVersion);
        }

        public void requestOffer(string _snr)
        {
            base.Channel.requestOffer(_snr);
        }

        public string[] requestCompany(string _machineid)
        {
            return base.Channel.requestCompany(_machineid);
        }

        public void saveCompany(int _companyID, string _name, string _ort, string _ansprechpartner, string _email, bool _doAdvertise)
        {
            base.Channel.saveCompany(_companyID, _name, _ort, _ansprechpartner, _email, _doAdvertise);
        }
    }
}
