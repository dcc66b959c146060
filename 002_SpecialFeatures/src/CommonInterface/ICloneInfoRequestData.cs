/*
 * Declares packing MPL block records, zone records or a channel data array into byte arrays; the
 * channel overload also takes two alias sizes and an alias encoding type.
 */
using SpecialFeatures.RcmpMessageData; 
namespace SpecialFeatures.CommonInterface
{
    public interface ICloneInfoRequestData
    {
        byte[] MapFieldsToBytes(MplBlockInfoData cloneZonesWriteData);
        byte[] MapFieldsToBytes(ZoneInfoAtClonableIndexWriteData cloneZonesWriteData);
        byte[] MapFieldsToBytes(ChannelData[] chanDataArray,
                                         int frontChanAliasSz,
                                         int topChanAliasSz,
                                         int chanAliasEncodeType);
    }
}
