#!/usr/bin/env python3
# Stand-in for the PayU payments API (web.config's merchantpayu / merchantpayulive; Model/Comun.cs
# SelectPaidCreditCardPayU posts its PayU object as JSON there through ApiClient.PostPayU and reads a
# reportingResponsePayU). A plain billing stand-in, not the gateway: it checks the request (command, merchant
# credentials, the order's MD5 signature apiKey~merchantId~referenceCode~value~currency, the amount, the card's
# number, expiry YYYY/MM and security code) and answers from it, and declines every valid charge unless a test
# has made the file approve-charges in the run folder, as for the other payment stand-ins.
#   Usage: payu.py HOST PORT APIKEY APILOGIN MERCHANTID RUNFOLDER
import hashlib
import json
import os
import sys
import threading
from datetime import date
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer

HOST, PORT, API_KEY, API_LOGIN, MERCHANT, RUN = sys.argv[1], int(sys.argv[2]), *sys.argv[3:7]
estado = {"orden": 0}
candado = threading.Lock()


def luhn(numero):
    if not numero.isdigit() or not 12 <= len(numero) <= 19:
        return False
    suma = 0
    for i, c in enumerate(reversed(numero)):
        d = int(c) * (2 if i % 2 else 1)
        suma += d - 9 if d > 9 else d
    return suma % 10 == 0


def vigente(expira):
    try:
        anio, mes = (int(x) for x in expira.split("/"))
        return 1 <= mes <= 12 and (anio, mes) >= (date.today().year, date.today().month)
    except (ValueError, AttributeError):
        return False


def monto(valor):
    return str(int(valor)) if valor == int(valor) else str(valor)


def cobrar(p):
    if p.get("command") != "SUBMIT_TRANSACTION":
        return {"code": "ERROR", "error": "Invalid command", "transactionResponse": None}
    m = p.get("merchant") or {}
    if m.get("apiKey") != API_KEY or m.get("apiLogin") != API_LOGIN:
        return {"code": "ERROR", "error": "Invalid credentials", "transactionResponse": None}
    t = p.get("transaction") or {}
    o = t.get("order") or {}
    tx = (o.get("additionalValues") or {}).get("TX_VALUE") or {}
    valor, moneda = tx.get("value") or 0, tx.get("currency") or ""
    firma = "~".join([API_KEY, MERCHANT, str(o.get("referenceCode")), monto(valor), moneda])
    if hashlib.md5(firma.encode("utf-8")).hexdigest() != (o.get("signature") or "").lower():
        return {"code": "ERROR", "error": "Invalid signature", "transactionResponse": None}
    tarjeta = t.get("creditCard") or t.get("debitCard") or {}
    numero = "".join(c for c in str(tarjeta.get("number") or "") if c.isdigit())
    codigo = str(tarjeta.get("securityCode") or "")
    if valor <= 0:
        respuesta, mensaje = "INVALID_TRANSACTION", "Invalid amount"
    elif not luhn(numero):
        respuesta, mensaje = "INVALID_CARD", "Invalid card number"
    elif not vigente(tarjeta.get("expirationDate")):
        respuesta, mensaje = "EXPIRED_CARD", "The card has expired or its expiration date is invalid"
    elif not (codigo.isdigit() and 3 <= len(codigo) <= 4):
        respuesta, mensaje = "INVALID_CARD", "Invalid security code"
    elif not os.path.exists(os.path.join(RUN, "approve-charges")):
        respuesta, mensaje = "ENTITY_DECLINED", "Transaction declined by the financial entity"
    else:
        respuesta, mensaje = "APPROVED", "Approved transaction"
    with candado:
        estado["orden"] += 1
        orden = estado["orden"]
    semilla = hashlib.sha256("|".join([str(o.get("referenceCode")), numero, monto(valor), str(orden)]).encode()).hexdigest()
    return {"code": "SUCCESS", "error": None, "transactionResponse": {
        "orderId": orden, "transactionId": "-".join([semilla[:8], semilla[8:12], semilla[12:16], semilla[16:20], semilla[20:32]]),
        "state": "APPROVED" if respuesta == "APPROVED" else "DECLINED", "responseCode": respuesta,
        "responseMessage": mensaje, "extraParameters": None}}


class PayU(BaseHTTPRequestHandler):
    def responder(self, codigo, cuerpo=None):
        datos = json.dumps(cuerpo).encode("utf-8") if cuerpo is not None else b""
        self.send_response(codigo)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(datos)))
        self.end_headers()
        self.wfile.write(datos)

    def do_POST(self):
        try:
            p = json.loads(self.rfile.read(int(self.headers.get("Content-Length") or 0)) or b"{}")
        except ValueError:
            return self.responder(400, {"code": "ERROR", "error": "Invalid JSON", "transactionResponse": None})
        self.responder(200, cobrar(p))


ThreadingHTTPServer((HOST, PORT), PayU).serve_forever()
