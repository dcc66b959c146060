/*
 * Declares a source of device info and of the network interfaces listed as connected devices.
 */
using System.Collections.Generic;
using System.Net.Sockets;
using System.Net.NetworkInformation;


namespace SpecialFeatures.Common
{
    public interface IDeviceLocator
    {
        DeviceInfo DevInfo { get; set; }
        List<NetworkInterface> ConnectedTorlalioDevices { get; }

        DeviceInfo GetConnectedDeviceInfo();
    }
}
