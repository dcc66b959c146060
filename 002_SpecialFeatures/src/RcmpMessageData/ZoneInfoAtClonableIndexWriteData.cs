/*
 * Holds one zone write for a clonable zone index. The properties follow the write layout's field
 * order: index, then password, then channel count, flags, the zone and top-display aliases with
 * their encodings and sizes, the channel range and alias sizes, the channel structure size and the
 * channels. A zone read returns the same layout with the password part taken out.
 */
namespace SpecialFeatures.RcmpMessageData
{
    /// <summary>
    ///     Class to hold the zone data to write at a clonable zone index
    /// </summary>
    public class ZoneInfoAtClonableIndexWriteData
    {
        public ushort ClonableZoneIndex { get; set; }
        /// <summary>
        /// The three password properties are the part between the index and the channel count. The
        /// radio on loopback strips that part, encoding, length and bytes, before it stores the
        /// zone.
        /// </summary>
        public int PwEncoding { get; set; }
        public string PwValue { get; set; } = "";
        public int PwLength { get; set; }
        public ushort NumberOfChannels { get; set; }
        public int FPPEnabled { get; set; }
        public int ZoneProtection { get; set; }
        public int DynamicZoneEnabled { get; set; }
        public int ZoneAliasCharEncoding { get; set; }
        public int ZoneAliasLength { get; set; }
        public string ZoneAlias { get; set; }
        public int TopDisplayZoneAliasCharEncoding { get; set; }
        public int TopDisplayZoneAliasSize { get; set; }
        public string TopDisplayZoneAlias { get; set; }
        public ushort StartChannelIndex { get; set; }
        public ushort EndChannelIndex { get; set; }
        public int ChannelAliasCharEncoding { get; set; }
        public int ChannelAliasSize { get; set; }
        public int TopDisplayChanAliasCharEncoding { get; set; }
        public int TopDisplayChannelAliasSize { get; set; }
        /// <summary>
        /// This is the size of one channel record. RadioData.PackZone computes it as 2 + channel
        /// alias size + top channel alias size + 41, so two 16-byte aliases give 75.
        /// </summary>
        public ushort ChanDataStructureSize { get; set; }
        public ChannelData[] ChannelsArray { get; set; }
    }
}
