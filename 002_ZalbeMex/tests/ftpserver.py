# FTP server for the tests: python3 ftpserver.py PORT DIR USER PASSWORD [tls] (Debian's pyftpdlib).
# With tls it requires TLS (AUTH TLS) on both channels, with a self-signed certificate.
import subprocess
import sys
import tempfile
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler, TLS_FTPHandler
from pyftpdlib.servers import FTPServer

Base = TLS_FTPHandler if sys.argv[5:] == ['tls'] else FTPHandler


class Handler(Base):
    # pyftpdlib refuses SIZE in ASCII mode; the servers FtpLib was written for answer it in either.
    def ftp_SIZE(self, path):
        mode, self._current_type = self._current_type, 'i'
        try:
            return Base.ftp_SIZE(self, path)
        finally:
            self._current_type = mode


port, folder, user, password = sys.argv[1:5]
if Base is TLS_FTPHandler:
    Handler.certfile = tempfile.mkdtemp() + '/server.pem'
    subprocess.run(['openssl', 'req', '-x509', '-newkey', 'rsa:2048', '-nodes', '-subj', '/CN=127.0.0.1',
                    '-keyout', Handler.certfile, '-out', Handler.certfile], check=True, capture_output=True)
    Handler.tls_control_required = Handler.tls_data_required = True
Handler.authorizer = DummyAuthorizer()
Handler.authorizer.add_user(user, password, folder, perm='elradfmw')
FTPServer(('127.0.0.1', int(port)), Handler).serve_forever()
