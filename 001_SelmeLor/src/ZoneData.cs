using CommonError.CommsErrors;
using SpecialFeatures;
using SpecialFeatures.Common;
using SpecialFeatures.Common.Comms;
using SpecialFeatures.Common.Device;
using SpecialFeatures.DeviceDiscovery;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;
using System;
using System.IO;
using System.Net;
using System.Xml.Serialization;

namespace SelmeLor
{
    /// <summary>
    /// Reads zones from the radio and keeps them as zone files: the opposite way of
    /// CommonUtility.BuildZoneData and BuildMPLData, in the form HomePage.LoadFile reads.
    /// </summary>
    public static class ZoneData
    {
        #region Radio

        /// <summary>
        /// Locates the one connected radio and opens it as HomePage does.
        /// </summary>
        /// <param name="commsChannel"> The opened channel; the caller closes it.</param>
        /// <returns> The radio to talk to.</returns>
        public static ITorlalioDevice OpenRadio(out ICommsHandler commsChannel)
        {
            commsChannel = null;
            IDeviceLocator deviceLocator = new DeviceLocator();
            DeviceInfo connectedDeviceInfo = deviceLocator.GetConnectedDeviceInfo();

            if (connectedDeviceInfo == null)
            {
                throw new CommonCommunicationsException("Error connecting to device.");
            }

            switch (deviceLocator.ConnectedTorlalioDevices.Count)
            {
                case 0:
                    throw new CommonCommunicationsException("Error detecting a connected device.");
                case 1:
                    break;
                default:
                    throw new CommonCommunicationsException("Multiple devices detected. Only one connected device is supported.");
            }

            commsChannel = new TcpClientCommHandler(IPAddress.Parse(connectedDeviceInfo.IPAddress), Constants.WiredPortNumber, Constants.DefaultReceiveTimeout);
            commsChannel.OpenPort();

            return new TorlalioDevice(new SequenceManager(new RcmpMessageExecutor(commsChannel)), commsChannel, connectedDeviceInfo);
        }

        /// <summary>
        /// Reads all channels of one clonable zone and turns the reply into a Zone.
        /// </summary>
        /// <param name="device"> The opened radio.</param>
        /// <param name="zoneInfo"> The zone as the zone list of the radio names it.</param>
        /// <param name="password"> The zone password; "" for an unprotected zone.</param>
        /// <param name="exists"> The clonable zones reply of the radio.</param>
        /// <param name="mpl"> The MPL block of the radio.</param>
        public static Zone ReadZone(ITorlalioDevice device, ZoneQueryInfo zoneInfo, string password,
                                    QueryClonnableZonesExistReplyData exists, MplBlockInfoData mpl)
        {
            ReadZoneInfoAtClonableIndexReplyData zoneReply = device.ReadZoneInfoAtClonableIndex((ushort)zoneInfo.ClonableZoneNumber,
                                                                RcmpConstants.PasswordEncodingType.UCS2, password,
                                                                1, (ushort)zoneInfo.NumChannels);
            return FromRadio(zoneReply, exists, mpl);
        }

        #endregion

        #region Conversion

        /// <summary>
        /// Turns the replies of the radio into a Zone with its raw fields.
        /// </summary>
        /// <param name="zoneReply"> The zone as read from the radio.</param>
        /// <param name="exists"> The clonable zones reply: band, FCC mandate, top display size, clone status.</param>
        /// <param name="mpl"> The MPL block of the radio.</param>
        public static Zone FromRadio(ReadZoneInfoAtClonableIndexReplyData zoneReply, QueryClonnableZonesExistReplyData exists, MplBlockInfoData mpl)
        {
            Zone zone = new Zone();
            zone.ZoneName = zoneReply.ZoneAlias;
            zone.Protect = Convert.ToBoolean(zoneReply.ZoneProtection);
            zone.clonableZoneIndex = zoneReply.ClonableZoneIndex;
            zone.numberOfChannels = zoneReply.NumberOfChannels;
            zone.fppEnabled = zoneReply.FPPEnabled;
            zone.dynamicZoneEnabled = zoneReply.DynamicZoneEnabled;
            zone.zoneAliasCharEncoding = zoneReply.ZoneAliasCharEncoding;
            zone.zoneAliasLength = zoneReply.ZoneAliasLength;
            zone.topDisplayZoneAliasCharEncoding = zoneReply.TopDisplayZoneAliasCharEncoding;
            zone.topDisplayZoneAliasSize = zoneReply.TopDisplayZoneAliasSize;
            zone.topZnName = zoneReply.TopDisplayZoneAlias;
            zone.startChannelIndex = zoneReply.StartChannelIndex;
            zone.endChannelIndex = zoneReply.EndChannelIndex;
            zone.channelAliasCharEncoding = zoneReply.ChannelAliasCharEncoding;
            zone.channelAliasSize = zoneReply.ChannelAliasSize;
            zone.topDisplayChanAliasCharEncoding = zoneReply.TopDisplayChanAliasCharEncoding;
            zone.topDisplayChannelAliasSize = zoneReply.TopDisplayChannelAliasSize;
            zone.chanDataStructureSize = zoneReply.ChanDataStructureSize;

            zone.TopZoneDisplayMaxLength = exists.ZoneTextSizeTop;
            zone.FCC_Mandate = exists.FccMandatedBandwidth;
            zone.cloneStatus = exists.CloneZoneStatus;
            zone.RadioType = CloneRules.BandsOf(exists);

            zone.mplList = FromRadio(mpl);

            foreach (ChannelData channelData in zoneReply.ChannelsArray)
            {
                zone.zone_channels.Add(FromRadio(channelData));
            }

            zone.ZoneName_UI = zone.ZoneName;
            zone.topZnName_UI = zone.topZnName;

            return zone;
        }

