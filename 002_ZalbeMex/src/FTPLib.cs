using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;

namespace ZalbeMex
{
        /// <summary>
        /// This class is used to read from and write to FTP server.
        /// </summary>
        public class FtpLib
        {

                string FtpServer = "";
                string FtpUser = "";
                /// <summary>
                /// Combined with FtpUser into a new NetworkCredential for each request.
                /// </summary>
                string FtpPwd = "";
                /// <summary>
                /// Set only by GetFTPFileContent (cleared at its start, filled on failure) and by
                /// the ErrorMessage setter; the other methods leave it unchanged.
                /// </summary>
                string errorMsg = "";
                /// <summary>
                /// When true, each new request sets EnableSsl; when false, EnableSsl is not touched
                /// and keeps the request's default.
                /// </summary>
                bool IsSecure = false;
                /// <summary>
                /// Holds the most recent request; each FTP method overwrites it, so the GetFileSize
                /// call inside AsyncDownloadFile replaces it while the download's response is still
                /// being read.
                /// </summary>
                FtpWebRequest FtpReq;

                /// <summary>
                /// Leaves all fields at their empty defaults; connection settings come from the
                /// properties or from Ftplib.
                /// </summary>
                public FtpLib()
                {
                }
                /// <summary>
                /// These signatures carry their value as a third argument instead of inside
                /// EventArgs; every raise in this class passes a new, empty EventArgs.
                /// </summary>
                public delegate void FileSizeReceivedEventHandler(object sender, EventArgs e, Int64 fileSize);
                public delegate void BytesTransmittedEventHandler(object sender, EventArgs e, Int64 bytesTransmitted);
                public delegate void FileDownloadCompleteEventHandler(object sender, EventArgs e, bool Success);

                /// <summary>
                /// Raised by AsyncDownloadFile after the first chunk has been read, with the size
                /// from GetFileSize, or 0 if that lookup failed.
                /// </summary>
                public event FileSizeReceivedEventHandler FileSizeReceived;
                /// <summary>
                /// Raised for each chunk with that chunk's length (at most 2048), not a running
                /// total, so a subscriber sums the values to track progress.
                /// </summary>
                public event BytesTransmittedEventHandler BytesTransmitted;
                /// <summary>
                /// Raised at the end of AsyncDownloadFile with true after the streams are closed,
                /// or with false from its catch.
                /// </summary>
                public event FileDownloadCompleteEventHandler FileDownloaded;






                /// <summary>
                /// An ordinary void method, not a constructor, because its name differs from the
                /// class name in case; this overload does nothing.
                /// </summary>
                public void Ftplib()
                {
                }

                /// <summary>
                /// Sets server, user and password in one call on an existing instance, since new
                /// FtpLib() takes no values; the server string is stored as given and prefixed
                /// later.
                /// </summary>
                public void Ftplib(String FTPServer, String FTPUser, String FTPPass)
                {
                        FtpServer = FTPServer;
                        FtpUser = FTPUser;
                        FtpPwd = FTPPass;
                }

                /// <summary>
                /// Last error message.
                /// </summary>
                public string ErrorMessage
                {
                        // Reflects only the last failure of GetFTPFileContent or an explicit set;
                        // a successful GetFTPFileContent leaves it empty.
                        get
                        {
                                return errorMsg;
                        }
                        set
                        {
                                errorMsg = value;
                        }
                }

                /// <summary>
                /// Must be a fully qualified URL.
                /// </summary>
                public string Server
                {
                        get
                        {
                                return FtpServer;
                        }
                        set
                        {
                                FtpServer = value;
                        }
                }

                /// <summary>
                /// FTP server user name
                /// </summary>
                public string User
                {
                        get
                        {
                                return FtpUser;
                        }
                        set
                        {
                                FtpUser = value;
                        }
                }

                /// <summary>
                /// FTP server password
                /// </summary>
                public string Password
                {
                        get
                        {
                                return FtpPwd;
                        }
                        set
                        {
                                FtpPwd = value;
                        }
                }

                /// <summary>
                /// Copied into EnableSsl of each new request, but only when true.
                /// </summary>
                public bool EnableSSl
                {
                        get
                        {
                                return IsSecure;
                        }
                        set
                        {
                                IsSecure = value;
                        }
                }


