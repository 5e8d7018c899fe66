#!/usr/bin/env python3
# Stand-in for the URL shortener that web.config's tinyUrl names (SgbFuncion.ObtenerUrl asks it, through
# ApiClient.Get, for GET <tinyUrl>?url=<long URL> and hands its answer on as the short URL).
# A small HTTP server on 127.0.0.1: GET /?url=X answers, as plain text, a short URL of this server for X
# (the same one each time X is asked again); GET /<code> redirects (302) to X, 404 for a code it never gave.
# Codes live in memory while it runs.  Usage: acortador.py HOST PORT
import sys
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import urlsplit, parse_qs

ALFABETO = "0123456789abcdefghijklmnopqrstuvwxyz"
por_codigo, por_url = {}, {}


def codigo(n):
    c = ""
    while True:
        n, r = divmod(n, len(ALFABETO))
        c = ALFABETO[r] + c
        if n == 0:
            return c


class Acortador(BaseHTTPRequestHandler):
    def responder(self, estado, cuerpo="", cabeceras=()):
        datos = cuerpo.encode("utf-8")
        self.send_response(estado)
        for k, v in cabeceras:
            self.send_header(k, v)
        self.send_header("Content-Type", "text/plain; charset=utf-8")
        self.send_header("Content-Length", str(len(datos)))
        self.end_headers()
        self.wfile.write(datos)

    def do_GET(self):
        partes = urlsplit(self.path)
        if partes.path == "/":
            url = parse_qs(partes.query).get("url", [""])[0]
            if not url:
                return self.responder(400, "falta url")
            if url not in por_url:
                por_url[url] = codigo(len(por_codigo) + 1)
                por_codigo[por_url[url]] = url
            host, puerto = self.server.server_address[:2]
            return self.responder(200, "http://%s:%d/%s" % (host, puerto, por_url[url]))
        url = por_codigo.get(partes.path.lstrip("/"))
        if url is None:
            return self.responder(404, "no existe")
        self.responder(302, url, [("Location", url)])

    def log_message(self, formato, *args):
        sys.stderr.write("%s\n" % (formato % args))


if __name__ == "__main__":
    ThreadingHTTPServer((sys.argv[1], int(sys.argv[2])), Acortador).serve_forever()
