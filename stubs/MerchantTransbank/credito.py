#!/usr/bin/env python3
# Stand-in for the card service of Chile (web.config's MerchantTransbank; Model/Comun.cs SelectPaidCreditCard posts
# the form field Credito, a CreditCardParameter as JSON, to <MerchantTransbank>Montaje/Transaccion/
# RegistrarPagoChileCredito and reads a MerchanPaymentResponseTM whose ResponseMerchant is a gateway response).
# A plain billing stand-in, not the service: it checks the card's number, expiry and security code and the amount in
# whole pesos (AmountString), answers from the request, and declines every valid charge unless a test has made the
# file approve-charges in the run folder, as for the other payment stand-ins. Its bank codes are those that the
# site's Comun.GetErroEnumPayeezy reads (100 approved).   Usage: credito.py HOST PORT RUNFOLDER
import hashlib
import json
import os
import sys
from datetime import date
from http.server import BaseHTTPRequestHandler, ThreadingHTTPServer
from urllib.parse import parse_qs

HOST, PORT, RUN = sys.argv[1], int(sys.argv[2]), sys.argv[3]
APROBADA, TARJETA_INVALIDA, SIN_FONDOS, VENCIDA, FORMATO, SEGURIDAD, FECHA_INVALIDA = 100, 301, 302, 305, 306, 309, 310
NOMBRES = {TARJETA_INVALIDA: "DeclinedInvalidVoiceAuthorizationReferenceNumber", SIN_FONDOS: "NotSufficientFunds",
           VENCIDA: "ExpiredCard", FORMATO: "FormatError", SEGURIDAD: "SecurityViolation", FECHA_INVALIDA: "InvalidExpirationDate"}


def luhn(numero):
    if not numero.isdigit() or not 12 <= len(numero) <= 19:
        return False
    suma = 0
    for i, c in enumerate(reversed(numero)):
        d = int(c) * (2 if i % 2 else 1)
        suma += d - 9 if d > 9 else d
    return suma % 10 == 0


def cobrar(c):
    numero = "".join(x for x in str(c.get("NumberCard") or "") if x.isdigit())
    monto, codigo = str(c.get("AmountString") or "").strip(), str(c.get("CardVerification") or "").strip()
    try:
        mes, anio = int(str(c.get("Month")).strip()), int(str(c.get("Year")).strip())
        anio += 2000 if anio < 100 else 0
        fecha = 1 <= mes <= 12
    except ValueError:
        mes, anio, fecha = 0, 0, False
    error = None
    if not monto.isdigit() or int(monto) <= 0:
        respuesta, error = FORMATO, "Invalid amount"
    elif not luhn(numero):
        respuesta, error = TARJETA_INVALIDA, "Invalid card number"
    elif not fecha:
        respuesta, error = FECHA_INVALIDA, "Invalid expiration date"
    elif (anio, mes) < (date.today().year, date.today().month):
        respuesta, error = VENCIDA, "The card has expired"
    elif not (codigo.isdigit() and 3 <= len(codigo) <= 4):
        respuesta, error = SEGURIDAD, "Invalid card security code"
    elif not os.path.exists(os.path.join(RUN, "approve-charges")):
        respuesta = SIN_FONDOS
    else:
        respuesta = APROBADA
    aprobada = respuesta == APROBADA
    semilla = hashlib.sha256("|".join([str(c.get("BuyOrderTransbank")), numero, monto]).encode()).hexdigest()
    return {"Error": False, "MensajeError": "", "ErrorMerchantShort": None, "ResponseMerchant": {
        "Amount": monto, "Currency": c.get("ISO") or "CLP", "MethodType": "credit_card", "TransactionType": "purchase",
        "BankResponseCode": str(respuesta), "BankMessage": "Approved" if aprobada else NOMBRES[respuesta],
        "TransactionStatus": "Approved" if aprobada else "Declined", "ValidationStatus": "success" if error is None else "failed",
        "GatewayResponseCode": "00", "GatewayMessage": "Transaction Normal",
        "ErrorMessages": [] if error is None else [{"Code": str(respuesta), "Description": error}],
        "TransactionId": "CL" + semilla[:10].upper(), "TransactionTag": str(int(semilla[10:18], 16)), "CorrelationId": semilla[18:30],
        "ParsedBankResponseCode": respuesta, "ParsedGatewayResponseCode": 0, "ParsedMethodType": 0,
        "ParsedTransactionStatus": 0 if aprobada else 1, "ParsedTransactionType": 0}}


class Credito(BaseHTTPRequestHandler):
    def do_POST(self):
        campos = parse_qs(self.rfile.read(int(self.headers.get("Content-Length") or 0)).decode("utf-8"))
        try:
            cuerpo = cobrar(json.loads(campos["Credito"][0])) if self.path.split("?")[0] == "/Montaje/Transaccion/RegistrarPagoChileCredito" else None
            estado = 200 if cuerpo else 404
        except (KeyError, ValueError, AttributeError):
            cuerpo, estado = {"Error": True, "MensajeError": "Faltó definir el parametro.", "ResponseMerchant": None}, 400
        datos = json.dumps(cuerpo).encode("utf-8") if cuerpo else b""
        self.send_response(estado)
        self.send_header("Content-Type", "application/json")
        self.send_header("Content-Length", str(len(datos)))
        self.end_headers()
        self.wfile.write(datos)


ThreadingHTTPServer((HOST, PORT), Credito).serve_forever()