        /// <summary>
        /// Turns the MPL block of the radio into the MPL list of a zone.
        /// </summary>
        private static MPLBlock FromRadio(MplBlockInfoData mpl)
        {
            MPLBlock mplBlock = new MPLBlock();
            mplBlock.mplAliasCharEncoding = mpl.MplAliasCharEncoding;
            mplBlock.mplAliasSize = mpl.MplAliasSize;
            mplBlock.mplPresetIndex = mpl.MplPresetIndex;
            mplBlock.numberOfMplEntries = (ushort)mpl.NumberOfMplEntries;
            mplBlock.mplDataStructureSize = (ushort)mpl.MplDataStructureSize;

            foreach (MplData mplData in mpl.MplDataArray)
            {
                MPLBlock.MplEntry mplEntry = new MPLBlock.MplEntry();
                mplEntry.mplAlias = mplData.MplAlias;
                mplEntry.rxTaSquelchType = mplData.RxTaSquelchType;
                mplEntry.rxTaPLCode = mplData.RxTaPLCode;
                mplEntry.rxTaDPLCode = mplData.RxTaDPLCode;
                mplEntry.rxTaDPLInvert = mplData.RxTaDPLInvert;
                mplEntry.txSquelchType = mplData.TxSquelchType;
                mplEntry.txPLCode = mplData.TxPLCode;
                mplEntry.txDPLCode = mplData.TxDPLCode;
                mplEntry.txDPLInvert = mplData.TxDPLInvert;
                mplEntry.directSquelchType = mplData.DirectSquelchType;
                mplEntry.directPLCode = mplData.DirectPLCode;
                mplEntry.directDPLCode = mplData.DirectDPLCode;
                mplEntry.directDPLInvert = mplData.DirectDPLInvert;
                mplBlock.mplEntryArray.Add(mplEntry);
            }

            return mplBlock;
        }

        /// <summary>
        /// Turns a channel record of the radio into a Channel with its conventional personality.
        /// </summary>
        private static Channel FromRadio(ChannelData channelData)
        {
            Channel chan = new Channel();
            chan.channelNumber = channelData.ChannelNumber;
            chan.channelName = channelData.ChannelAlias;
            chan.topChName = channelData.TopDisplayChannelAlias;
            chan.channelName_UI = chan.channelName;
            chan.topChName_UI = chan.topChName;

            ConventionalPersonality personality = chan.Conventional_Personality;
            personality.rxFrequency = channelData.RxTaFrequency;
            personality.txFrequency = channelData.TxFrequency;
            personality.directFrequency = channelData.DirectFrequency;
            personality.txDeviationChanSpacing = channelData.TxDevivationChanSpacing;
            personality.rxNetworkID = channelData.RxTaNetworkID;
            personality.txNetworkID = channelData.TxNetworkID;
            personality.directNetworkID = channelData.DirectNetworkID;
            personality.userSelectablePLType = (ushort)channelData.UserSelectablePLType;
            personality.txMode = channelData.TxMode;
            personality.digitalModulator = channelData.DigitalModulator;
            personality.rxUnmuteRule = channelData.RxUnmuteRule;
            personality.rxSignalingType = channelData.RxSignallingType;
            personality.taMode = channelData.TaMode;
            personality.userSelectableDirectMode = Convert.ToBoolean(channelData.UserSelectableDirectMode);
            personality.rxTaSquelchType = channelData.RxTaSquelchType;
            personality.rxTaPLCode = channelData.RxTaPLCode;
            personality.rxTaDPLCode = channelData.RxTaDPLCode;
            personality.rxTaDPLInvert = channelData.RxTaDPLInvert;
            personality.txSignalingType = channelData.TxSignallingType;
            personality.txSquelchType = channelData.TxSquelchType;
            personality.txPLCode = channelData.TxPLCode;
            personality.txDPLCode = channelData.TxDPLCode;
            personality.txDPLInvert = channelData.TxDPLInvert;
            personality.directSquelchType = channelData.DirectSquelchType;
            personality.directPLCode = channelData.DirectPLCode;
            personality.directDPLCode = channelData.DirectDPLCode;
            personality.directDPLInvert = channelData.DirectDPLInvert;
            personality.plDeviation = channelData.PLDeviation;

            return chan;
        }

        #endregion

        #region Zone files

        /// <summary>
        /// The file of a zone in a folder: the zone name, made safe for the file system, with ".xml".
        /// </summary>
        /// <param name="folder"> The zone folder of the settings.</param>
        /// <param name="zoneName"> The name of the zone.</param>
        public static string FilePath(string folder, string zoneName)
        {
            foreach (char invalid in Path.GetInvalidFileNameChars())
            {
                zoneName = zoneName.Replace(invalid, '_');
            }

            return Path.Combine(folder, zoneName + ".xml");
        }

        /// <summary>
        /// Writes a zone to its file with an XmlSerializer of Zone, the form HomePage.LoadFile reads.
        /// </summary>
        /// <param name="zone"> The zone to write.</param>
        /// <param name="filePath"> The file to write; an existing one is overwritten.</param>
        public static void Save(Zone zone, string filePath)
        {
            XmlSerializer serializer = new XmlSerializer(typeof(Zone));
            using (StreamWriter writer = new StreamWriter(filePath))
            {
                serializer.Serialize(writer, zone);
            }
        }

        #endregion
    }
}
