/*
 * Starts a StandInRadio from its default data file on a free loopback port and opens a
 * TorlalioDevice to it over TCP. Dispose closes the client and then stops the radio, so each test
 * starts from the default data.
 */
using System.Net;
using RadioStandIn;
using SpecialFeatures.Common;
using SpecialFeatures.Common.Comms;
using SpecialFeatures.Common.Device;

namespace SelmeLor.Tests
{
    /// <summary>
    /// A fresh radio stand-in on a free loopback port, opened as HomePage opens a radio.
    /// </summary>
    public sealed class StandInSession : IDisposable
    {
        public StandInRadio Radio { get; }
        public ICommsHandler Comms { get; }
        public ITorlalioDevice Device { get; }

        public StandInSession()
        {
            Radio = new StandInRadio(StandInRadio.DefaultDataFile);
            // Port 0 asks for any free port; Start returns the port actually bound, which the
            // client dials.
            int port = Radio.Start(0);
            Comms = new TcpClientCommHandler(IPAddress.Loopback, port, 2000);
            Comms.OpenPort();
            Device = new TorlalioDevice(new SequenceManager(new RcmpMessageExecutor(Comms)), Comms,
                                        new DeviceInfo("stand-in", "", IPAddress.Loopback.ToString(), "Pritatro TELVIRIX", false));
        }

        public void Dispose()
        {
            // The client side is closed before the radio stops.
            Comms.ClosePort();
            Radio.Stop();
        }
    }
}
