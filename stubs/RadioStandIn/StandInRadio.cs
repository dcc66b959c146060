// Stand-in for the TELVIRIX radio (a device): listens on 127.0.0.1 and answers the RCMP clone commands
// from its own state, loaded from radio.json.
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.Json;

namespace RadioStandIn
{
    /// <summary>
    /// A radio on loopback: every message, both ways, is a 2-byte big-endian length and the message;
    /// a request is opcode 0x0302, function type and parameters, a reply 0x8302, result and the function's data.
    /// </summary>
    public class StandInRadio
    {
        #region Constants

        private const ushort ReadCommand = 0x0302;
        private const ushort ReplyFlag = 0x8000;

        /// <summary>
        /// Reply results (the codes of RcmpReplyResult that the radio answers with).
        /// </summary>
        private enum Result : byte
        {
            Success = 0x00,
            IncorrectMode = 0x02,
            OpcodeNotSupported = 0x03,
            InvalidParameter = 0x04,
            PasswordVerificationFailure = 0x11
        }

        #endregion

        #region Private fields

        private readonly object stateLock = new object();
        private readonly RadioData radio;
        private readonly SortedDictionary<int, byte[]> zones = new SortedDictionary<int, byte[]>();
        private readonly Dictionary<int, string> passwords = new Dictionary<int, string>();
        private byte[] mplBlock;
        private bool cloneMode;
        private TcpListener listener;
        private TcpClient client;
        private Thread serveThread;

        #endregion

        #region Public properties

        /// <summary>
        /// radio.json beside the program (or the test binaries).
        /// </summary>
        public static string DefaultDataFile => Path.Combine(AppContext.BaseDirectory, "radio.json");

        #endregion

        #region Constructor

