// Stand-in for the FastReport Cloud server and its sign-in pages: runs CloudServer until Enter is pressed.
using System;

namespace Stubs.CloudServer
{
    internal static class Program
    {
        /// <summary>
        /// CloudServer.exe [port] [apiKey]: serves on http://127.0.0.1:port/ (5000 and "demo-key" by default).
        /// </summary>
        private static void Main(string[] args)
        {
            int port = args.Length > 0 ? int.Parse(args[0]) : 5000;
            CloudServer server = new CloudServer(args.Length > 1 ? args[1] : "demo-key");
            server.Start(port);
            Console.WriteLine("Cloud stand-in on http://127.0.0.1:" + port + "/ (API key " + server.ApiKey + "); Enter stops it.");
            if (Console.ReadLine() == null)
                System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
            server.Stop();
        }
    }
}
