// Stand-in for the TELVIRIX radio (a device): the radio's data as radio.json holds it, and its packing
// into the RCMP clone layouts (the ones of WriteZoneInfoAtClonableIndexRequestData and WriteMplBlockInfoRequestData).
using System.Text;

namespace RadioStandIn
{
    /// <summary>
    /// The radio as radio.json describes it: identity, display sizes, MPL list and clonable zones.
    /// </summary>
    public class RadioData
    {
        public string SerialNumber { get; set; }
        public int CloneVersion { get; set; }
        public int FrequencyType { get; set; }
        /// <summary> Band bits: bit0 VHF, bit1 UHF R1, bit2 UHF R2, bit3 7/800, bit4 900, bit5 8/900, bit6 UHF R1 ext.</summary>
        public int BandBits { get; set; }
        public int ZoneTextSizeFront { get; set; }
        public int ChannelTextSizeFront { get; set; }
        public int ZoneTextSizeTop { get; set; }
        public int ChannelTextSizeTop { get; set; }
        public int FccMandatedBandwidth { get; set; }
        /// <summary> Encoding of every zone and channel alias: 0 ASCII, 1 UCS-2 big-endian.</summary>
        public int AliasEncoding { get; set; }
        /// <summary> Alias sizes in bytes.</summary>
        public int ZoneAliasSize { get; set; }
        public int TopZoneAliasSize { get; set; }
        public int ChannelAliasSize { get; set; }
        public int TopChannelAliasSize { get; set; }
        public MplBlock Mpl { get; set; }
        public List<ZoneEntry> Zones { get; set; }

        #region Packing

