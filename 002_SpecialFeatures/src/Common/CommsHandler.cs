/*
 * Holds timeout, packet-size and port constants, and declares a byte link that opens and closes,
 * sends part of a buffer, and reads bytes into a new array or into a caller's buffer at an offset,
 * with an optional timeout.
 */
namespace SpecialFeatures.Common
{
    public static class Constants
    {
        public const int DefaultReceiveTimeout = 2000; // 2 seconds
        public const int DefaultOpenTimeout = 5000; // 5 seconds
        public const int MaxTransportPacketSize = 1400;
        public const int WiredPortNumber = 8002;
    }

    public interface ICommsHandler
    {
        /// <summary>
        /// The default value is copied into each caller at compile time, so callers must be rebuilt
        /// for a change to DefaultOpenTimeout to reach them.
        /// </summary>
        void OpenPort(int timeout = Constants.DefaultOpenTimeout);
        void ClosePort();
        int AvailableReadBytesCount { get; }
        int ReceiveTimeout { get; set; } // in milliseconds
        bool IsOpen { get; set; }

        void SendData(byte[] buffer, int start, int length);
        byte[] ReceiveData();
        byte[] ReceiveData(int timeout);
        int ReceiveData(byte[] buffer, int start);
        int ReceiveData(byte[] buffer, int start, int timeout);
        int ReceiveData(byte[] buffer, int start, int timeout, int expectedlength);
        byte[] RequestData(byte[] buffer, int start, int length);
        byte[] RequestData(byte[] buffer, int start, int length, int timeout);

        byte[] PeekData(int length, int timeOut);
        System.IO.Stream GetStream();
    }
}
