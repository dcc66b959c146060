/*
 * Builds the byte payload for writing a block of MPL entries from an MplBlockInfoData, once, in
 * the constructor, and MplRadioDataArray exposes the result. MapFieldsToBytes lays down an
 * eight-byte header. For each entry it then writes a fixed-size alias produced by GetAliasBytes,
 * followed by twelve one-byte settings. Multi-byte header values are written big-endian regardless
 * of host byte order. The parse override and the other packing overrides throw
 * NotSupportedException.
 */
using System;
using System.Linq;
using System.Text;
using CommonError.CommsErrors;

namespace SpecialFeatures.RcmpMessageData
{
    public class WriteMplBlockInfoRequestData : CloneInfoDataBase
    {
        byte[] _mplRadioDataArray;
        public byte[] MplRadioDataArray => _mplRadioDataArray;
        /// <summary>
        /// Twelve one-byte settings per entry, matching cases 0 to 11 of the per-entry switch. The
        /// buffer size assumes each entry is these bytes plus the alias, so MplDataStructureSize
        /// must equal 12 plus MplAliasSize for the entries to fill the buffer exactly.
        /// </summary>
        int packMPLDataStructureSize = 12;
        /// <summary>
        /// Header bytes: alias encoding, alias size, then the preset index, entry count and entry
        /// size as two-byte big-endian values.
        /// </summary>
        int packMPLBlockInfoStructureSize = 8;
        
