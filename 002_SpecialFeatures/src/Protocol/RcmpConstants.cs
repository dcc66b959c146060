namespace SpecialFeatures.Protocol
{
    /// <summary>
    /// Constants of the RCMP clone commands: opcode, function types, password encodings and result codes.
    /// </summary>
    public static class RcmpConstants
    {
        /// <summary>
        /// RCMP opcodes; a reply carries the request's opcode with the top bit set (0x8302).
        /// </summary>
        public enum RcmpOpCode : ushort
        {
            ReadCommand = 0x0302        // 770: every clone-related command
        }

        /// <summary>
        /// The clone function that follows the opcode in a request (one for each function of IRadioCommand).
        /// </summary>
        public enum FunctionType : byte
        {
            QueryClonableZonesExists = 0x01,
            QueryClonableZonesInfo = 0x02,
            ReadZoneInfoAtClonableZoneIndex = 0x03,
            ReadMplInfo = 0x04,
            WriteMplInfo = 0x05,
            WriteZoneInfoAtClonableZoneIndex = 0x06,
            ReadSerialNumber = 0x07,
            EnterCloneMode = 0x08,
            ExitCloneMode = 0x09
        }

        /// <summary>
        /// Character encoding of a zone password (as WriteZoneInfoAtClonableIndexRequestData packs it).
        /// </summary>
        public enum PasswordEncodingType : byte
        {
            ASCII = 0,
            UCS2 = 1
        }

        /// <summary>
        /// Result of a reply: the codes of RcmpReplyResult.
        /// </summary>
        public static class RcmpResultType
        {
            public const RcmpReplyResult ResultSuccess = RcmpReplyResult.Success;
        }
    }
}
