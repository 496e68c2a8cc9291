/*
 * Helpers for tests that use real processes and sockets. Server starts a program, copies its
 * standard output into a shared buffer, and blocks in the constructor until the given port accepts
 * a TCP connection. FreePort picks a port for a server to listen on, and Repository resolves paths
 * from the repository root. Dispose ends the process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace Draridex.Tests
{
    /// <summary>
    /// Starts a server program of this machine for one test and collects what it prints.
    /// </summary>
    internal sealed class Server : IDisposable
    {
        private readonly Process process;
        private readonly StringBuilder output = new StringBuilder();

        public Server(string program, string arguments, int port)
        {
            process = Process.Start(new ProcessStartInfo(program, arguments)
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
                RedirectStandardError = true
            });
            // The handler runs on another thread, so both writes and Output lock the builder.
            process.OutputDataReceived += (sender, e) => { lock (output) output.AppendLine(e.Data); };
            process.BeginOutputReadLine();
            // Tries to connect up to 100 times with 100 ms pauses, which is about ten seconds in
            // all. The first connection that succeeds shows that the server is listening.
            for (int i = 0; i < 100; i++)
            {
                try
                {
                    using (new TcpClient("127.0.0.1", port)) return;
                }
                catch (SocketException) { Thread.Sleep(100); }
            }
            // Standard error is read only after the wait has failed, so its text can explain the
            // timeout.
            throw new TimeoutException(program + " " + arguments + ": " + process.StandardError.ReadToEnd());
        }

        public string Output
        {
            get { lock (output) return output.ToString(); }
        }

        public static int FreePort()
        {
            // Port 0 lets the system choose a free port. Stopping the listener releases that port
            // before the number is returned.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// A file of the repository, found from the test's folder.
        /// </summary>
        public static string Repository(string path)
        {
            var folder = new DirectoryInfo(AppDomain.CurrentDomain.BaseDirectory);
            // Walks up from the test folder until one contains "stubs". If no folder above has it,
            // Parent becomes null at the root and the loop throws.
            while (!Directory.Exists(Path.Combine(folder.FullName, "stubs")))
                folder = folder.Parent;
            return Path.Combine(folder.FullName, path);
        }

        public void Dispose()
        {
            // Kills the process only if it is still running, then waits up to five seconds for it
            // to exit.
            if (!process.HasExited) process.Kill();
            process.WaitForExit(5000);
        }
    }
}
