using CommonError.CommsErrors;
using SpecialFeatures.Common.Utility;
using System.Text;

namespace SpecialFeatures.Protocol
{
    /// <summary>
    /// Implements the message to Read a TorlalioTrbo radio's Clone Zone Info at a given index.
    /// </summary>
    public class RcmpReadZoneInfoAtClonableZoneIndex : RcmpBaseMessage
    {
        private byte[] zoneInfo;
        private UInt16 cloneableZoneIndex;
        private RcmpConstants.FunctionType functionType;// not used for receive
        private RcmpConstants.PasswordEncodingType encodingType;
        private byte[] password;
        private byte[] authLen;
        private UInt16 startChanIndex;
        private UInt16 endChanIndex;

        /// <summary>
        /// The retrieved Zone Info data structure after the read
        /// </summary>
        public byte[] ZoneInfo
        {
            get
            {
                if(zoneInfo != null)
                {
                    byte[] copyZoneInfo = new byte[zoneInfo.Length];
                    Buffer.BlockCopy(zoneInfo, 0, copyZoneInfo, 0, zoneInfo.Length);
                    return copyZoneInfo;
                }
                return null;
            }
        }
        public UInt16 ClonableZoneIndex { get => cloneableZoneIndex; }
        public UInt16 StartChannelIndex { get => startChanIndex; }
        public UInt16 EndChannelIndex { get => endChanIndex; }

        /// <summary>
        /// Constructor for this CMD_RCMP_CLONE_ZONE_INFO_FROM_INDEX request
        /// </summary>
        /// <param name="funcType"></param> This needs to be the Zone Index type function
        /// <param name="clonableZoneIndex"></param> This index value can be retrieved from the QueryClonableZonesExist and QueryClonableZonesInformation functions
        /// <param name="startChanIndex"></param>
        /// <param name="endChanIndex"></param>
        public RcmpReadZoneInfoAtClonableZoneIndex(RcmpConstants.FunctionType funcType,
                                                   UInt16 clonableZoneIndex,
                                                   RcmpConstants.PasswordEncodingType encodeType, string pw,
                                                   UInt16 startChannelIndex,
                                                   UInt16 endChannelIndex)
        {
            this.Opcode = (ushort)RcmpConstants.RcmpOpCode.ReadCommand;         // CPS 6.0 G7.2.3.1, Figure 28
            functionType = funcType;
            this.cloneableZoneIndex = clonableZoneIndex;
            this.encodingType = encodeType;
            startChanIndex = startChannelIndex;
            endChanIndex = endChannelIndex;

            this.password = new byte[pw.Length];

            // Byte[4], examples 3.21, 3.22
            // CPS 6.0 says that this is not a null terminated string. Although if one reads the actual bytes in example 3.23 you will see it is null terminated
            // This was tested in a MOTOTRBO Professional Device and this does come back as null terminated, so it has been coded to handle null terminated strings
            // G7.2.4.1
            this.authLen = new byte[1];
            this.authLen[0] = (byte)(this.password.Length);

            if (pw.Length > 0)
            {
                if (encodeType == RcmpConstants.PasswordEncodingType.ASCII)
                {
                    byte[] bytePw = Encoding.ASCII.GetBytes(pw.ToString());
                    this.password = new byte[pw.Length + 1];    // add one for the trailing null
                    Buffer.BlockCopy(bytePw, 0, this.password, 0, bytePw.Length);
                    this.password[pw.Length] = (byte)0x00;      // add trailing null to end of byte array
                }

                // CPS 6.0 says that this is not a null terminated string. Although if one reads the actual bytes in example 3.23 you will see it is null terminated
                // this was tested in a MOTOTRBO Professional Device and this does come back as null terminated, so it has been coded to handle null terminated strings
                else if (encodeType == RcmpConstants.PasswordEncodingType.UCS2)     // G7.2.4.2
                {
                    byte[] bytePw = Encoding.BigEndianUnicode.GetBytes(pw.ToCharArray());
                    this.password = new byte[bytePw.Length + 2];                    // account for double byte trailing nulls
                    Buffer.BlockCopy(bytePw, 0, this.password, 0, bytePw.Length);
                }
                this.authLen[0] = (byte)(this.password.Length);
            }
        }

        public byte[] StringToBytesBytes(string text)
        {
            char[] charValues = text.ToCharArray();
            if (charValues.Length > 0)
            {
                Array.Resize(ref charValues, charValues.Length + 1);
                charValues[charValues.Length - 1] = '\0';
            }
            return Encoding.ASCII.GetBytes(charValues);
        }

        /// <summary>
        /// Builds a CMD_RCMP_READ_ZONE_INFO_FROM_CLONE_INDEX command packet. 770
        /// </summary>
        /// <param name="packet"> Command request packet buffer.</param>
        /// <param name="offset"> Offset to the beginning of the buffer where the packet is stored.</param>
        /// <returns> Size of the command request packet.</returns>
        public override int BuildCommandMessage(byte[] buffer, int offset)
        {
            if(this.functionType == RcmpConstants.FunctionType.ReadZoneInfoAtClonableZoneIndex)
            {
                if(this.password.Length == 0)
                {
                    return ByteBuilder.Set(buffer, offset, this.Opcode, (byte)this.functionType, this.cloneableZoneIndex,
                                           (byte)this.encodingType, this.authLen, this.startChanIndex,
                                           this.endChanIndex);
                }
                else
                {
                    return ByteBuilder.Set(buffer, offset, this.Opcode, (byte)this.functionType, this.cloneableZoneIndex,
                                           (byte)this.encodingType, this.authLen, this.password,   // CPS 6.0 says that this is not a null terminated string. 
                                           this.startChanIndex, this.endChanIndex);                 // Although if example 3.23 shows that this is 
                                                                                                    // null terminated so set this byte array to include a trailing null 
                }
            }
            else
            {
                throw new Exception("Function Type for retrieving clonable zones is incorrect");
            }

        }

        /// <summary>
        ///  Decode of the CMD_RCMP_READ_ZONE_INFO_FROM_CLONE_INDEX reply message.
        ///  Unpack the CMD_RCMP_READ_ZONE_INFO_FROM_CLONE_INDEX from the packaet.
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
                this.zoneInfo = (byte[])objbuf[0];
            }
        }
    }
}
