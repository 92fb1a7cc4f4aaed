#!/usr/bin/python3
"""Stand-in for the recorder's FTP server (the recorder is a device, not part of this suite).

Serves ROOT read-only on 127.0.0.1:PORT to one user, and answers LIST in the MS-DOS (IIS) style
the recorder uses (four-digit years) and FtpClientUsingWebRequest and FileImportEx parse:
    MM-dd-yyyy  hh:mmtt       <DIR>          name
    MM-dd-yyyy  hh:mmtt                 size name
Active (PORT) and passive transfers both work. PORT 0 picks a free port. Once listening it prints
"port N" on stdout. Usage: recorder_ftp.py ROOT PORT USER PASSWORD
"""
import os
import sys
import time

from pyftpdlib.authorizers import DummyAuthorizer
from pyftpdlib.filesystems import AbstractedFS
from pyftpdlib.handlers import FTPHandler
from pyftpdlib.servers import FTPServer


class DosListingFS(AbstractedFS):
    def format_list(self, basedir, listing, ignore_err=True):
        for name in listing:
            try:
                st = self.stat(os.path.join(basedir, name))
            except OSError:
                if ignore_err:
                    continue
                raise
            stamp = time.strftime("%m-%d-%Y  %I:%M%p", time.localtime(st.st_mtime))
            if os.path.isdir(os.path.join(basedir, name)):
                line = "%s       <DIR>          %s\r\n" % (stamp, name)
            else:
                line = "%s %20d %s\r\n" % (stamp, st.st_size, name)
            yield line.encode("utf8", self.cmd_channel.unicode_errors)


def main(root, port, user, password):
    authorizer = DummyAuthorizer()
    authorizer.add_user(user, password, root, perm="elr")
    handler = FTPHandler
    handler.authorizer = authorizer
    handler.abstracted_fs = DosListingFS
    server = FTPServer(("127.0.0.1", int(port)), handler)
    print("port %d" % server.address[1], flush=True)
    server.serve_forever()


if __name__ == "__main__":
    if len(sys.argv) != 5:
        sys.exit(__doc__)
    main(*sys.argv[1:])
