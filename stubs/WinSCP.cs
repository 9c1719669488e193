// Stand-in for the WinSCP .NET assembly (WinSCP), which no registry here serves. It has only the
// members the extractor calls, and hands the upload on to FluentFTP.
using System;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using FluentFTP;

namespace WinSCP
{
    public enum Protocol
    {
        Ftp
    }

    public enum FtpSecure
    {
        None,
        Implicit
    }

    public enum TransferMode
    {
        Binary
    }

    public class SessionOptions
    {
        public Protocol Protocol { get; set; }
        public string HostName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public FtpSecure FtpSecure { get; set; }
        /// <summary>SHA-256 fingerprint of the server's certificate, as colon-separated hex bytes.</summary>
        public string TlsHostCertificateFingerprint { get; set; }
    }

    public class TransferOptions
    {
        public TransferMode TransferMode { get; set; }
    }

    public class TransferOperationResult
    {
        private readonly Exception _failure;

        internal TransferOperationResult(Exception failure)
        {
            _failure = failure;
        }

        /// <summary>Throws when the transfer failed.</summary>
        public void Check()
        {
            if (_failure != null)
            {
                throw new InvalidOperationException("Transfer failed: " + _failure.Message, _failure);
            }
        }
    }

    public class Session : IDisposable
    {
        private FtpClient _client;

        public void Open(SessionOptions sessionOptions)
        {
            _client = new FtpClient(sessionOptions.HostName, sessionOptions.UserName, sessionOptions.Password);
            if (sessionOptions.FtpSecure == FtpSecure.Implicit)
            {
                _client.Config.EncryptionMode = FtpEncryptionMode.Implicit;
            }

            // Only the server whose certificate has the given fingerprint is accepted.
            _client.ValidateCertificate += (control, e) =>
            {
                string fingerprint;
                using (SHA256 sha256 = SHA256.Create())
                {
                    fingerprint = string.Join(":", sha256.ComputeHash(e.Certificate.GetRawCertData()).Select(b => b.ToString("x2")));
                }
                e.Accept = string.Equals(fingerprint, sessionOptions.TlsHostCertificateFingerprint, StringComparison.OrdinalIgnoreCase);
            };
            _client.Connect();
        }

        /// <summary>
        /// Uploads localPath to remotePath; a remotePath ending in "/" keeps the local file's name.
        /// With remove true the local file is deleted once it is uploaded.
        /// </summary>
        public TransferOperationResult PutFiles(string localPath, string remotePath, bool remove, TransferOptions options)
        {
            try
            {
                if (remotePath.EndsWith("/"))
                {
                    remotePath += Path.GetFileName(localPath);
                }

                _client.Config.UploadDataType = FtpDataType.Binary;
                if (_client.UploadFile(localPath, remotePath, FtpRemoteExists.Overwrite) != FtpStatus.Success)
                {
                    throw new IOException("Upload of " + localPath + " to " + remotePath + " failed.");
                }

                if (remove)
                {
                    File.Delete(localPath);
                }
            }
            catch (Exception ex)
            {
                return new TransferOperationResult(ex);
            }

            return new TransferOperationResult(null);
        }

        public void Close()
        {
            if (_client != null)
            {
                _client.Disconnect();
                _client.Dispose();
                _client = null;
            }
        }

        public void Dispose()
        {
            Close();
        }
    }
}
