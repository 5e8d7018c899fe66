#!/usr/bin/env python3
# Stand-in for the Luka payment gateway's sign-in (web.config's urlLuka; SgbTransaccionSkin.GetTokenLuka
# posts {"Username","Password"} to <urlLuka>/api/v1/servicio/login through ApiClient.CallHeader and reads
# the session from the answer's headers "token" and "id"). A plain sign-in stand-in, not the gateway: it
# signs in only the user and password it is started with (the site's loginLuka/passwordLuka), answering
# 200 with a new random token and a session id; anything else gets 401. No payment is taken here: the
# skin posts the gateway's payment result to the site itself.  Usage: luka.py HOST PORT USER PASSWORD
import json
import secrets
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HOST, PORT, USUARIO, CLAVE = sys.argv[1], int(sys.argv[2]), sys.argv[3], sys.argv[4]
sesiones = [0]


class Luka(BaseHTTPRequestHandler):
    def do_POST(self):
        cuerpo = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        try:
            datos = json.loads(cuerpo or b"{}")
        except ValueError:
            datos = {}
        if self.path.split("?")[0] != "/api/v1/servicio/login":
            self.send_response(404)
        elif datos.get("Username") != USUARIO or datos.get("Password") != CLAVE:
            self.send_response(401)
        else:
            sesiones[0] += 1
            self.send_response(200)
            self.send_header("token", secrets.token_hex(16))
            self.send_header("id", str(sesiones[0]))
        self.send_header("Content-Length", "0")
        self.end_headers()


ThreadingHTTPServer((HOST, PORT), Luka).serve_forever()
