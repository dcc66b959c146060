/*
 * Declares a device-level view of the clone operations that returns typed result objects and a
 * string serial number instead of byte arrays, and adds a settable DeviceInfo and an Active flag.
 * Unlike ISequenceManager, it has no calls to enter or exit clone mode.
 */
using SpecialFeatures;
using SpecialFeatures.Common;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;

namespace SpecialFeatures.Common
{
    public interface ITorlalioDevice
    {
        DeviceInfo DeviceInfo { get; set; }

        bool Active { get; set; }

        /// <summary>
        /// Takes a zone count rather than a start and end index range.
        /// </summary>
        QueryCloneInfoReplyData QueryClonableZonesInfo(ushort numClonableZones);
        QueryClonnableZonesExistReplyData QueryClonableZonesExists();
        ReadZoneInfoAtClonableIndexReplyData ReadZoneInfoAtClonableIndex(
            ushort clonableZoneIndex,
            RcmpConstants.PasswordEncodingType encodingType,
            string pw,
            ushort startChannelIndex,
            ushort endChannelIndex);
        MplBlockInfoData ReadMplBlockInfo();
        string ReadSerialNumber();
        void WriteMplBlockInfo(MplBlockInfoData mPLWriteData);
        void WriteZoneInfoAtClonableIndex(ZoneInfoAtClonableIndexWriteData[] zoneWriteData);

        void CloneDevice(
            MplBlockInfoData mPLWriteData,
            ZoneInfoAtClonableIndexWriteData[] zoneWriteData       
           );
    }
}
