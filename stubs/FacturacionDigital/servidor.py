# Stand-in for the digital-invoicing API (setting Url; Utilities/FacturacionDigitalRestUtils.cs, called by
# Servicios/Montaje/SgbFacturaDigital.svc.cs and Model/DemonioHandler.cs): an HTTP server on 127.0.0.1 with
# Python's standard library. It signs in the UserName/Password given on the command line and hands out a token,
# and, for requests that bear that token, creates and approves a document (numbered by series and type, with a
# strongId), returns a document by strongId and lists the documents emitted between two dates, 10 a page.
# Documents live in memory until the server ends.
#   servidor.py HOST PORT USER PASSWORD
import json
import re
import secrets
import sys
import threading
import uuid
from datetime import datetime
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs, urlsplit

host, port, usuario, clave = sys.argv[1], int(sys.argv[2]), sys.argv[3], sys.argv[4]
tokens = set()
documentos = []
numeros = {}
candado = threading.Lock()
POR_PAGINA = 10


def fecha(texto):
    """A date as the site sends it: ISO 8601 (the emission time) or yyyy-MM-dd HH:mm:ss (the list's bounds)."""
    texto = re.sub(r"(\.\d+)?(Z|[+-]\d\d:\d\d)?$", "", (texto or "").strip()).replace("T", " ")
    return datetime.strptime(texto, "%Y-%m-%d %H:%M:%S")


def respuesta(result, errores=None, exito=None):
    return {"result": result, "errors": errores or [], "success": exito or [],
            "information": [], "haserrors": bool(errores)}


def crear(p):
    faltan = [c for c in ("SerieStrongId", "DocumentType", "Name", "FiscalRegistry") if not p.get(c)]
    if not p.get("Details"):
        faltan.append("Details")
    if faltan:
        return respuesta(None, [{"code": "400", "message": "Campo requerido: " + c, "extra": None} for c in faltan])
    with candado:
        clave_numero = (p["SerieStrongId"], p["DocumentType"])
        numeros[clave_numero] = numeros.get(clave_numero, 0) + 1
        doc = {
            "strongId": str(uuid.uuid4()), "id": len(documentos) + 1, "serie": p["SerieStrongId"],
            "documenType": p["DocumentType"], "number": numeros[clave_numero], "controlNumber": len(documentos) + 1,
            "emissionDate": fecha(p.get("EmissionDateAndTime") or datetime.utcnow().isoformat()).strftime("%Y-%m-%d %H:%M:%S"),
            "name": p["Name"], "fiscalRegistry": p["FiscalRegistry"], "address": p.get("Address"),
            "phone": p.get("Phone"), "emailTo": p.get("EmailTo"), "emailCc": p.get("EmailCc"),
            "paymentType": p.get("PaymentType"), "currency": p.get("Currency"),
            "exemptAmount": p.get("ExemptAmount", 0), "taxBase": p.get("TaxBase", 0),
            "taxPercent": p.get("TaxPercent", 0), "taxAmount": p.get("TaxAmount", 0), "total": p.get("Total", 0),
            "igtfBaseAmount": p.get("IGTFBaseAmount", 0), "igtfPercentage": p.get("IGTFPercentage", 0),
            "igtfAmount": p.get("IGTFAmount", 0), "grandTotal": p.get("GrandTotal", 0),
            "amountLetters": p.get("AmountLetters"), "exchangeRate": p.get("ExchangeRate", 0),
            "exemptAmountVES": p.get("ExemptAmountVES", 0), "taxBaseVES": p.get("TaxBaseVES", 0),
            "taxPercentVES": p.get("TaxPercentVES", 0), "taxAmountVES": p.get("TaxAmountVES", 0),
            "totalVES": p.get("TotalVES", 0), "amountLettersVES": p.get("AmountLettersVES"),
            "bcvMessage": p.get("BCVMessage"), "systemReference": p.get("SystemReference"),
            "creditNoteText": p.get("CreditNoteText"), "note1": p.get("Note1"), "note2": p.get("Note2"),
            "note3": p.get("Note3"),
            "details": [{"operationCode": str(d.get("OperationCode")), "description": d.get("Description"),
                         "quantity": d.get("Quantity", 0), "unitPrice": d.get("UnitPrice", 0),
                         "amount": d.get("Amount", 0), "taxAmount": d.get("TaxAmount", 0),
                         "taxPercent": d.get("TaxPercent", 0), "isExempt": d.get("IsExempt", False)}
                        for d in p["Details"]],
        }
        documentos.append(doc)
    return respuesta(doc["strongId"], exito=["Documento %s %s-%d aprobado." % (doc["documenType"], doc["serie"], doc["number"])])


