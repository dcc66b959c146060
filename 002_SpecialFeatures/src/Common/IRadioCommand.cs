/*
 * Declares the clone operations on a radio as separate calls: query clonable zones, read and write
 * zone info by clonable index and the MPL block, read the serial number, and enter or exit clone
 * mode. Each call returns a byte array except the two mode switches.
 */
using SpecialFeatures;
using SpecialFeatures.Common;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;

namespace SpecialFeatures.Common
{
    public interface IRadioCommand
    {
        int MaxDataTransferSize { get; set; }
        bool IsCommonFileCrcBigEndian { get; }
        byte[] QueryClonableZonesInfo(ushort clonableZoneStartIndex, ushort clonableZoneEndIndex);
        byte[] QueryClonableZonesExists();
        byte[] ReadZoneInfoAtClonableIndex(
            ushort clonableZoneIndex,
            RcmpConstants.PasswordEncodingType encodingType,
            string pw,
            ushort startChannelIndex,
            ushort endChannelIndex);
        byte[] ReadMplBlockInfo();
        byte[] ReadSerialNumber();
        byte[] WriteMplBlockInfo(MplBlockInfoData mPLWriteData);
        byte[] WriteZoneInfoAtClonableIndex(ZoneInfoAtClonableIndexWriteData zoneWriteData);

        void EnterCloneMode();
        void ExitCloneMode();
    }
}
