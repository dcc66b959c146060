/*
 * Maps each reply result code to a byte value.
 */
namespace SpecialFeatures.Protocol
{
    // Response Code
    public enum RcmpReplyResult : byte
    {
        Success = 0x00,
        Failure = 0x01,
        IncorrectMode = 0x02,
        OpcodeNotSupported = 0x03,
        InvalidParameter = 0x04,
        ReplyTooBig = 0x05,
        SecurityLocked = 0x06,
        LockSequenceFailure = 0x10,
        /// <summary>
        /// Shares 0x10 with LockSequenceFailure, as PasswordVerificationFailure shares 0x11 with
        /// BitLocked, so a received byte compares equal to both names.
        /// </summary>
        Busy = 0x10,
        BitLocked = 0x11,
        PasswordVerificationFailure = 0x11,
        BitUnlocked = 0x12,
        TransferComplete = 0x16,
        Undefined = 0x17
    }    

}
