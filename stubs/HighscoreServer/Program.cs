// Stand-in for the game's highscore server: runs it until SIGTERM or Ctrl+C, with its data kept in
// the file given, if any.
using System;
using System.Runtime.InteropServices;
using System.Threading;

namespace HighscoreServer
{
    public class Program
    {
        public static int Main(string[] args)
        {
            int port = 5080;
            if (args.Length > 0 && (!int.TryParse(args[0], out port) || port < 1 || port > 65535))
            {
                Console.Error.WriteLine("Usage: HighscoreServer [port [data file]]");
                return 1;
            }
            HighscoreServer server = new HighscoreServer(port, args.Length > 1 ? args[1] : null);
            server.Start();
            Console.WriteLine("Highscore server stand-in on " + server.Url);

            ManualResetEvent done = new ManualResetEvent(false);
            Console.CancelKeyPress += (sender, e) =>
            {
                e.Cancel = true;
                done.Set();
            };
            using (PosixSignalRegistration sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, context =>
            {
                context.Cancel = true;
                done.Set();
            }))
            {
                done.WaitOne();
            }
            server.Stop();
            return 0;
        }
    }
}
