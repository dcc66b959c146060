/*
 * Converts channel records between radio reply bytes and typed fields. The parsing constructor
 * stores the alias sizes and encoding codes, then MapClonableZonesRadioDataToFields reads one
 * record laid out as a two-byte channel number, the front alias, the top-display alias and a fixed
 * 41-byte parameter block, with every multi-byte value big-endian. MapFieldsToBytes goes the other
 * way for an array of instances and writes each record in the same layout, back to back, with
 * GetAliasBytes padding each alias to its slot. GetAlias and GetAliasBytes use ASCII for encoding
 * code 0 and big-endian UTF-16 for code 1. Failures inside the parse and pack try blocks are
 * rethrown as CommonCommunicationsException.
 */
using System;
using System.Text;
using CommonError.CommsErrors;
using SpecialFeatures.CommonInterface;


namespace SpecialFeatures.RcmpMessageData
{
    /// <summary>
    ///     Class to hold info from radio reply for Clone Channel Data
    /// </summary>
    public class ChannelData : CloneInfoDataBase
    {
        /// <summary>
        /// Parsed channel values. Single-byte wire values are widened to int or turned into bool,
        /// two-byte values become ushort, and four-byte values become int.
        /// </summary>
        ushort channelNumber;
        string channelAlias;
        string topDisplayChannelAlias;
        int rxTaFrequency;
        int txFrequency;
        int directFrequency;
        int txDevivationChanSpacing;
        ushort rxTaNetworkID;
        ushort txNetworkID;
        ushort directNetworkID;
        int userSelectablePLType;
        int txMode;
        int digitalModulator;
        int rxUnmuteRule;
        int rxSignallingType;
        bool taMode;
        int userSelectableDirectMode;
        int rxTaSquelchType;
        int rxTaPLCode;
        int rxTaDPLCode;
        bool rxTaDPLInvert;
        int txSignallingType;
        int txSquelchType;
        int txPLCode;
        int txDPLCode;
        bool txDPLInvert;
        int directSquelchType;
        int directPLCode;
        int directDPLCode;
        bool directDPLInvert;
        ushort plDeviation;
        /// <summary>
        /// Alias slot sizes in bytes and alias encoding codes for this reply. Only the parsing
        /// constructor sets them, and parsing relies on them to find where each part of the record
        /// starts.
        /// </summary>
        int chanAliasSize;
        int topDisplayChanAliasSize;
        int chanAliasEncode;
        int topDispAliasEncode;
        /// <summary>
        /// Width of the channel number at the start of each packed record.
        /// </summary>
        int channelNoBytesSize = 2;
        /// <summary>
        /// Fixed parameter block size: three four-byte frequencies (12), one byte, three two-byte
        /// network IDs (6), twenty single bytes at offsets 19 to 38, and a two-byte deviation, for
        /// 41 in total.
        /// </summary>
        int otherChanDataBytesSize = 41;
        /// <summary>
        /// The reply array as passed in. It is only read during construction.
        /// </summary>
        byte[] chanData;

