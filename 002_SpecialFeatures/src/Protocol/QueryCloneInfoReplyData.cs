/*
 * Parses a radio's reply about clonable zones into header fields and an array of ZoneQueryInfo
 * records. The constructor sizes the array from the zone count the caller asked for, then decodes
 * the bytes in one pass. The header supplies the alias size and encoding that the record loop
 * depends on, so it must be read first. The MapFieldsToBytes overloads are not supported because
 * this type only decodes replies, and any decoding error surfaces as a
 * CommonCommunicationsException.
 */
using CommonError.CommsErrors;
using SpecialFeatures.RcmpMessageData;
using System.Text;

namespace SpecialFeatures.Protocol
{
    public class QueryCloneInfoReplyData : CloneInfoDataBase
    {
        private int startZoneIndex;        // byte[0]
        private int endZoneIndex;          // byte[2]
        private int zoneAliasCharEncoding; // byte[4]
        private int zoneAliasSize;         // byte[5]
        private int structureSize;         // byte[6]

        private ZoneQueryInfo[] zoneInfoList;

        public int StartZoneIndex { get => startZoneIndex; set => startZoneIndex = value; }
        public int EndZoneIndex { get => endZoneIndex; set => endZoneIndex = value; }
        public int ZoneAliasCharEncoding { get => zoneAliasCharEncoding; set => zoneAliasCharEncoding = value; }
        public int ZoneAliasSize { get => zoneAliasSize; set => zoneAliasSize = value; }
        public int StructureSize { get => structureSize; set => structureSize = value; }
        public ZoneQueryInfo[] ZoneInfoList { get => zoneInfoList; }

        public QueryCloneInfoReplyData(byte[] queryCloneInfoReply, int numClonableZones)
        {
            // The array length comes from the caller, not from the reply. Fewer records leave
            // trailing null entries, and extra records overrun the array and fail the whole parse.
            this.zoneInfoList = new ZoneQueryInfo[numClonableZones];
            MapClonableZonesRadioDataToFields(queryCloneInfoReply);
        }

        public override byte[] MapFieldsToBytes(MplBlockInfoData cloneZonesWriteData)
        {
            throw new NotSupportedException();
        }

        public override byte[] MapFieldsToBytes(ZoneInfoAtClonableIndexWriteData cloneZonesWriteData)
        {
            throw new NotSupportedException();
        }

        public override byte[] MapFieldsToBytes(ChannelData[] chanDataArray, int frontChanAliasSz, int topChanAliasSz, int chanAliasEncodeType)
        {
            throw new NotSupportedException();
        }

