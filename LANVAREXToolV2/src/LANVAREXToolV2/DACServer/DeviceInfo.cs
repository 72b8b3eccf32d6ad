/*
 * Holder for the device list that AbstractPluginDataIO serializes to XML.
 */
namespace JalneLin.Remote
{
    public class DeviceInfo
    {
        public DeviceInfo()
        {
        }
        public Device[] devices;
    }
}
