namespace PID_SetRasterLocation.PrisaLor
{
    using System.ServiceModel;
    using System.ServiceModel.Channels;
    using PID_SetRasterLocation.Properties;

    /// <summary>
    /// Binding and address of the CyveLio licence service; the address is the setting
    /// CyveLioAddress.
    /// </summary>
    public static class Connector
    {
        public static Binding ConfigBinding()
        {
            return new BasicHttpBinding();
        }

        public static EndpointAddress Address()
        {
            return new EndpointAddress(Settings.Default.CyveLioAddress);
        }
    }
}
