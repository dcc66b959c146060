namespace SpecialFeatures.Common
{
    public interface IMessage
    {
        bool hasReply { get; set; }
        int ReadTimeout { get; set; }// how to timeOut  waiting for hasReply
        int BuildCommandMessage(byte[] sendBuffer);
        void DecodeReplyMessage(byte[] replyBuffer, int offset, int length);
    }
}
