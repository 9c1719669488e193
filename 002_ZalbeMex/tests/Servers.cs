using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

namespace ZalbeMex.Tests
{
        /// <summary>
        /// Starts a local FTP server (ftpserver.py) and an HTTP server, each on 127.0.0.1 over its
        /// own temporary folder, beside a folder for local files, and stops them when the tests are done.
        /// A second FTP server over the same folder requires TLS.
        /// </summary>
        public class Servers : IDisposable
        {
                public const string User = "tester";
                public const string Password = "secret";

                public readonly string FtpFolder = NewFolder();
                public readonly string HttpFolder = NewFolder();
                public readonly string LocalFolder = NewFolder();
                public readonly int FtpPort = FreePort();
                public readonly int HttpPort = FreePort();
                public readonly int TlsPort = FreePort();
                readonly Process ftpServer, httpServer, tlsServer;

                public Servers()
                {
                        string script = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ftpserver.py");
                        ftpServer = StartPython($"\"{script}\" {FtpPort} \"{FtpFolder}\" {User} {Password}", FtpPort);
                        httpServer = StartPython($"-m http.server {HttpPort} --bind 127.0.0.1 --directory \"{HttpFolder}\"", HttpPort);
                        tlsServer = StartPython($"\"{script}\" {TlsPort} \"{FtpFolder}\" {User} {Password} tls", TlsPort);
                        // The TLS server's certificate is self-signed.
                        ServicePointManager.ServerCertificateValidationCallback = delegate { return true; };
                }

                public FtpLib NewFtpLib(string password = Password, bool tls = false)
                {
                        FtpLib ftp = new FtpLib();
                        ftp.Ftplib("127.0.0.1:" + (tls ? TlsPort : FtpPort), User, password);
                        ftp.EnableSSl = tls;
                        return ftp;
                }

                static string NewFolder()
                {
                        string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
                        Directory.CreateDirectory(folder);
                        return folder;
                }

                static int FreePort()
                {
                        TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
                        listener.Start();
                        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
                        listener.Stop();
                        return port;
                }

                // Debian's python3, which sees Debian's pyftpdlib; returns once the port answers.
                static Process StartPython(string arguments, int port)
                {
                        Process process = Process.Start(new ProcessStartInfo("/usr/bin/python3", arguments) { UseShellExecute = false });
                        for (int tries = 0; tries < 100; tries++)
                        {
                                try
                                {
                                        using (new TcpClient("127.0.0.1", port))
                                        {
                                                return process;
                                        }
                                }
                                catch (SocketException)
                                {
                                        Thread.Sleep(100);
                                }
                        }
                        process.Kill();
                        throw new InvalidOperationException("python3 " + arguments + " did not start");
                }

                public void Dispose()
                {
                        ftpServer.Kill();
                        httpServer.Kill();
                        tlsServer.Kill();
                        Directory.Delete(FtpFolder, true);
                        Directory.Delete(HttpFolder, true);
                        Directory.Delete(LocalFolder, true);
                }
        }
}
