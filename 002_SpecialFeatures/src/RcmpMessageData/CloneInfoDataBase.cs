using SpecialFeatures.CommonInterface;

namespace SpecialFeatures.RcmpMessageData
{
    public abstract class CloneInfoDataBase : ICloneInfoRadioReplyData, ICloneInfoRequestData
    {
        public abstract void MapClonableZonesRadioDataToFields(byte[] cloneZonesReplyData);
        public abstract byte[] MapFieldsToBytes(MplBlockInfoData cloneZonesWriteData);
        public abstract byte[] MapFieldsToBytes(ZoneInfoAtClonableIndexWriteData cloneZonesWriteData);
        public abstract byte[] MapFieldsToBytes(ChannelData[] chanDataArray, int frontChanAliasSz, int topChanAliasSz, int chanAliasEncodeType);

    }
}