                /// <summary>
                /// Used to upload file from local device to remote FTP server.
                /// </summary>
                public Boolean UploadFile(string FilePath)
                {
                        Stream RequestStream = null;
                        FileStream FileStream = null;

                        try
                        {
                                FileInfo LocalFile = new FileInfo(FilePath);
                                if (FtpServer.ToUpper().IndexOf("FTP://") < 0)
                                {
                                        FtpServer = "FTP://" + FtpServer;
                                }

                                FtpReq = (FtpWebRequest)FtpWebRequest.Create(FtpServer + "/" + LocalFile.Name);
       
                                if (IsSecure) FtpReq.EnableSsl = true;
                                FtpReq.Method = WebRequestMethods.Ftp.UploadFile;
                                FtpReq.Credentials = new System.Net.NetworkCredential(FtpUser, FtpPwd);
                                // Opening the request stream contacts the server before the local
                                // file is opened, so a missing local file fails only after the
                                // connection has been made.
                                RequestStream = FtpReq.GetRequestStream();

                                FileStream = File.OpenRead(FilePath);

                                // Copies in 1024-byte chunks. The last Read returns 0, which
                                // writes zero bytes and ends the do-while, so a 2500-byte file
                                // goes out as 1024, 1024, 452 and 0.
                                int BuffLength = 1024;
                                byte[] Buff = new byte[BuffLength];
                                int ContentLen = 0;

                                do
                                {
                                        ContentLen = FileStream.Read(Buff, 0, BuffLength);
                                        RequestStream.Write(Buff, 0, ContentLen);
                                }
                                while (ContentLen != 0);

                                // Closing the request stream is what finishes the upload. When an
                                // exception skips this line, the request is never completed and
                                // the request stream stays open; the finally closes the local file.
                                RequestStream.Close();

                                FileStream.Close();

                                return true;
                        }
                        catch (Exception ex)
                        {
                                // The failure is written to the log file and reported to the
                                // caller only as false; ErrorMessage is not set here.
                                LogError("UploadFile:", ex.Message);
                                return false;
                        }
                        finally
                        {
                                // Covers the failure paths, because on success the file was
                                // already closed above.
                                if (FileStream != null) FileStream.Close();
                        }
                }

                /// <summary>
                /// Test your FTP connection
                /// </summary>
                public Boolean TestFTPConnection()
                {

                        Stream ResponseStream = null;

                        try
                        {
                                if (FtpServer.ToUpper().IndexOf("FTP://") < 0)
                                {
                                        FtpServer = "FTP://" + FtpServer;
                                }


                                // Lists the server URL itself, so any path included in Server is
                                // part of what is tested.
                                FtpReq = (FtpWebRequest) FtpWebRequest.Create(FtpServer);
                                if (IsSecure) FtpReq.EnableSsl = true;
                                FtpReq.Method = WebRequestMethods.Ftp.ListDirectory;
                                FtpReq.Credentials = new System.Net.NetworkCredential(FtpUser, FtpPwd);

                                // Success only means the server accepted a directory listing.
                                FtpWebResponse response = (FtpWebResponse)FtpReq.GetResponse();

                                ResponseStream = response.GetResponseStream();

                                ResponseStream.Close();
                                

                                return true;
                        }
                        catch (Exception ex)
                        {
                                // Any exception, such as rejected credentials or an unreachable
                                // host, becomes false with nothing logged and ErrorMessage
                                // untouched.
                                return false;
                        }
                        finally
                        {
                        }
                }


                /// <summary>
                /// Use to get HTTP file content
                /// </summary>
                public static string GetHTTPFileContent(string Url)
                {
                        string str;
                        try
                        {

                                // Static and independent of the FTP settings; the cast makes a
                                // non-HTTP URL such as an ftp one throw, which ends in the catch.
                                WebRequest w = (HttpWebRequest)WebRequest.Create(Url);
                                WebResponse wr = w.GetResponse();
                                // StreamReader decodes as UTF-8 by default unless a byte-order
                                // mark says otherwise.
                                StreamReader sr = new StreamReader(wr.GetResponseStream());
                                str = sr.ReadToEnd();
                                sr.Close(); wr.Close();


                                return str;
                        }
                        catch
                        {
                                // Every failure yields an empty string, the same result as an
                                // empty body, and nothing is logged.
                                return "";
                        }
                        finally
                        {

                        }
                }