        /// <summary>
        /// Packs a zone as a zone read returns it: the zone write without its password part.
        /// </summary>
        public byte[] PackZone(ZoneEntry zone)
        {
            int chanStructSize = 2 + ChannelAliasSize + TopChannelAliasSize + 41;
            List<byte> bytes = new List<byte>();
            Put(bytes, zone.Index, 2);
            Put(bytes, zone.Channels.Count, 2);
            bytes.AddRange(new[] { (byte)zone.Fpp, (byte)(zone.Protected ? 1 : 0), (byte)zone.DynamicZone, (byte)AliasEncoding, (byte)ZoneAliasSize });
            bytes.AddRange(Alias(zone.Name, ZoneAliasSize, AliasEncoding));
            bytes.AddRange(new[] { (byte)AliasEncoding, (byte)TopZoneAliasSize });
            bytes.AddRange(Alias(zone.TopName, TopZoneAliasSize, AliasEncoding));
            Put(bytes, 1, 2);
            Put(bytes, zone.Channels.Count, 2);
            bytes.AddRange(new[] { (byte)AliasEncoding, (byte)ChannelAliasSize, (byte)AliasEncoding, (byte)TopChannelAliasSize });
            Put(bytes, chanStructSize, 2);
            foreach (ChannelEntry channel in zone.Channels)
            {
                Put(bytes, channel.Number, 2);
                bytes.AddRange(Alias(channel.Alias, ChannelAliasSize, AliasEncoding));
                bytes.AddRange(Alias(channel.TopAlias, TopChannelAliasSize, AliasEncoding));
                int[] values = channel.Values();
                for (int i = 0; i < values.Length; i++)
                {
                    Put(bytes, values[i], ChannelEntry.Widths[i]);
                }
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Packs the MPL list as an MPL read returns it (the MPL write layout).
        /// </summary>
        public byte[] PackMpl()
        {
            List<byte> bytes = new List<byte> { (byte)Mpl.AliasEncoding, (byte)Mpl.AliasSize };
            Put(bytes, Mpl.PresetIndex, 2);
            Put(bytes, Mpl.Entries.Count, 2);
            Put(bytes, Mpl.AliasSize + 12, 2);
            foreach (MplEntry entry in Mpl.Entries)
            {
                bytes.AddRange(Alias(entry.Alias, Mpl.AliasSize, Mpl.AliasEncoding));
                bytes.AddRange(new[] { entry.RxTaSquelchType, entry.RxTaPLCode, entry.RxTaDPLCode, entry.RxTaDPLInvert,
                                       entry.TxSquelchType, entry.TxPLCode, entry.TxDPLCode, entry.TxDPLInvert,
                                       entry.DirectSquelchType, entry.DirectPLCode, entry.DirectDPLCode, entry.DirectDPLInvert }.Select(v => (byte)v));
            }
            return bytes.ToArray();
        }

        /// <summary>
        /// Encodes an alias (0 ASCII, 1 UCS-2 big-endian), zero-padded or cut to its size in bytes.
        /// </summary>
        public static byte[] Alias(string text, int size, int encoding)
        {
            byte[] encoded = (encoding == 1 ? Encoding.BigEndianUnicode : Encoding.ASCII).GetBytes(text ?? "");
            byte[] alias = new byte[size];
            Array.Copy(encoded, alias, Math.Min(size, encoded.Length));
            return alias;
        }

        /// <summary>
        /// Decodes an alias or password (0 ASCII, 1 UCS-2 big-endian) and drops its NULs.
        /// </summary>
        public static string Text(byte[] bytes, int offset, int length, int encoding)
        {
            return (encoding == 1 ? Encoding.BigEndianUnicode : Encoding.ASCII).GetString(bytes, offset, length).Replace("\0", "");
        }

        /// <summary>
        /// Appends a value big-endian in the given number of bytes.
        /// </summary>
        public static void Put(List<byte> bytes, int value, int width)
        {
            for (int shift = (width - 1) * 8; shift >= 0; shift -= 8)
            {
                bytes.Add((byte)(value >> shift));
            }
        }

        #endregion
    }

    /// <summary>
    /// One clonable zone of the radio; a protected zone needs its password.
    /// </summary>
    public class ZoneEntry
    {
        public int Index { get; set; }
        public string Name { get; set; }
        public string TopName { get; set; }
        public bool Protected { get; set; }
        public string Password { get; set; }
        public int Fpp { get; set; }
        public int DynamicZone { get; set; }
        public List<ChannelEntry> Channels { get; set; }
    }

    /// <summary>
    /// One channel, its fields named as the 41-byte channel layout; frequencies in Hz (the radio keeps Hz/5).
    /// </summary>
    public class ChannelEntry
    {
        /// <summary> Byte widths of the values of Values(), in the order of the 41-byte layout.</summary>
        public static readonly int[] Widths = { 4, 4, 4, 1, 2, 2, 2, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 1, 2 };

        public int Number { get; set; }
        public string Alias { get; set; }
        public string TopAlias { get; set; }
        public int RxTaFreq { get; set; }
        public int TxFreq { get; set; }
        public int DirectFreq { get; set; }
        public int TxDeviationChanSpacing { get; set; }
        public int RxTaNAC { get; set; }
        public int TxNAC { get; set; }
        public int DirectNAC { get; set; }
        public int UserSelectablePLType { get; set; }
        public int TxMode { get; set; }
        public int DigitalModulator { get; set; }
        public int RxUnmuteRule { get; set; }
        public int RxSignallingType { get; set; }
        public int TaMode { get; set; }
        public int UserSelectableDirectMode { get; set; }
        public int RxTaSquelchType { get; set; }
        public int RxTaPLCode { get; set; }
        public int RxTaDPLCode { get; set; }
        public int RxTaDPLInvert { get; set; }
        public int TxSignallingType { get; set; }
        public int TxSquelchType { get; set; }
        public int TxPLCode { get; set; }
        public int TxDPLCode { get; set; }
        public int TxDPLInvert { get; set; }
        public int DirectSquelchType { get; set; }
        public int DirectPLCode { get; set; }
        public int DirectDPLCode { get; set; }
        public int DirectDPLInvert { get; set; }
        public int PlDeviation { get; set; }

        /// <summary>
        /// The values of the 41-byte layout in their order, frequencies as Hz/5.
        /// </summary>
        public int[] Values()
        {
            return new[] { RxTaFreq / 5, TxFreq / 5, DirectFreq / 5, TxDeviationChanSpacing, RxTaNAC, TxNAC, DirectNAC,
                           UserSelectablePLType, TxMode, DigitalModulator, RxUnmuteRule, RxSignallingType, TaMode,
                           UserSelectableDirectMode, RxTaSquelchType, RxTaPLCode, RxTaDPLCode, RxTaDPLInvert,
                           TxSignallingType, TxSquelchType, TxPLCode, TxDPLCode, TxDPLInvert,
                           DirectSquelchType, DirectPLCode, DirectDPLCode, DirectDPLInvert, PlDeviation };
        }
    }

    /// <summary>
    /// The radio's MPL list.
    /// </summary>
    public class MplBlock
    {
        public int AliasEncoding { get; set; }
        public int AliasSize { get; set; }
        public int PresetIndex { get; set; }
        public List<MplEntry> Entries { get; set; }
    }

    /// <summary>
    /// One MPL entry: squelch types (0 CSQ, 1 PL, 2 DPL) and 1-based PL/DPL code indexes.
    /// </summary>
    public class MplEntry
    {
        public string Alias { get; set; }
        public int RxTaSquelchType { get; set; }
        public int RxTaPLCode { get; set; }
        public int RxTaDPLCode { get; set; }
        public int RxTaDPLInvert { get; set; }
        public int TxSquelchType { get; set; }
        public int TxPLCode { get; set; }
        public int TxDPLCode { get; set; }
        public int TxDPLInvert { get; set; }
        public int DirectSquelchType { get; set; }
        public int DirectPLCode { get; set; }
        public int DirectDPLCode { get; set; }
        public int DirectDPLInvert { get; set; }
    }
}