        public WriteMplBlockInfoRequestData(MplBlockInfoData mPLWriteData)
        {
            _mplRadioDataArray = MapFieldsToBytes(mPLWriteData);
        }
        public override void MapClonableZonesRadioDataToFields(byte[] cloneZonesReplyData)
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
        /// Returns exactly aliasSize bytes, with the encoded text at the start and zeros after it.
        /// Encoding 0 is ASCII, 1 is big-endian UTF-16 with two bytes per character, and any other
        /// value gives all zeros. Text that encodes to more than aliasSize bytes makes BlockCopy
        /// throw; for example, a 5-character alias in UTF-16 needs 10 bytes.
        /// </summary>
        public byte[] GetAliasBytes(string mplAlias, int aliasSize, int encodeType)
        {
            byte[] packedAlias = new byte[aliasSize];
            byte[] tempByteStore = new byte[0];

            if (encodeType == 0x00)
            {
                tempByteStore = Encoding.ASCII.GetBytes(mplAlias);
            }
            else if (encodeType == 0x01)
            {
                tempByteStore = Encoding.BigEndianUnicode.GetBytes(mplAlias); //UnicodeEncoding
            }
            Buffer.BlockCopy(tempByteStore, 0, packedAlias, 0, tempByteStore.Length);

            return packedAlias;
        }
        public override byte[] MapFieldsToBytes(MplBlockInfoData mPLWriteData)
        {
            // Size example: 2 entries with an 8-byte alias give 8 + 24 + 16 = 48 bytes, with
            // entries at offsets 8 and 28.
            byte[] packedMPLData = new byte[packMPLBlockInfoStructureSize + (packMPLDataStructureSize * mPLWriteData.NumberOfMplEntries) + (mPLWriteData.NumberOfMplEntries * mPLWriteData.MplAliasSize)];
            try
            {
                // The loop index is the write offset. Two-byte cases step it one extra, and case 8
                // writes all entries at once and pushes the index past the end.
                for (int loopCounter = 0; loopCounter < packedMPLData.Length; loopCounter++)
                {
                    switch (loopCounter)
                    {
                        case 0:
                            // Convert.ToByte throws OverflowException for values outside 0 to 255;
                            // the catch reports that with the original message appended.
                            packedMPLData[loopCounter] = Convert.ToByte(mPLWriteData.MplAliasCharEncoding);
                            break;
                        case 1:
                            packedMPLData[loopCounter] = Convert.ToByte(mPLWriteData.MplAliasSize);
                            break;
                        case 2:
                            // The ushort cast keeps only the low 16 bits, and reversing on
                            // little-endian hosts puts the high byte first.
                            byte[] mPLIndexBytes = BitConverter.GetBytes((ushort)mPLWriteData.MplPresetIndex);
                            if (BitConverter.IsLittleEndian)
                                Array.Reverse(mPLIndexBytes);
                            Buffer.BlockCopy(mPLIndexBytes, 0, packedMPLData, loopCounter, mPLIndexBytes.Length);
                            loopCounter += 1;
                            break;
                        case 4:
                            byte[] totalMPLchannels = BitConverter.GetBytes((ushort)mPLWriteData.NumberOfMplEntries);
                            if (BitConverter.IsLittleEndian)
                                Array.Reverse(totalMPLchannels);
                            Buffer.BlockCopy(totalMPLchannels, 0, packedMPLData, loopCounter, totalMPLchannels.Length);
                            loopCounter += 1;
                            break;
                        case 6:
                            byte[] mplDataStructureSz = BitConverter.GetBytes((ushort)mPLWriteData.MplDataStructureSize);
                            if (BitConverter.IsLittleEndian)
                                Array.Reverse(mplDataStructureSz);
                            Buffer.BlockCopy(mplDataStructureSz, 0, packedMPLData, loopCounter, mplDataStructureSz.Length);
                            loopCounter += 1;
                            break;
                        case 8:
                            // One scratch buffer is reused for every entry. No stale bytes
                            // survive, because the alias and the settings together overwrite all
                            // of it when MplDataStructureSize equals the alias size plus 12.
                            byte[] individualMPLdata = new byte[mPLWriteData.MplDataStructureSize];
                            int tempCounter = loopCounter;
                            for (int i = 0; i < mPLWriteData.NumberOfMplEntries; i++)
                            {
                                
                                byte[] aliasBytes = new byte[0];
                                aliasBytes = GetAliasBytes(mPLWriteData.MplDataArray[i].MplAlias, mPLWriteData.MplAliasSize, mPLWriteData.MplAliasCharEncoding);

                                Buffer.BlockCopy(aliasBytes, 0, individualMPLdata, 0, aliasBytes.Length);

                                // The settings fill whatever the entry has after the alias. Each
                                // index j maps to one field, and any index past 11 stays zero.
                                byte[] packetData = new byte[mPLWriteData.MplDataStructureSize - mPLWriteData.MplAliasSize];

                                for (int j = 0; j < packetData.Length; j++)
                                {
                                    switch (j)
                                    {
                                        case 0:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].RxTaSquelchType);
                                            break;
                                        case 1:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].RxTaPLCode);
                                            break;
                                        case 2:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].RxTaDPLCode);
                                            break;
                                        case 3:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].RxTaDPLInvert);
                                            break;
                                        case 4:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].TxSquelchType);
                                            break;
                                        case 5:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].TxPLCode);
                                            break;
                                        case 6:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].TxDPLCode);
                                            break;
                                        case 7:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].TxDPLInvert);
                                            break;
                                        case 8:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].DirectSquelchType);
                                            break;
                                        case 9:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].DirectPLCode);
                                            break;
                                        case 10:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].DirectDPLCode);
                                            break;
                                        case 11:
                                            packetData[j] = Convert.ToByte(mPLWriteData.MplDataArray[i].DirectDPLInvert);
                                            break;
                                    }
                                }
                                Buffer.BlockCopy(packetData, 0, individualMPLdata, aliasBytes.Length, packetData.Length);

                                // tempCounter tracks where the next entry goes. loopCounter
                                // advances by the same amount so the outer loop finishes after
                                // case 8.
                                Buffer.BlockCopy(individualMPLdata, 0, packedMPLData, tempCounter, individualMPLdata.Length);

                                tempCounter += individualMPLdata.Length;
                                loopCounter += individualMPLdata.Length;
                            }

                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                                throw new CommonCommunicationsException("Error packing MPL Info." + ex.Message);
            }
            return packedMPLData;
        }
    }
}