                /// <summary>
                /// Get details for all files and folders of the curent working directory in the server
                /// </summary>
                public string[] GetFTPDirectoryDetails()
                {

                        string[] dDetails = new string[] { };
                        Stream ResponseStream = null;
                        StreamReader StreamReader = null;

                        try
                        {
                                if (FtpServer.ToUpper().IndexOf("FTP://") < 0)
                                {
                                        FtpServer = "FTP://" + FtpServer;
                                }
                                // Lists FtpServer itself, so a path already included in Server
                                // selects the folder that is listed.
                                FtpReq = (FtpWebRequest)FtpWebRequest.Create(FtpServer);
                                // ListDirectory returns bare names, not detailed listings.
                                if (IsSecure) FtpReq.EnableSsl = true;
                                FtpReq.Method = WebRequestMethods.Ftp.ListDirectory;

                                FtpReq.Credentials = new System.Net.NetworkCredential(FtpUser, FtpPwd);

                                FtpWebResponse response = (FtpWebResponse)FtpReq.GetResponse();

                                ResponseStream = response.GetResponseStream();

                                StreamReader = new StreamReader(ResponseStream);
                                string sDetails = StreamReader.ReadToEnd();


                                //All done with the stream and responses, don't forget to close these puppies.
                                ResponseStream.Close();
                                // Splitting on CRLF keeps a trailing empty entry when the listing
                                // ends with a line break: "a.txt\r\nb\r\n" gives "a.txt", "b" and
                                // "". An empty listing gives a single empty string.
                                dDetails = Regex.Split(sDetails, "\r\n", RegexOptions.IgnoreCase);
                                return dDetails;
                        }
                        catch (Exception ex)
                        {
                                // Rethrows with the original stack trace; unlike UploadFile and
                                // GetFTPFileContent, nothing is logged and the caller receives the
                                // exception.
                                throw;
                        }
                        finally
                        {
                        }
                }

                
                /// <summary>
                /// Get details for all sub folders of the curent FTP server folder
                /// </summary>
                /// <param name="subFolderName"> subfolder name of the FTP server</param>
                public string[] GetFTPDirectoryDetails(string subFolderName)
                {

                        string[] dDetails = new string[] { };
                        Stream ResponseStream = null;
                        StreamReader StreamReader = null;

                        try
                        {
                                if (FtpServer.ToUpper().IndexOf("FTP://") < 0)
                                {
                                        FtpServer = "FTP://" + FtpServer;
                                }

                                FtpReq = (FtpWebRequest)FtpWebRequest.Create(FtpServer + "//" + subFolderName);
                                if (IsSecure) FtpReq.EnableSsl = true;
                                FtpReq.Method = WebRequestMethods.Ftp.ListDirectory;

                                FtpReq.Credentials = new System.Net.NetworkCredential(FtpUser, FtpPwd);

                                FtpWebResponse response = (FtpWebResponse)FtpReq.GetResponse();

                                ResponseStream = response.GetResponseStream();

                                StreamReader = new StreamReader(ResponseStream);
                                string sDetails = StreamReader.ReadToEnd();


                                //All done with the stream and responses, don't forget to close these puppies.
                                ResponseStream.Close();
                                // Splits and rethrows exactly as the parameterless overload does,
                                // including the trailing empty entry.
                                dDetails = Regex.Split(sDetails, "\r\n", RegexOptions.IgnoreCase);
                                return dDetails;
                        }
                        catch (Exception ex)
                        {
                                throw;
                        }
                        finally
                        {
                        }
                }




                /// <summary>
                /// Get content of a file from FTP server
                /// </summary>
                public string GetFTPFileContent(string FileName)
                {

                        Stream ResponseStream = null;
                        StreamReader StreamReader = null;
                        try
                        {
                                // Cleared first, so a non-empty ErrorMessage afterwards means this
                                // call failed; callers need that because both a failure and an
                                // empty file return "".
                                errorMsg = "";
                                if (FtpServer.ToUpper().IndexOf("FTP://") < 0)
                                {
                                        FtpServer = "FTP://" + FtpServer;
                                }
                                FtpReq = (FtpWebRequest)FtpWebRequest.Create(FtpServer + "/" + FileName);
                                if (IsSecure) FtpReq.EnableSsl = true;

                                FtpReq.Method = WebRequestMethods.Ftp.DownloadFile;

                                FtpReq.Credentials = new System.Net.NetworkCredential(FtpUser, FtpPwd);

                                FtpWebResponse response = (FtpWebResponse)FtpReq.GetResponse();

                                ResponseStream = response.GetResponseStream();

                                StreamReader = new StreamReader(ResponseStream);

                                // Reads the whole file into memory and returns it decoded as text
                                // rather than as bytes.
                                string str = StreamReader.ReadToEnd();


                                return str;
                        }
                        catch (Exception ex)
                        {
                                // Stores the message for ErrorMessage, then logs it with the
                                // method name as its source.
                                errorMsg = ex.Message;
                                LogError("GetFTPFileContent:", ex.Message);
                                return "";
                        }
                        finally
                        {
                                // Closing the reader closes the response stream, which ends the response.
                                if (StreamReader != null) StreamReader.Close();
                        }
                }

