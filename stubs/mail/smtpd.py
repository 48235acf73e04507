# Stand-in for the mail provider's SMTP server: Debian's aiosmtpd on 127.0.0.1, storing every received mail in a Maildir
# (read back over POP3 by dovecot, see start.sh). AUTH LOGIN/PLAIN without TLS is offered and checked against one account;
# mail without AUTH is accepted too (a relay without authentication). Started by start.sh.
import os, sys, time
from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult, LoginPassword

maildir, port, user, password = sys.argv[1], int(sys.argv[2]), sys.argv[3], sys.argv[4]

def authenticator(server, session, envelope, mechanism, auth_data):
    ok = isinstance(auth_data, LoginPassword) and auth_data.login.decode() == user and auth_data.password.decode() == password
    return AuthResult(success=ok, handled=False)

os.umask(0o007)
controller = Controller(Mailbox(maildir), hostname="127.0.0.1", port=port, authenticator=authenticator,
                        auth_required=False, auth_require_tls=False)
controller.start()
print("smtp listening on 127.0.0.1:%d" % port, flush=True)
try:
    while True:
        time.sleep(3600)
finally:
    controller.stop()
