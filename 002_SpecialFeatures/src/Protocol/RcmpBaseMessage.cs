using SpecialFeatures.Common;
using SpecialFeatures.Common.Utility;

namespace SpecialFeatures.Protocol
{
    /// <summary>
    /// Base of the RCMP clone messages: the opcode, the reply result and the reply data.
    /// </summary>
    public abstract class RcmpBaseMessage : IMessage
    {
        #region private data

        private ushort opcode;
        private RcmpReplyResult replyResult = RcmpReplyResult.Undefined;
        private byte[] replyData;

        #endregion

        #region Public Accessors

        /// <summary>
        /// Opcode of the request.
        /// </summary>
        public ushort Opcode { get => opcode; set => opcode = value; }

        /// <summary>
        /// Result of the reply; Undefined until a reply with the expected opcode was decoded.
        /// </summary>
        public RcmpReplyResult ReplyResult { get => replyResult; set => replyResult = value; }

        /// <summary>
        /// Everything after the reply opcode (its first byte is the result), for messages that keep no data of their own.
        /// </summary>
        public byte[] ReplyData { get => replyData; }

        public bool hasReply { get; set; } = true;
        public int ReadTimeout { get; set; } = Constants.DefaultReceiveTimeout;

        #endregion

        #region Public Methods

        /// <summary>
        /// Builds the command packet at the start of the buffer.
        /// </summary>
        public int BuildCommandMessage(byte[] sendBuffer)
        {
            return BuildCommandMessage(sendBuffer, 0);
        }

        /// <summary>
        /// Builds the command packet.
        /// </summary>
        /// <param name="buffer"> Command request packet buffer.</param>
        /// <param name="offset"> Offset to the beginning of the buffer where the packet is stored.</param>
        /// <returns> Size of the command request packet.</returns>
        public abstract int BuildCommandMessage(byte[] buffer, int offset);

        /// <summary>
        /// Decodes the reply: its result, and on success everything after the opcode into ReplyData.
        /// </summary>
        /// <param name="replyBuffer"> Reply packet buffer.</param>
        /// <param name="offset"> Offset to the beginning of the buffer where the packet is stored.</param>
        /// <param name="length"> Length of the reply packet.</param>
        public virtual void DecodeReplyMessage(byte[] replyBuffer, int offset, int length)
        {
            ushort localOpcode = (ushort)(this.Opcode | 0x8000);
            this.ReplyResult = ByteBuilder.Get(replyBuffer, offset, localOpcode);

            if (this.ReplyResult == RcmpConstants.RcmpResultType.ResultSuccess)
            {
                object[] objbuf = new object[] { new byte[0] };
                int opcodeSz = ByteBuilder.Size(localOpcode);
                ByteBuilder.Get(replyBuffer, offset + opcodeSz, length - opcodeSz, objbuf);
                this.replyData = (byte[])objbuf[0];
            }
        }

        #endregion
    }
}
