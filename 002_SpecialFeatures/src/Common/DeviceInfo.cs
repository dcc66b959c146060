namespace SpecialFeatures.Common
{
    /// <summary>
    /// Stores relevant network information for a connected MOTOTRBO Device
    /// </summary>
    public class DeviceInfo
    {
        public string Name;
        public string MacAddress;
        public string IPAddress;
        public string Description;

        /// <summary>
        /// Indicates whether the device is using a DHCP (true) or a Static IP Address (false)
        /// </summary>
        public bool IsDhcpEnabled;

        /// <summary>
        /// Default object constructor.
        /// </summary>
        /// <param name="name"> the name of the device.</param>
        /// <param name="macAddress"> the MAC address of the device.</param>
        /// <param name="ipAddress"> The IP address of the device.</param>
        /// <param name="description"> A description of the device/network interfaece.</param>
        /// <param name="isDhcpEnabled"> used to differentiate between DHCP and Static IP connections.</param>
        public DeviceInfo(string name, string macAddress, string ipAddress, string description, bool isDhcpEnabled)
        {
            Name = name;
            MacAddress = macAddress;
            IPAddress = ipAddress;
            IsDhcpEnabled = isDhcpEnabled;
            Description = description;
        }
    }
}
