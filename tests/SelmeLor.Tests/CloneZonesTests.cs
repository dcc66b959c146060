/*
 * Tests the Clone Zones rules against the session's device. Each radio test first queries the zone
 * count, the zone info and the MPL block, because ReadZone, BuildTargetZones and MergeMpl all take
 * those replies. It then reads a source zone, drops it onto a target zone with ApplyDrop, clones
 * with CloneDevice and reads the radio back. The band and auto-map tests call CloneRules alone on
 * hand-built RadioType and Zone values, with no device.
 */
using System.Collections.ObjectModel;
using CommonError.CommsErrors;
using SpecialFeatures.Common;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;
using Xunit;

namespace SelmeLor.Tests
{
    /// <summary>
    /// The Clone Zones job: zones read as the read job reads them, dropped onto the target zones of the
    /// radio stand-in, cloned and read back; the MPL choice and merge, the band check and the auto-map.
    /// </summary>
    public class CloneZonesTests
    {
        [Fact]
        public void DroppedZoneIsClonedAndReadsBackEqual()
        {
            using var session = new StandInSession();
            ITorlalioDevice device = session.Device;
            QueryClonnableZonesExistReplyData exists = device.QueryClonableZonesExists();
            QueryCloneInfoReplyData info = device.QueryClonableZonesInfo(exists.NumberOfClonableZones);
            MplBlockInfoData mpl = device.ReadMplBlockInfo();
            // The empty password works here because the radio checks a password only when the
            // zone's protection byte is 1, and zone 0 is unprotected, as the next test's Protect
            // assertion shows.
            Zone source = ZoneData.ReadZone(device, info.ZoneInfoList[0], "", exists, mpl);
            // The names include non-ASCII characters. They come back unchanged only if the aliases
            // are packed as UCS-2 (encoding 1), since Encoding.ASCII would turn each of them into
            // '?'.
            source.ZoneName = source.ZoneName_UI = "Fire Ops Nº2";
            source.zone_channels[0].channelName = source.zone_channels[0].channelName_UI = "Estación";
            source.mplList.mplEntryArray[0].mplAlias = "PL Nº1";
            // Frequencies are held as Hz/5, so 154310000 Hz is stored as 30862000.
            source.zone_channels[1].Conventional_Personality.txFrequency = 154310000 / 5;

            ObservableCollection<Zone> targets = CloneRules.BuildTargetZones(exists, info);
            Assert.Equal(new[] { false, true, false }, targets.Select(zone => zone.Protect));
            Zone dropped = CloneRules.ApplyDrop(source, targets[2]);
            // The target zone is unprotected, so the zone data carries an empty password. The MPL
            // written is the dropped zone's list merged into the radio's own list.
            device.CloneDevice(CloneRules.MergeMpl(CommonUtility.BuildMPLData(dropped.mplList), mpl),
                               CommonUtility.BuildZoneData(new ObservableCollection<Zone> { dropped }, ""));

            QueryCloneInfoReplyData infoAfter = device.QueryClonableZonesInfo(exists.NumberOfClonableZones);
            // Only the third zone is renamed, because ApplyDrop put the source zone onto
            // targets[2]. Fire Ops and Police keep their names.
            Assert.Equal(new[] { "Fire Ops", "Police", "Fire Ops Nº2" }, infoAfter.ZoneInfoList.Select(zone => zone.ZoneName));
            // The MPL block is read again because the clone rewrote it, and the source zone's MPL
            // list is compared against what is on the radio now.
            Zone readBack = ZoneData.ReadZone(device, infoAfter.ZoneInfoList[2], "", exists, device.ReadMplBlockInfo());
            // With strict set, the read-back zone may hold no members beyond those of the dropped
            // zone, so every field has to round-trip exactly.
            Assert.Equivalent(dropped, readBack, strict: true);
        }

        [Theory]
        [InlineData("4321", true)]
        [InlineData("1111", false)]
        public void CloningOntoTheProtectedZoneNeedsItsPassword(string password, bool cloned)
        {
            using var session = new StandInSession();
            ITorlalioDevice device = session.Device;
            QueryClonnableZonesExistReplyData exists = device.QueryClonableZonesExists();
            QueryCloneInfoReplyData info = device.QueryClonableZonesInfo(exists.NumberOfClonableZones);
            MplBlockInfoData mpl = device.ReadMplBlockInfo();
            Zone dropped = CloneRules.ApplyDrop(ZoneData.ReadZone(device, info.ZoneInfoList[0], "", exists, mpl),
                                                CloneRules.BuildTargetZones(exists, info)[1]);
            // ApplyDrop sets this flag because targets[1] is the protected zone. That makes
            // BuildZoneData's password part the one the radio verifies.
            Assert.True(dropped.CloningToProtectedZone);

            void Clone() => device.CloneDevice(mpl, CommonUtility.BuildZoneData(new ObservableCollection<Zone> { dropped }, password));

            if (cloned)
            {
                Clone();
                Assert.Equal("Fire Ops", device.QueryClonableZonesInfo(exists.NumberOfClonableZones).ZoneInfoList[1].ZoneName);
            }
            else
            {
                Assert.Contains("PasswordVerificationFailure", Assert.Throws<CommonCommunicationsException>(Clone).Message);
                // The radio answers WriteMplInfo with IncorrectMode only when it is not in clone
                // mode. This error therefore shows that the exit-clone-mode command was still
                // sent.
                Assert.Contains("IncorrectMode", Assert.Throws<CommonCommunicationsException>(() => device.WriteMplBlockInfo(mpl)).Message);   // the failed clone left clone mode
            }
        }

