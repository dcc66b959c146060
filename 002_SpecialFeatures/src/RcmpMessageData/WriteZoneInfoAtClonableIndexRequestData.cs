/*
 * Packs a ZoneInfoAtClonableIndexWriteData into the byte payload for writing one zone and its
 * channels; the constructor does the packing and ZoneRadioDataArray exposes it. MapFieldsToBytes
 * builds four sections: a zone index and password block, the zone header with its alias, the
 * top-display alias block, and a ten-byte channel header. It then asks MapChannelFieldsToBytes for
 * the channel records and copies everything into one array in that order. Apart from the password
 * block, the section layout matches the zone reply read by ReadZoneInfoAtClonableIndexReplyData,
 * and multi-byte values are written big-endian.
 */
using System;
using System.Linq;
using System.Text;
using CommonError.CommsErrors;

namespace SpecialFeatures.RcmpMessageData
{
    public class WriteZoneInfoAtClonableIndexRequestData: CloneInfoDataBase
    {
        /// <summary>
        /// Kept because MapChannelFieldsToBytes reads the alias sizes, encodings and record size
        /// from this field rather than from its argument.
        /// </summary>
        ZoneInfoAtClonableIndexWriteData _zoneWriteData;
        byte[] _ZoneRadioDataArray;
        public byte[] ZoneRadioDataArray => _ZoneRadioDataArray;
        int packedZoneDataStructureSz = 21;
        
        /// <summary>
        /// _zoneWriteData must be set before packing, since packing reaches
        /// MapChannelFieldsToBytes, which reads it. The passed object is also changed: PwLength is
        /// rewritten when a password is present.
        /// </summary>
        public WriteZoneInfoAtClonableIndexRequestData(ZoneInfoAtClonableIndexWriteData zoneWriteData)
        {
            _zoneWriteData = zoneWriteData;
            _ZoneRadioDataArray = MapFieldsToBytes(_zoneWriteData);
        }
        /// <summary>
        /// Only packing of zone data is supported; the parse override and the MPL and channel-array
        /// packing overrides throw NotSupportedException.
        /// </summary>
        public override void MapClonableZonesRadioDataToFields(byte[] cloneZonesReplyData)
        {
            throw new System.NotSupportedException();
        }

        public override byte[] MapFieldsToBytes(MplBlockInfoData cloneZonesWriteData)
        {
            throw new System.NotSupportedException();
        }
        public override  byte[] MapFieldsToBytes(ChannelData[] chanDataArray, int frontChanAliasSz, int topChanAliasSz, int chanAliasEncodeType)
        {
            throw new System.NotSupportedException();
        }

        /// <summary>
        /// Returns a zero-padded array of exactly aliasSize bytes, using ASCII for encoding 0,
        /// big-endian UTF-16 for 1 and all zeros for any other encoding. It throws when the encoded
        /// text is longer than aliasSize.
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
                tempByteStore = Encoding.BigEndianUnicode.GetBytes(mplAlias); //Unicode
            }
            Buffer.BlockCopy(tempByteStore, 0, packedAlias, 0, tempByteStore.Length);