                /// <summary>
                /// blocking file download from a ftp file
                /// </summary>
                /// <param name="InputFile">remote file name</param>
                /// <param name="OutputFullName">local path and file name</param>
                public void DownloadFile(string InputFile, string OutputFullName)
                {
                        // The output file is created or truncated before the server is contacted;
                        // this method has no catch, so any failure reaches the caller.
                        FileStream OutStream = new FileStream(OutputFullName, FileMode.Create);
                        if (FtpServer.ToUpper().IndexOf("FTP://") < 0)
                        {
                                FtpServer = "FTP://" + FtpServer;
                        }
                        FtpReq = (FtpWebRequest)WebRequest.Create(FtpServer + "/" + InputFile);

                        if(IsSecure) FtpReq.EnableSsl = true;
                        FtpReq.Method = WebRequestMethods.Ftp.DownloadFile;

                        FtpReq.Credentials = new NetworkCredential(FtpUser, FtpPwd);
                        FtpWebResponse FTPResponse = (FtpWebResponse)FtpReq.GetResponse();
                        Stream FTPStream = FTPResponse.GetResponseStream();
                        // Copies in 2048-byte chunks until Read returns 0, which marks the end of
                        // the remote file.
                        int bufferSize = 2048;
                        int readCount;
                        byte[] buffer = new byte[bufferSize];
                        readCount = FTPStream.Read(buffer, 0, bufferSize);
                        while (readCount > 0)
                        {
                                OutStream.Write(buffer, 0, readCount);
                                readCount = FTPStream.Read(buffer, 0, bufferSize);
                        }


                        FTPStream.Close();
                        OutStream.Close();
                        FTPResponse.Close();
                }


                /// <summary>
                /// Non-blocking FTP file download using events to fire the invoking object
                /// </summary>
                /// <param name="InputFile">remote file name</param>
                /// <param name="OutputFullName">local path and file name</param>
                public void AsyncDownloadFile(string InputFile, string OutputFullName)
                {
                        // Declared outside the try so the catch can close whichever of them was
                        // opened.
                        FileStream OutStream = null;
                        FtpWebResponse FTPResponse = null;
                        try
                        {

                                // The local file is created or truncated before any connection is
                                // made. If the connection then fails, an empty or partial file is
                                // left behind; the catch closes it.
                                OutStream = new FileStream(OutputFullName, FileMode.Create);
                                //ftp://<HOST>:<PORT>
                                //host e.g. ftp://ftp.microsoft.com
                                if (FtpServer.ToUpper().IndexOf("FTP://") < 0)
                                {
                                        FtpServer = "FTP://" + FtpServer;
                                }
                                FtpReq = (FtpWebRequest)WebRequest.Create(FtpServer + "/" + InputFile);
                                if (IsSecure) FtpReq.EnableSsl = true;
                                FtpReq.Method = WebRequestMethods.Ftp.DownloadFile;


                                FtpReq.Credentials = new NetworkCredential(FtpUser, FtpPwd);

                                // All work runs on the caller's thread, so every event below is
                                // raised before this method returns.
                                FTPResponse = (FtpWebResponse)FtpReq.GetResponse();
                                Stream FTPStream = FTPResponse.GetResponseStream();
                                int bufferSize = 2048;
                                int readCount;
                                byte[] buffer = new byte[bufferSize];
                                // The first chunk is read before the size is requested.
                                // GetFileSize therefore opens a second request and replaces FtpReq
                                // while this response stays open, and a failed size lookup reports
                                // 0 instead of stopping the download.
                                readCount = FTPStream.Read(buffer, 0, bufferSize);
                                Int64 fsize = GetFileSize(InputFile);
                                // An event with no subscriber is skipped.
                                FileSizeReceived?.Invoke(this, new EventArgs(), fsize);
                                while (readCount > 0)
                                {
                                        // Raised before the write, so a subscriber is told about a
                                        // chunk that is not yet on disk.
                                        BytesTransmitted?.Invoke(this, new EventArgs(), readCount);
                                        OutStream.Write(buffer, 0, readCount);
                                        readCount = FTPStream.Read(buffer, 0, bufferSize);
                                }


                                FTPStream.Close();
                                OutStream.Close();
                                FTPResponse.Close();
                                // Raised inside the try, so if a handler throws here the catch
                                // runs and FileDownloaded is raised again, this time with false.
                                FileDownloaded?.Invoke(this, new EventArgs(), true);
                        }
                        catch 
                        {
                                // FTPStream is declared inside the try and cannot be reached here;
                                // closing FTPResponse ends the response instead.
                                if (OutStream != null) OutStream.Close();
                                if (FTPResponse != null) FTPResponse.Close();
                                // Any exception, from an unreachable server to a local file that
                                // cannot be created, ends here with false; its message is neither
                                // logged nor stored.
                                FileDownloaded?.Invoke(this, new EventArgs(), false);
                        }
                }

