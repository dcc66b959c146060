using CommonError.CommsErrors;
using System.Net;
using System.Net.Sockets;

namespace SpecialFeatures.Common.Comms
{
    /// <summary>
    /// Comms handler over a TCP connection to the device.
    /// </summary>
    public class TcpClientCommHandler : ICommsHandler
    {
        #region private data

        private IPAddress address;
        private int port;
        private int receiveTimeout;
        private TcpClient client;
        private NetworkStream stream;

        #endregion

        #region Public Accessors

        public int AvailableReadBytesCount { get => client == null ? 0 : client.Available; }
        public int ReceiveTimeout { get => receiveTimeout; set => receiveTimeout = value; }
        public bool IsOpen { get; set; }

        #endregion

        #region Constructors

        /// <summary>
        /// CTOR
        /// </summary>
        /// <param name="address"> IP address of the device.</param>
        /// <param name="port"> TCP port of the device.</param>
        /// <param name="receiveTimeout"> Default receive timeout in milliseconds.</param>
        public TcpClientCommHandler(IPAddress address, int port, int receiveTimeout)
        {
            this.address = address;
            this.port = port;
            this.receiveTimeout = receiveTimeout;
        }

        #endregion

        #region ICommsHandler Members

        /// <summary>
        /// Connects to the device.
        /// </summary>
        /// <param name="timeout"> Time allowed for the connection in milliseconds.</param>
        public void OpenPort(int timeout = Constants.DefaultOpenTimeout)
        {
            client = new TcpClient();
            try
            {
                if (!client.ConnectAsync(address, port).Wait(timeout))
                {
                    throw new TimeoutException("no answer in " + timeout + " ms.");
                }
            }
            catch (Exception ex)
            {
                client.Close();
                throw new CommonCommunicationsException("Error connecting to device at " + address + ":" + port + ". " + (ex.InnerException ?? ex).Message);
            }
            stream = client.GetStream();
            IsOpen = true;
        }

        public void ClosePort()
        {
            stream?.Close();
            client?.Close();
            IsOpen = false;
        }

        public void SendData(byte[] buffer, int start, int length)
        {
            stream.Write(buffer, start, length);
        }

        public byte[] ReceiveData()
        {
            return ReceiveData(receiveTimeout);
        }

        public byte[] ReceiveData(int timeout)
        {
            byte[] buffer = new byte[Constants.MaxTransportPacketSize];
            return buffer.Take(ReceiveData(buffer, 0, timeout)).ToArray();
        }

        public int ReceiveData(byte[] buffer, int start)
        {
            return ReceiveData(buffer, start, receiveTimeout);
        }

        /// <summary>
        /// Receives what the device sends within the timeout, at most up to the end of the buffer.
        /// </summary>
        /// <returns> Number of bytes received; 0 when nothing came in time.</returns>
        public int ReceiveData(byte[] buffer, int start, int timeout)
        {
            return ReceiveData(buffer, start, timeout, 0);
        }

        /// <summary>
        /// Receives until the expected number of bytes came (any number when 0), the connection ends or the timeout passes.
        /// </summary>
        /// <returns> Number of bytes received.</returns>
        public int ReceiveData(byte[] buffer, int start, int timeout, int expectedlength)
        {
            int received = 0;
            stream.ReadTimeout = timeout;
            try
            {
                do
                {
                    int count = stream.Read(buffer, start + received, (expectedlength > 0 ? expectedlength : buffer.Length - start) - received);
                    if (count == 0)
                    {
                        break;
                    }
                    received += count;
                }
                while (received < expectedlength);
            }
            catch (IOException)
            {
                // timed out: hand on what came
            }
            return received;
        }

        public byte[] RequestData(byte[] buffer, int start, int length)
        {
            return RequestData(buffer, start, length, receiveTimeout);
        }

        public byte[] RequestData(byte[] buffer, int start, int length, int timeout)
        {
            SendData(buffer, start, length);
            return ReceiveData(timeout);
        }

        /// <summary>
        /// Looks at the next bytes the device sent without taking them.
        /// </summary>
        public byte[] PeekData(int length, int timeOut)
        {
            byte[] buffer = new byte[length];
            client.Client.ReceiveTimeout = timeOut;
            try
            {
                return buffer.Take(client.Client.Receive(buffer, SocketFlags.Peek)).ToArray();
            }
            catch (SocketException)
            {
                return new byte[0];
            }
        }

        public Stream GetStream()
        {
            return stream;
        }

        #endregion
    }
}
