/*
 * Declares filling an object's fields from a clonable-zones reply byte array.
 */
using SpecialFeatures.RcmpMessageData;
namespace SpecialFeatures.CommonInterface
{
    public interface ICloneInfoRadioReplyData
    {
        void MapClonableZonesRadioDataToFields(byte[] cloneZonesReplyData);
    }
}
