/*
 * Reads two zones from a StandInRadio with ZoneData.ReadZone, saves each with ZoneData.Save, and
 * checks the saved XML holds every element the page's loader reads before deserializing it back
 * into a Zone. ReadZone needs the replies of QueryClonableZonesExists and ReadMplBlockInfo, one
 * ZoneQueryInfo and the zone's password, so those queries run first. Another test empties a zone
 * by cloning it back with no channels and no MPL entries, then reads it again. Two more pin the
 * Resources tables that tie indexes to PL and DPL codes, frequencies, deviation and bandwidth.
 */
using System.Collections.ObjectModel;
using System.Xml.Linq;
using System.Xml.Serialization;
using SelmeLor;
using SpecialFeatures.Common;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;
using Xunit;

namespace SelmeLor.Tests
{
    /// <summary>
    /// Read Zones: zones read from the radio land in zone files that HomePage.LoadFile reads whole.
    /// </summary>
    public class ReadZonesTests
    {
        // The elements HomePage.LoadFile reads, by parent.
        private static readonly string[] ZoneElements = { "ZoneName", "Protect", "zoneAliasLength", "FCC_Mandate", "DigitalAnalogSupport", "cloneStatus", "topZnName", "TopZoneDisplayMaxLength", "topDisplayZoneAliasSize", "clonableZoneIndex", "numberOfChannels", "fppEnabled", "dynamicZoneEnabled", "zoneAliasCharEncoding", "topDisplayZoneAliasCharEncoding", "startChannelIndex", "endChannelIndex", "channelAliasCharEncoding", "channelAliasSize", "topDisplayChanAliasCharEncoding", "topDisplayChannelAliasSize", "chanDataStructureSize", "RadioType", "mplList" };
        private static readonly string[] RadioTypeElements = { "VHF", "UHF", "UHF2", "Extended_UHF", "seven_by_eightHundred", "eight_by_nineHundred", "nineHundred" };
        private static readonly string[] MplListElements = { "mplAliasCharEncoding", "mplAliasSize", "mplDataStructureSize", "numberOfMplEntries", "mplPresetIndex" };
        /// <summary>
        /// MplEntryElements is checked in every MplEntry and PersonalityElements in every
        /// Conventional_Personality, not only the first.
        /// </summary>
        private static readonly string[] MplEntryElements = { "mplAlias", "rxTaSquelchType", "rxTaPLCode", "rxTaDPLCode", "rxTaDPLInvert", "txSquelchType", "txPLCode", "txDPLCode", "txDPLInvert", "directSquelchType", "directPLCode", "directDPLCode", "directDPLInvert" };
        private static readonly string[] ChannelElements = { "channelName", "channelNumber", "topChName", "Conventional_Personality" };
        private static readonly string[] PersonalityElements = { "rxSignalingType", "txSignalingType", "txDeviationChanSpacing", "txNetworkID", "rxNetworkID", "rxTaPLCode", "txPLCode", "rxTaDPLCode", "txDPLCode", "rxTaDPLInvert", "txDPLInvert", "rxTaSquelchType", "txSquelchType", "txFrequency", "rxFrequency", "digitalModulator", "taMode", "directFrequency", "directNetworkID", "directPLCode", "directDPLCode", "directDPLInvert", "userSelectablePLType", "rxUnmuteRule", "userSelectableDirectMode", "txMode", "directSquelchType", "plDeviation" };

