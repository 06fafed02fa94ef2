// Stand-in for the conferencing/PBX server: the console start.
//   dotnet run --project stubs/FenvetorServer -- <dataFile> [--url http://127.0.0.1:8711/]
// Serves until Ctrl+C. The state lives in memory only; the data file is not written back.
using System;
using System.Threading;

namespace FenvetorServer
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            string dataFile = null;
            string url = Server.DefaultUrl;
            for (int i = 0; i < args.Length; i++)
            {
                if (args[i] == "--url" && i + 1 < args.Length)
                {
                    url = args[++i];
                }
                else if (dataFile == null && !args[i].StartsWith("--"))
                {
                    dataFile = args[i];
                }
                else
                {
                    dataFile = null;
                    break;
                }
            }
            if (dataFile == null)
            {
                Console.Error.WriteLine("usage: FenvetorServer <dataFile> [--url " + Server.DefaultUrl + "]");
                return 2;
            }

            using (ManualResetEvent stop = new ManualResetEvent(false))
            using (Server server = Server.Start(dataFile, url, line => Console.WriteLine(DateTime.Now.ToString("HH:mm:ss ") + line)))
            {
                Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
                Console.WriteLine("Conferencing server stand-in: " + server.Data.Users.Count + " user(s) from " + dataFile + ", listening at " + server.Url + " (Ctrl+C stops)");
                stop.WaitOne();
            }
            return 0;
        }
    }
}
