/*
 * Decodes one MPL record from reply bytes: an alias of mplAliasSize bytes followed by twelve
 * single-byte settings for the RxTa, Tx and Direct paths, each a squelch type, PL code, DPL code
 * and invert flag. The constructor splits off the alias, decodes it with GetAlias, then passes the
 * rest to MapClonableZonesRadioDataToFields. MplBlockInfoData creates one instance per entry,
 * giving each its own slice of the reply together with the shared alias size and encoding.
 */
using System;
using System.Linq;
using System.Text;
using SpecialFeatures.CommonInterface;


namespace SpecialFeatures.RcmpMessageData
{
    /// <summary>
    ///     Class to hold info from radio reply for Clone MPL data
    /// </summary>
    public class MplData : CloneInfoDataBase
    {
        /// <summary>
        /// Parsed settings. Code bytes are widened to int, and flag bytes become bool.
        /// </summary>
        string mplAlias;
        int rxTaSquelchType;
        int rxTaPLCode;
        int rxTaDPLCode;
        bool rxTaDPLInvert;
        int txSquelchType;
        int txPLCode;
        int txDPLCode;
        bool txDPLInvert;
        int directSquelchType;
        int directPLCode;
        int directDPLCode;
        bool directDPLInvert;
        /// <summary>
        /// Alias size and encoding code come from the block header and are used only during
        /// construction. mplData holds the caller's array reference.
        /// </summary>
        int mplAliasSize;
        int mplAliasCharEncoding;
        byte[] mplData;

        public string MplAlias { get => mplAlias; set => mplAlias = value; }
        public int RxTaSquelchType { get => rxTaSquelchType; set => rxTaSquelchType = value; }
        public int RxTaPLCode { get => rxTaPLCode; set => rxTaPLCode = value; }
        public int RxTaDPLCode { get => rxTaDPLCode; set => rxTaDPLCode = value; }
        public bool RxTaDPLInvert { get => rxTaDPLInvert; set => rxTaDPLInvert = value; }
        public int TxSquelchType { get => txSquelchType; set => txSquelchType = value; }
        public int TxPLCode { get => txPLCode; set => txPLCode = value; }
        public int TxDPLCode { get => txDPLCode; set => txDPLCode = value; }
        public bool TxDPLInvert { get => txDPLInvert; set => txDPLInvert = value; }
        public int DirectSquelchType { get => directSquelchType; set => directSquelchType = value; }
        public int DirectPLCode { get => directPLCode; set => directPLCode = value; }
        public int DirectDPLCode { get => directDPLCode; set => directDPLCode = value; }
        public bool DirectDPLInvert { get => directDPLInvert; set => directDPLInvert = value; }

        public MplData(Byte[] data, int mplAliasSize, int mplAliasCharEncoding)
        {
            this.mplData = data;
            this.mplAliasSize = mplAliasSize;
            this.mplAliasCharEncoding = mplAliasCharEncoding;

            // The alias is the first mplAliasSize bytes. A record shorter than that makes the copy
            // throw; nothing here catches it, but MplBlockInfoData's parse wraps it in
            // CommonCommunicationsException.
            Byte[] mplAliastArray = new byte[mplAliasSize];
            Buffer.BlockCopy(this.mplData, 0, mplAliastArray, 0, this.mplAliasSize);
            mplAlias = GetAlias(mplAliastArray, this.mplAliasCharEncoding);

            // Load the reply data that has mpl data(mpl structure) in it into a byte array from zero
            Byte[] mplDataWithoutmplAlias = new byte[mplData.Length - mplAliasSize];
            // The bytes after the alias are copied into a new array starting at index 0, so the
            // parser's offsets count from the end of the alias.
            Buffer.BlockCopy(this.mplData, this.mplAliasSize, mplDataWithoutmplAlias, 0, mplDataWithoutmplAlias.Length);
            MapClonableZonesRadioDataToFields(mplDataWithoutmplAlias);            
        } 
        
        /// <summary>
        /// Creates an empty record with no alias bytes and no parsing. Encoding code 1 makes
        /// GetAlias read two-byte, high-byte-first text.
        /// </summary>
        public MplData()
        {
            this.mplData = null;
            this.mplAliasSize = 0;
            this.mplAliasCharEncoding = 1; //Encoding is 1 - UTF_8_2BYTES
        }

        public override byte[] MapFieldsToBytes(MplBlockInfoData cloneZonesWriteData)
        {
            throw new NotImplementedException();
        }

        public override byte[] MapFieldsToBytes(ZoneInfoAtClonableIndexWriteData cloneZonesWriteData)
        {
            throw new NotImplementedException();
        }

        public override byte[] MapFieldsToBytes(ChannelData[] chanDataArray, int frontChanAliasSz, int topChanAliasSz,
            int chanAliasEncodeType)
        {
            throw new NotImplementedException();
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
            // Same decoding as ChannelData.GetAlias: code 0 is ASCII, code 1 is big-endian UTF-16,
            // and any other code gives an empty string.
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

            // Drops every NUL character wherever it appears, then trims outer white space. ASCII
            // bytes 'M', 0x00, '1', 0x20 give "M1".
            foreach (var character in mDecodedAlias)
            {
                // remove the 0x00 in between the array
                if (character != 0x00)
                {
                    alias = alias + character;
                }
            }

            return alias.Trim();
        }

        /// <summary>
        ///     Parse the MPL Data reply and map it to the class fields
        /// </summary>
        public override void MapClonableZonesRadioDataToFields(Byte[] mplDataWithoutmplAlias)
        {
            // Offsets 0 to 11 map to one field each, in groups of four per path. Bytes after
            // offset 11 are ignored, and a shorter array leaves the remaining fields unchanged
            // without throwing, since there is no try block here.
            for (int i = 0; i < mplDataWithoutmplAlias.Length; i++)
            {
                switch (i)
                {
                    case 0:
                        rxTaSquelchType = Convert.ToInt16(mplDataWithoutmplAlias[i]);
                        break;
                    case 1:
                        rxTaPLCode = Convert.ToInt16(mplDataWithoutmplAlias[i]);
                        break;
                    case 2:
                        rxTaDPLCode = Convert.ToInt16(mplDataWithoutmplAlias[i]);
                        break;
                    case 3:
                        // Convert.ToBoolean treats any nonzero byte as true, so 0x02 also reads as
                        // set.
                        rxTaDPLInvert = Convert.ToBoolean(mplDataWithoutmplAlias[i]);
                        break;
                    case 4:
                        txSquelchType = Convert.ToInt16(mplDataWithoutmplAlias[i]);
                        break;
                    case 5:
                        txPLCode = Convert.ToInt16(mplDataWithoutmplAlias[i]);
                        break;
                    case 6:
                        txDPLCode = Convert.ToInt16(mplDataWithoutmplAlias[i]);
                        break;
                    case 7:
                        txDPLInvert = Convert.ToBoolean(mplDataWithoutmplAlias[i]);
                        break;
                    case 8:
                        directSquelchType = Convert.ToInt16(mplDataWithoutmplAlias[i]);
                        break;
                    case 9:
                        directPLCode = Convert.ToInt16(mplDataWithoutmplAlias[i]);
                        break;
                    case 10:
                        directDPLCode = Convert.ToInt16(mplDataWithoutmplAlias[i]);
                        break;
                    case 11:
                        directDPLInvert = Convert.ToBoolean(mplDataWithoutmplAlias[i]);
                        break;
                }
            }
        }
    }
}
