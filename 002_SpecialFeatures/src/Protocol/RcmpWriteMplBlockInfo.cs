using CommonError.CommsErrors;
using SpecialFeatures.Common.Utility;
using SpecialFeatures.RcmpMessageData;

namespace SpecialFeatures.Protocol
{
    /// <summary>
    ///  Implements RcmpWriteMplBlockInfo
    /// </summary>
    public class RcmpWriteMplBlockInfo : RcmpBaseMessage
    {
        private byte[] mplWriteBlockInfoData;
        private RcmpConstants.FunctionType functionType;

        public byte[] MplBlockInfo
        {
            get
            {
                if (mplWriteBlockInfoData != null)
                {
                    byte[] copyMplBlockInfo = new byte[mplWriteBlockInfoData.Length];
                    Buffer.BlockCopy(mplWriteBlockInfoData, 0, copyMplBlockInfo, 0, mplWriteBlockInfoData.Length);
                    return copyMplBlockInfo;
                }
                return null;
            }
        }


        /// <summary>
        /// Constructor for this MPL block info write request
        /// </summary>
        /// <param name="funcType"></param> This needs to be the MPL write type function
        /// <param name="mplWriteData"></param>
        public RcmpWriteMplBlockInfo(RcmpConstants.FunctionType funcType, MplBlockInfoData mplWriteData)
        {
            this.Opcode = (ushort)RcmpConstants.RcmpOpCode.ReadCommand;
            functionType = funcType;
            MplBlockInfoData cloneWriteData = mplWriteData;
            WriteMplBlockInfoRequestData writeMPLRqData = new WriteMplBlockInfoRequestData(cloneWriteData);
            mplWriteBlockInfoData = writeMPLRqData.MplRadioDataArray;
        }

        /// <summary>
        /// Builds an MPL block info write command packet.
        /// </summary>
        /// <param name="buffer"> Command request packet buffer.</param>
        /// <param name="offset"> Offset to the beginning of the buffer where the packet is stored.</param>
        /// <returns> Size of the command request packet.</returns>
        public override int BuildCommandMessage(byte[] buffer, int offset)
        {
            if (functionType == RcmpConstants.FunctionType.WriteMplInfo)
            {
                return ByteBuilder.Set(buffer, offset, this.Opcode, (byte)functionType, mplWriteBlockInfoData);
            }
            else
            {
                throw new Exception("Function Type for retrieving clonable zones exist is incorrect");
            }
        }

        /// <summary>
        ///  Decode of the MPL block info write reply message.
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
                mplWriteBlockInfoData = (byte[])objbuf[0];
            }
        }
    }
}
