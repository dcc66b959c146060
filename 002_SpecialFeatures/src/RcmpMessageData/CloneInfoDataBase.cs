/*
 * Abstract base for the clone reply classes: each subclass implements the parse entry point and
 * all three MapFieldsToBytes overloads.
 */
using SpecialFeatures.CommonInterface;

namespace SpecialFeatures.RcmpMessageData
{
    public abstract class CloneInfoDataBase : ICloneInfoRadioReplyData, ICloneInfoRequestData
    {
        public abstract void MapClonableZonesRadioDataToFields(byte[] cloneZonesReplyData);
        public abstract byte[] MapFieldsToBytes(MplBlockInfoData cloneZonesWriteData);
        public abstract byte[] MapFieldsToBytes(ZoneInfoAtClonableIndexWriteData cloneZonesWriteData);
        public abstract byte[] MapFieldsToBytes(ChannelData[] chanDataArray, int frontChanAliasSz, int topChanAliasSz, int chanAliasEncodeType);

        /// <summary>
        ///     Layout of the header of a clonable zones information reply
        /// </summary>
        public class DataHeader
        {
            /// <summary>
            /// Offsets 0 and 2 leave two bytes each for the start and end zone index. The encoding
            /// and alias size take one byte each, before the structure size at offset 6.
            /// </summary>
            public enum DataHeaderLayout
            {
                StartZoneIndexByteOne = 0,
                EndZoneIndexByteOne = 2,
                ZoneAliasCharEncodingByteOne = 4,
                ZoneAliasSizeByteOne = 5,
                StructureSizeItemByteOne = 6
            }
        }

    }
}
