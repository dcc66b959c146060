/*
 * Scans the machine's network interfaces for ones whose description contains a fixed device
 * substring, and builds a DeviceInfo that says how to reach the device. Each call to
 * GetConnectedDeviceInfo re-reads every interface, rebuilds the matched list exposed by
 * ConnectedTorlalioDevices and replaces DevInfo, so both reflect only the latest scan. The device
 * address comes from the DHCP server address when IPv4 DHCP is on and from the default gateway
 * otherwise, and IsDhcpEnabled is set to match.
 */
using CommonError.CommsErrors;
using SpecialFeatures.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.NetworkInformation;
using System.Net.Sockets;

namespace SpecialFeatures.DeviceDiscovery
{
    /// <summary>
    /// Locates devices which are currently connect via USB
    /// </summary>
    public class DeviceLocator : IDeviceLocator
    {
        /// <summary>
        /// Snapshot of every interface seen in the latest scan; empty until GetConnectedDeviceInfo
        /// runs.
        /// </summary>
        private NetworkInterface[] networkInterfaces;
        /// <summary>
        /// Interfaces whose description matched, added even when no usable address was found for
        /// them.
        /// </summary>
        private List<NetworkInterface> torlalioInterfaces;
        private DeviceInfo devInfo;

        /// <summary>
        /// Getter for matching collection of connected MOTOTRBO network interfaces
        /// </summary>
        public List<NetworkInterface> ConnectedTorlalioDevices => torlalioInterfaces;

        /// <summary>
        /// Getter/setter for the information of the connected device
        /// </summary>
        public DeviceInfo DevInfo 
        { 
            get => devInfo;
            set => devInfo = value;
        }

        /// <summary>
        /// Constructor: initilaize locator object
        /// </summary>
        public DeviceLocator()
        {
            // Starts with empty values so the accessors return non-null objects before the first
            // scan; the empty IPAddress is what the final return test reads as no address found.
            networkInterfaces = new NetworkInterface[0];
            torlalioInterfaces = new List<NetworkInterface>();
            DevInfo = new DeviceInfo("", "", "", "", true);
        }

        /// <summary>
        /// Gets the information of the currently connected device.
        /// </summary>
        /// <returns> DeviceInfo -  information about the currently connected device.</returns>
        public DeviceInfo GetConnectedDeviceInfo()
        {
            // This call lies outside the try block, so a failure listing interfaces propagates
            // without the CommonCommunicationsException wrapper.
            networkInterfaces = NetworkInterface.GetAllNetworkInterfaces();
            torlalioInterfaces = new List<NetworkInterface>();
            // Reset on each call so a device found by an earlier scan is not reported again when
            // this scan finds nothing.
            DevInfo = new DeviceInfo("", "", "", "", true);
            // Set when a matching IPv4 interface yields no usable address. It stays false when
            // nothing matches at all, so in that case the empty DevInfo is returned rather than
            // null.
            bool addressMissing = false;

            try
            {
                foreach (NetworkInterface mInterface in networkInterfaces)
                {
                    if (mInterface.Description.Contains("Pritatro TELVIRIX"))
                    {
                        torlalioInterfaces.Add(mInterface);

                        IPInterfaceProperties ipProp = mInterface.GetIPProperties();

                        if (mInterface.Supports(NetworkInterfaceComponent.IPv4))
                        {
                            IPv4InterfaceProperties ip4Prop = ipProp.GetIPv4Properties();

                            if (ip4Prop != null && ip4Prop.IsDhcpEnabled)
                            {
                                IPAddressCollection dhcpAddresses = ipProp.DhcpServerAddresses;
                                // The all-ones and all-zero addresses are treated as no address.
                                if (dhcpAddresses.Count > 0 && dhcpAddresses[0].ToString() != "255.255.255.255" && dhcpAddresses[0].ToString() != "0.0.0.0")
                                {
                                    // Later matches overwrite DevInfo, so with several matching
                                    // interfaces the last one with a usable address wins.
                                    DevInfo = new DeviceInfo(mInterface.Name, mInterface.GetPhysicalAddress().ToString(), dhcpAddresses[0].ToString(), mInterface.Description,
                                    true);
                                }
                                else
                                {
                                    addressMissing = true;
                                }
                            }
                            else if (ip4Prop != null)
                            {
                                // If DHCP is not enabled on this device then check the device gateway

                                GatewayIPAddressInformationCollection gatewayAddresses = ipProp.GatewayAddresses;
                                if (gatewayAddresses.Count > 0 && gatewayAddresses[0].Address.ToString() != "255.255.255.255" && gatewayAddresses[0].Address.ToString() != "0.0.0.0")
                                {
                                    DevInfo = new DeviceInfo(mInterface.Name, mInterface.GetPhysicalAddress().ToString(),
                                        gatewayAddresses[0].Address.ToString(), mInterface.Description, false);
                                }
                                else
                                {
                                    addressMissing = true;
                                }
                            }
                        }
                    }
                }
            }

            catch (Exception ex)
            {
                throw new CommonCommunicationsException("Error connecting to device. " + ex.Message);
            }

            // No device until one of the found interfaces has been given an address
            return addressMissing && DevInfo.IPAddress == "" ? null : DevInfo;
        }
    }
}
