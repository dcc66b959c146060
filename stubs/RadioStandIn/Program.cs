// Stand-in for the TELVIRIX radio (a device): the console program that puts the radio on loopback.
namespace RadioStandIn
{
    /// <summary>
    /// Starts the stand-in radio on 127.0.0.1 with the data of radio.json beside the program.
    /// </summary>
    public static class Program
    {
        /// <summary>
        /// Serves until Ctrl+C.
        /// </summary>
        /// <param name="args"> Optional port (8002 when none).</param>
        public static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 8002;
            StandInRadio radio = new StandInRadio(StandInRadio.DefaultDataFile);
            port = radio.Start(port);
            Console.WriteLine($"TELVIRIX radio stand-in listening on 127.0.0.1:{port}");

            ManualResetEventSlim stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (sender, e) => { e.Cancel = true; stop.Set(); };
            stop.Wait();
            radio.Stop();
        }
    }
}