        /// <summary>
        ///  Map raw data to  fields
        /// </summary>
        /// <param name="queryCloneInfoReply"></param>
        /// <exception cref="CommonCommunicationsException"></exception>
        public override void MapClonableZonesRadioDataToFields(byte[] queryCloneInfoReply)
        {
            try
            { 
                int ii;
                // Cases are matched against ii, and the two-byte fields consume their second byte
                // with ++ii. With the layout listed below, the loop ends with ii at 7, the first
                // byte after the header.
                for (ii = 0; ii < 8; ii++)
                {
                    // CPS 6.0
                    // Bytes[0]       Start Zone Index
                    // Bytes[1]       Start Zone Index
                    // Bytes[2]       End Zone Index
                    // Bytes[3]       End Zone Index
                    // Bytes[4]       Clone Zone Name Encoding Type
                    // Bytes[5]       Clone Zone Name Size
                    // Bytes[6]       Structure size
                    if (ii > 6)
                    {
                        break;
                    }
                    switch (ii)
                    {
                        case (int)CloneInfoDataBase.DataHeader.DataHeaderLayout.StartZoneIndexByteOne:
                            // Big-endian 16-bit value: bytes 0x00 0x03 give 3.
                            this.startZoneIndex = (UInt16)((queryCloneInfoReply[ii] << 8) + queryCloneInfoReply[++ii]);
                            break;
                        case (int)CloneInfoDataBase.DataHeader.DataHeaderLayout.EndZoneIndexByteOne:  // End_Zone_Index
                            this.endZoneIndex = (UInt16)((queryCloneInfoReply[ii] << 8) + queryCloneInfoReply[++ii]);
                            break;
                        case (int)CloneInfoDataBase.DataHeader.DataHeaderLayout.ZoneAliasCharEncodingByteOne: // Zone_Alias_Char_Encoding
                            this.zoneAliasCharEncoding = Convert.ToInt16(queryCloneInfoReply[ii]);
                            break;
                        case (int)CloneInfoDataBase.DataHeader.DataHeaderLayout.ZoneAliasSizeByteOne: // Zone_Alias_Size
                            this.zoneAliasSize = queryCloneInfoReply[ii];
                            break;
                        case (int)CloneInfoDataBase.DataHeader.DataHeaderLayout.StructureSizeItemByteOne:
                            this.structureSize = Convert.ToInt16(queryCloneInfoReply[ii]);
                            break;
                    }
                }

                // Everything after the header is treated as zone records.
                byte[] zoneArray = new byte[queryCloneInfoReply.Length - ii];
                Buffer.BlockCopy(queryCloneInfoReply, ii, zoneArray, 0, zoneArray.Length);

                // Unpack the zone data.
                int zoneIndex = 0;

                // A structureSize of zero throws DivideByZeroException here, which the catch below
                // turns into the generic unpacking error.
                if (zoneArray.Length % structureSize != 0)
                {
                    throw new CommonError.CommsErrors.CommonCommunicationsException("Error unpackinging Zone data. Incorrect data size.");
                }

                for (int syncZoneIndex = 0; syncZoneIndex < zoneArray.Length;)
                {
                    // Each record holds a 2-byte index, a 1-byte sort index, a 2-byte channel
                    // count, then zoneAliasSize alias bytes. The pre-increments walk syncZoneIndex
                    // through these fields, and Convert.ToInt16 throws on values above 32767.
                    int index = Convert.ToInt16((zoneArray[syncZoneIndex] << 8) + zoneArray[++syncZoneIndex]);           // 0  CH_Clone_Zone_Index
                    int sortIndex = Convert.ToInt16(zoneArray[++syncZoneIndex]);                                           // 2  CH_Clone_Sort_Index
                    int chanNum = Convert.ToInt16((zoneArray[++syncZoneIndex] << 8) + zoneArray[++syncZoneIndex]);         // 3  CH_Num_Clone_Chans
                    byte[] zoneAlias = new byte[(int)this.zoneAliasSize];
                    // The ++ moves past the channel count's second byte to the first alias byte.
                    Buffer.BlockCopy(zoneArray, ++syncZoneIndex, zoneAlias, 0, (int)this.zoneAliasSize);   // 5    CH_Clone_Zone_Alias(X Byte(s))
                    string s1 = "";
                    // An encoding value of 1 decodes the alias as big-endian UTF-16; any other
                    // value uses UTF-8.
                    foreach (char c in (this.zoneAliasCharEncoding == 1 ? Encoding.BigEndianUnicode : Encoding.UTF8).GetString(zoneAlias, 0, zoneAlias.Length).ToCharArray())
                    {
                        // Every NUL character is dropped, not only trailing ones, and surrounding
                        // whitespace is trimmed afterwards.
                        if (c == 0)
                        {
                            // drop the trailing NULL
                        }
                        else
                        {
                            s1 += c;
                        }
                    }
                    s1 = s1.Trim();

                    // Create a ZoneQueryInfo from the Zone's Index, Sort Index, number of Channels and Zone Alias
                    this.zoneInfoList[zoneIndex++] = new ZoneQueryInfo(index, sortIndex, chanNum, s1);

                    // Moves to the next record, so the stride is 5 plus zoneAliasSize. With an
                    // alias size of 32, records start at offsets 0, 37 and 74; the stride does not
                    // use structureSize.
                    syncZoneIndex = syncZoneIndex + (int)this.zoneAliasSize;
                }
            }
            catch (Exception)
            {
                // Every failure, including the size message above, comes out with this one
                // message, and the original exception is not kept.
                throw new CommonCommunicationsException("Error unpacking zone info.");
            }
        }
    }
}
