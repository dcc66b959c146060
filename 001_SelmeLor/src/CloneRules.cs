using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;

namespace SelmeLor
{
    /// <summary>
    /// The rules of the Clone Zones page that need no window: the target zone list built from the
    /// radio's replies, a drop of a source zone onto a target zone, the band check, the choice and
    /// merge of the MPL list and the auto-map onto a next radio.
    /// </summary>
    public static class CloneRules
    {
        #region Target radio

        /// <summary>
        /// The bands of a target radio, from the band flags of its clonable-zones-exist reply.
        /// </summary>
        public static RadioType BandsOf(QueryClonnableZonesExistReplyData clonableZonesExist)
        {
            return new RadioType
            {
                VHF = clonableZonesExist.Vhf,
                UHF = clonableZonesExist.UhfR1,
                UHF2 = clonableZonesExist.UhfR2,
                Extended_UHF = clonableZonesExist.UhfR1Ext,
                seven_by_eightHundred = clonableZonesExist.SevenEightHundred,
                eight_by_nineHundred = clonableZonesExist.EightNineHundred,
                nineHundred = clonableZonesExist.NineHundred
            };
        }

        /// <summary>
        /// The target zones of a radio: one zone per clonable zone of its zone list, protected ones marked.
        /// </summary>
        public static ObservableCollection<Zone> BuildTargetZones(QueryClonnableZonesExistReplyData clonableZonesExist, QueryCloneInfoReplyData cloneInfo)
        {
            ObservableCollection<Zone> targetZones = new ObservableCollection<Zone>();
            foreach (ZoneQueryInfo zoneInfo in cloneInfo.ZoneInfoList)
            {
                targetZones.Add(new Zone
                {
                    ZoneName = zoneInfo.ZoneName,
                    ZoneName_UI = zoneInfo.ZoneName,
                    clonableZoneIndex = zoneInfo.ClonableZoneNumber,
                    Protect = zoneInfo.ZoneProtectedStatus == 1,
                    numberOfChannels = zoneInfo.NumChannels,
                    cloneStatus = clonableZonesExist.CloneZoneStatus,
                    RadioType = BandsOf(clonableZonesExist)
                });
            }

            return targetZones;
        }

        #endregion

        #region Drop

        /// <summary>
        /// True when every band of the source zone's radio is a band of the target radio; otherwise the
        /// zone may contain channels with out of band frequencies.
        /// </summary>
        public static bool IsInBand(RadioType zoneBands, RadioType radioBands)
        {
            return zoneBands != null && radioBands != null
                && (!zoneBands.VHF || radioBands.VHF)
                && (!zoneBands.UHF || radioBands.UHF)
                && (!zoneBands.UHF2 || radioBands.UHF2)
                && (!zoneBands.Extended_UHF || radioBands.Extended_UHF)
                && (!zoneBands.seven_by_eightHundred || radioBands.seven_by_eightHundred)
                && (!zoneBands.eight_by_nineHundred || radioBands.eight_by_nineHundred)
                && (!zoneBands.nineHundred || radioBands.nineHundred);
        }

        /// <summary>
        /// A source zone dropped onto a target zone: a copy of the source zone that keeps the target's
        /// clonable index and clone status, marked when the target zone is protected.
        /// </summary>
        public static Zone ApplyDrop(Zone sourceZone, Zone targetZone)
        {
            Zone droppedZone = new Zone
            {
                ZoneName = sourceZone.ZoneName,
                Protect = sourceZone.Protect,
                clonableZoneIndex = targetZone.clonableZoneIndex,
                numberOfChannels = sourceZone.numberOfChannels,
                fppEnabled = sourceZone.fppEnabled,
                dynamicZoneEnabled = sourceZone.dynamicZoneEnabled,
                zoneAliasCharEncoding = sourceZone.zoneAliasCharEncoding,
                zoneAliasLength = sourceZone.zoneAliasLength,
                topDisplayZoneAliasCharEncoding = sourceZone.topDisplayZoneAliasCharEncoding,
                topDisplayZoneAliasSize = sourceZone.topDisplayZoneAliasSize,
                TopZoneDisplayMaxLength = sourceZone.TopZoneDisplayMaxLength,
                topZnName = sourceZone.topZnName,
                startChannelIndex = sourceZone.startChannelIndex,
                endChannelIndex = sourceZone.endChannelIndex,
                channelAliasCharEncoding = sourceZone.channelAliasCharEncoding,
                channelAliasSize = sourceZone.channelAliasSize,
                topDisplayChanAliasCharEncoding = sourceZone.topDisplayChanAliasCharEncoding,
                topDisplayChannelAliasSize = sourceZone.topDisplayChannelAliasSize,
                chanDataStructureSize = sourceZone.chanDataStructureSize,
                cloneStatus = targetZone.cloneStatus,
                FCC_Mandate = sourceZone.FCC_Mandate,
                CloningToProtectedZone = targetZone.Protect,
                ZoneName_UI = sourceZone.ZoneName_UI,
                topZnName_UI = sourceZone.topZnName_UI
            };
            droppedZone.zoneFilePath = sourceZone.zoneFilePath;
            droppedZone.DigitalAnalogSupport = sourceZone.DigitalAnalogSupport;
            droppedZone.RadioType = sourceZone.RadioType;
            droppedZone.mplList = sourceZone.mplList;
            droppedZone.zone_channels = sourceZone.zone_channels;

            return droppedZone;
        }