        [Fact]
        public void PickedShorterMplListIsMergedIntoTheRadios()
        {
            using var session = new StandInSession();
            ITorlalioDevice device = session.Device;
            QueryClonnableZonesExistReplyData exists = device.QueryClonableZonesExists();
            QueryCloneInfoReplyData info = device.QueryClonableZonesInfo(exists.NumberOfClonableZones);
            MplBlockInfoData mpl = device.ReadMplBlockInfo();
            Zone fireOps = ZoneData.ReadZone(device, info.ZoneInfoList[0], "", exists, mpl);
            Zone mutualAid = ZoneData.ReadZone(device, info.ZoneInfoList[2], "", exists, mpl);
            // Removing an entry and setting numberOfMplEntries together keeps the count in step
            // with the array. Changing entry 0 makes this list differ from the Fire Ops list.
            mutualAid.mplList.mplEntryArray.RemoveAt(2);
            mutualAid.mplList.numberOfMplEntries = 2;
            mutualAid.mplList.mplEntryArray[0].mplAlias = "PL 131.8";
            mutualAid.mplList.mplEntryArray[0].txPLCode = 24;

            // Two reads of the same zone have equal MPL lists, so they collapse to a single zone.
            Assert.Single(CloneRules.DistinctMplZones(new[] { fireOps, ZoneData.ReadZone(device, info.ZoneInfoList[0], "", exists, mpl) }));
            ObservableCollection<Zone> targets = CloneRules.BuildTargetZones(exists, info);
            ObservableCollection<Zone> dropped = new ObservableCollection<Zone> { CloneRules.ApplyDrop(fireOps, targets[0]), CloneRules.ApplyDrop(mutualAid, targets[2]) };
            List<Zone> mplZones = CloneRules.DistinctMplZones(dropped);
            Assert.Equal(new[] { "Fire Ops", "Mutual Aid" }, mplZones.Select(zone => zone.ZoneName));

            // The picked list has two entries and the radio's list has three. The merge puts the
            // picked entries first and keeps the radio's third entry, giving the 24, 13, 1 codes
            // asserted below.
            device.CloneDevice(CloneRules.MergeMpl(CommonUtility.BuildMPLData(mplZones[1].mplList), mpl), CommonUtility.BuildZoneData(dropped, ""));

            MplBlockInfoData mplAfter = device.ReadMplBlockInfo();
            Assert.Equal(new[] { "PL 131.8", "PL 100.0", "DPL 125" }, mplAfter.MplDataArray.Select(entry => entry.MplAlias));
            Assert.Equal(new[] { 24, 13, 1 }, mplAfter.MplDataArray.Select(entry => entry.TxPLCode));
        }

        [Theory]
        [InlineData(true, false, true)]
        [InlineData(true, true, false)]
        [InlineData(false, true, false)]
        public void ZoneOfABandTheTargetRadioLacksIsOutOfBand(bool vhf, bool uhf2, bool inBand)
        {
            RadioType radioBands = new RadioType { VHF = true, UHF = true };

            // The radio has VHF and UHF only. VHF alone is in band, but any case that includes
            // UHF2 is out of band.
            Assert.Equal(inBand, CloneRules.IsInBand(new RadioType { VHF = vhf, UHF2 = uhf2 }, radioBands));
        }

        [Fact]
        public void NextRadioGetsTheDroppedZoneOnTheFirstZoneOfTheSameName()
        {
            static Zone Target(string name, int index) => new Zone { ZoneName = name, clonableZoneIndex = index, cloneStatus = 1 };
            List<Zone> originals = new List<Zone> { Target("Fire Ops", 1), Target("Police", 2), Target("Mutual Aid", 3) };
            List<Zone> targets = new List<Zone>(originals);
            targets[0] = CloneRules.ApplyDrop(new Zone { ZoneName = "EMS" }, originals[0]);
            targets[1] = CloneRules.ApplyDrop(new Zone { ZoneName = "SAR" }, originals[1]);
            List<Zone> nextTargets = new List<Zone> { Target("Mutual Aid", 4), Target("Police", 5), Target("Police", 6) };

            // DroppedZones finds EMS on Fire Ops and SAR on Police. The next radio has no Fire Ops
            // zone, so only SAR maps, and it maps onto the first of the two Police zones, index 5.
            List<KeyValuePair<int, Zone>> mapped = CloneRules.AutoMap(CloneRules.DroppedZones(targets, originals), nextTargets);

            Assert.Equal(1, Assert.Single(mapped).Key);
            Zone remapped = CloneRules.ApplyDrop(mapped[0].Value, nextTargets[1]);
            Assert.Equal(("SAR", 5), (remapped.ZoneName, remapped.clonableZoneIndex));
        }
    }
}
