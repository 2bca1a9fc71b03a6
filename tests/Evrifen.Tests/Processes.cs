/*
 * Test helpers: find the repository root as the nearest folder above the test binaries that holds
 * Evrifen.slnx, start processes with stderr captured, and wait for a local port to accept
 * connections.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net.Sockets;
using System.Threading;

namespace Evrifen.Tests
{
    public static class Processes
    {
        public static readonly string Root = FindRoot(AppContext.BaseDirectory);

        private static string FindRoot(string dir) =>
            File.Exists(Path.Combine(dir, "Evrifen.slnx")) ? dir : FindRoot(Path.GetDirectoryName(dir.TrimEnd('/')));

        public static Process Start(string file, string arguments, string workingDirectory = null) =>
            Process.Start(new ProcessStartInfo(file, arguments)
            {
                WorkingDirectory = workingDirectory ?? Root, RedirectStandardError = true
            });

        public static void WaitForPort(int port)
        {
            // 100 tries, 100 ms apart: about ten seconds of waiting before the timeout.
            for (var i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException)
                {
                    Thread.Sleep(100);
                }
            }
            throw new TimeoutException($"nothing listens on port {port}");
        }
    }
}