        /// <summary>
        /// Setters store values without range checks. Single-byte fields only have to fit 0 to 255
        /// when MapFieldsToBytes packs them.
        /// </summary>
        public ushort ChannelNumber { get => channelNumber; set => channelNumber = value; }
        public string ChannelAlias { get => channelAlias; set => channelAlias = value; }
        public string TopDisplayChannelAlias { get => topDisplayChannelAlias; set => topDisplayChannelAlias = value; }
        public int RxTaFrequency { get => rxTaFrequency; set => rxTaFrequency = value; }
        public int TxFrequency { get => txFrequency; set => txFrequency = value; }
        public int DirectFrequency { get => directFrequency; set => directFrequency = value; }
        public int TxDevivationChanSpacing { get => txDevivationChanSpacing; set => txDevivationChanSpacing = value; }
        public ushort RxTaNetworkID { get => rxTaNetworkID; set => rxTaNetworkID = value; }
        public ushort TxNetworkID { get => txNetworkID; set => txNetworkID = value; }
        public ushort DirectNetworkID { get => directNetworkID; set => directNetworkID = value; }
        public int UserSelectablePLType { get => userSelectablePLType; set => userSelectablePLType = value; }
        public int TxMode { get => txMode; set => txMode = value; }
        public int DigitalModulator { get => digitalModulator; set => digitalModulator = value; }
        public int RxUnmuteRule { get => rxUnmuteRule; set => rxUnmuteRule = value; }
        public int RxSignallingType { get => rxSignallingType; set => rxSignallingType = value; }
        public bool TaMode { get => taMode; set => taMode = value; }
        public int UserSelectableDirectMode { get => userSelectableDirectMode; set => userSelectableDirectMode = value; }
        public int RxTaSquelchType { get => rxTaSquelchType; set => rxTaSquelchType = value; }
        public int RxTaPLCode { get => rxTaPLCode; set => rxTaPLCode = value; }
        public int RxTaDPLCode { get => rxTaDPLCode; set => rxTaDPLCode = value; }
        public bool RxTaDPLInvert { get => rxTaDPLInvert; set => rxTaDPLInvert = value; }
        public int TxSignallingType { get => txSignallingType; set => txSignallingType = value; }
        public int TxSquelchType { get => txSquelchType; set => txSquelchType = value; }
        public int TxPLCode { get => txPLCode; set => txPLCode = value; }
        public int TxDPLCode { get => txDPLCode; set => txDPLCode = value; }
        public bool TxDPLInvert { get => txDPLInvert; set => txDPLInvert = value; }
        public int DirectSquelchType { get => directSquelchType; set => directSquelchType = value; }
        public int DirectPLCode { get => directPLCode; set => directPLCode = value; }
        public int DirectDPLCode { get => directDPLCode; set => directDPLCode = value; }
        public bool DirectDPLInvert { get => directDPLInvert; set => directDPLInvert = value; }
        public ushort PLDeviation { get => plDeviation; set => plDeviation = value; }

        /// <summary>
        /// Parses right away, so a malformed reply makes construction throw
        /// CommonCommunicationsException. The array reference is kept, not copied.
        /// </summary>
        public ChannelData(byte[] chanData, int chanAliasSize, int topDisplayChanAliasSize, int chanAliasEncode, int topDispAliasEncode)
        {
            this.chanAliasSize = chanAliasSize;
            this.topDisplayChanAliasSize = topDisplayChanAliasSize;
            this.chanAliasEncode = chanAliasEncode;
            this.topDispAliasEncode = topDispAliasEncode;
            this.chanData = chanData;
            MapClonableZonesRadioDataToFields(this.chanData);
        }

        /// <summary>
        /// Leaves every field at its default so a record can be built through the setters.
        /// MapFieldsToBytes takes the alias sizes and encoding from its parameters, not from these
        /// zeros.
        /// </summary>
        public ChannelData()
        {
            chanAliasSize = 0;
            topDisplayChanAliasSize = 0;
            chanAliasEncode = 0;
            topDispAliasEncode = 0;
            chanData = null;
        }

        public override byte[] MapFieldsToBytes(MplBlockInfoData cloneZonesWriteData)
        {
            throw new NotImplementedException();
        }

