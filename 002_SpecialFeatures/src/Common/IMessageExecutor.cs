/*
 * Declares an executor that sends IMessage objects over a settable ICommsHandler link.
 */
namespace SpecialFeatures.Common
{
    public interface IMessageExecutor
    {
        ICommsHandler CommPipe { get; set; }

        void SendAndReceiveMessage(IMessage msg);
        void SendAndReceivePresenceInfo(IMessage msg);
    }
}
