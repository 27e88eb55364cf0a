/*
 * Test harness that starts the AppInfo server and a head as dotnet processes built beside the
 * tests. It links the two through the ELRORIO_APPINFO_URL environment variable, feeds the actions
 * to the head's standard input and collects everything the head prints.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Runtime.CompilerServices;

namespace ElroRio.Tests
{
    // Runs a head as its Main starts it, against the AppInfo server on a free port, with the
    // person's actions on standard input; returns what the device printed.
    static class Device
    {
        static readonly string Root = Path.GetFullPath(Path.Combine(SourceFolder(), "..", ".."));
        /// <summary>
        /// This test build's output folder relative to its source folder, for example
        /// bin/Debug/..., reused under each started project's folder.
        /// </summary>
        static readonly string Output = Path.GetRelativePath(SourceFolder(), AppContext.BaseDirectory);

        public static string Run(string head, string appInfo, string actions, string arguments = "")
        {
            string file = Path.GetTempFileName();
            File.WriteAllText(file, appInfo);
            // A null appInfo still creates the temp file and then deletes it, so the server finds
            // no file and answers 404.
            if (appInfo == null)
            {
                File.Delete(file);
            }
            // Port 0 lets the system pick a free port, which is read and then released for the
            // server to take.
            TcpListener probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            int port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            using (Process server = Start("stubs/AppInfoServer/AppInfoServer", port + " " + file, null))
            using (Process app = Start(head, arguments, "http://127.0.0.1:" + port + "/api/common/AppInfo"))
            {
                try
                {
                    // Waits for the server's first printed line, so it is listening before the app
                    // asks for AppInfo.
                    server.StandardOutput.ReadLine();
                    app.StandardInput.Write(actions);
                    // Closing the input ends the screen loop after the last action, so ReadToEnd
                    // can return.
                    app.StandardInput.Close();
                    string printed = app.StandardOutput.ReadToEnd();
                    app.WaitForExit();
                    return printed;
                }
                finally
                {
                    server.Kill();
                    File.Delete(file);
                }
            }
        }

        static Process Start(string project, string arguments, string appInfoUrl)
        {
            string folder = Path.GetDirectoryName(Path.Combine(Root, project));
            ProcessStartInfo start = new ProcessStartInfo("dotnet", Path.Combine(folder, Output, Path.GetFileName(project) + ".dll") + " " + arguments)
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true
            };
            start.Environment["ELRORIO_APPINFO_URL"] = appInfoUrl;
            return Process.Start(start);
        }

        static string SourceFolder([CallerFilePath] string path = "")
        {
            return Path.GetDirectoryName(path);
        }
    }
}
