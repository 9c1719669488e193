using System.IO;
using System.Linq;
using System.Net;
using Xunit;

namespace ZalbeMex.Tests
{
        public class FtpLibTests : IClassFixture<Servers>
        {
                readonly Servers servers;

                public FtpLibTests(Servers servers)
                {
                        this.servers = servers;
                }

                string OnServer(string name, string content)
                {
                        File.WriteAllText(Path.Combine(servers.FtpFolder, name), content);
                        return name;
                }

                string LocalPath(string name)
                {
                        return Path.Combine(servers.LocalFolder, name);
                }

                [Fact]
                public void TestFTPConnection_accepts_the_right_password_only()
                {
                        Assert.True(servers.NewFtpLib().TestFTPConnection());
                        Assert.False(servers.NewFtpLib("wrong").TestFTPConnection());
                        Assert.True(servers.NewFtpLib(tls: true).TestFTPConnection());
                }

                [Fact]
                public void UploadFile_puts_the_file_under_its_own_name()
                {
                        string local = LocalPath("upload.txt");
                        File.WriteAllText(local, "uploaded line\r\nsecond line");

                        Assert.True(servers.NewFtpLib().UploadFile(local));

                        Assert.Equal("uploaded line\r\nsecond line", File.ReadAllText(Path.Combine(servers.FtpFolder, Path.GetFileName(local))));
                        Assert.False(servers.NewFtpLib("wrong").UploadFile(local));
                }

                [Fact]
                public void GetFTPDirectoryDetails_lists_the_root_and_a_sub_folder()
                {
                        OnServer("listed.txt", "x");
                        Directory.CreateDirectory(Path.Combine(servers.FtpFolder, "sub"));
                        OnServer("sub/inner.txt", "y");
                        FtpLib ftp = servers.NewFtpLib();

                        Assert.Contains("listed.txt", ftp.GetFTPDirectoryDetails());
                        Assert.Contains("sub", ftp.GetFTPDirectoryDetails());
                        Assert.Contains("inner.txt", ftp.GetFTPDirectoryDetails("sub").Select(Path.GetFileName));
                        Assert.Contains("listed.txt", servers.NewFtpLib(tls: true).GetFTPDirectoryDetails());
                        Assert.Contains("inner.txt", servers.NewFtpLib(tls: true).GetFTPDirectoryDetails("sub").Select(Path.GetFileName));
                }

                [Fact]
                public void GetFTPDirectoryDetails_rethrows_for_a_missing_folder()
                {
                        Assert.Throws<WebException>(() => servers.NewFtpLib().GetFTPDirectoryDetails("missing"));
                }

                [Fact]
                public void GetFTPFileContent_reads_a_remote_file()
                {
                        FtpLib ftp = servers.NewFtpLib();

                        Assert.Equal("remote text", ftp.GetFTPFileContent(OnServer("read.txt", "remote text")));
                        Assert.Equal("", ftp.ErrorMessage);
                        Assert.Equal("", ftp.GetFTPFileContent("missing.txt"));
                        Assert.NotEqual("", ftp.ErrorMessage);
                }

                [Fact]
                public void DownloadFile_copies_a_remote_file()
                {
                        string local = LocalPath("blocking.txt");

                        servers.NewFtpLib().DownloadFile(OnServer("blocking.txt", "blocking download"), local);

                        Assert.Equal("blocking download", File.ReadAllText(local));
                }

                [Fact]
                public void AsyncDownloadFile_reports_size_chunks_and_success()
                {
                        string content = new string('z', 5000);
                        string local = LocalPath("events.txt");
                        long size = -1, transmitted = 0;
                        bool? success = null;
                        FtpLib ftp = servers.NewFtpLib();
                        ftp.FileSizeReceived += (sender, e, fileSize) => size = fileSize;
                        ftp.BytesTransmitted += (sender, e, bytes) => transmitted += bytes;
                        ftp.FileDownloaded += (sender, e, ok) => success = ok;

                        ftp.AsyncDownloadFile(OnServer("events.txt", content), local);

                        Assert.True(success);
                        Assert.Equal(5000, size);
                        Assert.Equal(5000, transmitted);
                        Assert.Equal(content, File.ReadAllText(local));

                        // With no subscribers the download still runs.
                        servers.NewFtpLib().AsyncDownloadFile("events.txt", LocalPath("unheard.txt"));
                        Assert.Equal(content, File.ReadAllText(LocalPath("unheard.txt")));
                }

                [Fact]
                public void AsyncDownloadFile_reports_failure_for_a_missing_file()
                {
                        bool? success = null;
                        FtpLib ftp = servers.NewFtpLib();
                        ftp.FileDownloaded += (sender, e, ok) => success = ok;

                        ftp.AsyncDownloadFile("missing.txt", LocalPath("missing.txt"));

                        Assert.False(success);
                }

                [Fact]
                public void GetFileSize_gives_the_size_or_0_for_a_missing_file()
                {
                        FtpLib ftp = servers.NewFtpLib();

                        Assert.Equal(1234, ftp.GetFileSize(OnServer("sized.txt", new string('s', 1234))));
                        Assert.Equal(0, ftp.GetFileSize("missing.txt"));
                }

                [Fact]
                public void GetHTTPFileContent_reads_http_only()
                {
                        File.WriteAllText(Path.Combine(servers.HttpFolder, "page.txt"), "over http");
                        OnServer("page.txt", "over ftp");

                        Assert.Equal("over http", FtpLib.GetHTTPFileContent($"http://127.0.0.1:{servers.HttpPort}/page.txt"));
                        Assert.Equal("", FtpLib.GetHTTPFileContent($"ftp://{Servers.User}:{Servers.Password}@127.0.0.1:{servers.FtpPort}/page.txt"));
                }
        }
}
