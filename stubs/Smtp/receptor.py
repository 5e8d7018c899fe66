# Stand-in for the SMTP server of the mails (setting AmazonSmtp, port 587 in Model/Correo.Envio.cs and
# Model/CorreoSkin.cs): a receiver on 127.0.0.1 built on Debian's python3-aiosmtpd. It offers
# STARTTLS (the code sets EnableSsl) with the certificate that ./start makes, checks the login
# against the AmazonUser/AmazonPass given on the command line, and writes every message it
# accepts to a Maildir folder (new/) that tests read. Mono's SmtpClient speaks TLS 1.0 only, so
# the TLS context allows it.
#   receptor.py HOST PORT CERT KEY MAILDIR USER PASSWORD
import ssl
import sys
import time

from aiosmtpd.controller import Controller
from aiosmtpd.handlers import Mailbox
from aiosmtpd.smtp import AuthResult, LoginPassword

host, port, cert, key, maildir, user, password = sys.argv[1:8]


def autenticar(server, session, envelope, mechanism, auth_data):
    ok = (isinstance(auth_data, LoginPassword) and auth_data.login.decode() == user
          and auth_data.password.decode() == password)
    return AuthResult(success=ok, handled=False)


contexto = ssl.SSLContext(ssl.PROTOCOL_TLS_SERVER)
contexto.minimum_version = ssl.TLSVersion.TLSv1
contexto.set_ciphers("DEFAULT:@SECLEVEL=0")
contexto.load_cert_chain(cert, key)
controlador = Controller(Mailbox(maildir), hostname=host, port=int(port), tls_context=contexto,
                         require_starttls=True, authenticator=autenticar, auth_required=True)
controlador.start()
while True:
    time.sleep(3600)
