using SpecialFeatures.Common.Utility;

namespace SpecialFeatures.Protocol
{
    /// <summary>
    /// Implements the clone messages that carry no parameters: query clonable zones exist, read MPL block info,
    /// read serial number, enter and exit clone mode. The reply data is in ReplyData.
    /// </summary>
    public class RcmpCloneCommand : RcmpBaseMessage
    {
        private RcmpConstants.FunctionType functionType;

        /// <summary>
        /// Constructor for a clone request without parameters
        /// </summary>
        /// <param name="funcType"></param> One of the functions without parameters
        public RcmpCloneCommand(RcmpConstants.FunctionType funcType)
        {
            this.Opcode = (ushort)RcmpConstants.RcmpOpCode.ReadCommand;
            functionType = funcType;
        }

        /// <summary>
        /// Builds the command packet: opcode and function type.
        /// </summary>
        /// <param name="buffer"> Command request packet buffer.</param>
        /// <param name="offset"> Offset to the beginning of the buffer where the packet is stored.</param>
        /// <returns> Size of the command request packet.</returns>
        public override int BuildCommandMessage(byte[] buffer, int offset)
        {
            switch (functionType)
            {
                case RcmpConstants.FunctionType.QueryClonableZonesExists:
                case RcmpConstants.FunctionType.ReadMplInfo:
                case RcmpConstants.FunctionType.ReadSerialNumber:
                case RcmpConstants.FunctionType.EnterCloneMode:
                case RcmpConstants.FunctionType.ExitCloneMode:
                    return ByteBuilder.Set(buffer, offset, this.Opcode, (byte)functionType);
                default:
                    throw new Exception("Function Type " + functionType + " takes parameters");
            }
        }
    }
}
