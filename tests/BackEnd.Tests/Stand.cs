using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

namespace BackEnd.Tests
{
    /// <summary>
    /// Starts the stand-in server of stubs/Services once, in this process, on a free port, and points
    /// the default proxy at it, as http_proxy does for the program.
    /// </summary>
    internal static class Stand
    {
        public const string Email = "reader@example.com";
        public const string Password = "secret";

        private static readonly Lazy<string> address = new Lazy<string>(() =>
        {
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();

            new Services.Server(port, Email + ":" + Password).Start();
            WebRequest.DefaultWebProxy = new WebProxy("http://127.0.0.1:" + port);
            return "http://127.0.0.1:" + port;
        });

        public static string Address
        {
            get { return address.Value; }
        }

        /// <summary>
        /// A new empty folder for ROrganizer's XML files (XDG_CONFIG_HOME); tests that use it are in
        /// the "data" collection, so they run one at a time.
        /// </summary>
        public static string NewDataFolder()
        {
            string folder = NewFolder();
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", folder);
            return folder;
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "backend-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
