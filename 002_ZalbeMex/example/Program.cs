using System;
using System.IO;

namespace ZalbeMex.Example
{
        /// <summary>
        /// Runs FtpLib's jobs against a server: Example.exe SERVER USER PASSWORD LOCALFILE [FOLDER]
        /// </summary>
        class Program
        {
                static int Main(string[] args)
                {
                        if (args.Length < 4)
                        {
                                Console.WriteLine("usage: mono ZalbeMex.Example.exe SERVER USER PASSWORD LOCALFILE [FOLDER]");
                                return 1;
                        }

                        FtpLib ftp = new FtpLib();
                        ftp.Ftplib(args[0], args[1], args[2]);
                        string name = Path.GetFileName(args[3]);
                        string folder = args.Length > 4 ? args[4] : "/";

                        Console.WriteLine("TestFTPConnection: " + ftp.TestFTPConnection());
                        Console.WriteLine("UploadFile: " + ftp.UploadFile(args[3]));
                        Console.WriteLine("GetFTPDirectoryDetails: " + string.Join(", ", ftp.GetFTPDirectoryDetails()));
                        Console.WriteLine("GetFTPDirectoryDetails(" + folder + "): " + string.Join(", ", ftp.GetFTPDirectoryDetails(folder)));
                        Console.WriteLine("GetFTPFileContent: " + ftp.GetFTPFileContent(name));

                        string copy = Path.Combine(Path.GetTempPath(), "copy_" + name);
                        ftp.DownloadFile(name, copy);
                        Console.WriteLine("DownloadFile: " + File.ReadAllText(copy));

                        ftp.FileSizeReceived += (sender, e, fileSize) => Console.WriteLine("  FileSizeReceived: " + fileSize);
                        ftp.BytesTransmitted += (sender, e, bytes) => Console.WriteLine("  BytesTransmitted: " + bytes);
                        ftp.FileDownloaded += (sender, e, success) => Console.WriteLine("  FileDownloaded: " + success);
                        Console.WriteLine("AsyncDownloadFile:");
                        ftp.AsyncDownloadFile(name, copy);

                        Console.WriteLine("GetFileSize: " + ftp.GetFileSize(name));
                        return 0;
                }
        }
}
