using SpecialFeatures.Common.Utility;

namespace SpecialFeatures.Protocol
{
    /// <summary>
    /// Implements the message to query the information (name, protection, channel count) of a range of clonable zones.
    /// The reply data is in ReplyData.
    /// </summary>
    public class RcmpQueryClonableZonesInfo : RcmpBaseMessage
    {
        private RcmpConstants.FunctionType functionType;
        private UInt16 startZoneIndex;
        private UInt16 endZoneIndex;

        /// <summary>
        /// Constructor for this request
        /// </summary>
        /// <param name="funcType"></param> This needs to be the QueryClonableZonesInfo function
        /// <param name="clonableZoneStartIndex"></param> Index of the first clonable zone to retrieve
        /// <param name="clonableZoneEndIndex"></param> Index of the last clonable zone to retrieve
        public RcmpQueryClonableZonesInfo(RcmpConstants.FunctionType funcType, UInt16 clonableZoneStartIndex, UInt16 clonableZoneEndIndex)
        {
            this.Opcode = (ushort)RcmpConstants.RcmpOpCode.ReadCommand;
            functionType = funcType;
            startZoneIndex = clonableZoneStartIndex;
            endZoneIndex = clonableZoneEndIndex;
        }

        /// <summary>
        /// Builds the command packet.
        /// </summary>
        /// <param name="buffer"> Command request packet buffer.</param>
        /// <param name="offset"> Offset to the beginning of the buffer where the packet is stored.</param>
        /// <returns> Size of the command request packet.</returns>
        public override int BuildCommandMessage(byte[] buffer, int offset)
        {
            if (functionType == RcmpConstants.FunctionType.QueryClonableZonesInfo)
            {
                return ByteBuilder.Set(buffer, offset, this.Opcode, (byte)functionType, startZoneIndex, endZoneIndex);
            }
            else
            {
                throw new Exception("Function Type for retrieving clonable zones info is incorrect");
            }
        }
    }
}
