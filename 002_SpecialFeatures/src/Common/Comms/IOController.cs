using CommonError.CommsErrors;
using SpecialFeatures.Protocol;
using SpecialFeatures.RcmpMessageData;

namespace SpecialFeatures.Common.Comms
{
    /// <summary>
    /// Builds the RCMP message of each clone command, sends it through the message executor
    /// and hands on the reply data (its first byte is the reply result).
    /// </summary>
    public class IOController : IRadioCommand
    {
        #region private data

        private IMessageExecutor rcmpWrapper;
        private int headerBytes;
        private bool isCommonFileCrcBigEndian;
        private int maxDataTransferSize = ushort.MaxValue;

        #endregion

        #region Public Accessors

        public int MaxDataTransferSize { get => maxDataTransferSize; set => maxDataTransferSize = value; }
        public bool IsCommonFileCrcBigEndian { get => isCommonFileCrcBigEndian; }

        #endregion

        #region Constructors

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="rcmpWrapper"> Executor that sends the messages and receives their replies.</param>
        /// <param name="headerBytes"> Number of leading reply bytes that are not handed on.</param>
        /// <param name="isCommonFileCrcBigEndian"> Byte order of the common file CRC.</param>
        public IOController(IMessageExecutor rcmpWrapper, int headerBytes, bool isCommonFileCrcBigEndian)
        {
            this.rcmpWrapper = rcmpWrapper;
            this.headerBytes = headerBytes;
            this.isCommonFileCrcBigEndian = isCommonFileCrcBigEndian;
        }

        #endregion

        #region IRadioCommand Members

        public byte[] QueryClonableZonesInfo(ushort clonableZoneStartIndex, ushort clonableZoneEndIndex)
        {
            RcmpQueryClonableZonesInfo msg = new RcmpQueryClonableZonesInfo(RcmpConstants.FunctionType.QueryClonableZonesInfo,
                                                                           clonableZoneStartIndex, clonableZoneEndIndex);
            return Execute(msg, () => msg.ReplyData);
        }

        public byte[] QueryClonableZonesExists()
        {
            return ExecuteCommand(RcmpConstants.FunctionType.QueryClonableZonesExists);
        }

        public byte[] ReadZoneInfoAtClonableIndex(ushort clonableZoneIndex, RcmpConstants.PasswordEncodingType encodingType, string pw,
                                                  ushort startChannelIndex, ushort endChannelIndex)
        {
            RcmpReadZoneInfoAtClonableZoneIndex msg = new RcmpReadZoneInfoAtClonableZoneIndex(RcmpConstants.FunctionType.ReadZoneInfoAtClonableZoneIndex,
                                                                                              clonableZoneIndex, encodingType, pw,
                                                                                              startChannelIndex, endChannelIndex);
            return Execute(msg, () => msg.ZoneInfo);
        }

        public byte[] ReadMplBlockInfo()
        {
            return ExecuteCommand(RcmpConstants.FunctionType.ReadMplInfo);
        }

        /// <summary>
        /// Reads the serial number: only its bytes are handed on, without the reply result.
        /// </summary>
        public byte[] ReadSerialNumber()
        {
            byte[] reply = ExecuteCommand(RcmpConstants.FunctionType.ReadSerialNumber);
            return reply.Skip(1).ToArray();
        }

        public byte[] WriteMplBlockInfo(MplBlockInfoData mPLWriteData)
        {
            RcmpWriteMplBlockInfo msg = new RcmpWriteMplBlockInfo(RcmpConstants.FunctionType.WriteMplInfo, mPLWriteData);
            return Execute(msg, () => msg.MplBlockInfo);
        }

        public byte[] WriteZoneInfoAtClonableIndex(ZoneInfoAtClonableIndexWriteData zoneWriteData)
        {
            RcmpWriteZoneInfoAtClonableZoneIndex msg = new RcmpWriteZoneInfoAtClonableZoneIndex(RcmpConstants.FunctionType.WriteZoneInfoAtClonableZoneIndex,
                                                                                                zoneWriteData);
            return Execute(msg, () => msg.ZoneReplyInfo);
        }

        public void EnterCloneMode()
        {
            ExecuteCommand(RcmpConstants.FunctionType.EnterCloneMode);
        }

        public void ExitCloneMode()
        {
            ExecuteCommand(RcmpConstants.FunctionType.ExitCloneMode);
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Sends a clone command without parameters and returns its reply data.
        /// </summary>
        private byte[] ExecuteCommand(RcmpConstants.FunctionType functionType)
        {
            RcmpCloneCommand msg = new RcmpCloneCommand(functionType);
            return Execute(msg, () => msg.ReplyData);
        }

        /// <summary>
        /// Sends the message, checks the reply result and returns the reply data.
        /// </summary>
        /// <param name="msg"> The message to send.</param>
        /// <param name="replyData"> Reads the reply data out of the message once it is decoded.</param>
        /// <exception cref="CommonCommunicationsException"> The radio answered with another result than success.</exception>
        private byte[] Execute(RcmpBaseMessage msg, Func<byte[]> replyData)
        {
            this.rcmpWrapper.SendAndReceiveMessage(msg);

            if (msg.ReplyResult != RcmpConstants.RcmpResultType.ResultSuccess)
            {
                string names = string.Join(" / ", Enum.GetNames<RcmpReplyResult>().Where(n => Enum.Parse<RcmpReplyResult>(n) == msg.ReplyResult));
                throw new CommonCommunicationsException("The radio replied " + names + " (0x" + ((byte)msg.ReplyResult).ToString("X2") + ").");
            }

            byte[] data = replyData();
            return data.Skip(this.headerBytes).ToArray();
        }

        #endregion
    }
}
