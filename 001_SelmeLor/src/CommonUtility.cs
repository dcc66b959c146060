/*
 * Turns UI-side zone and MPL models into the write-data records that radio messages carry, and
 * compares a cloned set against a set written back. BuildZoneData and BuildMPLData copy the data
 * field by field. They throw CommonCommunicationsException when a zone is not clone-enabled or the
 * MPL list is empty, so a failure returns no partial result. The three Check methods each return a
 * plain bool and share no state. CheckIfMPLArraysMatch compares the MplBlockInfoData records that
 * BuildMPLData produces and hands each entry pair to CloneRules.MplEntriesMatch.
 */
using CommonError.CommsErrors;
using SpecialFeatures.RcmpMessageData;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Xml.Serialization;

namespace SelmeLor
{
    public static class CommonUtility
    {
        /// <summary>
        /// Produces one record per zone in collection order, so zoneData[i] describes
        /// zonesToClone[i]. Each zone is checked only when the loop reaches it, so a zone that is
        /// not clone-enabled at any position throws and discards the records already built.
        /// </summary>
        internal static ZoneInfoAtClonableIndexWriteData[] BuildZoneData(ObservableCollection<Zone> zonesToClone, string zonePassword)
        {
            ZoneInfoAtClonableIndexWriteData[] zoneData;
            zoneData = new ZoneInfoAtClonableIndexWriteData[zonesToClone.Count];
            for (ushort zoneNum = 0; zoneNum < zoneData.Length; zoneNum++)
            {
                // Only a cloneStatus of exactly 1 passes; any other value, including 0, aborts the
                // whole build.
                if (zonesToClone[zoneNum].cloneStatus != 1)
                {
                    throw new CommonCommunicationsException("The zone that is being cloned is not clone enabled");
                }
                var zoneInfo = new ZoneInfoAtClonableIndexWriteData();
                zoneInfo.ClonableZoneIndex = (ushort)zonesToClone[zoneNum].clonableZoneIndex;
                // Protected zone settings
                if (zonesToClone[zoneNum].CloningToProtectedZone)
                {
                    // The password fields are filled only for zones cloned into a protected zone;
                    // other zones leave them at the record's defaults.
                    zoneInfo.PwEncoding = 1;
                    zoneInfo.PwValue = zonePassword;
                    // PwLength is the password's character count, so "abcd" gives 4. On this path
                    // zonePassword must be non-null, because Length is read from it.
                    zoneInfo.PwLength = zonePassword.Length;
                }

                // NumberOfChannels and the ChannelsArray size below both come from
                // zone_channels.Count, so they agree. The ushort cast keeps only the low 16 bits
                // of a larger count.
                zoneInfo.NumberOfChannels = (ushort)zonesToClone[zoneNum].zone_channels.Count;
                zoneInfo.FPPEnabled = zonesToClone[zoneNum].fppEnabled;
                zoneInfo.ZoneProtection = Convert.ToInt16(zonesToClone[zoneNum].Protect);
                zoneInfo.DynamicZoneEnabled = zonesToClone[zoneNum].dynamicZoneEnabled;
                zoneInfo.ZoneAliasCharEncoding = zonesToClone[zoneNum].zoneAliasCharEncoding;
                zoneInfo.ZoneAliasLength = zonesToClone[zoneNum].zoneAliasLength;
                zoneInfo.ZoneAlias = zonesToClone[zoneNum].ZoneName;
                zoneInfo.TopDisplayZoneAliasCharEncoding = zonesToClone[zoneNum].topDisplayZoneAliasCharEncoding;
                zoneInfo.TopDisplayZoneAliasSize = zonesToClone[zoneNum].topDisplayZoneAliasSize;
                zoneInfo.TopDisplayZoneAlias = zonesToClone[zoneNum].topZnName;
                // The start and end channel indexes are copied as the zone stores them; they are
                // not recomputed from zone_channels.
                zoneInfo.StartChannelIndex = (ushort)zonesToClone[zoneNum].startChannelIndex;
                zoneInfo.EndChannelIndex = (ushort)zonesToClone[zoneNum].endChannelIndex;
                zoneInfo.ChannelAliasCharEncoding = zonesToClone[zoneNum].channelAliasCharEncoding;
                zoneInfo.ChannelAliasSize = zonesToClone[zoneNum].channelAliasSize;
                zoneInfo.TopDisplayChanAliasCharEncoding = zonesToClone[zoneNum].topDisplayChanAliasCharEncoding;
                zoneInfo.TopDisplayChannelAliasSize = zonesToClone[zoneNum].topDisplayChannelAliasSize;
                zoneInfo.ChanDataStructureSize = (ushort)zonesToClone[zoneNum].chanDataStructureSize;
                zoneInfo.ChannelsArray = new ChannelData[zonesToClone[zoneNum].zone_channels.Count];
                // Channels go into ChannelsArray in the collection's enumeration order, and
                // channel is the running slot index. Every value comes from the channel's
                // Conventional_Personality public fields.
                int channel = 0;
                foreach (Channel ch in zonesToClone[zoneNum].zone_channels)
                {
                    zoneInfo.ChannelsArray[channel] = new ChannelData();
                    zoneInfo.ChannelsArray[channel].ChannelNumber = ch.channelNumber;
                    zoneInfo.ChannelsArray[channel].ChannelAlias = ch.channelName;
                    zoneInfo.ChannelsArray[channel].TopDisplayChannelAlias = ch.topChName;
                    zoneInfo.ChannelsArray[channel].RxTaFrequency = ch.Conventional_Personality.rxFrequency;
                    zoneInfo.ChannelsArray[channel].TxFrequency = ch.Conventional_Personality.txFrequency;
                    zoneInfo.ChannelsArray[channel].DirectFrequency = ch.Conventional_Personality.directFrequency;
                    zoneInfo.ChannelsArray[channel].TxDevivationChanSpacing = ch.Conventional_Personality.txDeviationChanSpacing;
                    zoneInfo.ChannelsArray[channel].RxTaNetworkID = ch.Conventional_Personality.rxNetworkID;
                    zoneInfo.ChannelsArray[channel].TxNetworkID = ch.Conventional_Personality.txNetworkID;
                    zoneInfo.ChannelsArray[channel].DirectNetworkID = ch.Conventional_Personality.directNetworkID;
                    // userSelectablePLType is a ushort, widened here to int.
                    zoneInfo.ChannelsArray[channel].UserSelectablePLType = (int)ch.Conventional_Personality.userSelectablePLType;
                    zoneInfo.ChannelsArray[channel].TxMode = ch.Conventional_Personality.txMode;
                    zoneInfo.ChannelsArray[channel].DigitalModulator = ch.Conventional_Personality.digitalModulator;
                    zoneInfo.ChannelsArray[channel].RxUnmuteRule = ch.Conventional_Personality.rxUnmuteRule;
                    zoneInfo.ChannelsArray[channel].RxSignallingType = ch.Conventional_Personality.rxSignalingType;
                    zoneInfo.ChannelsArray[channel].TaMode = ch.Conventional_Personality.taMode;
                    // Convert.ToInt32 maps the bool userSelectableDirectMode to 1 for true and 0
                    // for false.
                    zoneInfo.ChannelsArray[channel].UserSelectableDirectMode = Convert.ToInt32(ch.Conventional_Personality.userSelectableDirectMode);
                    zoneInfo.ChannelsArray[channel].RxTaSquelchType = ch.Conventional_Personality.rxTaSquelchType;
                    zoneInfo.ChannelsArray[channel].RxTaPLCode = ch.Conventional_Personality.rxTaPLCode;
                    zoneInfo.ChannelsArray[channel].RxTaDPLCode = ch.Conventional_Personality.rxTaDPLCode;
                    zoneInfo.ChannelsArray[channel].RxTaDPLInvert = ch.Conventional_Personality.rxTaDPLInvert;
                    zoneInfo.ChannelsArray[channel].TxSignallingType = ch.Conventional_Personality.txSignalingType;
                    zoneInfo.ChannelsArray[channel].TxSquelchType = ch.Conventional_Personality.txSquelchType;
                    zoneInfo.ChannelsArray[channel].TxPLCode = ch.Conventional_Personality.txPLCode;
                    zoneInfo.ChannelsArray[channel].TxDPLCode = ch.Conventional_Personality.txDPLCode;
                    zoneInfo.ChannelsArray[channel].TxDPLInvert = ch.Conventional_Personality.txDPLInvert;
                    zoneInfo.ChannelsArray[channel].DirectSquelchType = ch.Conventional_Personality.directSquelchType;
                    zoneInfo.ChannelsArray[channel].DirectPLCode = ch.Conventional_Personality.directPLCode;
                    zoneInfo.ChannelsArray[channel].DirectDPLCode = ch.Conventional_Personality.directDPLCode;
                    zoneInfo.ChannelsArray[channel].DirectDPLInvert = ch.Conventional_Personality.directDPLInvert;
                    zoneInfo.ChannelsArray[channel].PLDeviation = ch.Conventional_Personality.plDeviation;
                    channel++;

                }
                zoneData[zoneNum] = zoneInfo;

            }
            return zoneData;
        }
        /// <summary>
        /// The result array is sized by numberOfMplEntries but filled from mplEntryArray, so
        /// numberOfMplEntries must be at least mplEntryArray.Count. With 16 declared entries and 3
        /// in the list, slots 3 to 15 stay null. With more list entries than declared, the loop
        /// throws IndexOutOfRangeException.
        /// </summary>
        internal static MplBlockInfoData BuildMPLData(MPLBlock mplDataFromUI)
        {
            MPLBlock mplDataFromUIFinal = mplDataFromUI;
            MplBlockInfoData mplData = new MplBlockInfoData();
            // The header fields are set only when at least one entry exists. An empty list goes to
            // the else branch and throws CommonCommunicationsException.
            if (mplDataFromUIFinal.mplEntryArray.Count > 0)
            {
                mplData.MplDataArray = new MplData[mplDataFromUIFinal.numberOfMplEntries];
                mplData.MplAliasCharEncoding = mplDataFromUIFinal.mplAliasCharEncoding;
                mplData.MplAliasSize = mplDataFromUIFinal.mplAliasSize;
                mplData.MplPresetIndex = mplDataFromUIFinal.mplPresetIndex;
                mplData.NumberOfMplEntries = (int)mplDataFromUIFinal.numberOfMplEntries;
                mplData.MplDataStructureSize = (int)mplDataFromUIFinal.mplDataStructureSize;
                // Entries are copied index for index. Each one carries its alias plus the squelch
                // type, PL code, DPL code and DPL invert for the Rx/TA, Tx and direct paths.
                for (int i = 0; i < mplDataFromUIFinal.mplEntryArray.Count; i++)
                {
                    mplData.MplDataArray[i] = new MplData();
                    mplData.MplDataArray[i].MplAlias = mplDataFromUIFinal.mplEntryArray[i].mplAlias;
                    mplData.MplDataArray[i].RxTaSquelchType = mplDataFromUIFinal.mplEntryArray[i].rxTaSquelchType;
                    mplData.MplDataArray[i].RxTaPLCode = mplDataFromUIFinal.mplEntryArray[i].rxTaPLCode;
                    mplData.MplDataArray[i].RxTaDPLCode = mplDataFromUIFinal.mplEntryArray[i].rxTaDPLCode;
                    mplData.MplDataArray[i].RxTaDPLInvert = mplDataFromUIFinal.mplEntryArray[i].rxTaDPLInvert;
                    mplData.MplDataArray[i].TxSquelchType = mplDataFromUIFinal.mplEntryArray[i].txSquelchType;
                    mplData.MplDataArray[i].TxPLCode = mplDataFromUIFinal.mplEntryArray[i].txPLCode;
                    mplData.MplDataArray[i].TxDPLCode = mplDataFromUIFinal.mplEntryArray[i].txDPLCode;
                    mplData.MplDataArray[i].TxDPLInvert = mplDataFromUIFinal.mplEntryArray[i].txDPLInvert;
                    mplData.MplDataArray[i].DirectSquelchType = mplDataFromUIFinal.mplEntryArray[i].directSquelchType;
                    mplData.MplDataArray[i].DirectPLCode = mplDataFromUIFinal.mplEntryArray[i].directPLCode;
                    mplData.MplDataArray[i].DirectDPLCode = mplDataFromUIFinal.mplEntryArray[i].directDPLCode;
                    mplData.MplDataArray[i].DirectDPLInvert = mplDataFromUIFinal.mplEntryArray[i].directDPLInvert;
                }
            }
            else
            {
                throw new CommonCommunicationsException("MPL List has no records.");
            }
            return mplData;
        }

