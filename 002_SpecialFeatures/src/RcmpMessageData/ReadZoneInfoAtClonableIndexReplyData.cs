/*
 * Unpacks a zone reply byte array into public properties and an array of ChannelData records, all
 * inside the constructor. MapClonableZonesRadioDataToFields walks the reply in three stages,
 * because two variable-length aliases shift every byte after them. The stages are a fixed zone
 * header ending in the zone alias, then the top-display alias block, then a ten-byte channel
 * header followed by fixed-size channel records. The running offset index carries the position
 * from one stage to the next, and GetAlias turns each alias slice into a string. The byte-packing
 * overrides throw NotSupportedException, so the object only reads.
 */
using System;
using System.Text;
using CommonError.CommsErrors;

namespace SpecialFeatures.RcmpMessageData
{   public class ReadZoneInfoAtClonableIndexReplyData:CloneInfoDataBase
    {
        /// <summary>
        /// Zone header fields, in reply order: two big-endian bytes each for the zone index and
        /// channel count, then one byte each for the flags, the alias encoding and the alias
        /// length.
        /// </summary>
        public int ClonableZoneIndex { get; set; }
        public int NumberOfChannels { get; set; }
        public int FPPEnabled { get; set; }
        public int ZoneProtection { get; set; }
        public int DynamicZoneEnabled { get; set; }
        public int ZoneAliasCharEncoding { get; set; }
        /// <summary>
        /// Read before the alias itself, because it sizes the slice taken at offset 9 and so
        /// decides where the next stage begins.
        /// </summary>
        public int ZoneAliasLength { get; set; }
        public string ZoneAlias { get; set; }
        /// <summary>
        /// Top-display alias block that follows the zone alias: an encoding byte, a size byte, then
        /// that many alias bytes.
        /// </summary>
        public int TopDisplayZoneAliasCharEncoding { get; set; }
        public int TopDisplayZoneAliasSize { get; set; }
        public string TopDisplayZoneAlias { get; set; }
        /// <summary>
        /// Channel header fields, read from the start of the third stage; the alias sizes and
        /// encodings are passed on to every ChannelData built from the records.
        /// </summary>
        public int StartChannelIndex { get; set; }
        public int EndChannelIndex { get; set; }
        public int ChannelAliasCharEncoding { get; set; }
        public int ChannelAliasSize { get; set; }
        public int TopDisplayChanAliasCharEncoding { get; set; }
        public int TopDisplayChannelAliasSize { get; set; }
        /// <summary>
        /// Byte length of one channel record and the divisor in the record-count check, so a zero
        /// here causes a DivideByZeroException that surfaces as the unpacking exception.
        /// </summary>
        public int ChanDataStructureSize { get; set; }
        /// <summary>
        /// Starts empty so callers see zero channels rather than null when the reply ends before
        /// the channel records.
        /// </summary>
        public ChannelData[] ChannelsArray { get; set; } = new ChannelData[0];
        /// <summary>
        /// Parses at once; a reply that cannot be unpacked makes construction throw
        /// CommonCommunicationsException.
        /// </summary>
        public ReadZoneInfoAtClonableIndexReplyData(byte[] ZoneInfoAtClonableIndexReply)
        {
            MapClonableZonesRadioDataToFields(ZoneInfoAtClonableIndexReply);
        }
        /// <summary>
        /// Packing is not supported on a reply object; all three MapFieldsToBytes overrides throw.
        /// </summary>
        public override byte[] MapFieldsToBytes(MplBlockInfoData cloneZonesWriteData)
        {
            throw new System.NotSupportedException();
        }
        public override byte[] MapFieldsToBytes(ZoneInfoAtClonableIndexWriteData cloneZonesWriteData)
        {
            throw new System.NotSupportedException();
        }

        public override byte[] MapFieldsToBytes(ChannelData[] chanDataArray, int frontChanAliasSz, int topChanAliasSz, int chanAliasEncodeType)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Decodes encoding 0 as ASCII and 1 as big-endian UTF-16; any other value yields an empty
        /// string. Every NUL character is dropped wherever it sits, then surrounding whitespace is
        /// trimmed, so a six-byte field holding two ASCII letters and four zero bytes comes back as
        /// the two-letter string.
        /// </summary>
        public string GetAlias(byte[] aliasData, int encodeType)
        {
            string alias_Low = "";
            string alias = "";
            if (encodeType == 0x00)
                alias = Encoding.ASCII.GetString(aliasData);
            else if (encodeType == 0x01)
                alias = Encoding.BigEndianUnicode.GetString(aliasData);

            foreach (Char c in alias)
            {
                if (c != 0x0000)
                {
                    alias_Low += c;
                }
            }
            return alias_Low.Trim();
        }
        public override void MapClonableZonesRadioDataToFields(byte[] ZoneInfoAtClonableIndexReply)
        {
            try
            {
                int index = 0;
                bool flagToBreakLoop = false;
                byte[] zoneInfoData;
                // Each case is the offset of a field. Two-byte cases advance loopCount inside the
                // index expression, so the for increment lands on the next field: reading offsets
                // 0 and 1 leaves loopCount at 1, and the loop moves on to 2.
                for (int loopCount = 0; loopCount < ZoneInfoAtClonableIndexReply.Length; loopCount++)
                {
                    switch (loopCount)
                    {
                        case 0:
                            // Convert.ToInt16 throws OverflowException for big-endian values above
                            // 32767, and the catch turns that into the unpacking exception.
                            ClonableZoneIndex = Convert.ToInt16((ZoneInfoAtClonableIndexReply[loopCount] << 8) + ZoneInfoAtClonableIndexReply[loopCount += 1]);
                            break;
                        case 2:
                            NumberOfChannels = Convert.ToInt16((ZoneInfoAtClonableIndexReply[loopCount] << 8) + ZoneInfoAtClonableIndexReply[loopCount += 1]);
                            break;
                        case 4:
                            FPPEnabled =Convert.ToInt16(ZoneInfoAtClonableIndexReply[loopCount]);
                            break;
                        case 5:
                            ZoneProtection =Convert.ToInt16(ZoneInfoAtClonableIndexReply[loopCount]);
                            break;
                        case 6:
                            DynamicZoneEnabled = ZoneInfoAtClonableIndexReply[loopCount];
                            break;
                        case 7:
                            ZoneAliasCharEncoding = ZoneInfoAtClonableIndexReply[loopCount];
                            break;
                        case 8:
                            ZoneAliasLength = ZoneInfoAtClonableIndexReply[loopCount];
                            break;
                        case 9:
                            // The zone alias starts at offset 9, and loopCount moves to the first
                            // byte after it. For example, a 4-byte alias occupies offsets 9 to 12
                            // and index becomes 13. A reply shorter than the stated alias makes
                            // BlockCopy throw.
                            byte[] zoneAlias = new byte[ZoneAliasLength];
                            Buffer.BlockCopy(ZoneInfoAtClonableIndexReply, loopCount, zoneAlias, 0, ZoneAliasLength);
                            loopCount += ZoneAliasLength;
                            ZoneAlias = GetAlias(zoneAlias, ZoneAliasCharEncoding);
                            index = loopCount;
                            flagToBreakLoop = true;
                            break;
                    }
                    // Stops the walk once the alias is read, because later bytes belong to the
                    // next stage. If the reply ends before offset 9, index stays 0 and the next
                    // stage starts again from the first byte.
                    if (flagToBreakLoop)
                    {
                        index = loopCount;
                        break;
                    }
                }
                
                 // Copies the rest of the reply so the top-display block can be parsed from offset
                 // 0.
                 zoneInfoData = new byte[ZoneInfoAtClonableIndexReply.Length- index];
                 Buffer.BlockCopy(ZoneInfoAtClonableIndexReply, index, zoneInfoData, 0, zoneInfoData.Length);
                flagToBreakLoop = false;
                for (int loopCounter = 0; loopCounter < zoneInfoData.Length; loopCounter++)
                {
                    switch(loopCounter)
                    {
                        case 0:
                            TopDisplayZoneAliasCharEncoding = Convert.ToInt16(zoneInfoData[loopCounter]);
                            break;
                        case 1:
                            TopDisplayZoneAliasSize = Convert.ToInt16(zoneInfoData[loopCounter]);
                            break;
                        case 2:
                            // After this case, index grows by 2 plus the alias size. With index 13
                            // and a 6-byte top alias, the channel header starts at 21.
                            byte[] topDisplayAlias = new byte[TopDisplayZoneAliasSize];
                            Buffer.BlockCopy(zoneInfoData, loopCounter, topDisplayAlias, 0, topDisplayAlias.Length);
                            loopCounter += TopDisplayZoneAliasSize;
                            TopDisplayZoneAlias = GetAlias(topDisplayAlias, TopDisplayZoneAliasCharEncoding);
                            flagToBreakLoop = true;
                            index +=loopCounter;
                            break;
                    }
                    if (flagToBreakLoop)
                       break;
                }
                // The channel header and records begin at index in the original reply.
                byte[] channelInfoData = new byte[ZoneInfoAtClonableIndexReply.Length - index];
                Buffer.BlockCopy(ZoneInfoAtClonableIndexReply, index, channelInfoData, 0, channelInfoData.Length);
                for (int loopCounter = 0; loopCounter < channelInfoData.Length; loopCounter++)
                {
                    switch(loopCounter)
                    {
                        case 0:
                            StartChannelIndex = Convert.ToInt16((channelInfoData[loopCounter] << 8) + channelInfoData[loopCounter += 1]);
                            break;
                        case 2:
                            EndChannelIndex = Convert.ToInt16((channelInfoData[loopCounter] << 8) + channelInfoData[loopCounter += 1]);
                            break;
                        case 4:
                            ChannelAliasCharEncoding = Convert.ToInt16(channelInfoData[loopCounter]);
                            break;
                        case 5:
                            ChannelAliasSize = Convert.ToInt16(channelInfoData[loopCounter]);
                            break;
                        case 6:
                            TopDisplayChanAliasCharEncoding = channelInfoData[loopCounter];
                            break;
                        case 7:
                            TopDisplayChannelAliasSize = channelInfoData[loopCounter];
                            break;
                        case 8:
                            ChanDataStructureSize = Convert.ToInt16((channelInfoData[loopCounter] << 8) + channelInfoData[loopCounter += 1]);
                            break;
                        // Offset 10 is where the channel records start. Everything left is split
                        // into NumberOfChannels records of ChanDataStructureSize bytes each; with
                        // the header at 21, records start at reply offset 31.
                        case 10:
                            ChannelsArray = new ChannelData[NumberOfChannels];
                            int chanCount = 0;
                            byte[] channelsData = new byte[channelInfoData.Length - loopCounter];
                            Buffer.BlockCopy(channelInfoData, loopCounter, channelsData, 0, channelsData.Length);

                            // Integer division, so up to ChanDataStructureSize minus 1 trailing
                            // bytes still pass the check; those bytes fall through the default
                            // case and are ignored.
                            if (channelsData.Length / ChanDataStructureSize != NumberOfChannels)
                            {
                                throw new CommonCommunicationsException("Error unpacking channel records data: Incorrect channel data size.");
                            }
                            for (int i = 0; i < NumberOfChannels; i++)
                            {
                                byte[] individualRecordData = new byte[ChanDataStructureSize];
                                Buffer.BlockCopy(channelsData, chanCount, individualRecordData, 0, individualRecordData.Length);
                                ChannelsArray[i] = new ChannelData(individualRecordData, ChannelAliasSize, TopDisplayChannelAliasSize, ChannelAliasCharEncoding, TopDisplayChanAliasCharEncoding);
                                chanCount += ChanDataStructureSize;
                            }
                            // Skips the loop past the record bytes, since they have already been
                            // consumed.
                            loopCounter += chanCount;
                            break;
                        default:

                            break;
                    }   
                }
            }
            catch (Exception)
            {
                // Every failure, including the size mismatch thrown above, is replaced by this one
                // generic CommonCommunicationsException, so the more specific message does not
                // reach callers.
                throw new CommonCommunicationsException("Error unpacking Zone info data.");
            }

        }
    }
}
