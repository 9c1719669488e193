# FTP server for the tests: python3 ftpserver.py PORT DIR USER PASSWORD (Debian's pyftpdlib).
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


class Handler(FTPHandler):
    # pyftpdlib refuses SIZE in ASCII mode; the servers FtpLib was written for answer it in either.
    def ftp_SIZE(self, path):
        mode, self._current_type = self._current_type, 'i'
        try:
            return FTPHandler.ftp_SIZE(self, path)
        finally:
            self._current_type = mode


port, folder, user, password = sys.argv[1:5]
Handler.authorizer = DummyAuthorizer()
Handler.authorizer.add_user(user, password, folder, perm='elradfmw')
FTPServer(('127.0.0.1', int(port)), Handler).serve_forever()