        /// <summary>
        /// Returns true only when all of these hold: both collections are non-empty and the same
        /// size, the first zone of each has matching band flags, and every pair of zones at the
        /// same index has equal ZoneName and Protect. Channel frequencies themselves are not
        /// compared.
        /// </summary>
        internal static bool CheckSameFrequency(ObservableCollection<Zone> clonedZones, ObservableCollection<Zone> writtenZones)
        {
            bool areSame = false;
            bool chanSame = false;
            int zoneNums = 0;
            // Differing counts or an empty cloned collection return false before any zone is read,
            // so indexing [0] below is in range.
            if (clonedZones.Count != writtenZones.Count || clonedZones.Count == 0)
            {
                return areSame;
            }

            // Band flags are read from the first zone of each collection only; the RadioType of
            // later zones is never examined. A null RadioType on either side makes the result
            // false.
            RadioType radioDt1 = clonedZones[zoneNums].RadioType;
            RadioType radioDt2 = writtenZones[zoneNums].RadioType;
            if (radioDt1 != null && radioDt2 != null &&
                radioDt1.VHF == radioDt2.VHF &&
                radioDt1.UHF == radioDt2.UHF &&
                radioDt1.UHF2 == radioDt2.UHF2 &&
                radioDt1.Extended_UHF == radioDt2.Extended_UHF &&
                radioDt1.seven_by_eightHundred == radioDt2.seven_by_eightHundred &&
                radioDt1.eight_by_nineHundred == radioDt2.eight_by_nineHundred &&
                radioDt1.nineHundred == radioDt2.nineHundred)
            {
                // Zones are from the same band
                foreach (var zone in clonedZones)
                {
                    // Zones are paired by index through zoneNums, which starts at 0 and advances
                    // after each matching pair. chanSame records a mismatch and the loop stops at
                    // the first one. For example, names ["A","B"] against ["A","C"] match at index
                    // 0, differ at index 1, and give false.
                    if (zone.ZoneName != writtenZones[zoneNums].ZoneName
                        || zone.Protect != writtenZones[zoneNums].Protect)
                    {
                        chanSame = true;
                        break;
                    }

                    zoneNums++;
                }
                if (!chanSame)
                {
                    areSame = true;
                }
            }

            return areSame;
        }