        [Fact]
        public void ReadZones_FromStandIn_WritesZoneFilesThatLoadFileReads()
        {
            using StandInSession session = new StandInSession();
            ITorlalioDevice device = session.Device;
            string folder = Directory.CreateTempSubdirectory().FullName;
            try
            {
                QueryClonnableZonesExistReplyData exists = device.QueryClonableZonesExists();
                ZoneQueryInfo[] zoneList = device.QueryClonableZonesInfo(exists.NumberOfClonableZones).ZoneInfoList;
                MplBlockInfoData mpl = device.ReadMplBlockInfo();
                ZoneQueryInfo police = zoneList.Single(z => z.ZoneName == "Police");
                // Police must be protected so its read uses the password 4321, while Fire Ops is
                // read with an empty one.
                Assert.NotEqual(0, police.ZoneProtectedStatus);

                foreach (Zone read in new[] { ZoneData.ReadZone(device, zoneList.Single(z => z.ZoneName == "Fire Ops"), "", exists, mpl),
                                              ZoneData.ReadZone(device, police, "4321", exists, mpl) })
                {
                    // FilePath is expected to name the file after the zone, as the checks for
                    // Police.xml and Fire Ops.xml below assume.
                    ZoneData.Save(read, ZoneData.FilePath(folder, read.ZoneName));
                }

                string file = Path.Combine(folder, "Police.xml");
                XElement root = XDocument.Load(file).Root;
                Assert.Equal("Zone", root.Name.LocalName);
                Assert.All(ZoneElements, name => Assert.NotNull(root.Element(name)));
                Assert.All(RadioTypeElements, name => Assert.NotNull(root.Element("RadioType").Element(name)));
                Assert.All(MplListElements, name => Assert.NotNull(root.Element("mplList").Element(name)));
                // Three MPL entries and two Police channels are expected, and each must carry
                // every listed element.
                Assert.Equal(3, root.Element("mplList").Descendants("MplEntry").Count());
                Assert.All(root.Element("mplList").Descendants("MplEntry"), entry => Assert.All(MplEntryElements, name => Assert.NotNull(entry.Element(name))));
                Assert.Equal(2, root.Descendants("Channel").Count());
                Assert.All(root.Descendants("Channel"), channel => Assert.All(ChannelElements, name => Assert.NotNull(channel.Element(name))));
                Assert.All(root.Descendants("Conventional_Personality"), personality => Assert.All(PersonalityElements, name => Assert.NotNull(personality.Element(name))));
                Assert.Equal("true", root.Element("Protect").Value);
                Assert.Equal("true", root.Element("RadioType").Element("UHF").Value);
                Assert.Equal("90730000", root.Descendants("rxFrequency").First().Value);   // 453.65 MHz in the radio's 5 Hz steps

                Zone zone;
                using (StreamReader reader = new StreamReader(file))
                {
                    // XmlSerializer skips elements it does not recognise, so reading the file
                    // whole and checking values below shows the layout matches the Zone type.
                    zone = (Zone)new XmlSerializer(typeof(Zone)).Deserialize(reader);
                }
                Assert.Equal(("Police", "POLICE", 2, 1, 8), (zone.ZoneName, zone.topZnName, zone.numberOfChannels, zone.cloneStatus, zone.TopZoneDisplayMaxLength));
                // Transmit is still the raw 5 Hz count: 458.65 MHz reads back as 458650000 / 5.
                Assert.Equal(("PD Dispatch", 458650000 / 5, true, 13), (zone.zone_channels[0].channelName, zone.zone_channels[0].Conventional_Personality.txFrequency,
                              zone.zone_channels[0].Conventional_Personality.userSelectableDirectMode, zone.zone_channels[0].Conventional_Personality.txPLCode));
                Assert.Equal("PL 156.7", zone.mplList.mplEntryArray[0].mplAlias);
                Assert.True(File.Exists(Path.Combine(folder, "Fire Ops.xml")));
            }
            finally
            {
                // The temporary folder is removed even when an assertion fails.
                Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void ReadZones_ZoneWithoutChannelsOnARadioWithoutMplEntries_IsReadEmpty()
        {
            using StandInSession session = new StandInSession();
            ITorlalioDevice device = session.Device;
            QueryClonnableZonesExistReplyData exists = device.QueryClonableZonesExists();
            QueryCloneInfoReplyData info = device.QueryClonableZonesInfo(exists.NumberOfClonableZones);
            MplBlockInfoData mpl = device.ReadMplBlockInfo();
            // Zone 0 is read only as a template; its channels are cleared before it is cloned.
            Zone empty = ZoneData.ReadZone(device, info.ZoneInfoList[0], "", exists, mpl);
            empty.zone_channels.Clear();
            // Cloning writes the emptied zone into the third target slot and sends an MPL block
            // with the radio's sizes but no entries.
            device.CloneDevice(new MplBlockInfoData { MplAliasSize = mpl.MplAliasSize, MplDataStructureSize = mpl.MplDataStructureSize }, CommonUtility.BuildZoneData(new ObservableCollection<Zone> { CloneRules.ApplyDrop(empty, CloneRules.BuildTargetZones(exists, info)[2]) }, ""));

            // Queried again after the clone, so the count reflects what was written.
            ZoneQueryInfo emptied = device.QueryClonableZonesInfo(exists.NumberOfClonableZones).ZoneInfoList[2];
            Assert.Equal(0, emptied.NumChannels);
            // The MPL block is read again rather than reusing the earlier one, so the empty list
            // comes from the radio.
            Zone read = ZoneData.ReadZone(device, emptied, "", exists, device.ReadMplBlockInfo());
            Assert.Empty(read.zone_channels);
            Assert.Empty(read.mplList.mplEntryArray);
        }

        [Fact]
        public void Resources_PLAndDPLCodesCountFromOneAndPairWithTheFrequencyAtTheSamePosition()
        {
            Resources resources = new Resources();

            // Code tables count from 1: index 1 holds the first code and tx has no key 0.
            Assert.Equal("XZ", resources.rxPLIndexToCodes[1]);
            Assert.False(resources.txPLIndexToCodes.ContainsKey(0));
            // The same index 34 yields the same frequency through both the tx and rx tables.
            Assert.Equal("156.7", resources.txPLCodesToFreqs[resources.txPLIndexToCodes[34]]);
            Assert.Equal("156.7", resources.rxPLCodesToFreqs[resources.rxPLIndexToCodes[34]]);
            Assert.Equal("023", resources.txDPLIndexToCodes[1]);
            Assert.Equal("023", resources.rxDPLIndexToCodes[1]);
        }

        [Fact]
        public void Resources_DeviationAndBandwidthShareOneIndex()
        {
            Resources resources = new Resources();

            // Equal keys let one txDeviationChanSpacing index pick both values; index 0 is the 2.5
            // kHz / 12.5 kHz pair.
            Assert.Equal(resources.txDeviation.Keys, resources.channelSpacing.Keys);
            Assert.Equal(("2.5 kHz", "12.5 kHz"), (resources.txDeviation[0], resources.channelSpacing[0]));
        }
    }
}
