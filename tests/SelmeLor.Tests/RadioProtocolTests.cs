/*
 * Exercises the radio-protocol library against a StandInRadio over loopback TCP. Most tests open a
 * StandInSession, whose device sends each request through SequenceManager and RcmpMessageExecutor
 * over a TcpClientCommHandler, and check replies from the default data: serial number, zone list,
 * MPL block and per-zone channels. Others cover packing channels back to bytes, the device locator
 * with nothing connected, and refusals for a wrong password, a write outside clone mode and a peer
 * that never answers, each raised as a CommonCommunicationsException whose message names the
 * cause.
 */
using System.Net;
using System.Net.Sockets;
using CommonError.CommsErrors;
using SpecialFeatures.Common;
using SpecialFeatures.Common.Comms;
using SpecialFeatures.Common.Device;
using SpecialFeatures.DeviceDiscovery;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;
using Xunit;

namespace SelmeLor.Tests
{
    /// <summary>
    /// The radio-protocol library through TorlalioDevice, joined as HomePage joins it, against the radio stand-in.
    /// </summary>
    public class RadioProtocolTests
    {
        [Fact]
        public void ReadPathReturnsTheRadiosSerialNumberZonesAndMplBlock()
        {
            using var session = new StandInSession();
            ITorlalioDevice device = session.Device;

            Assert.Equal("TLX0012345", device.ReadSerialNumber());

            QueryClonnableZonesExistReplyData exists = device.QueryClonableZonesExists();
            Assert.True(exists.HasClonableZones);
            Assert.Equal(1, exists.DeviceCloneVersion);
            // This count is passed to QueryClonableZonesInfo, which returns one entry per clonable
            // zone.
            Assert.Equal(3, exists.NumberOfClonableZones);
            Assert.True(exists.Vhf && exists.UhfR1 && !exists.UhfR2);
            Assert.Equal(8, exists.ZoneTextSizeTop);

            QueryCloneInfoReplyData info = device.QueryClonableZonesInfo(exists.NumberOfClonableZones);
            Assert.Equal(new[] { "Fire Ops", "Police", "Mutual Aid" }, info.ZoneInfoList.Select(z => z.ZoneName));
            // Only the second zone, Police, is protected; reading it below needs the password
            // 4321.
            Assert.Equal(new[] { 0, 1, 0 }, info.ZoneInfoList.Select(z => z.ZoneProtectedStatus));
            Assert.Equal(3, info.ZoneInfoList[0].NumChannels);

            MplBlockInfoData mpl = device.ReadMplBlockInfo();
            Assert.Equal(3, mpl.NumberOfMplEntries);
            Assert.Equal("DPL 125", mpl.MplDataArray[2].MplAlias);
            Assert.Equal(18, mpl.MplDataArray[2].TxDPLCode);

            ReadZoneInfoAtClonableIndexReplyData zone = device.ReadZoneInfoAtClonableIndex(1, RcmpConstants.PasswordEncodingType.UCS2, "", 1, 3);
            Assert.Equal("Fire Ops", zone.ZoneAlias);
            Assert.Equal("FIRE OPS", zone.TopDisplayZoneAlias);
            Assert.Equal(3, zone.ChannelsArray.Length);
            Assert.Equal("Fire Tac 3", zone.ChannelsArray[2].ChannelAlias);
            // Channel frequencies come back as counts of 5 Hz, so 154.295 MHz reads as 154295000 /
            // 5.
            Assert.Equal(154295000 / 5, zone.ChannelsArray[2].RxTaFrequency);
            Assert.Equal(18, zone.ChannelsArray[2].RxTaDPLCode);

            ReadZoneInfoAtClonableIndexReplyData police = device.ReadZoneInfoAtClonableIndex(2, RcmpConstants.PasswordEncodingType.ASCII, "4321", 1, 2);
            Assert.Equal("Police", police.ZoneAlias);
            Assert.Equal(1, police.ZoneProtection);
            Assert.Equal(458650000 / 5, police.ChannelsArray[0].TxFrequency);
        }

