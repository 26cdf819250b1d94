# Stand-in for Gmail's SMTP server (smtp.gmail.com, port 587), which can't be reached here.
# Usage, with Debian's python3 and python3-aiosmtpd:
#   /usr/bin/python3 smtp-server.py PORT ADDRESS PASSWORD MAILBOX_FILE
# It requires STARTTLS, accepts AUTH only for ADDRESS and PASSWORD, and appends each message it
# takes to MAILBOX_FILE. Its self-signed certificate for localhost is made once, beside this file,
# and Mono is told to trust it (cert-sync --user), since Mono's SmtpClient checks it.
import os
import ssl
import subprocess
import sys
import threading

from aiosmtpd.controller import Controller
from aiosmtpd.smtp import AuthResult

port, address, password, mailbox = int(sys.argv[1]), sys.argv[2], sys.argv[3], sys.argv[4]
folder = os.path.dirname(os.path.abspath(__file__))
cert, key = os.path.join(folder, "smtp-cert.pem"), os.path.join(folder, "smtp-key.pem")
if not os.path.exists(cert):
    subprocess.run(["openssl", "req", "-x509", "-newkey", "rsa:2048", "-nodes", "-days", "365",
                    "-subj", "/CN=localhost", "-addext", "subjectAltName=DNS:localhost,IP:127.0.0.1",
                    "-keyout", key, "-out", cert], check=True, capture_output=True)
# When cert-sync replaces an older trusted certificate of the same name, it can drop the new one
# along with it; a second run puts it back.
for _ in range(2):
    subprocess.run(["cert-sync", "--user", cert], check=True, capture_output=True)

context = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
# Mono's SmtpClient offers only TLS 1.0.
context.minimum_version = ssl.TLSVersion.TLSv1
context.set_ciphers("DEFAULT:@SECLEVEL=0")
context.load_cert_chain(cert, key)


def authenticate(server, session, envelope, mechanism, auth_data):
    # handled=False: aiosmtpd itself then answers a refusal with 535.
    return AuthResult(success=auth_data.login.decode() == address and
                      auth_data.password.decode() == password, handled=False)


class Mailbox:
    async def handle_DATA(self, server, session, envelope):
        with open(mailbox, "a") as f:
            f.write("Envelope-To: " + ", ".join(envelope.rcpt_tos) + "\n" +
                    envelope.content.decode("utf-8", "replace").replace("\r\n", "\n") + "\n")
        return "250 OK"


Controller(Mailbox(), hostname="127.0.0.1", port=port, tls_context=context, require_starttls=True,
           authenticator=authenticate, auth_require_tls=True).start()
threading.Event().wait()