        /// <summary>
        /// The zones dropped onto a radio's target zones, each with the name of the original target zone
        /// it was dropped on: the entries of the target list that are no longer the original zone.
        /// </summary>
        public static List<KeyValuePair<string, Zone>> DroppedZones(IList<Zone> targetZones, IList<Zone> originalZones)
        {
            List<KeyValuePair<string, Zone>> droppedZones = new List<KeyValuePair<string, Zone>>();
            for (int position = 0; position < targetZones.Count; position++)
            {
                if (!ReferenceEquals(targetZones[position], originalZones[position]))
                {
                    droppedZones.Add(new KeyValuePair<string, Zone>(originalZones[position].ZoneName, targetZones[position]));
                }
            }

            return droppedZones;
        }

        #endregion

        #region MPL

        /// <summary>
        /// One zone per different MPL list among the dropped zones (the first zone that carries it).
        /// More than one means the user picks the list to clone.
        /// </summary>
        public static List<Zone> DistinctMplZones(IEnumerable<Zone> droppedZones)
        {
            List<Zone> mplZones = new List<Zone>();
            foreach (Zone zone in droppedZones)
            {
                if (!mplZones.Any(mplZone => MplListsMatch(mplZone.mplList, zone.mplList)))
                {
                    mplZones.Add(zone);
                }
            }

            return mplZones;
        }

        /// <summary>
        /// The MPL list to write to the target radio: a picked list shorter than the radio's is merged into
        /// the radio's (the picked entries replace the radio's first entries, the remaining entries stay).
        /// </summary>
        public static MplBlockInfoData MergeMpl(MplBlockInfoData pickedMpl, MplBlockInfoData radioMpl)
        {
            if (pickedMpl.NumberOfMplEntries >= radioMpl.NumberOfMplEntries)
            {
                return pickedMpl;
            }

            MplData[] mergedEntries = (MplData[])radioMpl.MplDataArray.Clone();
            System.Array.Copy(pickedMpl.MplDataArray, mergedEntries, pickedMpl.NumberOfMplEntries);

            return new MplBlockInfoData
            {
                MplAliasCharEncoding = radioMpl.MplAliasCharEncoding,
                MplAliasSize = radioMpl.MplAliasSize,
                MplPresetIndex = pickedMpl.MplPresetIndex,
                NumberOfMplEntries = radioMpl.NumberOfMplEntries,
                MplDataStructureSize = radioMpl.MplDataStructureSize,
                MplDataArray = mergedEntries
            };
        }

        /// <summary>
        /// True when two MPL lists have the same entries.
        /// </summary>
        private static bool MplListsMatch(MPLBlock firstList, MPLBlock secondList)
        {
            MplBlockInfoData first = CommonUtility.BuildMPLData(firstList);
            MplBlockInfoData second = CommonUtility.BuildMPLData(secondList);

            return CommonUtility.CheckIfMPLArraysMatch(first, second);
        }

        /// <summary>
        /// True when two MPL entries have the same fields.
        /// </summary>
        internal static bool MplEntriesMatch(MplData first, MplData second)
        {
            return first.MplAlias == second.MplAlias
                && first.RxTaSquelchType == second.RxTaSquelchType
                && first.RxTaPLCode == second.RxTaPLCode
                && first.RxTaDPLCode == second.RxTaDPLCode
                && first.RxTaDPLInvert == second.RxTaDPLInvert
                && first.TxSquelchType == second.TxSquelchType
                && first.TxPLCode == second.TxPLCode
                && first.TxDPLCode == second.TxDPLCode
                && first.TxDPLInvert == second.TxDPLInvert
                && first.DirectSquelchType == second.DirectSquelchType
                && first.DirectPLCode == second.DirectPLCode
                && first.DirectDPLCode == second.DirectDPLCode
                && first.DirectDPLInvert == second.DirectDPLInvert;
        }

        #endregion

        #region Auto-map

        /// <summary>
        /// The zones dropped on a previous radio mapped onto a next radio: each goes to the first target zone
        /// of the next radio that has the name of the zone it was dropped on (position in the target list).
        /// </summary>
        public static List<KeyValuePair<int, Zone>> AutoMap(IEnumerable<KeyValuePair<string, Zone>> droppedZones, IList<Zone> nextTargetZones)
        {
            List<KeyValuePair<int, Zone>> mappedZones = new List<KeyValuePair<int, Zone>>();
            foreach (KeyValuePair<string, Zone> droppedZone in droppedZones)
            {
                for (int position = 0; position < nextTargetZones.Count; position++)
                {
                    if (nextTargetZones[position].ZoneName == droppedZone.Key)
                    {
                        mappedZones.Add(new KeyValuePair<int, Zone>(position, droppedZone.Value));
                        break;
                    }
                }
            }

            return mappedZones;
        }

        #endregion
    }
}