        [Fact]
        public void ChannelsPackedByChannelDataParseBackEqual()
        {
            using var session = new StandInSession();
            ReadZoneInfoAtClonableIndexReplyData zone = session.Device.ReadZoneInfoAtClonableIndex(1, RcmpConstants.PasswordEncodingType.UCS2, "", 1, 3);
            ChannelData[] channels = zone.ChannelsArray;
            // Two fields are changed so the packed bytes carry values the radio did not send, and
            // the round trip must still keep them.
            channels[1].RxTaNetworkID = 40000;
            channels[2].PLDeviation = 300;

            // All channels are packed into one array, one fixed-size record after another, using
            // the zone's alias sizes and encoding.
            byte[] packed = new ChannelData().MapFieldsToBytes(channels, zone.ChannelAliasSize, zone.TopDisplayChannelAliasSize, zone.ChannelAliasCharEncoding);

            // Record size = array length / channel count and must equal the size the radio
            // reported; each slice is then parsed alone and compared field by field.
            int size = packed.Length / channels.Length;
            Assert.Equal(zone.ChanDataStructureSize, size);
            ChannelData[] parsed = Enumerable.Range(0, channels.Length)
                .Select(entry => new ChannelData(packed.Skip(entry * size).Take(size).ToArray(), zone.ChannelAliasSize, zone.TopDisplayChannelAliasSize,
                                                 zone.ChannelAliasCharEncoding, zone.TopDisplayChanAliasCharEncoding)).ToArray();
            Assert.Equivalent(channels, parsed, strict: true);
        }

        [Fact]
        public void DeviceLocatorWithNoRadioConnectedNowForgetsTheEarlierOne()
        {
            // A locator that already holds earlier device info while no radio is attached.
            var locator = new DeviceLocator { DevInfo = new DeviceInfo("radio", "00", "192.168.10.1", "Pritatro TELVIRIX", true) };

            // The earlier info is dropped: the connected device has an empty address and the
            // device list is empty.
            Assert.Equal("", locator.GetConnectedDeviceInfo().IPAddress);
            Assert.Empty(locator.ConnectedTorlalioDevices);
        }

        [Fact]
        public void ProtectedZoneWithWrongPasswordIsRefused()
        {
            using var session = new StandInSession();

            var ex = Assert.Throws<CommonCommunicationsException>(() =>
                session.Device.ReadZoneInfoAtClonableIndex(2, RcmpConstants.PasswordEncodingType.UCS2, "1111", 1, 2));
            Assert.Contains("PasswordVerificationFailure", ex.Message);
        }

        [Fact]
        public void WriteOutsideCloneModeIsRefused()
        {
            using var session = new StandInSession();
            MplBlockInfoData mpl = session.Device.ReadMplBlockInfo();

            // The MPL block just read is written back without entering clone mode first, and the
            // radio refuses it.
            var ex = Assert.Throws<CommonCommunicationsException>(() => session.Device.WriteMplBlockInfo(mpl));
            Assert.Contains("IncorrectMode", ex.Message);
        }

        [Fact]
        public void RadioThatDoesNotAnswerFailsTheRead()
        {
            // Port 0 lets the system pick a free port; nothing reads or replies on this listener,
            // so the read gets no answer.
            var silent = new TcpListener(IPAddress.Loopback, 0);
            silent.Start();
            var comms = new TcpClientCommHandler(IPAddress.Loopback, ((IPEndPoint)silent.LocalEndpoint).Port, 2000);
            comms.OpenPort();
            try
            {
                // Built as StandInSession builds its device, but with no DeviceInfo.
                ITorlalioDevice device = new TorlalioDevice(new SequenceManager(new RcmpMessageExecutor(comms)), comms, null);

                var ex = Assert.Throws<CommonCommunicationsException>(() => device.ReadSerialNumber());
                Assert.Contains("did not answer", ex.Message);
            }
            finally
            {
                // Closed in finally so the port and listener are released even when an assertion
                // fails.
                comms.ClosePort();
                silent.Stop();
            }
        }
    }
}