        public override byte[] MapFieldsToBytes(ZoneInfoAtClonableIndexWriteData cloneZonesWriteData)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        ///     Parse the Channel Data reply and map it to the class fields
        /// </summary>
        public override void MapClonableZonesRadioDataToFields(Byte[] channelData)
        {
            // Parsing runs in three stages keyed to the alias sizes: channel number and front
            // alias, then the top alias, then the parameter block at 2 + chanAliasSize +
            // topDisplayChanAliasSize. With sizes 16 and 8, the top alias sits at bytes 18 to 25
            // and the block at 26 to 66, so the reply must be at least 67 bytes long.
            try
            {
                // This copy only sizes the first loop at chanAliasSize + 2. It also throws,
                // failing the parse, when the reply is shorter than that.
                Byte[] channelStructureNoBytes = new byte[chanAliasSize + 2];
                Buffer.BlockCopy(channelData, 0, channelStructureNoBytes, 0, chanAliasSize + 2);

                // The index jumps inside the cases. Case 0 consumes bytes 0 and 1, and case 2
                // moves i past the alias, so each case runs once.
                for (int i = 0; i < channelStructureNoBytes.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            // Big-endian, high byte first: 0x01, 0x2C gives 256 + 44 = 300. The
                            // pre-increment leaves i at 1, so the loop step lands on the alias at
                            // offset 2.
                            channelNumber = Convert.ToUInt16((channelData[i] << 8) + channelData[++i]);
                            break;
                        case 2:
                            // read the channel alias from the reply data and decode it
                            byte[] chanAliastArray = new byte[chanAliasSize];
                            // The front alias takes the chanAliasSize bytes right after the
                            // channel number. With size 0 it decodes to an empty string.
                            Buffer.BlockCopy(channelData, i, chanAliastArray, 0, chanAliasSize);
                            i = i + chanAliasSize;
                            channelAlias = GetAlias(chanAliastArray, chanAliasEncode);
                            break;
                    }
                }

                // The top-display alias follows the front alias directly. It is decoded with its
                // own encoding code, which can differ from the front one.
                Byte[] topChanAliasArray = new byte[topDisplayChanAliasSize];
                Buffer.BlockCopy(channelData, chanAliasSize + 2, topChanAliasArray, 0, topDisplayChanAliasSize);
                topDisplayChannelAlias = GetAlias(topChanAliasArray, topDispAliasEncode);


                // Length of everything before the parameter block. All bytes after it are treated
                // as the block.
                int SizeOfArrayToBecomputed = 2 + chanAliasSize + topDisplayChanAliasSize;

                // Load the reply data that has the other channel parameters in it into a byte array from zero
                Byte[] otherChamDataArray = new byte[channelData.Length - SizeOfArrayToBecomputed];
                // If the reply ends before the block, the length computed above is negative and
                // the allocation throws, which the catch turns into the parse error. Bytes past
                // block offset 40 are copied, but no case reads them.
                Buffer.BlockCopy(channelData, SizeOfArrayToBecomputed, otherChamDataArray, 0, otherChamDataArray.Length);

                // Offsets here are relative to the start of the block. A block shorter than 41
                // bytes leaves the later fields at their previous values, unless a multi-byte read
                // runs past the end, which throws.
                for (int i = 0; i < otherChamDataArray.Length; i++)
                {
                    switch (i)
                    {
                        case 0:
                            // Four bytes, big-endian: 0x00, 0x01, 0x02, 0x03 gives 65536 + 512 + 3
                            // = 66051. A first byte of 0x80 or more makes the int negative, and
                            // packing writes the same four bytes back, so the round trip is exact.
                            rxTaFrequency = Convert.ToInt32((otherChamDataArray[i] << 24) + (otherChamDataArray[++i] << 16) + (otherChamDataArray[++i] << 8) + otherChamDataArray[++i]);
                            break;
                        case 4:
                            txFrequency = Convert.ToInt32((otherChamDataArray[i] << 24) + (otherChamDataArray[++i] << 16) + (otherChamDataArray[++i] << 8) + otherChamDataArray[++i]);
                            break;
                        case 8:
                            directFrequency = Convert.ToInt32((otherChamDataArray[i] << 24) + (otherChamDataArray[++i] << 16) + (otherChamDataArray[++i] << 8) + otherChamDataArray[++i]);
                            break;
                        case 12:
                            // Single-byte fields store the byte value unchanged, widened to int,
                            // with no mapping.
                            txDevivationChanSpacing = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 13:
                            // The three network IDs are consecutive two-byte big-endian values at
                            // block offsets 13, 15 and 17.
                            rxTaNetworkID =
                                Convert.ToUInt16((otherChamDataArray[i] << 8) + otherChamDataArray[++i]);
                            break;
                        case 15:
                            txNetworkID =
                                Convert.ToUInt16((otherChamDataArray[i] << 8) + otherChamDataArray[++i]);
                            break;
                        case 17:
                            directNetworkID =
                                Convert.ToUInt16((otherChamDataArray[i] << 8) + otherChamDataArray[++i]);
                            break;
                        case 19:
                            // Block offsets 19 to 38 hold one byte per field, in the same order
                            // that MapFieldsToBytes writes them.
                            userSelectablePLType = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 20:
                            txMode = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 21:
                            digitalModulator = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 22:
                            rxUnmuteRule = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 23:
                            rxSignallingType = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 24:
                            // Any nonzero byte reads as true. Packing writes true back as 1, so a
                            // byte such as 0x02 comes back as 0x01 after a round trip.
                            taMode = Convert.ToBoolean(otherChamDataArray[i]);
                            break;
                        case 25:
                            userSelectableDirectMode = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 26:
                            rxTaSquelchType = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 27:
                            rxTaPLCode = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 28:
                            rxTaDPLCode = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 29:
                            rxTaDPLInvert = Convert.ToBoolean(otherChamDataArray[i]);
                            break;
                        case 30:
                            txSignallingType = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 31:
                            txSquelchType = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 32:
                            txPLCode = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 33:
                            txDPLCode = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 34:
                            txDPLInvert = Convert.ToBoolean(otherChamDataArray[i]);
                            break;
                        case 35:
                            directSquelchType = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 36:
                            directPLCode = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 37:
                            directDPLCode = Convert.ToInt16(otherChamDataArray[i]);
                            break;
                        case 38:
                            directDPLInvert = Convert.ToBoolean(otherChamDataArray[i]);
                            break;
                        case 39:
                            // The last field spans block offsets 39 and 40, which is why the block
                            // is 41 bytes long.
                            plDeviation =
                                Convert.ToUInt16((otherChamDataArray[i] << 8) + otherChamDataArray[++i]);
                            break;
                    }
                }
            }
            catch (Exception)
            {
                // Every exception from the stages above is replaced by this one with a fixed
                // message. The original exception is not attached.
                throw new CommonError.CommsErrors.CommonCommunicationsException("Error unpacking channel data.");
            }
        }