class Manejador(BaseHTTPRequestHandler):
    def enviar(self, estado, cuerpo):
        datos = json.dumps(cuerpo).encode()
        self.send_response(estado)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(datos)))
        self.end_headers()
        self.wfile.write(datos)

    def cuerpo(self):
        if "chunked" in (self.headers.get("Transfer-Encoding") or "").lower():
            datos = b""
            while True:
                n = int(self.rfile.readline().split(b";")[0].strip() or b"0", 16)
                if n == 0:
                    self.rfile.readline()
                    break
                datos += self.rfile.read(n)
                self.rfile.readline()
        else:
            datos = self.rfile.read(int(self.headers.get("Content-Length") or 0))
        return json.loads(datos) if datos.strip() else {}

    def ruta(self):
        partes = urlsplit(self.path)
        return re.sub("/+", "/", partes.path).rstrip("/"), parse_qs(partes.query)

    def autorizado(self):
        h = self.headers.get("Authorization") or ""
        return h.startswith("Bearer ") and h[7:] in tokens

    def do_POST(self):
        ruta, q = self.ruta()
        if ruta == "/user/login":
            p = self.cuerpo()
            if p.get("username") != usuario or p.get("password") != clave:
                return self.enviar(401, respuesta(None, [{"code": "401", "message": "Credenciales invalidas", "extra": None}]))
            token = secrets.token_hex(16)
            tokens.add(token)
            return self.enviar(200, {"userName": usuario, "accessToken": token, "refreshToken": secrets.token_hex(16)})
        if not self.autorizado():
            return self.enviar(401, respuesta(None, [{"code": "401", "message": "No autorizado", "extra": None}]))
        if ruta == "/documents/createandapprove":
            return self.enviar(200, crear(self.cuerpo()))
        if ruta == "/documents/list":
            try:
                pagina = max(int(q.get("page", ["1"])[0]), 1)
                desde, hasta = fecha(q.get("thefrom", [""])[0]), fecha(q.get("theTo", [""])[0])
            except ValueError as e:
                return self.enviar(400, respuesta(None, [{"code": "400", "message": str(e), "extra": None}]))
            with candado:
                hallados = [d for d in documentos if desde <= fecha(d["emissionDate"]) <= hasta]
            paginas = (len(hallados) + POR_PAGINA - 1) // POR_PAGINA
            datos = hallados[(pagina - 1) * POR_PAGINA:pagina * POR_PAGINA]
            return self.enviar(200, respuesta({"data": datos, "totalPages": paginas, "currentPage": pagina}))
        self.enviar(404, respuesta(None, [{"code": "404", "message": "Ruta desconocida", "extra": None}]))

    def do_GET(self):
        ruta, _ = self.ruta()
        if not self.autorizado():
            return self.enviar(401, respuesta(None, [{"code": "401", "message": "No autorizado", "extra": None}]))
        m = re.fullmatch(r"/documents/info/([^/]+)", ruta)
        doc = next((d for d in documentos if m and d["strongId"] == m.group(1)), None)
        if doc is None:
            return self.enviar(404, respuesta(None, [{"code": "404", "message": "Documento no encontrado", "extra": None}]))
        self.enviar(200, respuesta(doc, exito=["Documento encontrado."]))


ThreadingHTTPServer((host, port), Manejador).serve_forever()