        /// <summary>
        /// Loads the radio's state from its data file.
        /// </summary>
        /// <param name="dataFile"> Path of radio.json.</param>
        public StandInRadio(string dataFile)
        {
            radio = JsonSerializer.Deserialize<RadioData>(File.ReadAllText(dataFile),
                new JsonSerializerOptions { PropertyNameCaseInsensitive = true, ReadCommentHandling = JsonCommentHandling.Skip });
            foreach (ZoneEntry zone in radio.Zones)
            {
                zones[zone.Index] = radio.PackZone(zone);
                passwords[zone.Index] = zone.Password ?? "";
            }
            mplBlock = radio.PackMpl();
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Listens on 127.0.0.1 and serves in the background, one connection after another.
        /// </summary>
        /// <param name="port"> Port to listen on; 0 = a free port.</param>
        /// <returns> The port listened on.</returns>
        public int Start(int port)
        {
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            serveThread = new Thread(Serve) { IsBackground = true };
            serveThread.Start();
            return ((IPEndPoint)listener.LocalEndpoint).Port;
        }

        /// <summary>
        /// Stops listening and drops the connection being served.
        /// </summary>
        public void Stop()
        {
            listener?.Stop();
            client?.Close();
            serveThread?.Join(2000);
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Accepts connections one after another and answers each message of each.
        /// </summary>
        private void Serve()
        {
            try
            {
                while (true)
                {
                    using (client = listener.AcceptTcpClient())
                    {
                        NetworkStream stream = client.GetStream();
                        try
                        {
                            while (true)
                            {
                                byte[] length = new byte[2];
                                stream.ReadExactly(length);
                                byte[] request = new byte[(length[0] << 8) | length[1]];
                                stream.ReadExactly(request);
                                byte[] reply = Answer(request);
                                stream.Write(new[] { (byte)(reply.Length >> 8), (byte)reply.Length });
                                stream.Write(reply);
                            }
                        }
                        catch (Exception)
                        {
                            // the client closed the connection, or Stop() did
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Stop() closed the listener
            }
        }

        /// <summary>
        /// Answers one request message.
        /// </summary>
        /// <param name="request"> Opcode, function type and parameters.</param>
        /// <returns> The reply message: reply opcode, result and (on success) the function's data.</returns>
        private byte[] Answer(byte[] request)
        {
            ushort opcode = (ushort)((request[0] << 8) | request[1]);
            Result result = Result.OpcodeNotSupported;
            byte[] data = new byte[0];
            if (opcode == ReadCommand && request.Length > 2)
            {
                lock (stateLock)
                {
                    try
                    {
                        result = Run(request[2], request.Skip(3).ToArray(), out data);
                    }
                    catch (Exception)
                    {
                        // parameters too short for the function
                        result = Result.InvalidParameter;
                    }
                }
            }
            List<byte> reply = new List<byte>();
            RadioData.Put(reply, opcode | ReplyFlag, 2);
            reply.Add((byte)result);
            if (result == Result.Success)
            {
                reply.AddRange(data);
            }
            return reply.ToArray();
        }

        /// <summary>
        /// Runs one clone function on the radio's state.
        /// </summary>
        /// <param name="function"> Function type (RcmpConstants.FunctionType).</param>
        /// <param name="p"> The function's parameters.</param>
        /// <param name="data"> The function's reply data.</param>
        /// <returns> The reply result.</returns>
        private Result Run(byte function, byte[] p, out byte[] data)
        {
            List<byte> reply = new List<byte> { 0 };   // status byte
            data = null;
            switch (function)
            {
                case 0x01: // QueryClonableZonesExists: clone version instead of the status byte
                    reply[0] = (byte)radio.CloneVersion;
                    reply.Add((byte)(zones.Count > 0 ? 1 : 0));
                    RadioData.Put(reply, zones.Count, 2);
                    reply.AddRange(new[] { radio.FrequencyType, radio.BandBits, radio.ZoneTextSizeFront, radio.ChannelTextSizeFront,
                                           radio.ZoneTextSizeTop, radio.ChannelTextSizeTop, radio.FccMandatedBandwidth }.Select(v => (byte)v));
                    break;
                case 0x02: // QueryClonableZonesInfo
                    int start = Word(p, 0), end = Word(p, 2);
                    if (start > end || Enumerable.Range(start, end - start + 1).Any(i => !zones.ContainsKey(i)))
                        return Result.InvalidParameter;
                    RadioData.Put(reply, start, 2);
                    RadioData.Put(reply, end, 2);
                    reply.AddRange(new[] { (byte)radio.AliasEncoding, (byte)radio.ZoneAliasSize, (byte)(5 + radio.ZoneAliasSize) });
                    for (int i = start; i <= end; i++)
                    {
                        byte[] zone = zones[i];
                        RadioData.Put(reply, i, 2);
                        reply.Add(zone[5]);
                        reply.AddRange(zone.Skip(2).Take(2));
                        string name = RadioData.Text(zone, 9, zone[8], zone[7]);
                        reply.AddRange(RadioData.Alias(name, radio.ZoneAliasSize, radio.AliasEncoding));
                    }
                    break;
                case 0x03: // ReadZoneInfoAtClonableZoneIndex
                    int index = Word(p, 0);
                    if (!zones.ContainsKey(index))
                        return Result.InvalidParameter;
                    if (!PasswordMatches(index, p, 2))
                        return Result.PasswordVerificationFailure;
                    reply.AddRange(zones[index]);
                    break;
                case 0x04: // ReadMplInfo
                    reply.AddRange(mplBlock);
                    break;
                case 0x05: // WriteMplInfo
                    if (!cloneMode)
                        return Result.IncorrectMode;
                    mplBlock = p;
                    break;
                case 0x06: // WriteZoneInfoAtClonableZoneIndex
                    if (!cloneMode)
                        return Result.IncorrectMode;
                    index = Word(p, 0);
                    if (!zones.ContainsKey(index))
                        return Result.InvalidParameter;
                    if (!PasswordMatches(index, p, 2))
                        return Result.PasswordVerificationFailure;
                    zones[index] = p.Take(2).Concat(p.Skip(4 + p[3])).ToArray();
                    break;
                case 0x07: // ReadSerialNumber: no status byte
                    reply = Encoding.ASCII.GetBytes(radio.SerialNumber + "\0").ToList();
                    break;
                case 0x08: // EnterCloneMode
                    cloneMode = true;
                    break;
                case 0x09: // ExitCloneMode
                    cloneMode = false;
                    break;
                default:
                    return Result.OpcodeNotSupported;
            }
            data = reply.ToArray();
            return Result.Success;
        }

        /// <summary>
        /// Checks the password part (encoding, length, password bytes) of a request against a protected zone.
        /// </summary>
        /// <param name="index"> Clonable zone index.</param>
        /// <param name="p"> The request's parameters.</param>
        /// <param name="offset"> Where the password encoding byte is.</param>
        /// <returns> True when the zone is unprotected or the password is its own.</returns>
        private bool PasswordMatches(int index, byte[] p, int offset)
        {
            if (zones[index][5] != 1)
                return true;
            return RadioData.Text(p, offset + 2, p[offset + 1], p[offset]) == passwords[index];
        }

        /// <summary>
        /// Reads a big-endian ushort of the parameters.
        /// </summary>
        private static int Word(byte[] p, int offset)
        {
            return (p[offset] << 8) | p[offset + 1];
        }

        #endregion
    }
}
