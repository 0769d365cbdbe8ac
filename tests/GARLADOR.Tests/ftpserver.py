# Test helper: Debian's pyftpdlib serving a folder on 127.0.0.1 to one user. Its sessions start in
# binary mode, because Mono's FtpWebRequest sends SIZE without a TYPE I first and pyftpdlib refuses
# SIZE in ASCII mode. Arguments: port, folder, user, password.
import sys
from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


class BinaryHandler(FTPHandler):
    def on_login(self, username):
        self._current_type = 'i'


port, folder, user, password = sys.argv[1:5]
BinaryHandler.authorizer = DummyAuthorizer()
BinaryHandler.authorizer.add_user(user, password, folder)
FTPServer(("127.0.0.1", int(port)), BinaryHandler).serve_forever()