                /// <summary>
                /// Get a file size from FTP server
                /// </summary>
                /// <param name="InputFile">remote file name</param>
                /// <returns>file size</returns>
                public long GetFileSize(string InputFile)
                {
                        try
                        {
                                if (FtpServer.ToUpper().IndexOf("FTP://") < 0)
                                {
                                        FtpServer = "FTP://" + FtpServer;
                                }
                                FtpReq = (FtpWebRequest)WebRequest.Create(FtpServer + "/" + InputFile);
                                if (IsSecure) FtpReq.EnableSsl = true;
                                // Sends the FTP SIZE command; the size arrives in ContentLength,
                                // with no data stream to read.
                                FtpReq.Method = WebRequestMethods.Ftp.GetFileSize;


                                FtpReq.Credentials = new NetworkCredential(FtpUser, FtpPwd);

                                FtpWebResponse FTPResponse = (FtpWebResponse)FtpReq.GetResponse();
                                long fSize = FTPResponse.ContentLength;
                                FTPResponse.Close();
                                return fSize;

                        }
                        catch
                        {
                                // Any failure returns 0, the same value as an empty remote file.
                                return 0L;
                        }

                }

                #region LOGError
                /// <summary>
                /// 
                /// Method to log an Error from the Class
                /// 
                /// </summary>
                private void LogError(string source, string message)
                {
                        FileStream objFsLog;
                        StreamWriter objStreamLog;


                        string sPath;

                        try
                        {
                                // The folder of the entry assembly holds the log; if that path
                                // cannot be obtained, the exception is caught below.
                                sPath = System.Reflection.Assembly.GetEntryAssembly().Location;
                                // Cuts at the last backslash, so "C:\app\tool.exe" becomes
                                // "C:\app" and the log is "C:\app\FTPErrLog.txt". A path with no
                                // backslash makes Substring throw, and the entry is dropped.
                                sPath = sPath.Substring(0, sPath.LastIndexOf(@"\"));


                                // Append mode creates the file when it is missing and otherwise
                                // adds to its end.
                                objFsLog = new FileStream(sPath + @"\" + "FTPErrLog.txt", FileMode.Append, FileAccess.Write);

                                objStreamLog = new StreamWriter(objFsLog);



                                objStreamLog.WriteLine("Error point: " + source);
                                // Local time, formatted in the current culture's default style.
                                objStreamLog.WriteLine("Error time : " + DateTime.Now.ToString());
                                objStreamLog.WriteLine("Error message: " + message);
                                // A line holding one space separates consecutive entries.
                                objStreamLog.WriteLine(" ");
                                // Closing the writer flushes the four lines into the file before
                                // the file stream is closed.
                                objStreamLog.Close();
                                objFsLog.Close();

                        }
                        catch (Exception ex)
                        {
                                // A log that cannot be written is dropped, so that UploadFile and
                                // GetFTPFileContent still return their failure results.
                        }
                        finally
                        {
                        }

                }

                #endregion
        }
}