        /// <summary>
        ///     Get the channel Alias in bytes and convert it into readable string
        /// </summary>
        /// <param name="aliasData">Alias data in bytes</param>
        /// <param name="encodeType">
        ///     0 = OtaaaChanAliasEncodingType.E_OTAAA_CHAN_ALIAS_ENCODE_TYPE_ASCII_1BYTE,
        ///     1 = OtaaaChanAliasEncodingType.E_OTAAA_CHAN_ALIAS_ENCODE_TYPE_UTF_8_2BYTES
        /// </param>
        /// <returns> Channel alias string</returns>
        public string GetAlias(Byte[] aliasData, int encodeType)
        {
            // Encoding code 0 decodes one byte per character as ASCII, and code 1 decodes two
            // bytes per character, high byte first. Any other code leaves the decoded text empty,
            // so the method returns an empty string.
            string alias = "";
            string mDecodedAlias = "";
            if (encodeType == 0)
            {
                mDecodedAlias = Encoding.ASCII.GetString(aliasData).ToString();
            }
            else if (encodeType == 1)
            {
                mDecodedAlias = Encoding.BigEndianUnicode.GetString(aliasData).ToString();
            }

            // NUL characters are dropped wherever they occur, not only at the end: ASCII bytes
            // 'A', 0x00, 'B', 0x00 give "AB".
            foreach (var character in mDecodedAlias)
            {
                // remove the 0x00 in between the array
                if (character != 0x00)
                {
                    alias = alias + character;
                }
            }

            // Trim then removes leading and trailing white space, so an alias padded with spaces
            // comes back without it.
            return alias.Trim();
        }

        /// <summary>
        ///     Get the mpl Alias to set in bytes
        /// </summary>
        /// <param name="mplAlias">Alias data in string</param>
        /// <param name="aliasSize">Channel alias size</param>
        /// <param name="encodeType">
        ///     0 = OtaaaChanAliasEncodingType.E_OTAAA_CHAN_ALIAS_ENCODE_TYPE_ASCII_1BYTE,
        ///     1 = OtaaaChanAliasEncodingType.E_OTAAA_CHAN_ALIAS_ENCODE_TYPE_UTF_8_2BYTES
        /// </param>
        /// <returns> Channel alias in bytes</returns>
        public Byte[] GetAliasBytes(string mplAlias, int aliasSize, int encodeType)
        {
            // The buffer is aliasSize + 1 bytes and starts all zero, so a shorter alias is
            // zero-padded and the extra byte stays zero. For "CH1", size 8 and code 0, the result
            // is 'C', 'H', '1' followed by six zero bytes.
            Byte[] aliasAndTerminateBits = new byte[aliasSize + 1];
            // An encoding code other than 0 or 1 leaves this empty, so the result is all zero
            // bytes.
            Byte[] bytesMplAlias = new byte[0];


            // Based on the encode type, the given alias string is converted to bytes
            if (encodeType == 0)
            {
                bytesMplAlias = Encoding.ASCII.GetBytes(mplAlias);
            }
            else if (encodeType == 1)
            {
                // Code 1 writes two bytes per character, so with aliasSize 16 at most 8 characters
                // fit. Encoded text longer than aliasSize + 1 bytes makes the copy below throw
                // ArgumentException.
                bytesMplAlias = Encoding.BigEndianUnicode.GetBytes(mplAlias);
            }

            // Copy the encoded bytes in the orignal bytes array
            Buffer.BlockCopy(bytesMplAlias, 0, aliasAndTerminateBits, 0, bytesMplAlias.Length);

            // The returned array is always aliasSize + 1 bytes long, whatever the alias length.
            return aliasAndTerminateBits;
        }

