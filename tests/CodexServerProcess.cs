/*
 * Runs the server program as a child dotnet process for one test. It listens on a loopback port
 * found free by briefly binding port 0, and its data folder and projects.json are written first.
 * The constructor returns once the server prints its listening line, so requests can follow at
 * once. Stop or Dispose kills it if it is still running.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using PhotoApp.LocalDatabase;

namespace PhotoApp.Tests
{
    /// <summary>
    /// The server stand-in (stubs/CodexServer) run as its own process on a free loopback port,
    /// with its data folder in the test's folder.
    /// </summary>
    public sealed class CodexServerProcess : IDisposable
    {
        private readonly Process _process;

        public CodexServerProcess(string dataFolder, string projectsJson = "[]")
        {
            DataFolder = dataFolder;
            Directory.CreateDirectory(dataFolder);
            File.WriteAllText(Path.Combine(dataFolder, "projects.json"), projectsJson);
            // Port 0 lets the system pick a free port; the listener is stopped right away so the
            // server can bind it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Url = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            // tests/bin/<Configuration>/net10.0 -> stubs/CodexServer/bin/<Configuration>/net10.0, or with
            // --artifacts-path: <artifacts>/bin/PhotoApp.Tests/<config> -> <artifacts>/bin/CodexServer/<config>
            var output = new DirectoryInfo(AppContext.BaseDirectory.TrimEnd(Path.DirectorySeparatorChar));
            // The artifacts layout is tried first, and the normal build layout only if no dll is
            // found there.
            string dll = Path.Combine(output.Parent.Parent.FullName, "CodexServer", output.Name, "CodexServer.dll");
            if (!File.Exists(dll))
                dll = Path.Combine(output.Parent.Parent.Parent.Parent.FullName, "stubs", "CodexServer", "bin", output.Parent.Name, output.Name, "CodexServer.dll");
            var start = new ProcessStartInfo("dotnet", $"\"{dll}\" --urls {Url}") { RedirectStandardOutput = true, UseShellExecute = false };
            start.Environment["CODEXSERVER_DATA"] = dataFolder;
            _process = Process.Start(start);
            string line;
            // Reading stops at the listening line or at the end of output, so a server that exits
            // early does not block here.
            while ((line = _process.StandardOutput.ReadLine()) != null && !line.Contains("Now listening"))
            {
            }
        }

        public string Url { get; }

        public string DataFolder { get; }

        /// <summary>Saves the server's address as About does.</summary>
        public void SaveAddressInApp() => new ArchivDataStore().SetKonfigurationAsync(ArchivDataStore.CODEX_BASE_SERVCIES, Url).Wait();

        public void Stop()
        {
            // Only a running process is killed, and the wait lets Stop return only once it is
            // gone.
            if (!_process.HasExited)
            {
                _process.Kill();
                _process.WaitForExit();
            }
        }

        public void Dispose() => Stop();
    }
}
