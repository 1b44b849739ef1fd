// Starts the backend stand-in (see BackendStandIn.cs) from the command line:
//   BackendStandIn.exe <port> [--carrier ID] [--system-user NAME] [--system-password PASSWORD]
//                             [--project X-PROJECT] [--user EMAIL:PASSWORD]...
using System;
using System.Threading;

namespace BackendStandIn
{
    internal static class Program
    {
        private static void Main(string[] args)
        {
            if (args.Length == 0 || !int.TryParse(args[0], out var port))
            {
                Console.Error.WriteLine("usage: BackendStandIn <port> [--carrier ID] [--system-user NAME] [--system-password PASSWORD] [--project X-PROJECT] [--user EMAIL:PASSWORD]");
                Environment.Exit(2);
                return;
            }

            var settings = new StandInSettings();
            for (var i = 1; i + 1 < args.Length; i += 2)
            {
                var value = args[i + 1];
                switch (args[i])
                {
                    case "--carrier": settings.CarrierId = value; break;
                    case "--system-user": settings.SystemUser = value; break;
                    case "--system-password": settings.SystemPassword = value; break;
                    case "--project": settings.Project = value; break;
                    case "--user":
                        var separator = value.IndexOf(':');
                        settings.Accounts[value.Substring(0, separator)] = value.Substring(separator + 1);
                        break;
                    default:
                        Console.Error.WriteLine("unknown option " + args[i]);
                        Environment.Exit(2);
                        return;
                }
            }

            var server = new StandInServer(port, settings);
            server.Start();
            Console.WriteLine("Backend stand-in listening on " + server.BaseAddress);
            Thread.Sleep(Timeout.Infinite);
        }
    }
}