            return packedAlias;
        }

        /// <summary>
        /// Pads and terminates the password, then sizes each section from the caller's lengths. The
        /// nested loops only fill the section arrays, and the final block concatenates them.
        /// </summary>
        public override byte[] MapFieldsToBytes(ZoneInfoAtClonableIndexWriteData zoneData)
        {
            // Password handling runs before the try, so errors here, such as a null PwValue, reach
            // the caller without being wrapped.
            byte[] pwValueBytes = new byte[0];
            if (zoneData.PwValue.Length > 0)
            {
                // ASCII adds one zero terminator: "1234" becomes five bytes and PwLength becomes
                // 5.
                if (zoneData.PwEncoding == 0x00)
                {
                    byte[] tempPwBytes = Encoding.ASCII.GetBytes(zoneData.PwValue.ToString());
                    pwValueBytes = new byte[zoneData.PwValue.Length + 1];
                    Buffer.BlockCopy(tempPwBytes, 0, pwValueBytes, 0, tempPwBytes.Length);
                    pwValueBytes[zoneData.PwValue.Length] = 0x00;

                    zoneData.PwLength = pwValueBytes.Length;
                }
                else if (zoneData.PwEncoding == 0x01)
                {
                    // UTF-16 adds a two-byte zero terminator, so four characters become 8 + 2 = 10
                    // bytes.
                    byte[] tempPwBytes = Encoding.BigEndianUnicode.GetBytes(zoneData.PwValue.ToCharArray()); //Unicode
                    pwValueBytes = new byte[tempPwBytes.Length + 2];

                    for (int i = 0; i < pwValueBytes.Length; i++)
                    {
                        pwValueBytes[i] = 0x00;
                    }
                    Buffer.BlockCopy(tempPwBytes, 0, pwValueBytes, 0, tempPwBytes.Length);
                    zoneData.PwLength = pwValueBytes.Length;
                }

            }

            int loopCount, totalSize, tempSize;
            loopCount = 0;
            totalSize= 0;
            tempSize= 0;
            // Sized from PwLength, which is recomputed above only for a non-empty password in
            // encoding 0 or 1. Otherwise the caller's PwLength sizes the password region and its
            // bytes stay zero, while the length byte at offset 3 records 0.
            byte[] chanInfoData = new byte[zoneData.PwLength + 4];
            // The zone header is 7 bytes plus the alias, the top-display block is 2 bytes plus its
            // alias, and the channel header is a fixed 10 bytes. With PwLength 5 and 8-byte
            // aliases, the sections take 9, 15, 10 and 10 bytes, so the channel records start at
            // offset 44.
            byte[] zoneData_1 = new byte[zoneData.ZoneAliasLength+7];
            byte[] zoneData_2  = new byte[zoneData.TopDisplayZoneAliasSize + 2];
            byte[] zoneData_3 = new byte[10];
            byte[] chanArrayData = null;

            // The channel region is reserved for NumberOfChannels records, while
            // MapChannelFieldsToBytes emits one record per ChannelsArray element. More elements
            // than NumberOfChannels make the last copy throw, and fewer leave trailing zeros.
            byte[] packedChanDataArray = new byte[chanInfoData.Length + zoneData_1.Length + zoneData_2.Length + zoneData_3.Length + (zoneData.ChanDataStructureSize * zoneData.NumberOfChannels)];
            try
            {
                // The outer index only reaches offsets 0 to 4, which line up with chanInfoData's
                // layout. Case 4 builds every later section and then sets the index to the end to
                // leave the loop.
                for (int outerLoopCounter = 0; outerLoopCounter < packedChanDataArray.Length; outerLoopCounter++)
                {
                    switch (outerLoopCounter)
                    {
                        case 0:
                            byte[] idxBytes = BitConverter.GetBytes((ushort)zoneData.ClonableZoneIndex);
                            if (BitConverter.IsLittleEndian)
                                Array.Reverse(idxBytes);
                            // The zone index goes into chanInfoData, not the final array, which is
                            // filled only at the end.
                            Buffer.BlockCopy(idxBytes, 0, chanInfoData, outerLoopCounter, idxBytes.Length);
                            outerLoopCounter += 1;
                            break;
                        case 2:
                            chanInfoData[outerLoopCounter] = Convert.ToByte(zoneData.PwEncoding);
                            break;
                        case 3:
                            chanInfoData[outerLoopCounter] = Convert.ToByte(pwValueBytes.Length);
                            break;
                        case 4:
                            if (pwValueBytes.Length != 0x00)
                                Buffer.BlockCopy(pwValueBytes, 0, chanInfoData, outerLoopCounter, pwValueBytes.Length);

                            totalSize = outerLoopCounter + pwValueBytes.Length;

                            // Each iteration re-encodes the zone alias. Because GetAliasBytes
                            // always returns ZoneAliasLength bytes, the reassignment below leaves
                            // the length unchanged.
                            for (int loopCount1 = 0; loopCount1 < zoneData_1.Length; loopCount1++)
                            {
                                byte[] zoneAliasBytes = GetAliasBytes(zoneData.ZoneAlias.Trim(), zoneData.ZoneAliasLength, zoneData.ZoneAliasCharEncoding);
                                zoneData.ZoneAliasLength = zoneAliasBytes.Length;
                                switch (loopCount1)
                                {
                                    case 0:
                                        byte[] noOfChanBytes = BitConverter.GetBytes((ushort)zoneData.NumberOfChannels);
                                        if (BitConverter.IsLittleEndian)
                                            Array.Reverse(noOfChanBytes);
                                        Buffer.BlockCopy(noOfChanBytes, 0, zoneData_1, loopCount1, noOfChanBytes.Length);
                                        loopCount1 += 1;
                                        break;
                                    case 2:
                                        zoneData_1[loopCount1] = Convert.ToByte(zoneData.FPPEnabled);
                                        break;
                                    case 3:
                                        zoneData_1[loopCount1] = Convert.ToByte(zoneData.ZoneProtection);
                                        break;
                                    case 4:
                                        zoneData_1[loopCount1] = Convert.ToByte(zoneData.DynamicZoneEnabled);
                                        break;
                                    case 5:
                                        zoneData_1[loopCount1] = Convert.ToByte(zoneData.ZoneAliasCharEncoding);
                                        break;
                                    case 6:
                                        // The length byte comes from ZoneAliasLength, which also
                                        // sized zoneData_1, so the header value and the alias slot
                                        // agree.
                                        zoneData_1[loopCount1] = Convert.ToByte(zoneData.ZoneAliasLength);
                                        break;
                                    // Reaching offset 7 of the zone header triggers the rest of
                                    // the work. The alias fills from offset 7, the top-display and
                                    // channel-header sections are built, the channel records are
                                    // packed, and loopCount1 is set to the end.
                                    case 7:
                                        zoneAliasBytes = GetAliasBytes(zoneData.ZoneAlias.Trim(), zoneData.ZoneAliasLength, zoneData.ZoneAliasCharEncoding);
                                        Buffer.BlockCopy(zoneAliasBytes, 0, zoneData_1, loopCount1, zoneAliasBytes.Length);
                                        loopCount = totalSize + loopCount1 + zoneAliasBytes.Length;
                                        for (int loopCount2 = 0; loopCount2 < zoneData_2.Length; loopCount2++)
                                        {
                                            switch (loopCount2)
                                            {
                                                case 0:
                                                    zoneData_2[loopCount2] = Convert.ToByte(zoneData.TopDisplayZoneAliasCharEncoding);
                                                    break;
                                                case 1:
                                                    zoneData_2[loopCount2] = Convert.ToByte(zoneData.TopDisplayZoneAliasSize);
                                                    break;
                                                // The top-display alias goes after its encoding and
                                                // size bytes, and loopCount2 is set to the end
                                                // because the alias fills the rest of zoneData_2.
                                                case 2:
                                                    byte[] topDisplayAliasBytes = GetAliasBytes(zoneData.TopDisplayZoneAlias.Trim(), zoneData.TopDisplayZoneAliasSize, zoneData.TopDisplayZoneAliasCharEncoding);
                                                    Buffer.BlockCopy(topDisplayAliasBytes, 0, zoneData_2, loopCount2, topDisplayAliasBytes.Length);
                                                    tempSize = loopCount + loopCount2 + topDisplayAliasBytes.Length;
                                                    loopCount2 = zoneData_2.Length;
                                                    break;
                                            }
                                        }
                                        // Channel header: start and end indexes as two-byte
                                        // big-endian values, then the four single-byte alias
                                        // encodings and sizes, then the two-byte record size at
                                        // offsets 8 and 9.
                                        for (int loopCount2 = 0; loopCount2 < zoneData_3.Length; loopCount2++)
                                        {
                                            switch (loopCount2)
                                            {
                                                case 0:
                                                    byte[] startIndxBytes = BitConverter.GetBytes((ushort)zoneData.StartChannelIndex);
                                                    if (BitConverter.IsLittleEndian)
                                                        Array.Reverse(startIndxBytes);
                                                    Buffer.BlockCopy(startIndxBytes, 0, zoneData_3, loopCount2, startIndxBytes.Length);
                                                    loopCount2 += 1;
                                                    break;
                                                case 2:
                                                    byte[] endIndxBytes = BitConverter.GetBytes((ushort)zoneData.EndChannelIndex);
                                                    if (BitConverter.IsLittleEndian)
                                                        Array.Reverse(endIndxBytes);
                                                    Buffer.BlockCopy(endIndxBytes, 0, zoneData_3, loopCount2, endIndxBytes.Length);
                                                    loopCount2 += 1;
                                                    break;
                                                case 4:
                                                    zoneData_3[loopCount2] = Convert.ToByte(zoneData.ChannelAliasCharEncoding);
                                                    break;
                                                case 5:
                                                    zoneData_3[loopCount2] = Convert.ToByte(zoneData.ChannelAliasSize);
                                                    break;
                                                case 6:
                                                    zoneData_3[loopCount2] = Convert.ToByte(zoneData.TopDisplayChanAliasCharEncoding);
                                                    break;
                                                case 7:
                                                    zoneData_3[loopCount2] = Convert.ToByte(zoneData.TopDisplayChannelAliasSize);
                                                    break;
                                                case 8:
                                                    byte[] chanDataStrucSz = BitConverter.GetBytes((ushort)zoneData.ChanDataStructureSize);
                                                    if (BitConverter.IsLittleEndian)
                                                        Array.Reverse(chanDataStrucSz);
                                                    Buffer.BlockCopy(chanDataStrucSz, 0, zoneData_3, loopCount2, chanDataStrucSz.Length);
                                                    loopCount2 += 1;
                                                    break;
                                            }
                                        }
                                        // Channel records are packed from zoneData.ChannelsArray
                                        // using the sizes stored in _zoneWriteData, which is the
                                        // same object when called through the constructor.
                                        chanArrayData = MapChannelFieldsToBytes(zoneData.ChannelsArray);
                                        loopCount1 = zoneData_1.Length;
                                        break;

                                }
                            }

                            outerLoopCounter = packedChanDataArray.Length;
                            break;
                    }// switch
                }

                // Of these arrays only chanArrayData can be null, and only if the step above never
                // ran. Otherwise the sections are copied back to back.
                if (chanInfoData != null && zoneData_1 != null && zoneData_2 != null && zoneData_3 != null && chanArrayData != null)
                {
                    Buffer.BlockCopy(chanInfoData, 0, packedChanDataArray, 0, chanInfoData.Length);
                    Buffer.BlockCopy(zoneData_1, 0, packedChanDataArray, chanInfoData.Length, zoneData_1.Length);
                    Buffer.BlockCopy(zoneData_2, 0, packedChanDataArray, chanInfoData.Length + zoneData_1.Length, zoneData_2.Length);
                    Buffer.BlockCopy(zoneData_3, 0, packedChanDataArray, chanInfoData.Length + zoneData_1.Length + zoneData_2.Length, zoneData_3.Length);
                    Buffer.BlockCopy(chanArrayData, 0, packedChanDataArray, chanInfoData.Length + zoneData_1.Length + zoneData_2.Length + zoneData_3.Length, chanArrayData.Length);
                }
                else
                {
                    throw new Exception("Unable to pack Zone Clone Data"); ;
                }
            }
            catch (Exception ex)
            {
                // Any failure inside the try, such as Convert.ToByte on a value above 255 or an
                // alias longer than its slot, is rethrown as CommonCommunicationsException with
                // the original message appended.
                throw new CommonCommunicationsException("Error packing zone Info." + ex.Message);
            }
            return packedChanDataArray;
        }

        /// <summary>
        /// Packs each channel into a record of ChanDataStructureSize bytes: a channel number slot
        /// at offsets 0 and 1, the channel alias, the top-display alias, then a 41-byte settings
        /// block, with any bytes after that left zero. With a 16-byte channel alias and an 8-byte
        /// top alias, the aliases occupy 2 to 17 and 18 to 25 and the settings 26 to 66. The record
        /// size must therefore be at least 67, or BlockCopy throws.
        /// </summary>
        public byte[] MapChannelFieldsToBytes(ChannelData[] chanObjDataArray)
        {
            // Size of the settings block, covering offsets 0 to 40 of the switch below.
            int indivChanStructSz = 41;
            // An empty array gives a zero-length result. The division below sits inside the loop,
            // so it never divides by zero.
            int noOfChanEntries = chanObjDataArray.Length;

            int chanDataStrucSz = _zoneWriteData.ChanDataStructureSize;
            int totalChanSz = chanDataStrucSz * noOfChanEntries;

            byte[] rowChanData = new byte[totalChanSz];
            try
            {
                for (int loopCounter = 0; loopCounter < noOfChanEntries; loopCounter++)
                {
                    // Equal to ChanDataStructureSize; a fresh array per channel keeps the padding
                    // bytes zero.
                    byte[] individualChanData = new byte[totalChanSz / noOfChanEntries];

                    for (int megaLoopCounter = 0; megaLoopCounter < individualChanData.Length; megaLoopCounter++)
                    {
                        int tempcounter;
                        switch (megaLoopCounter)
                        {
                            case 0:
                                // Reversed on little-endian hosts so the channel number is written
                                // high byte first; the extra increment reserves offsets 0 and 1.
                                byte[] channelNumBytes = BitConverter.GetBytes(chanObjDataArray[loopCounter].ChannelNumber);
                                if (BitConverter.IsLittleEndian)
                                    Array.Reverse(channelNumBytes);
                                Buffer.BlockCopy(channelNumBytes, 0, individualChanData, megaLoopCounter, channelNumBytes.Length);
                                megaLoopCounter += 1;
                                break;

                            // Case 3 is the first index the loop reaches after the channel number,
                            // but writing starts at offset 2, directly after it; offset 2 itself
                            // matches no case.
                            case 3:
                                //chan & top display aliases
                                tempcounter = megaLoopCounter - 1;

                                byte[] chanAlias = GetAliasBytes(chanObjDataArray[loopCounter].ChannelAlias.Trim(), _zoneWriteData.ChannelAliasSize, _zoneWriteData.ChannelAliasCharEncoding);
                                Buffer.BlockCopy(chanAlias, 0, individualChanData, tempcounter, chanAlias.Length);

                                // Alias positions advance by the configured sizes rather than the
                                // encoded lengths, which GetAliasBytes has already padded to those
                                // sizes.
                                tempcounter += _zoneWriteData.ChannelAliasSize;
                                byte[] topAlias = GetAliasBytes(chanObjDataArray[loopCounter].TopDisplayChannelAlias.Trim(), _zoneWriteData.TopDisplayChannelAliasSize, _zoneWriteData.TopDisplayChanAliasCharEncoding);
                                Buffer.BlockCopy(topAlias, 0, individualChanData, tempcounter, topAlias.Length);
                                tempcounter += _zoneWriteData.TopDisplayChannelAliasSize;

                                // Settings layout: four-byte slots for the three frequencies at 0,
                                // 4 and 8, one byte at 12, two-byte network IDs at 13, 15 and 17,
                                // single bytes from 19 to 38, and a two-byte value at 39. Each
                                // multi-byte case skips the indexes its bytes fill.
                                byte[] chanStruct = new byte[indivChanStructSz];

                                for (int i = 0; i < indivChanStructSz; i++)
                                {
                                    switch (i)
                                    {
                                        case 0:
                                            // Frequency bytes are reversed on little-endian hosts
                                            // so they go high byte first.
                                            byte[] rxTaFreq = BitConverter.GetBytes(chanObjDataArray[loopCounter].RxTaFrequency);
                                            if (BitConverter.IsLittleEndian)
                                                Array.Reverse(rxTaFreq);
                                            Buffer.BlockCopy(rxTaFreq, 0, chanStruct, i, rxTaFreq.Length);
                                            i += 3;
                                            break;
                                        case 4:
                                            byte[] txFreq = BitConverter.GetBytes(chanObjDataArray[loopCounter].TxFrequency);
                                            if (BitConverter.IsLittleEndian)
                                                Array.Reverse(txFreq);
                                            Buffer.BlockCopy(txFreq, 0, chanStruct, i, txFreq.Length);
                                            i += 3;
                                            break;
                                        case 8:
                                            byte[] directFreq = BitConverter.GetBytes(chanObjDataArray[loopCounter].DirectFrequency);
                                            if (BitConverter.IsLittleEndian)
                                                Array.Reverse(directFreq);
                                            Buffer.BlockCopy(directFreq, 0, chanStruct, i, directFreq.Length);
                                            i += 3;
                                            break;
                                        case 12:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].TxDevivationChanSpacing);
                                            break;
                                        case 13:
                                            byte[] rxtaNetId = BitConverter.GetBytes(chanObjDataArray[loopCounter].RxTaNetworkID);
                                            if (BitConverter.IsLittleEndian)
                                                Array.Reverse(rxtaNetId);
                                            Buffer.BlockCopy(rxtaNetId, 0, chanStruct, i, rxtaNetId.Length);
                                            i += 1;
                                            break;
                                        case 15:
                                            byte[] txNetId = BitConverter.GetBytes(chanObjDataArray[loopCounter].TxNetworkID);
                                            if (BitConverter.IsLittleEndian)
                                                Array.Reverse(txNetId);
                                            Buffer.BlockCopy(txNetId, 0, chanStruct, i, txNetId.Length);
                                            i += 1;
                                            break;
                                        case 17:
                                            byte[] directNetId = BitConverter.GetBytes(chanObjDataArray[loopCounter].DirectNetworkID);
                                            if (BitConverter.IsLittleEndian)
                                                Array.Reverse(directNetId);
                                            Buffer.BlockCopy(directNetId, 0, chanStruct, i, directNetId.Length);
                                            i += 1;
                                            break;
                                        case 19:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].UserSelectablePLType);
                                            break;
                                        case 20:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].TxMode);
                                            break;
                                        case 21:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].DigitalModulator);
                                            break;
                                        case 22:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].RxUnmuteRule);
                                            break;
                                        case 23:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].RxSignallingType);
                                            break;
                                        case 24:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].TaMode);
                                            break;
                                        case 25:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].UserSelectableDirectMode);
                                            break;
                                        case 26:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].RxTaSquelchType);
                                            break;
                                        case 27:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].RxTaPLCode);
                                            break;
                                        case 28:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].RxTaDPLCode);
                                            break;
                                        case 29:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].RxTaDPLInvert);
                                            break;
                                        case 30:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].TxSignallingType);
                                            break;
                                        case 31:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].TxSquelchType);
                                            break;
                                        case 32:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].TxPLCode);
                                            break;
                                        case 33:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].TxDPLCode);
                                            break;
                                        case 34:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].TxDPLInvert);
                                            break;
                                        case 35:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].DirectSquelchType);
                                            break;
                                        case 36:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].DirectPLCode);
                                            break;
                                        case 37:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].DirectDPLCode);
                                            break;
                                        case 38:
                                            chanStruct[i] = Convert.ToByte(chanObjDataArray[loopCounter].DirectDPLInvert);
                                            break;
                                        case 39:
                                            byte[] plDev = BitConverter.GetBytes(chanObjDataArray[loopCounter].PLDeviation);
                                            if (BitConverter.IsLittleEndian)
                                                Array.Reverse(plDev);
                                            Buffer.BlockCopy(plDev, 0, chanStruct, i, plDev.Length);
                                            i += 1;
                                            break;
                                    }
                                }
                                // Setting megaLoopCounter to the end of the settings block makes
                                // the loop skip the bytes already written; the remaining padding
                                // matches no case.
                                Buffer.BlockCopy(chanStruct, 0, individualChanData, tempcounter, chanStruct.Length);
                                tempcounter += indivChanStructSz;
                                megaLoopCounter = tempcounter;
                                break;
                        }
                    }
                    // Records are placed back to back, so channel k starts at k times the record
                    // size.
                    Buffer.BlockCopy(individualChanData, 0, rowChanData, loopCounter * individualChanData.Length, individualChanData.Length);
                }
            }
            catch (Exception ex)
            {
                // Failures are rethrown as CommonCommunicationsException with the original
                // message. When this is called from MapFieldsToBytes, the outer catch wraps it
                // again and appends this message.
                throw new CommonCommunicationsException("Error packing Channel Info." + ex.Message); ;
            }
            return rowChanData;
        }
    }
}