        internal static bool CheckIfModelIdsMatch(string radioModelId, string clonedModelId)
        {
            bool idMatch = false;
            // A null or empty id on either side gives false, even when both ids are empty.
            if ((!String.IsNullOrEmpty(radioModelId)) && (!String.IsNullOrEmpty(clonedModelId)))
            {
                // string.Equals(string) compares ordinally and case-sensitively, so "Ab1" and
                // "ab1" do not match.
                idMatch = radioModelId.Equals(clonedModelId);
            }

            return idMatch;
        }
        /// <summary>
        /// Returns true when the entry counts are equal and CloneRules.MplEntriesMatch accepts
        /// every index pair. When both counts are zero, All over an empty range is true, so two
        /// empty blocks match.
        /// </summary>
        internal static bool CheckIfMPLArraysMatch(MplBlockInfoData clonedMplData, MplBlockInfoData writtenMplData)
        {
            bool matchMpl = false;
            bool areSame = false;

            // The count check runs first and || short-circuits it, so the arrays are indexed only
            // when the counts agree. All stops at the first index that fails. Both MplDataArray
            // arrays must hold at least NumberOfMplEntries elements.
            if (clonedMplData.NumberOfMplEntries != writtenMplData.NumberOfMplEntries
                || !Enumerable.Range(0, clonedMplData.NumberOfMplEntries).All(entry => CloneRules.MplEntriesMatch(clonedMplData.MplDataArray[entry], writtenMplData.MplDataArray[entry])))
            {
                areSame = true;
            }
            // areSame is set when a difference was found, so the returned matchMpl is its
            // negation.
            if (!areSame)
            {
               matchMpl = true;
            }
            return matchMpl;
        }

    }
}
