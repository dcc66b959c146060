using CommonError.CommsErrors;
using SpecialFeatures.Common.Utility;
using SpecialFeatures.RcmpMessageData;

namespace SpecialFeatures.Protocol
{
    /// <summary>
    /// Implements RcmpWriteZoneInfoAtClonableZoneIndex
    /// </summary>
    public class RcmpWriteZoneInfoAtClonableZoneIndex : RcmpBaseMessage
    {
        private byte[] zoneData;
        private byte[] zoneReplyInfo;
        private RcmpConstants.FunctionType functionType;

        public byte[] ZoneReplyInfo
        {
            get
            {
                if (this.zoneReplyInfo != null)
                {
                    byte[] copyZoneReplyInfo = new byte[this.zoneReplyInfo.Length];
                    Buffer.BlockCopy(this.zoneReplyInfo, 0, copyZoneReplyInfo, 0, this.zoneReplyInfo.Length);
                    return copyZoneReplyInfo;
                }
                return null;
            }
        }

        /// <summary>
        /// Constructor for this CMD_RCMP_CLONE_WRITE_ZONE_INFO_AT_INDEX request
        /// </summary>
        /// <param name="funcType"></param> This needs to be the Zone Index type function
        /// <param name="clonableZoneData"></param>
        public RcmpWriteZoneInfoAtClonableZoneIndex(RcmpConstants.FunctionType funcType, 
                                                    ZoneInfoAtClonableIndexWriteData clonableZoneData)
        {
            this.Opcode = (ushort)RcmpConstants.RcmpOpCode.ReadCommand; 
            functionType = funcType;  // function is CLONE_WRITE_ZONES_INFO_AT_INDEX
            ZoneInfoAtClonableIndexWriteData cloneWriteData = clonableZoneData;
            WriteZoneInfoAtClonableIndexRequestData writeZoneRqData = new WriteZoneInfoAtClonableIndexRequestData(cloneWriteData);
            zoneData = writeZoneRqData.ZoneRadioDataArray;
        }

        /// <summary>
        /// Builds a CMD_RCMP_CLONE_WRITE_ZONE_INFO_AT_INDEX command packet.
        /// </summary>
        /// <param name="buffer"> Command request packet buffer.</param>
        /// <param name="offset"> Offset to the beginning of the buffer where the packet is stored.</param>
        /// <returns> Size of the command request packet.</returns>
        public override int BuildCommandMessage(byte[] buffer, int offset)
        {
            if (functionType == RcmpConstants.FunctionType.WriteZoneInfoAtClonableZoneIndex)
            {
                return ByteBuilder.Set(buffer, offset, this.Opcode, (byte)functionType, zoneData);
            }
            else
            {
                throw new Exception("Function Type for retrieving clonable zones is incorrect");
            }
        }

        /// <summary>
        ///  Decode of the CMD_RCMP_CLONE_WRITE_ZONE_INFO_AT_INDEX reply message.
        /// </summary>
        /// <param name="replyBuffer"> Reply packet buffer.</param>
        /// <param name="offset"> Offset to the beginning of the buffer where the packet is stored.</param>
        public override void DecodeReplyMessage(byte[] replyBuffer, int offset, int length)
        {
            ushort localOpcode = (ushort)(this.Opcode | 0x8302);
            this.ReplyResult = ByteBuilder.Get(replyBuffer, offset, localOpcode);

            if (this.ReplyResult == RcmpConstants.RcmpResultType.ResultSuccess)
            {
                object[] objbuf = new object[1];
                objbuf[0] = new byte[0];

                int opcodeSz = ByteBuilder.Size(localOpcode);
                offset = offset + opcodeSz;
                length = length - opcodeSz;

                // run 2 reads to get the data out
                ByteBuilder.Get(replyBuffer, offset, length, objbuf);
                this.zoneReplyInfo = (byte[])objbuf[0];
            }
        }
    }
}