        /// <summary>
        ///     Package Channel Structure bytes as per Radio Reply
        /// </summary>
        /// <param name="chanDataArray">The array in which the reply needs to be mapped</param>
        /// <param name="frontChanAliasSz">Channel alias size for front display</param>
        /// <param name="topChanAliasSz">Channel alias size for top display</param>
        /// <param name="chanAliasEncodeType">Channel alias encoding type</param>
        /// <returns> Channel data in bytes</returns>
        public override byte[] MapFieldsToBytes(ChannelData[] chanDataArray, int frontChanAliasSz,
            int topChanAliasSz, int chanAliasEncodeType)
        {
            // A null array throws here, before the try, so that exception is not wrapped. An empty
            // array gives a zero-length result because the loop never runs.
            int NumberOfEntries = chanDataArray.Length;
            // Each record is front alias + top alias + 2 + 41 bytes. With front size 16, top size
            // 8 and three entries, that is 67 bytes per record and 201 in total, in the same
            // layout MapClonableZonesRadioDataToFields reads.
            int chandatasetArrayLen = (frontChanAliasSz * NumberOfEntries) +
                                      (topChanAliasSz * NumberOfEntries) +
                                      ((channelNoBytesSize + otherChanDataBytesSize) * NumberOfEntries);
            // The output starts zero-filled, so any byte no copy touches stays zero.
            byte[] mChannelDataReplyArray = new Byte[chandatasetArrayLen];


            try
            {
                // Each entry is packed from its own fields. Only the two size constants are read
                // from this instance.
                for (int i = 0; i < NumberOfEntries; i++)
                {
                    // Per-record buffer, zero-filled. The division is exact because the total
                    // length is the record length times the entry count.
                    Byte[] tempArray = new byte[chandatasetArrayLen / NumberOfEntries];

                    // Only j values 0 and 2 match a case. Case 0 advances j to 1, the loop step
                    // brings it to 2, and case 2 then writes the rest of the record in one pass.
                    for (int j = 0; j < tempArray.Length; j++)
                    {
                        switch (j)
                        {
                            case 0:
                                // Channel Number
                                Byte[] bChanNo = BitConverter.GetBytes(chanDataArray[i].ChannelNumber);
                                // BitConverter follows host byte order, so on little-endian hosts
                                // the bytes are reversed into the big-endian order the parser
                                // expects. The same step repeats for every multi-byte field below.
                                if (BitConverter.IsLittleEndian)
                                {
                                    Array.Reverse(bChanNo);
                                }

                                Buffer.BlockCopy(bChanNo, 0, tempArray, j, bChanNo.Length);
                                // Skips the low byte just written, so the next loop step lands on
                                // offset 2.
                                j = j + 1;
                                break;
                            case 2:
                                // Channel Alias
                                int currIdx = j;
                                // Both aliases use chanAliasEncodeType. Parsing, by contrast,
                                // keeps a separate encoding code for each alias.
                                Byte[] bChannelAlias = GetAliasBytes(chanDataArray[i].ChannelAlias,
                                    frontChanAliasSz, chanAliasEncodeType);
                                // GetAliasBytes returns frontChanAliasSz + 1 bytes, one more than
                                // the slot. The extra byte lands on the first byte of the top
                                // alias slot and is overwritten by the next copy. With front size
                                // 16, the alias fills bytes 2 to 18 and the top alias then starts
                                // at 18.
                                Buffer.BlockCopy(bChannelAlias, 0, tempArray, currIdx, bChannelAlias.Length);
                                currIdx = currIdx + frontChanAliasSz;

                                // Top display Channel Name
                                Byte[] bTopDisplayChannelAlias = GetAliasBytes(chanDataArray[i].TopDisplayChannelAlias,
                                    topChanAliasSz, chanAliasEncodeType);
                                // The top alias also writes topChanAliasSz + 1 bytes. Its spare
                                // byte is overwritten when the parameter block is copied at
                                // currIdx.
                                Buffer.BlockCopy(bTopDisplayChannelAlias, 0, tempArray, currIdx,
                                    bTopDisplayChannelAlias.Length);
                                currIdx = currIdx + topChanAliasSz;

                                // Other Channel Parameters
                                Byte[] bOtherChannelParam = new Byte[otherChanDataBytesSize];
                                // The 41-byte block is built separately and copied in whole, so
                                // its offsets k match the block offsets the parser reads.
                                for (int k = 0; k < otherChanDataBytesSize; k++)
                                {
                                    switch (k)
                                    {
                                        case 0:
                                            // Rx Ta Frequency
                                            Byte[] bRxTaFreq = BitConverter.GetBytes(chanDataArray[i].rxTaFrequency);
                                            if (BitConverter.IsLittleEndian)
                                            {
                                                Array.Reverse(bRxTaFreq);
                                            }

                                            // The frequencies take block offsets 0 to 3, 4 to 7
                                            // and 8 to 11. The loop passes through the k values in
                                            // between without a matching case.
                                            Buffer.BlockCopy(bRxTaFreq, 0, bOtherChannelParam, k,
                                                bRxTaFreq.Length);
                                            j = j + 3;
                                            break;
                                        case 4:
                                            // txFrequency
                                            Byte[] txFreq = BitConverter.GetBytes(chanDataArray[i].txFrequency);
                                            if (BitConverter.IsLittleEndian)
                                            {
                                                Array.Reverse(txFreq);
                                            }

                                            Buffer.BlockCopy(txFreq, 0, bOtherChannelParam, k,
                                                txFreq.Length);
                                            j = j + 3;
                                            break;
                                        case 8:
                                            // directFrequency
                                            Byte[] dirFreq = BitConverter.GetBytes(chanDataArray[i].directFrequency);
                                            if (BitConverter.IsLittleEndian)
                                            {
                                                Array.Reverse(dirFreq);
                                            }

                                            Buffer.BlockCopy(dirFreq, 0, bOtherChannelParam, k,
                                                dirFreq.Length);
                                            j = j + 3;
                                            break;
                                        // Convert.ToByte throws OverflowException for values
                                        // outside 0 to 255, here and for every single-byte field
                                        // below. The catch turns that into the packing error.
                                        case 12:
                                            // txDevivationChanSpacing
                                            bOtherChannelParam[k] =
                                                Convert.ToByte(chanDataArray[i].txDevivationChanSpacing);
                                            break;
                                        // Network IDs are ushort, so GetBytes yields exactly two
                                        // bytes each, for offsets 13 to 14, 15 to 16 and 17 to 18.
                                        case 13:
                                            // rxTaNetworkID
                                            Byte[] rxTaNetID = BitConverter.GetBytes(chanDataArray[i].RxTaNetworkID);
                                            if (BitConverter.IsLittleEndian)
                                            {
                                                Array.Reverse(rxTaNetID);
                                            }

                                            Buffer.BlockCopy(rxTaNetID, 0, bOtherChannelParam, k,
                                                rxTaNetID.Length);
                                            j = j + 1;
                                            break;
                                        case 15:
                                            // txNetworkID
                                            Byte[] txNetworkID = BitConverter.GetBytes(chanDataArray[i].TxNetworkID);
                                            if (BitConverter.IsLittleEndian)
                                            {
                                                Array.Reverse(txNetworkID);
                                            }

                                            Buffer.BlockCopy(txNetworkID, 0, bOtherChannelParam, k,
                                                txNetworkID.Length);
                                            j = j + 1;
                                            break;
                                        case 17:
                                            // directNetworkID
                                            Byte[] dirNetworkID = BitConverter.GetBytes(chanDataArray[i].DirectNetworkID);
                                            if (BitConverter.IsLittleEndian)
                                            {
                                                Array.Reverse(dirNetworkID);
                                            }

                                            Buffer.BlockCopy(dirNetworkID, 0, bOtherChannelParam, k,
                                                dirNetworkID.Length);
                                            j = j + 1;
                                            break;
                                        case 19:
                                            // userSelectablePLType
                                            bOtherChannelParam[k] =
                                                Convert.ToByte(chanDataArray[i].userSelectablePLType);
                                            break;
                                        case 20:
                                            // txMode
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].txMode);
                                            break;
                                        case 21:
                                            // digitalModulator
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].digitalModulator);
                                            break;
                                        case 22:
                                            // rxUnmuteRule
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].rxUnmuteRule);
                                            break;
                                        case 23:
                                            // rxSignallingType
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].rxSignallingType);
                                            break;
                                        // Convert.ToByte maps false to 0 and true to 1, as it does
                                        // for the three invert flags.
                                        case 24:
                                            // taMode
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].taMode);
                                            break;
                                        case 25:
                                            // userSelectableDirectMode
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].userSelectableDirectMode);
                                            break;
                                        case 26:
                                            // rxTaSquelchType
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].rxTaSquelchType);
                                            break;
                                        case 27:
                                            // rxTaPLCode
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].rxTaPLCode);
                                            break;
                                        case 28:
                                            // rxTaDPLCode
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].rxTaDPLCode);
                                            break;
                                        case 29:
                                            // rxTaDPLInvert
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].rxTaDPLInvert);
                                            break;
                                        case 30:
                                            // txSignallingType
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].txSignallingType);
                                            break;
                                        case 31:
                                            // txSquelchType
                                            bOtherChannelParam[k] =
                                                Convert.ToByte(chanDataArray[i].txSquelchType);
                                            break;
                                        case 32:
                                            // txPLCode
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].txPLCode);
                                            break;
                                        case 33:
                                            // txDPLCode
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].txDPLCode);
                                            break;
                                        case 34:
                                            // txDPLInvert
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].txDPLInvert);
                                            break;
                                        case 35:
                                            // directSquelchType
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].directSquelchType);
                                            break;
                                        case 36:
                                            // directPLCode
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].directPLCode);
                                            break;
                                        case 37:
                                            // directDPLCode
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].directDPLCode);
                                            break;
                                        case 38:
                                            // directDPLInvert
                                            bOtherChannelParam[k] = Convert.ToByte(chanDataArray[i].directDPLInvert);
                                            break;
                                        // Writes offsets 39 and 40, the final two bytes of the
                                        // block.
                                        case 39:
                                            // plDeviation
                                            Byte[] plDev = BitConverter.GetBytes(chanDataArray[i].plDeviation);
                                            if (BitConverter.IsLittleEndian)
                                            {
                                                Array.Reverse(plDev);
                                            }

                                            Buffer.BlockCopy(plDev, 0, bOtherChannelParam, k, plDev.Length);
                                            break;
                                    }
                                }

                                // The block lands right after both alias slots, at 2 +
                                // frontChanAliasSz + topChanAliasSz, and fills the record to its
                                // end.
                                Buffer.BlockCopy(bOtherChannelParam, 0, tempArray, currIdx, bOtherChannelParam.Length);
                                currIdx = currIdx + chanDataArray[i].topDisplayChanAliasSize;
                                break;
                        }
                    }

                    // Records are laid end to end in array order. Entry i starts at i times the
                    // record length, for example at 67 for the second entry in the example above.
                    Buffer.BlockCopy(tempArray, 0, mChannelDataReplyArray, i * tempArray.Length, tempArray.Length);
                }
            }
            catch (Exception e)
            {
                // Any exception inside the loop, such as an overlong alias or a byte overflow, is
                // rethrown with its message appended to a fixed prefix. No partial result is
                // returned.
                throw new CommonCommunicationsException("Error packing MPL Info." + e.Message);
            }

            return mChannelDataReplyArray;
        }
    }
}
