/*
 * Mirrors the IRadioCommand operations, but its writes return nothing and take an array of zone
 * records. It adds CloneDevice, which takes one MPL block record and a zone record array.
 */
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;

namespace SpecialFeatures.Common
{
    public interface ISequenceManager
    {
        /// <summary>
        /// Takes a start and an end clonable zone index, where ITorlalioDevice takes a zone count.
        /// </summary>
        byte[] QueryClonableZonesInformation(ushort clonableZoneStartIndex, ushort clonableZoneEndIndex);
        byte[] QueryClonableZonesExists();
        byte[] ReadZoneInfoAtClonableIndex(
            ushort clonableZoneIndex,
            RcmpConstants.PasswordEncodingType encodingType,
            string pw,
            ushort startChannelIndex,
            ushort endChannelIndex);
        byte[] ReadMplBlockInfo();
        byte[] ReadSerialNumber();
        void WriteMplBlockInfo(MplBlockInfoData mPLWriteData);
        void EnterCloneMode();
        void ExitCloneMode();
        void WriteZoneInfoAtClonableIndex(ZoneInfoAtClonableIndexWriteData[] zoneWriteData);

        void CloneDevice(
            MplBlockInfoData mPLWriteData,
            ZoneInfoAtClonableIndexWriteData[] zoneWriteData);
    }
}
