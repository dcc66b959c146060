using CommonError.CommsErrors;

namespace SpecialFeatures.Common.Comms
{
    /// <summary>
    /// Sends RCMP messages over a comms handler and decodes their replies.
    /// On the wire each message travels as a 2-byte big-endian length followed by the message.
    /// </summary>
    public class RcmpMessageExecutor : IMessageExecutor
    {
        #region private data

        private const int LengthPrefixSize = 2;
        private ICommsHandler commPipe;
        private byte[] sendBuffer = new byte[ushort.MaxValue];

        #endregion

        #region Public Accessors

        public ICommsHandler CommPipe { get => commPipe; set => commPipe = value; }

        #endregion

        #region Constructors

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="commPipe"> The open connection to the device.</param>
        public RcmpMessageExecutor(ICommsHandler commPipe)
        {
            this.commPipe = commPipe;
        }

        #endregion

        #region IMessageExecutor Members

        /// <summary>
        /// Sends the message and, when it has a reply, receives and decodes it.
        /// </summary>
        public void SendAndReceiveMessage(IMessage msg)
        {
            int length = msg.BuildCommandMessage(sendBuffer);
            commPipe.SendData(new byte[] { (byte)(length >> 8), (byte)length }, 0, LengthPrefixSize);
            commPipe.SendData(sendBuffer, 0, length);

            if (msg.hasReply)
            {
                byte[] lengthBytes = new byte[LengthPrefixSize];
                ReceiveExactly(lengthBytes, msg.ReadTimeout);
                byte[] reply = new byte[(lengthBytes[0] << 8) + lengthBytes[1]];
                ReceiveExactly(reply, msg.ReadTimeout);
                msg.DecodeReplyMessage(reply, 0, reply.Length);
            }
        }

        /// <summary>
        /// Sends a presence message the same way as any other message.
        /// </summary>
        public void SendAndReceivePresenceInfo(IMessage msg)
        {
            SendAndReceiveMessage(msg);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Fills the buffer from the device, or fails when it does not answer in time.
        /// </summary>
        private void ReceiveExactly(byte[] buffer, int timeout)
        {
            if (commPipe.ReceiveData(buffer, 0, timeout, buffer.Length) != buffer.Length)
            {
                throw new CommonCommunicationsException("The device did not answer.");
            }
        }

        #endregion
    }
}
